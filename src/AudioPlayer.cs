using UnityEngine;

/// <summary>Plays the game's sounds through the AudioSource beside it while sound is on.</summary>
public class AudioPlayer : MonoBehaviour
{
    public AudioClip letterGuessedClip, letterNotGuessedClip, riddleWonClip, riddleLostClip, buttonClickedClip;

    // Set here rather than in Awake, since UIManager.Awake asks for it first.
    private bool _isSoundOn = true;
    private AudioSource _audioSource;

    private void Awake()
    {
        _audioSource = GetComponent<AudioSource>();
    }

    public bool IsSoundOn()
    {
        return _isSoundOn;
    }

    public bool ToggleSound()
    {
        _isSoundOn = !_isSoundOn;
        return _isSoundOn;
    }

    public void playClip(Enums.GameState gameState)
    {
        if (!_isSoundOn)
        {
            return;
        }
        switch (gameState)
        {
            case Enums.GameState.LETTER_GUESSED: _audioSource.PlayOneShot(letterGuessedClip); break;
            case Enums.GameState.LETTER_NOT_GUESSED: _audioSource.PlayOneShot(letterNotGuessedClip); break;
            case Enums.GameState.RIDDLE_WON: _audioSource.PlayOneShot(riddleWonClip); break;
            case Enums.GameState.RIDDLE_LOST: _audioSource.PlayOneShot(riddleLostClip); break;
            case Enums.GameState.BUTTON_CLICKED: _audioSource.PlayOneShot(buttonClickedClip); break;
        }
    }
}
