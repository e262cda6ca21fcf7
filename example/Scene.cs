/*
 * Builds the object hierarchy that a scene would load and fills in UIManager's references. One
 * root object carries the game components, and each canvas is a separate root. The helpers Child,
 * Row, Picture, Text, Statistic, Button and Toggle create named children whose names and texts are
 * what Program prints and matches. Button and Toggle send every click through OnClick, which reads
 * uiManager, so that field is assigned before any button is made.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The scene that the Unity editor would hold: the object that carries GameManager, UIManager and
/// AudioPlayer, the five canvases with what UIManager's fields name, and the clicks wired as the
/// inspector would. Sprites, fonts, clips and prefabs are blank placeholders.
/// </summary>
public class Scene
{
    public readonly GameManager gameManager;
    public readonly UIManager uiManager;

    public Scene()
    {
        var game = new GameObject("game");
        gameManager = game.AddComponent<GameManager>();
        // Assigned before any Button or Toggle call, because OnClick reads this field to add the
        // click sound.
        var ui = uiManager = game.AddComponent<UIManager>();
        var audio = ui.audioPlayer = game.AddComponent<AudioPlayer>();
        game.AddComponent<AudioSource>();
        audio.letterGuessedClip = new AudioClip { name = "letter guessed" };
        audio.letterNotGuessedClip = new AudioClip { name = "letter not guessed" };
        audio.riddleWonClip = new AudioClip { name = "riddle won" };
        audio.riddleLostClip = new AudioClip { name = "riddle lost" };
        audio.buttonClickedClip = new AudioClip { name = "click" };
        ui.englishFont = new TMP_FontAsset { name = "English font" };
        ui.hebrewFont = new TMP_FontAsset { name = "Hebrew font" };
        // Seven stages, "gallows 0" to "gallows 6": one for each wrong-guess count from none up to
        // MAX_WRONG_GUESSES, which is 6.
        ui.hangmanStages = Enumerable.Range(0, Constants.MAX_WRONG_GUESSES + 1).Select(i => new Sprite { name = "gallows " + i }).ToList();

        var menu = Canvas("menu", out ui.menuCanvas);
        ui.logo = Picture("logo", menu);
        // The portrait and landscape copies of the language button share ChangeLnaguageClicked; a
        // command reaches whichever active copy Program finds first.
        ui.changeLanguagePortrait = Button("changeLanguagePortrait", menu, ui.ChangeLnaguageClicked, out ui.languageButtonPortraitText);
        ui.changeLanguageLandscape = Button("changeLanguageLandscape", menu, ui.ChangeLnaguageClicked, out ui.languageButtonLandscapeText);
        ui.languagePanel = Child("languagePanel", menu);
        ui.languagesPortrait = Row("languagesPortrait", ui.languagePanel);
        // Index 0 chooses English and index 1 chooses Hebrew, the same in both rows.
        Button("English", ui.languagesPortrait, () => ui.LanguageChosen(0), out ui.englishButtonPortraitText);
        Button("Hebrew", ui.languagesPortrait, () => ui.LanguageChosen(1), out ui.hebrewButtonPortraitText);
        ui.languagesLandscape = Row("languagesLandscape", ui.languagePanel);
        Button("English", ui.languagesLandscape, () => ui.LanguageChosen(0), out ui.englishButtonLandscapeText);
        Button("Hebrew", ui.languagesLandscape, () => ui.LanguageChosen(1), out ui.hebrewButtonLandscapeText);
        // The language names are written here, each in its own script.
        ui.englishButtonPortraitText.text = ui.englishButtonLandscapeText.text = "English";
        ui.hebrewButtonPortraitText.text = ui.hebrewButtonLandscapeText.text = "עברית";
        Button("close", ui.languagePanel, ui.ExitChangeLnaguageClicked, out ui.exitLanguagesButtonText);
        ui.categoriesWrapper = Row("categoriesWrapper", menu);
        // Each category button passes its own name as the main category, with the spelling shown,
        // "entertaintment" included.
        Button("sport", ui.categoriesWrapper, () => gameManager.MainCategoryChosen("sport"), out ui.sportButtonText);
        Button("music", ui.categoriesWrapper, () => gameManager.MainCategoryChosen("music"), out ui.musicButtonText);
        Button("art", ui.categoriesWrapper, () => gameManager.MainCategoryChosen("art"), out ui.artButtonText);
        Button("entertaintment", ui.categoriesWrapper, () => gameManager.MainCategoryChosen("entertaintment"), out ui.entertaintmentButtonText);
        Button("nature", ui.categoriesWrapper, () => gameManager.MainCategoryChosen("nature"), out ui.natureButtonText);
        Button("geography", ui.categoriesWrapper, () => gameManager.MainCategoryChosen("geography"), out ui.geographyButtonText);
        Button("history", ui.categoriesWrapper, () => gameManager.MainCategoryChosen("history"), out ui.historyButtonText);
        ui.aboutButton = Button("about", menu, () => ui.ToggleShowAboutCanvas(true), out ui.aboutButtonText);

        var inGame = Canvas("in game", out ui.inGameCanvas);
        // Gives the in-game canvas an alpha, which Program reports as dimmed when it is below 1.
        inGame.AddComponent<CanvasGroup>();
        ui.statisticsWrapper = Child("statistics", inGame);
        ui.statisticsWrapper.AddComponent<Animator>();
        // Each number field receives the number object of a statistic row, while the out parameter
        // receives that row's label text.
        ui.numberOfRiddlesLeft = Statistic("left", ui.statisticsWrapper, out ui.riddlesLeftText);
        ui.numberOfRiddlesWon = Statistic("won", ui.statisticsWrapper, out ui.riddlesWonText);
        ui.numberOfRiddlesLost = Statistic("lost", ui.statisticsWrapper, out ui.riddlesLostText);
        ui.numberOfRiddlesWonInStreak = Statistic("streak", ui.statisticsWrapper, out ui.riddlesStreakText);
        // The toolbar row sits inside the statistics object, so it prints after the four statistic
        // rows.
        ui.toolbarWrapper = Row("toolbar", ui.statisticsWrapper);
        Toggle("sound", ui.toolbarWrapper, ui.ToggleSound, out ui.soundButtonText);
        Toggle("back to menu", ui.toolbarWrapper, ui.QuitBackToMenuRequested, out ui.backToMenuText);
        ui.uiHangman = Picture("gallows", inGame);
        // Added disabled so the swing runs only when something enables it; its OnEnable restarts
        // the timer each time.
        ui.uiHangman.AddComponent<RiddleLostAnimation>().enabled = false;
        ui.uiRiddle = Child("riddle", inGame);
        ui.uiRiddle.AddComponent<UIRiddle>();
        // The label is set to the object's own name, so the button prints as [next].
        ui.nextRiddleButton = Button("next", inGame, gameManager.StartNextRiddle, out var nextText);
        nextText.text = "next";
        ui.alphabet = Child("alphabet", inGame);
        ui.alphabet.AddComponent<Alphabet>();

        var confirmation = Canvas("confirmation", out ui.confirmationCanvas);
        // The field receives the question's object, not its text component.
        ui.confirmationQuestion = Text("question", confirmation, out _);
        var answers = Row("answers", confirmation);
        Button("yes", answers, () => ui.ConfirmationAnswer(true), out ui.YesButtonText);
        Button("no", answers, () => ui.ConfirmationAnswer(false), out ui.NoButtonText);

        var about = Canvas("about", out ui.aboutCanvas);
        ui.aboutPanel = Child("aboutPanel", about);
        ui.versionNumber = Text("version", ui.aboutPanel, out _);
        ui.homepageUrl = Text("homepage", ui.aboutPanel, out _);
        // The homepage text gets a Button, so it is listed and clicked like a button and plays the
        // click sound before GoToHomepage.
        OnClick(ui.homepageUrl.AddComponent<Button>().onClick, ui.GoToHomepage);
        ui.closeButton = Button("close", ui.aboutPanel, () => ui.ToggleShowAboutCanvas(false), out ui.closeAboutButtonText);

        var subCategoriesCanvas = Canvas("sub-categories", out ui.subCategoriesCanvas);
        var subCategories = subCategoriesCanvas.AddComponent<SubCategories>();
        // Sub-category buttons are later created under this wrapper; it is added before the random
        // and close buttons, so it prints ahead of them.
        subCategories.subCategoriesWrapper = Child("subCategoriesWrapper", subCategoriesCanvas).GetComponent<RectTransform>();
        // The random choice calls straight into the SubCategories component.
        Button("random category", subCategoriesCanvas, subCategories.RandomCategoryChosen, out ui.randomCategoryButtonText);
        Button("close", subCategoriesCanvas, ui.QuitSubCategories, out ui.closeSubCategoriesButtonText);

        // A prefab is kept under an inactive object, so it never runs; its copies do.
        var prefabs = new GameObject("prefabs");
        prefabs.SetActive(false);
        // Under the inactive "prefabs" root, which has neither Canvas nor Image, Program never
        // prints these.
        ui.uiHangmanPrefab = Picture("gallows", prefabs);
        ui.uiHangmanFreePrefab = Picture("freed figure", prefabs);
        ui.uiHangmanFreePrefab.AddComponent<RiddleWonAnimation>();
        ui.fireworkPrefab = Picture("fireworks", prefabs);
    }

    /// <summary>
    /// Parents the new object under the given parent; an object made with new GameObject and no
    /// parent stays a root.
    /// </summary>
    private static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Canvases get no parent, so each one is a root that Shown can list.
    /// </summary>
    private static GameObject Canvas(string name, out Canvas canvas)
    {
        var gameObject = new GameObject(name);
        canvas = gameObject.AddComponent<Canvas>();
        return gameObject;
    }

    private static GameObject Row(string name, GameObject parent)
    {
        var row = Child(name, parent);
        // The layout group makes Program print the row's children on one line.
        row.AddComponent<HorizontalLayoutGroup>();
        return row;
    }

    private static GameObject Picture(string name, GameObject parent)
    {
        var picture = Child(name, parent);
        // The sprite takes the object's name, so Program prints the picture as <name>.
        picture.AddComponent<Image>().sprite = new Sprite { name = name };
        return picture;
    }

    private static GameObject Text(string name, GameObject parent, out TextMeshProUGUI text)
    {
        var gameObject = Child(name, parent);
        text = gameObject.AddComponent<TextMeshProUGUI>();
        return gameObject;
    }

    /// <summary>A label beside its number, in one row.</summary>
    private static GameObject Statistic(string name, GameObject parent, out TextMeshProUGUI label)
    {
        var row = Row(name, parent);
        // The label is created first in the row, so it prints before the number.
        Text("label", row, out label);
        return Text("number", row, out _);
    }

    private void OnClick(UnityEvent onClick, UnityAction action)
    {
        // The sound listener is added before the action, and listeners run in the order they were
        // added, so the click sound comes first.
        onClick.AddListener(uiManager.PlayButtonClickedSound);
        onClick.AddListener(action);
    }

    private GameObject Button(string name, GameObject parent, UnityAction action, out TextMeshProUGUI label)
    {
        var button = Child(name, parent);
        // The label is a child of the button, so Program's Label finds it as the first text under
        // the button.
        OnClick(button.AddComponent<Button>().onClick, action);
        Text("label", button, out label);
        return button;
    }

    private void Toggle(string name, GameObject parent, UnityAction action, out TextMeshProUGUI label)
    {
        var toggle = Child(name, parent);
        // A Toggle reports through onValueChanged, which Program invokes after flipping isOn.
        OnClick(toggle.AddComponent<Toggle>().onValueChanged, action);
        Text("label", toggle, out label);
    }
}
