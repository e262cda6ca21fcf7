using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Common
{
    /// <summary>True for screens near square, such as 4:3 tablets, whatever the orientation.</summary>
    public static bool IsAlmostRectangleAspectRatio()
    {
        float ratio = (float)System.Math.Max(Screen.width, Screen.height) / System.Math.Min(Screen.width, Screen.height);
        return ratio < 1.5f;
    }

    /// <summary>A button under parent, named by its label in the language's font and direction.</summary>
    public static GameObject CreateButton(string label, Transform parent, UIManager uiManager, UnityAction onClick)
    {
        var button = new GameObject(label);
        button.transform.parent = parent;
        button.AddComponent<Button>().onClick.AddListener(onClick);
        var text = new GameObject("label");
        text.transform.parent = button.transform;
        uiManager.SetFieldText(text.AddComponent<TextMeshProUGUI>(), label);
        return button;
    }
}
