/*
 * Runs each feature of the game end to end: a Program is launched into the scene, typed commands
 * go to it, and the tests read its screen text and the console lines printed on the way. Every
 * test gets its own settings file, a captured console and a freshly cleared scene. The assembly
 * attribute keeps tests from running in parallel, because the scene, the console and the
 * environment variable are shared across the whole process.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job of the game, driven through the start's scene with typed commands.</summary>
public class Jobs : IDisposable
{
    private readonly TextWriter _console = Console.Out;
    private readonly StringWriter _output = new StringWriter();
    private Program _program;

    public Jobs()
    {
        // The launch language follows LANG, so English is set before each launch unless a test
        // picks another language.
        Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
        // A new file per test keeps a saved language from carrying over into the next test.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Console.SetOut(_output);
        Launch();
    }

    public void Dispose()
    {
        // Destroys what the test left in the static scene and restores the real console.
        PlayerLoop.Clear();
        Console.SetOut(_console);
    }

    private void Launch()
    {
        // Clearing first lets a test launch again and find one fresh scene, not two.
        PlayerLoop.Clear();
        _program = new Program();
        _program.Pass(1);
    }

    /// <summary>What the commands printed: the stand-ins' lines and the screens.</summary>
    private string Play(params string[] commands)
    {
        // Emptied first, so the result is only what these commands printed. Do and Pass do not
        // empty it, so reading _output after them gives everything printed since the last Play.
        _output.GetStringBuilder().Clear();
        foreach (var command in commands)
        {
            _program.Command(command);
        }
        return _output.ToString();
    }

    private string Screen => _program.Screen();

    /// <summary>
    /// Joins the texts of every TextMeshProUGUI under the riddle panel with spaces.
    /// </summary>
    private string Riddle => string.Join(" ", _program.scene.uiManager.uiRiddle.GetComponentsInChildren<TMPro.TextMeshProUGUI>().Select(t => t.text));

    /// <summary>The river that the riddle on the screen hides: Nile, Amazon and Mississippi differ in length.</summary>
    private string River => new[] { "NILE", "AMAZON", "MISSISSIPPI" }.First(river => river.Length == Riddle.Length);

    /// <summary>
    /// Each letter goes once: MISSISSIPPI sends only M, I, S and P, four commands.
    /// </summary>
    private string Guess(IEnumerable<char> letters) => Play(letters.Distinct().Select(letter => letter.ToString()).ToArray());

    // None of these letters is in a river's name.
    private string Lose() => Guess("QWXJVK");

    [Fact]
    public void LaunchOnAHebrewSystemShowsHebrewLabelsRightToLeft()
    {
        Environment.SetEnvironmentVariable("LANG", "he_IL.UTF-8");
        Launch();
        Assert.StartsWith("== menu ==", Screen);
        Assert.Contains("[ספורט|sport]", Screen);
        Assert.Contains("[אודות|about]   (right to left, Hebrew font)", Screen);
    }

    [Fact]
    public void ChangeLanguageRelabelsSavesAndClosesThePanel()
    {
        Play("language");
        Assert.Contains("[*English*|English] [עברית|Hebrew]", Screen);
        Play("hebrew");
        Assert.DoesNotContain("עברית", Screen);
        Assert.Contains("[טבע|nature]", Screen);
        Assert.Equal("צליל: דלוק", _program.scene.uiManager.soundButtonText.text);
        // Launching again with the same settings file shows that the Hebrew choice was saved.
        Launch();
        Assert.Contains("[שפה|changeLanguagePortrait]   (right to left, Hebrew font)", Screen);
    }

    [Fact]
    public void AboutShowsVersionOpensHomepageAndCloses()
    {
        Play("about");
        Assert.Contains("== about ==\n1.4\n[www.riddlegame.example|homepage]", Screen);
        Assert.Contains("open http://www.riddlegame.example", Play("homepage"));
        Play("close");
        Assert.StartsWith("== menu ==", Screen);
    }

    [Fact]
    public void BackKeyAsksNoReturnsYesQuits()
    {
        Play("music", "back");
        Assert.Contains("ARE YOU SURE YOU WANT TO QUIT HANGMAN?", Screen);
        Play("no");
        Assert.StartsWith("== sub-categories ==", Screen);
        Play("back", "yes");
        Assert.True(_program.quit);
    }

    [Fact]
    public void RotatingSwitchesLayoutsAndLaysTheLettersOutAgainWithinAQuarterSecond()
    {
        Play("geography", "rivers");
        // In portrait the letter buttons take three rows, starting with A, J and S.
        Assert.Equal(3, Screen.Split('\n').Count(line => line.StartsWith("[A]") || line.StartsWith("[J]") || line.StartsWith("[S]")));
        // rotate is sent with Do, and the screen is read only after a quarter second has passed.
        _program.Do("rotate");
        _program.Pass(0.25f);
        // In landscape the first row holds A to N, and O starts the second row.
        Assert.Contains("[A] [B] [C] [D] [E] [F] [G] [H] [I] [J] [K] [L] [M] [N]\n[O]", Screen);
        Assert.True(_program.scene.uiManager.changeLanguageLandscape.activeSelf);
        Assert.False(_program.scene.uiManager.changeLanguagePortrait.activeSelf);
    }

    [Fact]
    public void SoundToggleSwitchesLabelAndWhetherClipsPlay()
    {
        Play("geography", "rivers");
        Assert.Contains("sound: click", Play("sound"));
        Assert.Contains("[SOUND: OFF|sound]", Screen);
        // With sound off, neither the guess nor switching sound back on prints a sound line.
        Assert.DoesNotContain("sound:", Play(River.Substring(0, 1), "sound"));
        Assert.Contains("[SOUND: ON|sound]", Screen);
    }

    [Fact]
    public void MainCategoryListsItsSubCategoriesInTheLanguageAndCloses()
    {
        Play("language", "hebrew", "history");
        Assert.Contains("== sub-categories ==\n[מנהיגים]   (right to left, Hebrew font)\n[פלאי עולם]", Screen);
        Play("close");
        Assert.StartsWith("== menu ==", Screen);
    }

    [Fact]
    public void StartingAGameShowsTheHiddenRiddleGallowsAndStatistics()
    {
        string printed = Play("geography", "random category");
        Assert.Contains("analytics: newGame", printed);
        Assert.Contains("ad: blank placeholder loaded", printed);
        // The dot does not match a newline, so exactly one line sits between STREAK and the
        // gallows.
        Assert.Matches("== in game ==\nLEFT 3\nWON 0\nLOST 0\nSTREAK 0\n.*\n<gallows 0>\n_", Screen);
    }

    [Fact]
    public void GuessRevealsARightLetterAndAdvancesTheGallowsOnAWrongOne()
    {
        Play("geography", "rivers");
        char letter = River[0];
        Assert.Contains("sound: letter guessed", Play(letter.ToString()));
        // For NILE and the letter N, this expects N___.
        Assert.Equal(new string(River.Select(c => c == letter ? letter : '_').ToArray()), Riddle.ToUpperInvariant());
        Assert.Contains($"({letter})", Screen);
        Assert.Contains("sound: letter not guessed", Play("Q"));
        Assert.Contains("<gallows 1>", Screen);
    }

    [Fact]
    public void WinAndLoseARiddleCountPlayTheAnimationAndShowNext()
    {
        Play("geography", "rivers");
        Assert.Contains("sound: riddle won", Guess(River));
        Assert.Contains("LEFT 2\nWON 1\nLOST 0\nSTREAK 1", Screen);
        Assert.Contains("<gallows 1>\n<freed figure>", Screen);
        Assert.Contains("[next]\n(A)", Screen);
        Play("next");
        Assert.DoesNotContain("next", Screen);
        // After next, no guessed letter is shown in parentheses.
        Assert.DoesNotMatch(@"\(\w\)", Screen);
        Assert.Contains("sound: riddle lost", Lose());
        Assert.Contains("LEFT 1\nWON 1\nLOST 1\nSTREAK 0", Screen);
        Assert.Equal(River, Riddle.ToUpperInvariant());
        Assert.Contains("<gallows 6>", Screen);
        Assert.Contains("[next]", Screen);
    }

    [Fact]
    public void LastRiddleEndsTheGameWithFireworksTheAdAndANewGame()
    {
        Play("geography", "rivers");
        Lose();
        Play("next");
        Lose();
        Play("next");
        // The third river is won letter by letter, a tenth of a second apart, so the end of the
        // game plays out over the passes that follow.
        foreach (char letter in River.Distinct())
        {
            _program.Do(letter.ToString());
            _program.Pass(0.1f);
        }
        _program.Pass(2);
        Assert.Equal(2.5f, _program.scene.uiManager.statisticsWrapper.GetComponent<RectTransform>().localScale.x);
        Assert.Contains("== in game == (dimmed)", Screen);
        Assert.Contains("== fireworks(Clone) ==", Screen);
        Assert.Contains("analytics: endGame", _output.ToString());
        Assert.DoesNotContain("ad: shown", _output.ToString());
        // The ad is shown only after seven more seconds. Once the fireworks are gone, a new game
        // has begun with three riddles left.
        _program.Pass(7);
        Assert.Contains("ad: shown", _output.ToString());
        Assert.Contains("ad: destroyed", _output.ToString());
        Assert.DoesNotContain("fireworks", Screen);
        Assert.Contains("LEFT 3\nWON 0\nLOST 0", Screen);
    }

    [Fact]
    public void BackToMenuAsksAndYesGoesToTheMenu()
    {
        Play("geography", "rivers", "back to menu");
        Assert.Contains("ARE YOU SURE YOU WANT TO QUIT TO MENU?", Screen);
        Play("no");
        Assert.StartsWith("== in game ==", Screen);
        Play("back to menu", "yes");
        Assert.StartsWith("== menu ==", Screen);
    }

    [Fact]
    public void HebrewGameDrawsHebrewLettersAndRiddleRightToLeft()
    {
        Play("language", "hebrew", "geography", "נהרות");
        Assert.Contains("[ט] [ח] [ז] [ו] [ה] [ד] [ג] [ב] [א]   (right to left, Hebrew font)", Screen);
        // A hidden riddle is a run of underscores, marked right to left.
        Assert.Matches(@"\n_+   \(right to left, Hebrew font\)", Screen);
    }
}
