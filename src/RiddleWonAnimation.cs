using UnityEngine;

/// <summary>Moves the freed figure away for a short time, then disables itself.</summary>
public class RiddleWonAnimation : MonoBehaviour
{
    private const float DURATION = 1.5f, SPEED = 200;

    private float _elapsed;

    private void Update()
    {
        _elapsed += Time.deltaTime;
        GetComponent<RectTransform>().anchoredPosition += new Vector2(SPEED * Time.deltaTime, 0);
        if (_elapsed >= DURATION)
        {
            enabled = false;
        }
    }
}
