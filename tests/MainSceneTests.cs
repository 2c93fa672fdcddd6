/*
 * Runs the main scene in fresh Host processes and checks the looks and the printed output: the
 * starting state, the end of loading, the menu buttons, the music and sound toggles, the
 * screenshot key, the reporter GUI, the spinner and the Escape key. Most assertions take one
 * object's line through Host.Line and match its pos, scale, alpha, text or sprite. The wait steps
 * decide where each look falls within the scene's timed transitions.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MainSceneTests
{
    [Fact]
    public void Start_NamesInTheProcessLanguage_ThemePlays_OnlyLoadingShows_CameraFadesIn()
    {
        // Looks are taken at 0.2 s and 1.2 s. In the first, CameraFade alpha must begin with 0.1
        // to 0.9; in the second, it must end at exactly 0.
        string[] looks = Host.Looks(Host.Run("wait 0.2\nlook\nwait 1\nlook"));
        Assert.Contains("text \"Jigsaw Puzzles\"", Host.Line(looks[0], "LabTittle"));
        Assert.Contains("pos (0, 0, 0)", Host.Line(looks[0], "Loading"));
        foreach (string panel in new[] { "MainMenu", "ShareButtons", "SelectPuzzle" })
            Assert.Contains("pos (-1280, 0, 0)", Host.Line(looks[0], panel));
        Assert.Matches(@"alpha 0\.[1-9]", Host.Line(looks[0], "CameraFade"));
        Assert.EndsWith("alpha 0", Host.Line(looks[1], "CameraFade"));

        // A LANG of es_ES changes the title, and the theme still plays; one look is taken with no
        // wait.
        string spanish = Host.Run("look", lang: "es_ES.UTF-8");
        Assert.Contains("Play Theme", spanish);
        Assert.Contains("text \"Rompecabezas\"", Host.Line(spanish, "LabTittle"));
    }

    [Fact]
    public void Loading_After3SecondsAndAds_ShowsBannerMenuAndShareButtons()
    {
        // Looks at 2.5 s and 4.5 s bracket the end of loading. The ENCENDEMOS line may appear only
        // in the second look.
        string output = Host.Run("wait 2.5\nlook\nwait 2\nlook");
        string[] looks = Host.Looks(output);
        Assert.DoesNotContain("ENCENDEMOS", looks[0]);
        Assert.Contains("ENCENDEMOS", looks[1]);
        Assert.Contains("ADMOB BANNER LOADED", looks[1]);
        Assert.Contains("pos (0, 0, 0)", Host.Line(looks[1], "MainMenu"));
        Assert.Contains("pos (0, 0, 0)", Host.Line(looks[1], "ShareButtons"));
        Assert.Contains("pos (-1280, 0, 0)", Host.Line(looks[1], "Loading"));

        // This removes the whole AdColony app#zone pair. The menu is still expected to be showing
        // by 11 s.
        string noAdColonyCode = Host.WithAdSettings(s => s.Replace("adcolony-app-android#adcolony-zone-android", ""));
        string stuck = Host.Looks(Host.Run("wait 11\nlook", dll: noAdColonyCode)).Single();
        Assert.Contains("pos (0, 0, 0)", Host.Line(stuck, "MainMenu"));
    }

    [Fact]
    public void MainMenu_PlayDifficultyBoxStoreAndHard_EscapeQuitsInTheMenu()
    {
        // The third look follows Photo0 OnClick with no wait, after Hard was chosen.
        string output = Host.Run(Host.ToMenu + "\nsend MainMenu OnButtonPlay\nwait 1.2\nlook\nsend MainMenu OnCloseDifficulty\nwait 0.7\nlook\n" +
            "send MainMenu OnButtonOtherPuzzles\nsend MainMenu OnHard\nwait 1.2\nsend Photo0 OnClick\nlook");
        string[] looks = Host.Looks(output);
        Assert.Contains("AdMob interstitial shown", looks[0]);
        Assert.Contains("scale (1, 1, 1)", Host.Line(looks[0], "DifficultyContainer"));
        Assert.Contains("scale (0, 0, 0)", Host.Line(looks[1], "DifficultyContainer"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev?id=", looks[2]);
        Assert.Contains("pos (-1280, 0, 0)", Host.Line(looks[2], "MainMenu"));
        Assert.Contains("pos (0, 0, 0)", Host.Line(looks[2], "SelectPuzzle"));
        // Hard gives 64 pieces at scale 1.1, against the 9 pieces of the easy puzzle in
        // PuzzleTests.
        Assert.Equal(64, Regex.Matches(looks[2], @"Piece_\S+  pos \S+ \S+ \S+  scale \(1\.1, 1\.1, 1\.1\)").Count);

        string quit = Host.Run(Host.ToMenu + "\nkey Escape\nlook");
        Assert.Contains("Application.Quit", quit);
        // Escape in the menu quits before the look runs, so no look is printed.
        Assert.Empty(Host.Looks(quit));
    }

    [Fact]
    public void MusicAndSound_PauseAndResumeTheme_SilenceEffects_SwitchIcons()
    {
        string output = Host.Run(Host.ToMenu + "\nsend ShareButtons OnButtonMusic\nlook\nsend ShareButtons OnButtonMusic\nsend ShareButtons OnButtonSound\nlook\n" +
            "send MainMenu OnEasy\nwait 1\nsend Photo0 OnClick\nwait 1\ndrop 0_0 PieceContainer_1_1");
        string[] looks = Host.Looks(output);
        Assert.Contains("Pause Theme", looks[0]);
        Assert.EndsWith("sprite button_icon10", Host.Line(looks[0], "ButtonMusic"));
        Assert.Contains("Play Theme", looks[1]);
        Assert.EndsWith("sprite button_icon8", Host.Line(looks[1], "ButtonMusic"));
        Assert.EndsWith("sprite button_icon9", Host.Line(looks[1], "ButtonSound"));
        Assert.DoesNotContain("Play Error", output);
    }

    [Fact]
    public void ScreenShot_KeyK_SavesAPngNamedByTheDate()
    {
        string dir = Host.NewDir();
        // The run gets its own dir so that exactly one screen*.png is found. 0x89 is the first
        // byte of the PNG signature.
        Host.Run("key K", dir: dir);
        string shot = Directory.GetFiles(dir, "screen*.png").Single();
        Assert.Matches(@"screen\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.png$", shot);
        Assert.Equal(0x89, File.ReadAllBytes(shot)[0]);
    }

    [Fact]
    public void ReporterGUI_DrawsTheLogLines()
    {
        string look = Host.Looks(Host.Run(Host.ToMenu + "\nsend Reporter doShow\nlook")).Single();
        Assert.Contains("gui label ENCENDEMOS", look);
    }

    [Fact]
    public void Rotate_Spins100DegreesASecondAboutY()
    {
        string spinner = Host.Line(Host.Looks(Host.Run("wait 2\nlook")).Single(), "Spinner");
        // The angle is parsed with the invariant culture. Two seconds at 100 degrees a second
        // gives 200, and the range up to 210 leaves room for frame timing.
        float y = float.Parse(Regex.Match(spinner, @"rot \(0, ([\d.]+), 0\)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
        Assert.InRange(y, 200, 210);
    }

    [Fact]
    public void StartAppBack_EscapeShowsItsAdThenQuits()
    {
        // The first Escape shows the StartApp ad and prints a look. The second Escape quits before
        // its look, so Single finds one look.
        string output = Host.Run(Host.ToEasyPuzzle + "\nkey Escape\nlook\nkey Escape\nlook");
        Assert.Contains("StartApp interstitial shown", Host.Looks(output).Single());
        Assert.Contains("Application.Quit", output);
    }
}
