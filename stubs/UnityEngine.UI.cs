// Stand-in for Unity's UI package (UnityEngine.UI): pictures, buttons, toggles and rows. The start
// clicks them in place of Unity's event system.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>Flips isOn and tells its listeners when clicked.</summary>
    public class Toggle : Selectable
    {
        public bool isOn;
        public UnityEvent onValueChanged = new UnityEvent();
    }

    /// <summary>Lays its children out in one row, right to left when reversed.</summary>
    public class HorizontalLayoutGroup : Behaviour
    {
        public bool reverseArrangement;
    }
}
