/// <summary>The counters of one game: riddles left, won, lost, and the current winning streak.</summary>
public class PlayerStatistics
{
    private int _riddlesLeft, _riddlesWon, _riddlesLost, _riddlesWonStreak;

    /// <summary>
    /// Every riddle starts out left and all other counts start at zero. Each RiddleWon or
    /// RiddleLost call takes one riddle off, so the game ends when the count reaches zero.
    /// </summary>
    public PlayerStatistics(int riddlesCount)
    {
        _riddlesLeft = riddlesCount;
    }

    public void RiddleWon()
    {
        _riddlesLeft--;
        _riddlesWon++;
        _riddlesWonStreak++;
    }

    public void RiddleLost()
    {
        _riddlesLeft--;
        _riddlesLost++;
        // A loss resets the streak. For example, three riddles played as win, win, lose end with 2
        // won, 1 lost and a streak of 0.
        _riddlesWonStreak = 0;
    }

    public int GetRiddlesLeft() { return _riddlesLeft; }
    public int GetRiddlesWon() { return _riddlesWon; }
    public int GetRiddlesLost() { return _riddlesLost; }
    public int GetRiddlesWonStreak() { return _riddlesWonStreak; }
}
