/*
 * Checks HangmanGame's rules without any scene. Start gives a game one category of chosen riddles
 * and deals the first one. Each test then guesses, counts wrong answers or moves on, and reads the
 * riddle text and the PlayerStatistics.
 */
using Xunit;

public class HangmanGameRules
{
    private static HangmanGame Start(params string[] riddles)
    {
        var game = new HangmanGame();
        game.Start(new Category { name = "test", riddles = riddles.ToList() });
        // Guesses act on the current riddle, so one is dealt before the game is returned.
        game.PlayNextRiddle();
        return game;
    }

    [Fact]
    public void RevealsEveryPlaceOfALetterWithoutRegardToCaseAndShowsPunctuation()
    {
        var game = Start("Ab, ba!");
        Assert.Equal("__, __!", game.GetCurrentRiddleText());
        Assert.True(game.CheckAndRevealIfLetterPresent('A'));
        Assert.Equal("A_, _a!", game.GetCurrentRiddleText());
        Assert.False(game.CheckAndRevealIfLetterPresent('x'));
        Assert.False(game.IsPlayerWon());
        Assert.True(game.CheckAndRevealIfLetterPresent('b'));
        Assert.True(game.IsPlayerWon());
    }

    [Fact]
    public void LosesOnTheLastStageWithTheAnswerRevealed()
    {
        var game = Start("Nile");
        // The loop makes MAX_WRONG_GUESSES minus one wrong answers, one short of a loss, so the
        // next wrong answer must end the riddle.
        for (int i = 1; i < Constants.MAX_WRONG_GUESSES; i++)
        {
            game.WrongAnswer();
        }
        Assert.False(game.IsPlayerLost());
        game.WrongAnswer();
        Assert.True(game.IsPlayerLost());
        Assert.Equal(Constants.MAX_WRONG_GUESSES, game.GetWrongGuessesCount());
        Assert.Equal("Nile", game.GetCurrentRiddleText());
        Assert.Equal(1, game.GetPlayerStatistics().GetRiddlesLost());
    }

    [Fact]
    public void StreakCountsWinsUntilALossAndTheLastRiddleEndsTheGame()
    {
        var game = Start("a", "a", "a");
        game.CheckAndRevealIfLetterPresent('a');
        game.PlayNextRiddle();
        game.CheckAndRevealIfLetterPresent('a');
        var statistics = game.GetPlayerStatistics();
        Assert.Equal(2, statistics.GetRiddlesWonStreak());
        Assert.False(game.IsGameOver());
        game.PlayNextRiddle();
        // Losing the third riddle after two wins sets the streak back to 0 while the win count
        // stays 2. With no riddle left, the game is over.
        for (int i = 0; i < Constants.MAX_WRONG_GUESSES; i++)
        {
            game.WrongAnswer();
        }
        Assert.Equal(0, statistics.GetRiddlesWonStreak());
        Assert.Equal(2, statistics.GetRiddlesWon());
        Assert.Equal(0, statistics.GetRiddlesLeft());
        Assert.True(game.IsGameOver());
    }

    [Fact]
    public void SubCategoriesComeInTheChosenLanguage()
    {
        var game = new HangmanGame();
        // Same main category, with the names in English or in Hebrew depending on the flag.
        Assert.Equal(new[] { "Painters", "Famous paintings" }, game.GetAllSubCategoriesForMainCategory("art", false).Select(c => c.name));
        Assert.Equal(new[] { "ציירים", "ציורים מפורסמים" }, game.GetAllSubCategoriesForMainCategory("art", true).Select(c => c.name));
    }
}
