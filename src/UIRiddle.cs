using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>Draws the riddle as lines of text under this object, words kept whole.</summary>
public class UIRiddle : MonoBehaviour
{
    private const int PORTRAIT_LINE_LENGTH = 12, LANDSCAPE_LINE_LENGTH = 20;

    private readonly List<GameObject> _lines = new List<GameObject>();

    public void DrawOutputText(string riddleText, RectTransform canvas, ScreenOrientation orientation, UIManager uiManager)
    {
        ResetOutput();
        int lineLength = orientation == ScreenOrientation.Portrait ? PORTRAIT_LINE_LENGTH : LANDSCAPE_LINE_LENGTH;
        string line = "";
        foreach (string word in riddleText.Split(' '))
        {
            // In portrait, "HELLO WORLD" plus " AGAIN" would reach 17 characters, over 12, so
            // AGAIN starts a new line; a word longer than the limit still gets a line of its own.
            if (line.Length > 0 && line.Length + 1 + word.Length > lineLength)
            {
                AddLine(line, uiManager);
                line = word;
            }
            else
            {
                line = line.Length == 0 ? word : line + " " + word;
            }
        }
        // The last line is always added, so an empty riddle gives one empty line.
        AddLine(line, uiManager);
    }

    private void AddLine(string text, UIManager uiManager)
    {
        var line = new GameObject("line " + _lines.Count);
        line.transform.parent = transform;
        line.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100 * _lines.Count);
        uiManager.SetFieldText(line.AddComponent<TextMeshProUGUI>(), text);
        _lines.Add(line);
    }

    public void ResetOutput()
    {
        foreach (var line in _lines)
        {
            Destroy(line);
        }
        _lines.Clear();
    }
}
