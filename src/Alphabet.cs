/*
 * Create rebuilds the letter buttons for the language UIManager reports; each button disables
 * itself and passes its letter to GameManager.LetterChosen. LayOut then spreads the buttons into
 * horizontal rows under the canvas. The orientation arrives through UIManager's static
 * LayoutOrientationChanged event and is kept in _orientation, starting as portrait, so a later
 * Create uses the last orientation received. ChangeInteractability and DeleteAlphabet work on the
 * same letter and row lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The letter buttons of the current language, in rows on the in-game canvas. It listens to
/// UIManager's layout changes and lays the rows out again for the new orientation.
/// </summary>
public class Alphabet : MonoBehaviour
{
    private const string ENGLISH_LETTERS = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
    // The Hebrew letters with each final form after its letter.
    private const string HEBREW_LETTERS = "אבגדהוזחטיכךלמםנןסעפףצץקרשת";
    private const int PORTRAIT_ROW_LENGTH = 9, LANDSCAPE_ROW_LENGTH = 14;

    private readonly List<Button> _letters = new List<Button>();
    private readonly List<GameObject> _rows = new List<GameObject>();
    private ScreenOrientation _orientation = ScreenOrientation.Portrait;
    private bool _isHebrew;

    private void Awake()
    {
        // The event is static, so OnDestroy removes the handler to keep a destroyed alphabet from
        // being called.
        UIManager.LayoutOrientationChanged += OnOrientationChanged;
    }

    private void OnDestroy()
    {
        UIManager.LayoutOrientationChanged -= OnOrientationChanged;
    }

    public void Create(RectTransform canvas, GameManager gameManager)
    {
        DeleteAlphabet();
        var uiManager = gameManager.GetComponent<UIManager>();
        _isHebrew = uiManager.IsHebrew;
        foreach (char character in _isHebrew ? HEBREW_LETTERS : ENGLISH_LETTERS)
        {
            string letter = character.ToString();
            // Declared before the call so the lambda captures the variable and sees the button
            // assigned once CreateButton returns.
            Button button = null;
            button = Common.CreateButton(letter, canvas, uiManager, () =>
            {
                button.interactable = false;
                gameManager.LetterChosen(letter);
            }).GetComponent<Button>();
            _letters.Add(button);
        }
        LayOut(canvas);
    }

    private void OnOrientationChanged(RectTransform canvas, ScreenOrientation orientation)
    {
        _orientation = orientation;
        // Before the first Create there are no letters, so only the orientation is stored.
        if (_letters.Count > 0)
        {
            LayOut(canvas);
        }
    }

    /// <summary>Moves the letters into new rows for the orientation, right to left in Hebrew.</summary>
    private void LayOut(RectTransform canvas)
    {
        var oldRows = new List<GameObject>(_rows);
        _rows.Clear();
        bool isPortrait = _orientation == ScreenOrientation.Portrait;
        // English's 26 letters give rows of 9, 9 and 8 in portrait and 14 and 12 in landscape;
        // Hebrew's 27 give 9, 9, 9 and 14, 13.
        int rowLength = isPortrait ? PORTRAIT_ROW_LENGTH : LANDSCAPE_ROW_LENGTH;
        for (int i = 0; i < _letters.Count; i++)
        {
            if (i % rowLength == 0)
            {
                var row = new GameObject("letters row " + _rows.Count);
                row.transform.parent = canvas;
                row.AddComponent<HorizontalLayoutGroup>().reverseArrangement = _isHebrew;
                var rowTransform = row.GetComponent<RectTransform>();
                // Each row sits 0.07 lower: portrait rows anchor at 0.25, 0.18 and 0.11, landscape
                // rows at 0.2 and 0.13.
                rowTransform.anchorMin = rowTransform.anchorMax = new Vector2(0.5f, (isPortrait ? 0.25f : 0.2f) - 0.07f * _rows.Count);
                _rows.Add(row);
            }
            _letters[i].transform.parent = _rows[_rows.Count - 1].transform;
        }
        // Old rows are destroyed only after every letter has moved out of them, so the buttons
        // survive.
        foreach (var row in oldRows)
        {
            Destroy(row);
        }
    }

    public void ChangeInteractability(bool isInteractable)
    {
        foreach (var letter in _letters)
        {
            letter.interactable = isInteractable;
        }
    }

    public void DeleteAlphabet()
    {
        foreach (var row in _rows)
        {
            Destroy(row);
        }
        _rows.Clear();
        _letters.Clear();
    }
}
