using UnityEngine;

public static class Constants
{
    /// <summary>Scale of the menu, toolbar and close buttons in portrait; landscape uses 1.</summary>
    public static readonly Vector2 PORTRAIT_SCALE = new Vector2(1.5f, 1.5f);
    /// <summary>A riddle is lost on this wrong guess; UIManager.hangmanStages holds one stage more.</summary>
    public const int MAX_WRONG_GUESSES = 6;
}
