/*
 * Drives a hangman session on one Unity object. A menu choice lists sub-categories, a chosen
 * category starts a game, and each letter guess is checked against the game model and sent to the
 * matching UI output. The HangmanGame model holds riddle and score state, while UIManager draws
 * results and runs state-change coroutines that this class starts on its own object. A finished
 * riddle either shows its result state or, when the game is over, runs a game-over coroutine that
 * shows the final state, shows the interstitial if loaded and restarts with the same category.
 */
using System.Collections;
using Firebase;
using Firebase.Analytics;
using GoogleMobileAds.Api;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    private HangmanGame _hangmanGame;
    private UIManager _uiManager;
    private Category _category;

    private InterstitialAd _interstitial;
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

    private void Awake()
    {
        // UIManager is read from this same GameObject, so both components must sit on it.
        _uiManager = GetComponent<UIManager>();
        _hangmanGame = new HangmanGame();
    }

    private void Start()
    {
        SetGameState(Enums.GameState.MENU);
        // The dependency check runs asynchronously, and Start does not wait for it before the menu
        // state is set.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task => { dependencyStatus = task.Result; });
    }

    private void OnDestroy()
    {
        // Stops any UI transition or game-over coroutine still running on this component.
        StopAllCoroutines();
    }

    public void MainCategoryChosen(string mainCategoryName)
    {
        SetGameState(Enums.GameState.SUB_CATEGORIES);
        _uiManager.GenerateOutput(_hangmanGame.GetAllSubCategoriesForMainCategory(mainCategoryName, _uiManager.IsHebrew));
    }

    public void StartGame(Category category)
    {
        // Kept so GameOver can restart a new game with the same category.
        _category = category;
        FirebaseAnalytics.LogEvent("newGame");
        SetGameState(Enums.GameState.IN_GAME);
        _hangmanGame.Start(_category);
        StartNextRiddle();
        // A fresh interstitial is loaded for each game, destroying the previous one, so GameOver
        // can show it at the end.
        GetAd();
    }

    public void StartNextRiddle()
    {
        _hangmanGame.PlayNextRiddle();
        _uiManager.ResetOutput();
        _uiManager.GenerateOutput(_hangmanGame.GetCurrentRiddleText(), _hangmanGame.GetPlayerStatistics(),
            _hangmanGame.GetWrongGuessesCount());
    }
    
    public void GetAd()
    {
        var adUnitId = "YOUR_AD_UNIT_ID";

        this._interstitial?.Destroy();
        this._interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("YOUR_TEST_DEVICE_ID")
            .Build();
        this._interstitial.LoadAd(request);
    }

    public void LetterChosen(string letter)
    {
        // Only the first character of the given string is used as the guess.
        if (_hangmanGame.CheckAndRevealIfLetterPresent(letter.ToCharArray()[0]))
        {
            if (_hangmanGame.IsPlayerWon())
            {
                _uiManager.GenerateOutput(_hangmanGame.GetCurrentRiddleText(), _hangmanGame.GetPlayerStatistics(),
                    Enums.GameState.RIDDLE_WON);
                EndRiddle(Enums.GameState.RIDDLE_WON);
            }
            else
            {
                _uiManager.GenerateOutput(_hangmanGame.GetCurrentRiddleText(), Enums.GameState.LETTER_GUESSED);
            }
        }
        else
        {
            _hangmanGame.WrongAnswer();
            if (_hangmanGame.IsPlayerLost())
            {
                _uiManager.GenerateOutput(_hangmanGame.GetCurrentRiddleText(), _hangmanGame.GetPlayerStatistics(),
                    _hangmanGame.GetWrongGuessesCount(), Enums.GameState.RIDDLE_LOST);
                EndRiddle(Enums.GameState.RIDDLE_LOST);
            }
            else
            {
                _uiManager.GenerateOutput(_hangmanGame.GetWrongGuessesCount(), Enums.GameState.LETTER_NOT_GUESSED);
            }
        }
    }

    private void EndRiddle(Enums.GameState gameState)
    {
        // When the whole game is over, the game-over sequence replaces the ordinary riddle-end
        // state.
        if (_hangmanGame.IsGameOver())
        {
            StartCoroutine(GameOver(gameState));
        }
        else
        {
            SetGameState(gameState);
        }
    }

    private void SetGameState(Enums.GameState gameState)
    {
        StartCoroutine(_uiManager.SetGameState(gameState));
    }

    private IEnumerator GameOver(Enums.GameState gameState)
    {
        FirebaseAnalytics.LogEvent("endGame");
        // Waits for the UI transition to finish before the ad and restart, so the final state is
        // shown first.
        yield return StartCoroutine(_uiManager.SetGameState(gameState == Enums.GameState.RIDDLE_WON
            ? Enums.GameState.GAME_FINISHED_RIDDLE_WON
            : Enums.GameState.GAME_FINISHED_RIDDLE_LOST));
        if (_interstitial.IsLoaded()) {
            _uiManager.ShowAd(_interstitial);
        }
        StartGame(_category);
    }
}
