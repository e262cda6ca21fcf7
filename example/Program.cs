/*
 * Main lets the startup frames settle, prints the screen, then passes each trimmed input line to
 * Command until input ends or quitting is signalled. Command applies the line through Do, advances
 * frames with Pass, and reprints. Do and Screen share one view of what is visible: Shown picks the
 * roots, and Draw, Item, Label and Drawn turn their objects into the text lines and button labels
 * that Do matches commands against.
 */
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does Unity's part for the scene. It runs frames and reads typed commands, one a line:
/// a button's label or object name clicks it, "back" presses the back key, "rotate" turns the device.
/// After each command it lets simulated time pass and prints the screen.
/// </summary>
public class Program
{
    /// <summary>
    /// At 1/32 second per frame, Pass(SETTLE_SECONDS) runs exactly 320 frames, since every multiple
    /// of 1/32 up to 10 is exact in a float.
    /// </summary>
    public const float FRAME_SECONDS = 1f / 32, SETTLE_SECONDS = 10;

    public readonly Scene scene = new Scene();
    public bool quit;

    public Program()
    {
        // Set through Application.quitting, so a call to Application.Quit ends Main's loop and
        // stops Command from printing a last screen.
        Application.quitting += () => quit = true;
    }

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        var program = new Program();
        program.Pass(SETTLE_SECONDS);
        Console.WriteLine(program.Screen());
        string line;
        while (!program.quit && (line = Console.ReadLine()) != null)
        {
            program.Command(line.Trim());
        }
        PlayerLoop.Clear();
    }

    public void Command(string command)
    {
        Do(command);
        Pass(SETTLE_SECONDS);
        if (!quit)
        {
            Console.WriteLine(Screen());
        }
    }

    public void Do(string command)
    {
        if (command == "back")
        {
            // The press reaches Input.GetKeyDown only in the following frame, which the Pass after
            // Do supplies.
            Input.Press(KeyCode.Escape);
        }
        else if (command == "rotate")
        {
            (UnityEngine.Screen.width, UnityEngine.Screen.height) = (UnityEngine.Screen.height, UnityEngine.Screen.width);
            // A 1080x1920 portrait screen becomes 1920x1080 in LandscapeLeft; any orientation
            // other than Portrait turns back to Portrait.
            UnityEngine.Screen.orientation = UnityEngine.Screen.orientation == ScreenOrientation.Portrait ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
        }
        else
        {
            // Searches the shown roots in order and takes the first active Selectable whose object
            // name or drawn label matches, ignoring case; a name used twice, such as "close" or
            // the portrait and landscape "English", reaches whichever active copy comes first.
            var button = Shown().SelectMany(o => o.GetComponentsInChildren<Selectable>())
                .FirstOrDefault(b => b.gameObject.activeInHierarchy && (Same(b.gameObject.name, command) || Same(Label(b.gameObject), command)));
            if (button == null || !button.interactable)
            {
                Console.WriteLine(button == null ? $"no button \"{command}\" on the screen" : $"\"{command}\" can't be clicked now");
            }
            else if (button is Toggle toggle)
            {
                // The state is flipped before the listeners run, so they read the new value.
                toggle.isOn = !toggle.isOn;
                toggle.onValueChanged.Invoke();
            }
            else
            {
                ((Button)button).onClick.Invoke();
            }
        }
    }

    public void Pass(float seconds)
    {
        for (float passed = 0; passed < seconds; passed += FRAME_SECONDS)
        {
            PlayerLoop.Frame(FRAME_SECONDS);
        }
    }

    /// <summary>The enabled canvas and, in the hierarchy's order, its active texts, buttons and pictures.</summary>
    public string Screen()
    {
        var lines = new List<string>();
        foreach (var root in Shown())
        {
            var canvasGroup = root.GetComponent<CanvasGroup>();
            // A CanvasGroup alpha below 1 marks the whole canvas as dimmed in its header.
            lines.Add($"== {root.name} ==" + (canvasGroup != null && canvasGroup.alpha < 1 ? " (dimmed)" : ""));
            Draw(root, lines);
        }
        return string.Join("\n", lines) + "\n";
    }

    /// <summary>
    /// A root is shown when it is active and has an enabled Canvas or, if it has no Canvas, an
    /// Image; roots with neither, such as "game" and "prefabs", are never printed.
    /// </summary>
    private static IEnumerable<GameObject> Shown() => PlayerLoop.Roots.Where(root => root.activeSelf
        && (root.GetComponent<Canvas>()?.enabled ?? root.GetComponent<Image>() != null));

    private static void Draw(GameObject parent, List<string> lines)
    {
        foreach (var child in ActiveChildren(parent))
        {
            var row = child.GetComponent<HorizontalLayoutGroup>();
            // A row's active children print together as one line; any other child is a single item
            // on a line of its own.
            var items = row == null ? new[] { child } : ActiveChildren(child);
            if (row != null && row.reverseArrangement)
            {
                // Reversing the items here makes the printed order match a reversed arrangement,
                // as in Hebrew letter rows.
                Array.Reverse(items);
            }
            string line = string.Join(" ", items.Select(Item).Where(item => item != null));
            var rightToLeft = items.SelectMany(item => item.GetComponentsInChildren<TextMeshProUGUI>()).FirstOrDefault(text => text.isRightToLeftText);
            if (line.Length > 0)
            {
                // Notes the first right-to-left text in the line, together with its font's name.
                lines.Add(line + (rightToLeft != null ? $"   (right to left, {rightToLeft.font?.name})" : ""));
            }
            // Rows and selectables are not descended into, so their labels and contents are not
            // printed a second time.
            if (row == null && child.GetComponent<Selectable>() == null)
            {
                Draw(child, lines);
            }
        }
    }

    /// <summary>
    /// Keeps only direct children that are active themselves, in the order GetComponentsInChildren
    /// returns them.
    /// </summary>
    private static GameObject[] ActiveChildren(GameObject parent) => parent.GetComponentsInChildren<Transform>()
        .Where(t => t.parent == parent.transform && t.gameObject.activeSelf).Select(t => t.gameObject).ToArray();

    private static string Item(GameObject gameObject)
    {
        var button = gameObject.GetComponent<Selectable>();
        var text = gameObject.GetComponent<TextMeshProUGUI>();
        var image = gameObject.GetComponent<Image>();
        if (button != null)
        {
            string label = Label(gameObject);
            // The object name is added when it differs from the label: a button named "sport" with
            // an empty label prints as [|sport], and one named "next" labelled "next" prints as
            // [next].
            label = Same(label, gameObject.name) ? label : label + "|" + gameObject.name;
            // Square brackets mark buttons that can be clicked, and round brackets mark disabled
            // ones.
            return button.interactable ? $"[{label}]" : $"({label})";
        }
        if (text != null && text.text.Length > 0)
        {
            return Drawn(text);
        }
        // An empty text falls through to the image check; an object with neither gives null, which
        // Draw drops.
        return image != null ? $"<{image.sprite.name}>" : null;
    }

    /// <summary>
    /// Uses the first text under the button, or the empty string when there is none.
    /// </summary>
    private static string Label(GameObject button) => Drawn(button.GetComponentsInChildren<TextMeshProUGUI>().FirstOrDefault());

    /// <summary>The text as drawn: upper case where the style says so, and marked with stars where coloured.</summary>
    private static string Drawn(TextMeshProUGUI text)
    {
        if (text == null)
        {
            return "";
        }
        string shown = text.fontStyle.HasFlag(FontStyles.UpperCase) ? text.text.ToUpperInvariant() : text.text;
        // A text counts as coloured when its red, green and blue differ; the default white, or any
        // grey, does not.
        bool isColoured = text.color.r != text.color.g || text.color.g != text.color.b;
        return isColoured ? $"*{shown}*" : shown;
    }

    private static bool Same(string name, string command) => string.Equals(name, command, StringComparison.OrdinalIgnoreCase);
}
