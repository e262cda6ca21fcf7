/*
 * Once enabled, shifts the figure sideways by 10·sin(8t) each frame, and after 1.5 seconds puts it
 * back at zero and disables itself; OnEnable resets the timer, so each enabling swings the figure
 * again.
 */
using UnityEngine;

/// <summary>Swings the hanged figure for a short time once enabled, then disables itself.</summary>
public class RiddleLostAnimation : MonoBehaviour
{
    private const float DURATION = 1.5f;

    private RectTransform _transform;
    private float _elapsed;

    private void Awake()
    {
        _transform = GetComponent<RectTransform>();
    }

    private void OnEnable()
    {
        _elapsed = 0;
    }

    private void Update()
    {
        _elapsed += Time.deltaTime;
        _transform.anchoredPosition = new Vector2(10 * (float)System.Math.Sin(_elapsed * 8), 0);
        if (_elapsed >= DURATION)
        {
            _transform.anchoredPosition = Vector2.zero;
            enabled = false;
        }
    }
}
