/*
 * Drives the game's whole screen layer from one MonoBehaviour on the same object as GameManager:
 * it switches between the menu, in-game, confirmation, about and sub-category canvases, shows
 * riddle text, hangman sprites and statistics pushed in through the GenerateOutput overloads, and
 * plays the win, loss and game-over sequences as coroutines. SetGameState is the central entry
 * point; it enables the right canvas, runs the setup for that state, then reapplies the
 * orientation layout. The language (Hebrew or English) is chosen in Awake and saved in PlayerPrefs
 * under "Language", and every label is rewritten through SetFieldText so that font, style and
 * direction match the text. On devices the screen orientation is polled every quarter second, and
 * each change swaps anchors, scales and pivots between a landscape and a portrait arrangement and
 * raises the static LayoutOrientationChanged event.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using TMPro;


/// <summary>
/// Awake caches components from the objects assigned in the inspector, so each referenced
/// GameObject must carry the component fetched from it (RectTransform, TextMeshProUGUI, Animator,
/// the SubCategories, UIRiddle and Alphabet scripts and so on), or later calls fail with null
/// references.
/// </summary>
public class UIManager : MonoBehaviour
{
    /// <summary>
    /// Plays every clip and owns the sound on/off state; SetLanguage reads it during Awake, so it
    /// must be assigned before the scene starts.
    /// </summary>
    [SerializeField]
    public AudioPlayer audioPlayer;
    /// <summary>
    /// Chooses the layout used whenever the game runs in the editor, where the real screen
    /// orientation is ignored; on devices it only seeds _layoutOrientation until Start checks the
    /// screen.
    /// </summary>
    public bool isLandscapeInEditor;
    public Canvas menuCanvas, inGameCanvas ,confirmationCanvas, aboutCanvas, subCategoriesCanvas;
    public GameObject categoriesWrapper, logo, aboutButton,  toolbarWrapper, languagePanel, changeLanguagePortrait, changeLanguageLandscape, languagesPortrait, languagesLandscape,
    statisticsWrapper, numberOfRiddlesLeft, numberOfRiddlesWon, numberOfRiddlesLost, numberOfRiddlesWonInStreak,
        alphabet, uiRiddle, uiHangman, uiHangmanPrefab, uiHangmanFreePrefab, nextRiddleButton, fireworkPrefab, confirmationQuestion, aboutPanel, versionNumber, homepageUrl, closeButton;
    public TMP_FontAsset englishFont, hebrewFont;
    public TextMeshProUGUI 
        languageButtonPortraitText, languageButtonLandscapeText, 
        englishButtonPortraitText, hebrewButtonPortraitText, englishButtonLandscapeText, hebrewButtonLandscapeText, exitLanguagesButtonText,
        sportButtonText, musicButtonText, artButtonText, entertaintmentButtonText, natureButtonText, geographyButtonText, historyButtonText, randomCategoryButtonText, aboutButtonText, closeSubCategoriesButtonText,closeAboutButtonText,
        YesButtonText, NoButtonText, riddlesLeftText, riddlesWonText, riddlesLostText, riddlesStreakText, backToMenuText, soundButtonText;
   
    /// <summary>
    /// Indexed by hangman stage: 0 is the start image set in Awake and ResetOutput, 1 is shown by
    /// the win sequence, and any stage passed to GenerateOutput must be a valid index into this
    /// list.
    /// </summary>
    public List<Sprite> hangmanStages;

    protected Enums.LayoutTarget _layoutTarget;

    private GameManager _gameManager;
    private SubCategories _subCategoriesScript;
    private UIRiddle _uiRiddleScript;
    private Alphabet _alphabetScript;
    private Image _uiHangmanImage;
    private RectTransform _toolbarWrapperTransform, _categoriesWrapperTransform, _logoTransform, _aboutButtonTransform, _inGameCanvasTransform,
                        _uiHangmanTransform, _statisticsTransform, _aboutCanvasTransform, _aboutPanelTransform, _closeButtonTransform;
    private Animator _statisticsAnimator;
    private RectTransform _confirmationQuestionTransform;
    private RiddleLostAnimation _riddleLostAnimation;
    private TextMeshProUGUI _numberOfRiddlesLeftTextMesh, _numberOfRiddlesWonTextMesh, _numberOfRiddlesWonInStreakTextMesh, _numberOfRiddlesLostTextMesh;
    private GameObject _uiHangmanFree;
    /// <summary>
    /// Last Screen.orientation handled by CheckAndIfNeededChangeOriantation; because Awake sets it
    /// to Unknown, the first check on a device applies a layout.
    /// </summary>
    private ScreenOrientation _previousOrientation;
    /// <summary>
    /// Set to LandscapeLeft or Portrait by the layout methods (and seeded in Awake), and passed to
    /// UIRiddle so riddle text is drawn for the current arrangement.
    /// </summary>
    private ScreenOrientation _layoutOrientation;
    private bool _isHebrew;
    /// <summary>
    /// Decides which action a yes answer performs; QuitRequested sets it and ConfirmationAnswer
    /// reads it.
    /// </summary>
    private Enums.TheSubjectOfConfirmationQuestion _confirmationQuestionSubject;
    private Enums.GameState _currentGameState;
    /// <summary>
    /// State whose canvases are shown again when a confirmation question is cancelled.
    /// </summary>
    private Enums.GameState _previousGameState;
    public delegate void OrientationChanged(RectTransform parent, ScreenOrientation orientation);
    /// <summary>
    /// Raised by both layout methods with the in-game canvas transform and the new orientation, so
    /// other components can lay themselves out again.
    /// </summary>
    public static event OrientationChanged LayoutOrientationChanged;
    #region Awake, Start
    // Use this for initialization
    void Awake() {
        // GameManager must sit on the same GameObject as this component.
        _gameManager = transform.GetComponent<GameManager>();
        _logoTransform = logo.GetComponent<RectTransform>();
        _toolbarWrapperTransform = toolbarWrapper.GetComponent<RectTransform>();
        _categoriesWrapperTransform = categoriesWrapper.GetComponent<RectTransform>();
        _aboutButtonTransform = aboutButton.GetComponent<RectTransform>();
        _closeButtonTransform = closeButton.GetComponent<RectTransform>();
        _inGameCanvasTransform = inGameCanvas.GetComponent<RectTransform>();
        _statisticsTransform = statisticsWrapper.GetComponent<RectTransform>();
        _statisticsAnimator = statisticsWrapper.GetComponent<Animator>();
        _numberOfRiddlesLeftTextMesh = numberOfRiddlesLeft.GetComponent<TextMeshProUGUI>();
        _numberOfRiddlesWonTextMesh = numberOfRiddlesWon.GetComponent<TextMeshProUGUI>();
        _numberOfRiddlesWonInStreakTextMesh = numberOfRiddlesWonInStreak.GetComponent<TextMeshProUGUI>();
        _numberOfRiddlesLostTextMesh = numberOfRiddlesLost.GetComponent<TextMeshProUGUI>();
        _subCategoriesScript = subCategoriesCanvas.GetComponent<SubCategories>();
        _uiRiddleScript = uiRiddle.GetComponent<UIRiddle>();
        _alphabetScript = alphabet.GetComponent<Alphabet>();
        _uiHangmanTransform = uiHangman.GetComponent<RectTransform>();
        _uiHangmanImage = uiHangman.GetComponent<Image>();
        _uiHangmanImage.sprite = hangmanStages[0];
        _confirmationQuestionTransform = confirmationQuestion.GetComponent<RectTransform>();
        _aboutCanvasTransform = aboutCanvas.GetComponent<RectTransform>();
        _aboutPanelTransform = aboutPanel.GetComponent<RectTransform>();
        // The loss animation lives on the hangman object itself and is started and watched through
        // its enabled flag in RiddleLost.
        _riddleLostAnimation = uiHangman.GetComponent<RiddleLostAnimation>();
        _previousOrientation = ScreenOrientation.Unknown;
        languagePanel.SetActive(false);
        // A Hebrew system language overrides and rewrites the saved choice on every launch;
        // otherwise the saved choice is used, and a first run defaults to English and stores that.
        if(Application.systemLanguage == SystemLanguage.Hebrew)
        {
            _isHebrew =true; PlayerPrefs.SetString("Language", "Hebrew");
        }
        else
        {
            if (PlayerPrefs.HasKey("Language"))
            { _isHebrew = PlayerPrefs.GetString("Language") == "Hebrew"; }
            else
                { _isHebrew = false; PlayerPrefs.SetString("Language", "English"); }
        }
        // Provisional value so that text drawn before the first layout pass has an orientation;
        // Start or the first SetGameState replaces it.
        _layoutOrientation = isLandscapeInEditor ? ScreenOrientation.LandscapeLeft : ScreenOrientation.Portrait;
        // Runs in Awake so all labels are localized before the first frame is drawn.
        SetLanguage();
    }

    // Use this for initialization
    void Start() {
        // The editor uses the fixed isLandscapeInEditor layout; devices apply the current
        // orientation once and then keep polling it, since no orientation callback is used here.
        if (Application.isEditor)
        {
            SetDefaultLayoutOrientation();
        }
        else
        {
            CheckAndIfNeededChangeOriantation();
            StartCoroutine(TimedOrientationTreatment());
        }
    }
    #endregion
    protected void Update()
    {
        // On Android the back button arrives as Escape, so it too opens the quit-to-desktop
        // question instead of quitting at once.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            QuitRequested(Enums.TheSubjectOfConfirmationQuestion.QUIT_TO_DESKTOP);
        }
    }
    protected void OnDestroy()
    {
        // Ends the endless orientation-polling loop and any running win, loss or game-over
        // sequence together with the object.
        StopAllCoroutines();
    }
    public bool IsHebrew { get { return _isHebrew; } }
    /// <summary>
    /// Rewrites every static label for the current _isHebrew value; it runs from Awake and again
    /// after each language change, so a new label must be added here to follow the language switch.
    /// The sound button is refreshed too because its wording depends on the language.
    /// </summary>
    private void SetLanguage()
    {
            SetFieldText(languageButtonPortraitText, _isHebrew ? "שפה" : "language");
            SetFieldText(languageButtonLandscapeText, _isHebrew ? "שפה" : "language");
            SetFieldText(exitLanguagesButtonText, _isHebrew ? "סגור" : "close");
            SetFieldText(aboutButtonText, _isHebrew ? "אודות" : "about");
            SetFieldText(sportButtonText, _isHebrew ? "ספורט" : "sport");
            SetFieldText(musicButtonText, _isHebrew ? "מוסיקה" : "music");
            SetFieldText(artButtonText, _isHebrew ? "אומנות" : "art");
            SetFieldText(entertaintmentButtonText, _isHebrew ? "בידור" : "entertaintment");
            SetFieldText(natureButtonText, _isHebrew ? "טבע" : "nature");
            SetFieldText(geographyButtonText, _isHebrew ? "גאוגרפיה" : "geography");
            SetFieldText(historyButtonText, _isHebrew ? "היסטוריה" : "history");
            SetFieldText(closeSubCategoriesButtonText, _isHebrew ? "סגור" : "close");
            SetFieldText(randomCategoryButtonText, _isHebrew ? "קטגוריה אקראית" : "random category");
            SetFieldText(closeAboutButtonText, _isHebrew ? "סגור" : "close");
            SetFieldText(YesButtonText, _isHebrew ? "כן" : "yes");
            SetFieldText(NoButtonText, _isHebrew ? "לא" : "no");
            SetFieldTextWithSpacing(riddlesLeftText, _isHebrew ? "נותר" : "left");
            SetFieldTextWithSpacing(riddlesWonText, _isHebrew ? "ניצחונות" : "won");
            SetFieldTextWithSpacing(riddlesLostText, _isHebrew ? "הפסדים" : "lost");
            SetFieldTextWithSpacing(riddlesStreakText, _isHebrew ? "רצוף" : "streak");
            SetFieldTextWithSpacing(backToMenuText, _isHebrew ? "תפריט ראשי" : "back to menu");
            SetSoundButtonsValue(audioPlayer.IsSoundOn());
    }
    /// <summary>
    /// Statistics and toolbar labels get wide tracking in English (8) but almost none in Hebrew
    /// (1), then the shared font rules apply.
    /// </summary>
    public void SetFieldTextWithSpacing(TextMeshProUGUI field, string value)
    {
        field.characterSpacing = _isHebrew ?1:8;
        SetFieldText(field, value);
    }
    /// <summary>
    /// Every localized label goes through here so the font asset, style and direction always agree
    /// with the text: Hebrew gets its own font, normal weight and right-to-left rendering, English
    /// gets bold, and both add the upper-case flag.
    /// </summary>
    public void SetFieldText(TextMeshProUGUI field, string value)
    {
        field.font = _isHebrew ? hebrewFont : englishFont;
        field.fontStyle = _isHebrew ? FontStyles.Normal : FontStyles.Bold;
        field.fontStyle |= FontStyles.UpperCase;
        field.isRightToLeftText = _isHebrew;
        field.text = value;
    }
    /// Function for changing the circumstances according to relevancy to gamestate
    public IEnumerator SetGameState(Enums.GameState newGameState)
    {
        // This is an iterator, so callers must run it with StartCoroutine; calling it directly
        // does nothing. The current state is recorded first so QuitRequested can remember it.
        _currentGameState = newGameState;
        DisplayCanvasRelevantForGameState(newGameState);

        if (newGameState == Enums.GameState.MENU)
        {

            InitializeMenu();

        }
        else if (newGameState == Enums.GameState.IN_GAME)
        {
            InitializeInGame();
        }
        else if (newGameState == Enums.GameState.RIDDLE_WON  ||   newGameState == Enums.GameState.RIDDLE_LOST )
        {
          // Started without waiting, so the layout below is applied at once while the win or loss
          // animation keeps running.
          StartCoroutine( RiddleFinished(newGameState, true));
        }
        else if (newGameState == Enums.GameState.GAME_FINISHED_RIDDLE_WON   ||   newGameState == Enums.GameState.GAME_FINISHED_RIDDLE_LOST )
        {
            // Waited on, so the layout at the end runs only after the whole game-over sequence has
            // finished.
            yield return StartCoroutine(GameOver(newGameState));
        }
        else if (newGameState == Enums.GameState.CONFIRMATION_QUESTION)
        {
            aboutCanvas.enabled = false;
        }
        else if (newGameState == Enums.GameState.ABOUT)
        {
            InitializeAbout();
        }
        // Reapplied after every state change, so that elements created or moved by the state setup
        // (the alphabet, the statistics panel) get the placement for the current orientation.
        SetLayoutForCurrentOrientation();
    }
    /// Flips weather to show or hide each of the relavent canvas according to current gamestate
    public void DisplayCanvasRelevantForGameState(Enums.GameState newGameState)
    {
        // Each listed state enables exactly one of the five canvases and disables the rest; the
        // riddle-finished and game-over states share the in-game canvas. A state with no branch
        // here leaves every canvas as it was.
        if (newGameState == Enums.GameState.MENU)
        {
            menuCanvas.enabled = true;
            inGameCanvas.enabled = false;
            confirmationCanvas.enabled = false;
            aboutCanvas.enabled = false;
            subCategoriesCanvas.enabled = false;
        }
        else if (newGameState == Enums.GameState.IN_GAME || newGameState == Enums.GameState.RIDDLE_WON || newGameState == Enums.GameState.RIDDLE_LOST || newGameState == Enums.GameState.GAME_FINISHED_RIDDLE_WON || newGameState == Enums.GameState.GAME_FINISHED_RIDDLE_LOST)
        {
            menuCanvas.enabled = false;
            inGameCanvas.enabled = true;
            confirmationCanvas.enabled = false;
            aboutCanvas.enabled = false;
            subCategoriesCanvas.enabled = false;
        }
        else if (newGameState == Enums.GameState.CONFIRMATION_QUESTION)
        {
            menuCanvas.enabled = false;
            inGameCanvas.enabled = false;
            confirmationCanvas.enabled = true;
            aboutCanvas.enabled = false;
            subCategoriesCanvas.enabled = false;
        }
        else if (newGameState == Enums.GameState.ABOUT)
        {
            menuCanvas.enabled = false;
            inGameCanvas.enabled = false;
            confirmationCanvas.enabled = false;
            aboutCanvas.enabled = true;
            subCategoriesCanvas.enabled = false;
        }
        else if (newGameState == Enums.GameState.SUB_CATEGORIES)
        {
            menuCanvas.enabled = false;
            inGameCanvas.enabled = false;
            confirmationCanvas.enabled = false;
            aboutCanvas.enabled = false;
            subCategoriesCanvas.enabled = true;
        }
    }
    public void ToggleShowAboutCanvas(bool isAboutOn)
    {
        // A false argument returns to the menu through the full SetGameState path, so the menu
        // cleanup runs as well.
        StartCoroutine(SetGameState(isAboutOn  ? Enums.GameState.ABOUT : Enums.GameState.MENU));
    }
    public void QuitSubCategories()
    {
        StartCoroutine(SetGameState(Enums.GameState.MENU));
    }
    private void InitializeAbout()
    {
            // Filled each time the about screen opens rather than once in Awake.
            versionNumber.GetComponent<TextMeshProUGUI>().text = "1.4";
            homepageUrl.GetComponent<TextMeshProUGUI>().text = "www.riddlegame.example";
    }
    public void GoToHomepage()
    {
        Application.OpenURL("http://www.riddlegame.example");
    }
    // Initialization for menu state
    private void InitializeMenu()
    {
        // Menu cleanup removes the in-game alphabet, hides the hangman and the next button, and
        // destroys the freed-hangman object left by a won riddle, so a new game starts from an
        // empty board.
        SetSoundButtonsValue(audioPlayer.IsSoundOn());
        _alphabetScript.DeleteAlphabet();
        uiHangman.SetActive(false);
        nextRiddleButton.SetActive(false);
        Destroy(_uiHangmanFree);
    }
    //Initialization for in-game state
    private void InitializeInGame()
    {
        // The alphabet is created again on each entry to IN_GAME and deleted in InitializeMenu, so
        // these two calls must stay paired.
        _alphabetScript.Create(_inGameCanvasTransform, _gameManager);
        uiHangman.SetActive(true);
    }
    /// Activated when clicked toggle sound button, toggles the sound and updates the sound button text accordingly
    public void ToggleSound()
    {
        // AudioPlayer flips its own state and returns the new value, which the label then shows.
        bool isSoundOn = audioPlayer.ToggleSound();
        SetSoundButtonsValue(isSoundOn);
    }
    private void SetSoundButtonsValue(bool isSoundOn)
    {
        if (_isHebrew)
        {
            SetFieldTextWithSpacing(soundButtonText, isSoundOn ? "צליל: דלוק" : "צליל: כבוי");
        }
        else
        {
            SetFieldTextWithSpacing(soundButtonText, isSoundOn ? "SOUND: ON" : "SOUND: OFF");
        }
    }
    /// Functionality for destroying the gameobject the script is attached to
    public void DestroyCurrentGameObject()
    {
        Destroy(this.gameObject);
    }
    public void ResetOutput()
    {
        nextRiddleButton.SetActive(false);
        Destroy(_uiHangmanFree);
        _alphabetScript.ChangeInteractability(true);
        _uiRiddleScript.ResetOutput();
        _uiHangmanImage.sprite = hangmanStages[0];
        _statisticsAnimator.enabled = false;
    }

    public void PlayButtonClickedSound()
    {
        // The click sound reuses the GameState enum as a clip key, as do all soundToPlay
        // parameters below.
        audioPlayer.playClip(Enums.GameState.BUTTON_CLICKED);
    }

    // Variations on GenerateOutput. All different variations of it  passes as many variables to GenerateOutput as needed to play sounds, display riddle text and images, and change the statistics
    public void GenerateOutput(List<Category> subCategories)
    {
        // Sub-category buttons are built by the SubCategories script, which receives both
        // GameManager and this manager.
        _subCategoriesScript.Generate(subCategories, _gameManager, this);
    }
    public void GenerateOutput(string riddleText)
    {
        // Riddle text is drawn on the in-game canvas using the current _layoutOrientation.
        _uiRiddleScript.DrawOutputText(riddleText, _inGameCanvasTransform, _layoutOrientation, this);
    }
    public void GenerateOutput(Enums.GameState soundToPlay)
    {
        audioPlayer.playClip(soundToPlay);
    }
    public void GenerateOutput(string riddleText, Enums.GameState soundToPlay)
    {
        audioPlayer.playClip(soundToPlay);
        _uiRiddleScript.DrawOutputText(riddleText, _inGameCanvasTransform, _layoutOrientation, this);
    }
    public void GenerateOutput(int hangmanStage, Enums.GameState soundToPlay)
    {
        audioPlayer.playClip(soundToPlay);
        // hangmanStage indexes hangmanStages directly, so a value past the end of the list throws.
        _uiHangmanImage.sprite = hangmanStages[hangmanStage];
    }
    public void GenerateOutput(string riddleText, PlayerStatistics playerStatistics, Enums.GameState soundToPlay)
    {
        audioPlayer.playClip(soundToPlay);
        GenerateOutput(playerStatistics);
        _uiRiddleScript.DrawOutputText(riddleText, _inGameCanvasTransform, _layoutOrientation, this);
    }
    public void GenerateOutput(string riddleText, PlayerStatistics playerStatistics, int hangmanStage)
    {
        _uiHangmanImage.sprite = hangmanStages[hangmanStage];
        GenerateOutput(playerStatistics);
        _uiRiddleScript.DrawOutputText(riddleText, _inGameCanvasTransform, _layoutOrientation, this);
    }
    public void GenerateOutput(int hangmanStage)
    {
        _uiHangmanImage.sprite = hangmanStages[hangmanStage];
    }
    public void GenerateOutput(int hangmanStage, PlayerStatistics playerStatistics, Enums.GameState soundToPlay)
    {
        audioPlayer.playClip(soundToPlay);
        GenerateOutput(playerStatistics);
        _uiHangmanImage.sprite = hangmanStages[hangmanStage];
    }
    public void GenerateOutput(string riddleText, PlayerStatistics playerStatistics, int hangmanStage, Enums.GameState soundToPlay)
    {
        // The order here is sound, riddle text, hangman image, then statistics, each handed to the
        // single-purpose overload.
        audioPlayer.playClip(soundToPlay);
        GenerateOutput(riddleText);
        GenerateOutput(hangmanStage);
        GenerateOutput(playerStatistics);
    }
    public void GenerateOutput(PlayerStatistics playerStatistics)
    {
        // Copies the four counters from PlayerStatistics into their labels; the labels only hold
        // numbers, so no localization is applied.
        _numberOfRiddlesLeftTextMesh.text = playerStatistics.GetRiddlesLeft().ToString();
        _numberOfRiddlesWonTextMesh.text = playerStatistics.GetRiddlesWon().ToString();
        _numberOfRiddlesWonInStreakTextMesh.text = playerStatistics.GetRiddlesWonStreak().ToString();
        _numberOfRiddlesLostTextMesh.text = playerStatistics.GetRiddlesLost().ToString();
    }
    // function for handiling the end of the riddle
    private IEnumerator RiddleFinished(Enums.GameState riddleState, bool isNextButtonShown)
    {
        // Letter buttons are locked first so no guess can be made while the ending animation
        // plays.
        _alphabetScript.ChangeInteractability(false);
        // The coroutine is started by method name, so renaming RiddleWon or RiddleLost breaks this
        // at runtime rather than at compile time.
        yield return StartCoroutine(riddleState == Enums.GameState.RIDDLE_WON ? "RiddleWon" : "RiddleLost");
        // GameOver passes false, so the last riddle ends without a next button.
        nextRiddleButton.SetActive(isNextButtonShown? true: false);
    }
    // subjecting Hangman to the hangman lost animation
    private IEnumerator RiddleLost()
    {
        // Enabling the component starts the animation; the wait ends only once the component is no
        // longer active and enabled, so whatever finishes the animation must disable it or its
        // object.
        _riddleLostAnimation.enabled = true;
        yield return new WaitUntil( () => {  return !_riddleLostAnimation.isActiveAndEnabled; } );
    }
    // subjecting Hangman to the hangman won animation
    private IEnumerator RiddleWon()
    {
        // Stage 1 is shown together with a freed-hangman instance parented to the hangman; the
        // instance is kept in _uiHangmanFree so ResetOutput or InitializeMenu can destroy it
        // later.
        _uiHangmanImage.sprite = hangmanStages[1];
        _uiHangmanFree = Instantiate(uiHangmanFreePrefab, _uiHangmanTransform);
        var riddleWonAnimation = _uiHangmanFree.GetComponent<RiddleWonAnimation>();
        // Resumes only once the RiddleWonAnimation component on the new instance becomes disabled.
        yield return new WaitUntil( () => {  return !riddleWonAnimation.enabled; } );
    }
    // function for handling the last riddle
    private IEnumerator GameOver(Enums.GameState gamestate)
    {
        // Centers the statistics panel and scales it by 2.5 as a final score display; SetGameState
        // reapplies the orientation layout after this coroutine ends, which sets pivot, anchors
        // and scale back to the normal placement.
        _statisticsTransform.pivot = new Vector2(0.5f, 0.5f);
        _statisticsTransform.anchorMin = new Vector2(0.5f, 0.5f);
        _statisticsTransform.anchorMax = new Vector2(0.5f, 0.5f);
        _statisticsTransform.localScale = new Vector2(2.5f, 2.5f);

        yield return StartCoroutine(RiddleFinished(gamestate == Enums.GameState.GAME_FINISHED_RIDDLE_WON ? Enums.GameState.RIDDLE_WON : Enums.GameState.RIDDLE_LOST, false));
        // Requires a CanvasGroup on the in-game canvas; dimming it to 0.3 and disabling the
        // toolbar and letters keeps input blocked while the firework plays.
        inGameCanvas.GetComponent<CanvasGroup>().alpha = 0.3f;
        ChangeToolbarInteractability(false);
        _alphabetScript.ChangeInteractability(false);
        uiHangman.SetActive(false);
        // The firework is created at the scene root rather than under a canvas and is destroyed
        // after a fixed seven seconds, whatever its own length.
        GameObject firework = Instantiate(fireworkPrefab);
        yield return new WaitForSeconds(7);
        Destroy(firework);
        // Hangman, opacity and toolbar come back, but the letter buttons stay locked until
        // ResetOutput enables them again.
        uiHangman.SetActive(true);
        inGameCanvas.GetComponent<CanvasGroup>().alpha = 1;
        ChangeToolbarInteractability(true);
    }
    /// Fucntion for chaning interactability for toolbar buttons in the statistics panel
    private void ChangeToolbarInteractability(bool isInteractable)
    {
        // GetComponentsInChildren also returns the wrapper itself and deeper descendants, so the
        // parent check limits the change to direct children, each of which must carry a Toggle.
        RectTransform[] children = toolbarWrapper.GetComponentsInChildren<RectTransform>();
        foreach (var child in children)
        {
            if (child.parent == toolbarWrapper.transform)
            {
                child.GetComponent<Toggle>().interactable = isInteractable;
            }
        }
    }
    // for apps monetizations, shows ad
    public void ShowAd(GoogleMobileAds.Api.InterstitialAd interstitial)
    {
        // Only shows an interstitial the caller has already created; no loading happens here.
        interstitial.Show();
    }

    /// Fuction for returning the answer the player accepted to the quit confaimation question
    public void ConfirmationAnswer(bool isToQuitApproved)
    {
        // On yes, the remembered subject picks between returning to the menu and quitting; on no,
        // only the canvases of the earlier state are shown again, and _currentGameState stays
        // CONFIRMATION_QUESTION.
        if (isToQuitApproved)
        {
            if (_confirmationQuestionSubject == Enums.TheSubjectOfConfirmationQuestion.BACK_TO_MENU)
        {
            BackToMenu();
        }
        else if (_confirmationQuestionSubject == Enums.TheSubjectOfConfirmationQuestion.QUIT_TO_DESKTOP)
        {
            QuitAplication();
        }
        }
        else
        {
            DisplayCanvasRelevantForGameState(_previousGameState);
        }
        
    }
    /// Fucntion for when the player asks to quit and have returned to menu , with an option to cancel his clicked intention
    public void QuitBackToMenuRequested()
    {
        QuitRequested(Enums.TheSubjectOfConfirmationQuestion.BACK_TO_MENU);
    }
    /// Varifies the true action asked by user, checks current gamestate to remember in case of u-turn, and displays relevant game state for confirmation question canvas
    private void QuitRequested(Enums.TheSubjectOfConfirmationQuestion subject)
    {
        // If the question is already the current state (Escape pressed twice, or pressed again
        // after a cancel), the earlier state is kept so that cancelling still returns to the real
        // screen.
        if (_currentGameState != Enums.GameState.CONFIRMATION_QUESTION)
        {
            _previousGameState = _currentGameState;
        }
        _confirmationQuestionSubject = subject;
        string confimationQuestionText;
        if (IsHebrew)
        { confimationQuestionText = subject == Enums.TheSubjectOfConfirmationQuestion.BACK_TO_MENU ? "האם אתה בטוח שברצונך לחזור לתפריט הראשי?" : "האם אתה בטוח שברצונך לצאת מהאפליקציה?"; }
        else
        { confimationQuestionText = subject == Enums.TheSubjectOfConfirmationQuestion.BACK_TO_MENU ? "ARE YOU SURE YOU WANT TO QUIT TO MENU?" : "ARE YOU SURE YOU WANT TO QUIT HANGMAN?"; }
        SetFieldText(confirmationQuestion.GetComponent<TextMeshProUGUI>(), confimationQuestionText);
        // Hebrew uses a smaller size (45 against 50); it is set after SetFieldText, which leaves
        // the font size alone.
        confirmationQuestion.GetComponent<TextMeshProUGUI>().fontSize = _isHebrew ? 45 : 50;
        StartCoroutine(SetGameState(Enums.GameState.CONFIRMATION_QUESTION));
    }
    /// Function to separate between the complex action of sensing the intention of quitting, from the actual event of sending the user of the game to menu
    private void BackToMenu()
    {
        // Goes through SetGameState so InitializeMenu clears the game board.
        StartCoroutine(SetGameState(Enums.GameState.MENU));
    }
    /// Function to separate between the complex action of sensing the intention of quitting, from the actual event of quitting the game
    private void QuitAplication()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }
    /// refreshes the screen orientation every 0.25s
    private IEnumerator TimedOrientationTreatment()
    {
        // Runs for the object's whole lifetime; the 0.25 second period bounds how long a rotation
        // takes to show in the UI.
        while (true)
        {
            yield return new WaitForSeconds(0.25f);
            // checks to see if the orientation changed, and calls the relevant flow accordingly
            CheckAndIfNeededChangeOriantation();
        }
    }
    private void SetLayoutForCurrentOrientation()
    {
        // In the editor the layout always follows isLandscapeInEditor, so editor runs never switch
        // layouts; on devices the last chosen layout is reapplied, and reading the screen is left
        // to the polling loop.
        if (Application.isEditor)
        {
            SetDefaultLayoutOrientation();
        }
        else if (_layoutOrientation == ScreenOrientation.Landscape || _layoutOrientation == ScreenOrientation.LandscapeLeft || _layoutOrientation == ScreenOrientation.LandscapeRight)
        {
            UseLandscapeLayout();
        }
        else
        {
            UsePortraitLayout();
        }
    }
    private void SetDefaultLayoutOrientation()
    {
        if (isLandscapeInEditor)
        {
            UseLandscapeLayout();
        }
        else
        {
            UsePortraitLayout();
        }
    }
    /// Function for checking if current orientation is the one previously tested on. If the orientation changed, it will call the relevant flow.
    private void CheckAndIfNeededChangeOriantation()
    {
        //checks to see if the orientation changed since last time, which means user used the device's rotation
        if (_previousOrientation != Screen.orientation)
        {
            // checks if current orientation is landscape
            if (Screen.orientation == ScreenOrientation.Landscape || Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
            {
                UseLandscapeLayout();
            }
            // otherwise , the current orientation is portrait
            else if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
            {
                UsePortraitLayout();
            }
            // Recorded even when the value matches neither branch, so the current layout stays
            // until a portrait or landscape value appears.
            _previousOrientation = Screen.orientation;
        }
    }
    private void UseLandscapeLayout()
    {
        // Every landscape layout is stored as LandscapeLeft whichever side the device reports, and
        // subscribers are notified before the menu elements below are moved.
        _layoutOrientation = ScreenOrientation.LandscapeLeft;
        LayoutOrientationChanged(_inGameCanvasTransform, _layoutOrientation);

        // Only one of the two language-button sets is active per layout; HighlightChosenLanguage
        // colors both, so either is right when it becomes visible.
        changeLanguageLandscape.SetActive(true);
        languagesLandscape.SetActive(true);
        languagesPortrait.SetActive(false);
        changeLanguagePortrait.SetActive(false);

        // Equal anchorMin and anchorMax pin an element to one point given as a fraction of its
        // parent: here the logo sits at 35% of the width and half the height, left of the
        // categories at 93%.
        _logoTransform.anchorMin = new Vector2(0.35f, 0.5f);
        _logoTransform.anchorMax = new Vector2(0.35f, 0.5f);
        _logoTransform.localScale = new Vector2(10, 10);

        _categoriesWrapperTransform.anchorMin = new Vector2(0.93f, 0.5f);
        _categoriesWrapperTransform.anchorMax = new Vector2(0.93f, 0.5f);
        _categoriesWrapperTransform.localScale = new Vector2(1, 1);
        // The direct category buttons get a top-right pivot (1,1) in landscape and a centered one
        // in portrait, which changes the corner their positions refer to.
        ChangePivotForGameObjectChildren(categoriesWrapper, 1, 1);

        _aboutButtonTransform.localScale = new Vector2(1f, 1f);

        // When Common.IsAlmostRectangleAspectRatio() is true, the hangman is raised from 35% to
        // 40% of the canvas height.
        float hangManYPosition = Common.IsAlmostRectangleAspectRatio() ? 0.4f : 0.35f;
        _uiHangmanTransform.anchorMin = new Vector2(0.5f, hangManYPosition);
        _uiHangmanTransform.anchorMax = new Vector2(0.5f, hangManYPosition);
        _uiHangmanTransform.localScale = new Vector2(5f, 5f);

        _toolbarWrapperTransform.anchorMin = new Vector2(0.02f, 0.25f);
        _toolbarWrapperTransform.anchorMax = new Vector2(0.02f, 0.25f);
        _toolbarWrapperTransform.localScale = new Vector2(1f, 1f);

        // The statistics panel is anchored by its left edge at 5% of the width in landscape and by
        // its top-right corner at 95%/98% in portrait; GameOver overrides this for a while with a
        // centered pivot.
        _statisticsTransform.pivot = new Vector2(0, 0.5f);
        _statisticsTransform.anchorMin = new Vector2(0.05f, 0.5f);
        _statisticsTransform.anchorMax = new Vector2(0.05f, 0.5f);
        _statisticsTransform.localScale = new Vector2(1.25f, 1.25f);
        _confirmationQuestionTransform.localScale = new Vector2(1f, 1f);

        // Only the about panel's upper anchor changes, putting its top edge at half the height in
        // landscape and 30% in portrait, while anchorMin keeps its scene value.
        _aboutPanelTransform.anchorMax = new Vector2(1f, 0.5f);
        _closeButtonTransform.localScale = new Vector2(1f, 1f);

    }
    private void UsePortraitLayout()
    {
        // Portrait is also the fallback for every non-landscape value in
        // SetLayoutForCurrentOrientation.
        _layoutOrientation = ScreenOrientation.Portrait;
        LayoutOrientationChanged(_inGameCanvasTransform, _layoutOrientation);

        changeLanguageLandscape.SetActive(false);
        languagesLandscape.SetActive(false);
        languagesPortrait.SetActive(true);
        changeLanguagePortrait.SetActive(true);

        _logoTransform.anchorMin = new Vector2(0.5f, 0.8f);
        _logoTransform.anchorMax = new Vector2(0.5f, 0.8f);
        _logoTransform.localScale = new Vector2(14, 14);

        _categoriesWrapperTransform.anchorMin = new Vector2(0.5f, 0.3f);
        _categoriesWrapperTransform.anchorMax = new Vector2(0.5f, 0.3f);
        // Constants.PORTRAIT_SCALE is shared by the categories, about button, toolbar and close
        // button, so changing it resizes all four together.
        _categoriesWrapperTransform.localScale = Constants.PORTRAIT_SCALE;
        ChangePivotForGameObjectChildren(categoriesWrapper, 0.5f, 0.5f);

        _aboutButtonTransform.localScale = Constants.PORTRAIT_SCALE;

        // On near-rectangle aspect ratios the hangman moves from 50% to 42% of the height and its
        // scale drops from 8 to 7.
        float hangManYPosition = Common.IsAlmostRectangleAspectRatio() ? 0.42f : 0.5f;
        _uiHangmanTransform.anchorMin = new Vector2(0.5f, hangManYPosition);
        _uiHangmanTransform.anchorMax = new Vector2(0.5f, hangManYPosition);
        float hangmanPortraitScale = Common.IsAlmostRectangleAspectRatio() ? 7f : 8f;
        _uiHangmanTransform.localScale = new Vector2(hangmanPortraitScale, hangmanPortraitScale);

        _toolbarWrapperTransform.anchorMin = new Vector2(0.03f, 0.98f);
        _toolbarWrapperTransform.anchorMax = new Vector2(0.03f, 0.98f);
        _toolbarWrapperTransform.localScale = Constants.PORTRAIT_SCALE;

        _statisticsTransform.pivot = new Vector2(1, 1);
        _statisticsTransform.anchorMin = new Vector2(0.95f, 0.98f);
        _statisticsTransform.anchorMax = new Vector2(0.95f, 0.98f);
        _statisticsTransform.localScale = new Vector2(1.9f, 1.9f);
        _confirmationQuestionTransform.localScale = new Vector2(1.9f, 1.9f);

        _aboutPanelTransform.anchorMax = new Vector2(1f, 0.3f);
        _closeButtonTransform.localScale = Constants.PORTRAIT_SCALE;

    }
    private void ChangePivotForGameObjectChildren(GameObject parentGameObject, float pivotNewX, float pivotNewY)
    {
        RectTransform[] children;
        // Same direct-children filter as ChangeToolbarInteractability: the parent itself and
        // grandchildren are also returned and are skipped.
        children = parentGameObject.GetComponentsInChildren<RectTransform>();
        foreach (var child in children)
        {
            if (child.parent == parentGameObject.transform)
            {
                child.pivot = new Vector2(pivotNewX, pivotNewY);
            }
        }
    }
    #region LANGUAGE
    public void ChangeLnaguageClicked()
    {
        // Highlighting on open makes the current language visible even when Awake took it from the
        // system language.
        languagePanel.SetActive(true);
        HighlightChosenLanguage();
    }
    public void ExitChangeLnaguageClicked()
    {
        languagePanel.SetActive(false);
    }
    public void LanguageChosen(int languageId)
    {
        // Id 1 selects Hebrew and every other id English; the choice is saved first, then labels
        // are rebuilt and the panel is closed.
        _isHebrew = 1 == languageId? true: false;
        PlayerPrefs.SetString("Language", _isHebrew ? "Hebrew" : "English");
        HighlightChosenLanguage();
        SetLanguage();
        ExitChangeLnaguageClicked();
    }
    private void HighlightChosenLanguage()
    {
        // The chosen language's label in both the portrait and landscape sets gets one color, and
        // the other language's label gets the other.
        englishButtonPortraitText.color = !_isHebrew ? new Color(240, 240, 0, 255) : new Color(255, 255, 255, 255);
        hebrewButtonPortraitText.color = _isHebrew ? new Color(240, 240, 0, 255) : new Color(255, 255, 255, 255);

        englishButtonLandscapeText.color = !_isHebrew ? new Color(240, 240, 0, 255) : new Color(255, 255, 255, 255);
        hebrewButtonLandscapeText.color = _isHebrew ? new Color(240, 240, 0, 255) : new Color(255, 255, 255, 255);
    }
    #endregion
}
