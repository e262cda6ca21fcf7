public static class Enums
{
    /// <summary>The screens of the game, and the events whose sound AudioPlayer plays.</summary>
    public enum GameState
    {
        MENU, SUB_CATEGORIES, IN_GAME, CONFIRMATION_QUESTION, ABOUT,
        LETTER_GUESSED, LETTER_NOT_GUESSED, RIDDLE_WON, RIDDLE_LOST,
        GAME_FINISHED_RIDDLE_WON, GAME_FINISHED_RIDDLE_LOST, BUTTON_CLICKED
    }

    public enum LayoutTarget { PORTRAIT, LANDSCAPE }

    public enum TheSubjectOfConfirmationQuestion { BACK_TO_MENU, QUIT_TO_DESKTOP }
}
