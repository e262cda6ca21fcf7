using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The rules of the game: the riddles of a category in random order, the letters guessed, the wrong
/// guesses against Constants.MAX_WRONG_GUESSES, and the player's statistics.
/// </summary>
public class HangmanGame
{
    private const char HIDDEN_LETTER = '_';

    // Each line of Resources/riddles.txt: main category|en or he|sub-category|riddle|riddle|...
    private readonly string[][] _riddleLines;
    private readonly System.Random _random = new System.Random();
    private List<string> _riddles;
    private int _riddleIndex;
    private string _riddle;
    private char[] _shownRiddle;
    private int _wrongGuessesCount;
    private PlayerStatistics _playerStatistics;

    public HangmanGame()
    {
        _riddleLines = Resources.Load<TextAsset>("riddles").text.Split('\n')
            .Where(line => line.Trim().Length > 0).Select(line => line.Trim().Split('|')).ToArray();
    }

    public List<Category> GetAllSubCategoriesForMainCategory(string mainCategoryName, bool isHebrew)
    {
        return _riddleLines.Where(line => line[0] == mainCategoryName && line[1] == (isHebrew ? "he" : "en"))
            .Select(line => new Category { name = line[2], riddles = line.Skip(3).ToList() }).ToList();
    }

    public void Start(Category category)
    {
        _riddles = category.riddles.OrderBy(riddle => _random.Next()).ToList();
        _riddleIndex = -1;
        _playerStatistics = new PlayerStatistics(_riddles.Count);
    }

    public void PlayNextRiddle()
    {
        _riddleIndex++;
        _riddle = _riddles[_riddleIndex];
        // Spaces and punctuation are shown from the start.
        _shownRiddle = _riddle.Select(c => char.IsLetter(c) ? HIDDEN_LETTER : c).ToArray();
        _wrongGuessesCount = 0;
    }

    public string GetCurrentRiddleText()
    {
        return new string(_shownRiddle);
    }

    /// <summary>Reveals every place of the letter, English without regard to case; a win is counted here.</summary>
    public bool CheckAndRevealIfLetterPresent(char letter)
    {
        bool isPresent = false;
        for (int i = 0; i < _riddle.Length; i++)
        {
            if (char.ToUpperInvariant(_riddle[i]) == char.ToUpperInvariant(letter))
            {
                _shownRiddle[i] = _riddle[i];
                isPresent = true;
            }
        }
        if (isPresent && IsPlayerWon())
        {
            _playerStatistics.RiddleWon();
        }
        return isPresent;
    }

    public bool IsPlayerWon()
    {
        return !_shownRiddle.Contains(HIDDEN_LETTER);
    }

    /// <summary>On the losing guess the answer is revealed, since GameManager draws the riddle again.</summary>
    public void WrongAnswer()
    {
        _wrongGuessesCount++;
        if (IsPlayerLost())
        {
            _shownRiddle = _riddle.ToCharArray();
            _playerStatistics.RiddleLost();
        }
    }

    public int GetWrongGuessesCount()
    {
        return _wrongGuessesCount;
    }

    public bool IsPlayerLost()
    {
        return _wrongGuessesCount >= Constants.MAX_WRONG_GUESSES;
    }

    /// <summary>True when the riddle that just ended was the category's last.</summary>
    public bool IsGameOver()
    {
        return _playerStatistics.GetRiddlesLeft() == 0;
    }

    public PlayerStatistics GetPlayerStatistics()
    {
        return _playerStatistics;
    }
}
