using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
    readonly StringWriter output = new();

    public MenuTests()
    {
        Console.SetOut(output);
        // Engine.Start calls PlayerPrefs.Forget, so with the file gone every level value reads as
        // 0 unless a test writes the file first.
        File.Delete(PlayerPrefs.File);
        Program.RegisterScenes();
        // IsSound is static and would otherwise carry a muted state from an earlier test into this
        // one.
        MainMenuNew.IsSound = true;
    }

    static void Open(string scene, int width = 800, int height = 480)
    {
        Engine.Start(width, height, scene);
        Engine.Frame();
    }

    static void Tap(float x, float y)
    {
        Engine.Tap(x, y);
        Engine.Frame();
    }

    static T Script<T>(string objectName) where T : Component => GameObject.Find(objectName).GetComponent<T>();

    /// <summary>Checks that the scene switches once 0.8 s have passed and not before.</summary>
    static void AssertLoadsAfterDelay(string scene)
    {
        string current = Engine.scene;
        Engine.Wait(0.7f);
        Assert.Equal(current, Engine.scene);
        Engine.Wait(0.2f);
        Assert.Equal(scene, Engine.scene);
    }

    int Count(string drawnText) => Engine.drawn.Count(d => d.StartsWith(drawnText));

    [Fact]
    public void MainMenuOpensScaledWithMusic()
    {
        // At 1600 by 960, twice the default screen, the Start button rect is double the (50, 220,
        // 240, 60) that appears at 800 by 480.
        Open("main manu", 1600, 960);
        Assert.Contains("texture MainMenu/bg (0, 0, 1600, 960)", Engine.drawn);
        Assert.Contains("button MainMenu/Start-off (100, 440, 480, 120)", Engine.drawn);
        Assert.True(Script<AudioSource>("MainMenu").isPlaying);
    }

    [Fact]
    public void SoundToggleFlipsOncePerTapAndTheLevelsMenuFollows()
    {
        Open("main manu");
        Tap(750, 30);
        Assert.False(MainMenuNew.IsSound);
        Assert.False(Script<AudioSource>("MainMenu").isPlaying);
        Assert.Contains("sound: Reload", output.ToString());
        Tap(750, 30);
        Assert.True(MainMenuNew.IsSound);
        Assert.True(Script<AudioSource>("MainMenu").isPlaying);
        // The third tap turns sound off again before Play, so the levels menu opens muted.
        Tap(750, 30);
        Tap(100, 240);
        Engine.Wait(1);
        Assert.False(Script<AudioSource>("LevelsMenu").isPlaying);
    }

    [Fact]
    public void PlayLoadsTheLevelsMenuAfterTheClickSound()
    {
        Open("main manu");
        Tap(100, 240);
        // EndsWith shows that the click sound is the last output of the tap frame, before any
        // "scene loaded" line.
        Assert.EndsWith("sound: Reload" + Environment.NewLine, output.ToString());
        AssertLoadsAfterDelay("levelmenu");
    }

    [Theory]
    [InlineData(100, 370, "open URL: https://games.example/developer")]
    [InlineData(100, 300, "share: Elite Commando Special Operation https://games.example/apps/elite-commando-special-operation")]
    [InlineData(750, 430, "quit")]
    public void MenuButtons(float x, float y, string printed)
    {
        Open("main manu");
        Tap(x, y);
        // The click sound and the button's own output are printed in the same frame, in that
        // order.
        Assert.EndsWith("sound: Reload" + Environment.NewLine + printed + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void EscapeOpensTheQuitDialogWithTheAd()
    {
        Open("main manu");
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(CallUnityAd.isShowunityAd);
        Assert.NotNull(GameObject.Find("UnityAd"));
        Assert.Contains("ad: Unity ad", output.ToString());
        Assert.Contains("texture MainMenu/Exit_Mission (0, 0, 800, 480)", Engine.drawn);
        Tap(600, 380);
        Assert.EndsWith("open URL: https://games.example/apps/sniper-shooting-3d" + Environment.NewLine, output.ToString());
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        // The second Escape closes the dialog, and GameObject.Find returns null because it skips
        // inactive objects.
        Assert.False(CallUnityAd.isShowunityAd);
        Assert.Null(GameObject.Find("UnityAd"));
        Assert.Contains("button MainMenu/Start-off (50, 220, 240, 60)", Engine.drawn);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Tap(100, 380);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AboutScreenClosesWithBack()
    {
        Open("main manu");
        var menu = Script<MainMenuNew>("MainMenu");
        menu.showAbout = true;
        Engine.Frame();
        // The whole list is compared, so the about screen must draw nothing but its background and
        // the back button.
        Assert.Equal(new[] { "texture WeaponScreen (0, 0, 800, 480)", "button LevelsMenu/back (10, 9, 104, 39)" }, Engine.drawn);
        Tap(20, 20);
        Assert.False(menu.showAbout);
        Engine.Frame();
        Assert.Contains("button MainMenu/Start-off (50, 220, 240, 60)", Engine.drawn);
    }

    [Fact]
    public void LevelsMenuOpensLevelOneLandscapeAndFollowsTheSoundSetting()
    {
        MainMenuNew.IsSound = false;
        Open("levelmenu");
        Assert.Contains("ad: Heyzap interstitial", output.ToString());
        // The constructor deleted the file, so this line can only come from the levels menu saving
        // during its first frame.
        Assert.Contains("LockedLevel1=1", File.ReadAllLines(PlayerPrefs.File));
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.False(Script<AudioSource>("LevelsMenu").isPlaying);
    }

    [Fact]
    public void LockedLevelDrawsTheLockAndIgnoresATap()
    {
        Open("levelmenu");
        Assert.Contains("button LevelsMenu/locked (290, 129, 180, 139)", Engine.drawn);
        Tap(300, 150);
        Engine.Wait(1);
        Assert.Equal("levelmenu", Engine.scene);
        Assert.DoesNotContain("sound:", output.ToString());
    }

    [Theory]
    [InlineData(50, 3, 0)]
    [InlineData(49, 2, 1)]
    [InlineData(30, 2, 1)]
    [InlineData(29, 1, 2)]
    [InlineData(10, 1, 2)]
    [InlineData(9, 0, 0)]
    public void StarsByScore(int score, int lit, int unlit)
    {
        // The cases mark the edges: 50 lights three stars, 30 to 49 light two, 10 to 29 light one,
        // and below 10 no stars are drawn.
        File.WriteAllLines(PlayerPrefs.File, new[] { "LockedLevel2=1", "level2=" + score });
        Open("levelmenu");
        Assert.Equal(lit, Count("texture on-stars"));
        Assert.Equal(unlit, Count("texture off-stars"));
        Assert.Equal(3, Count("button LevelsMenu/locked"));
    }

    [Fact]
    public void OpenLevelLoadsItsBuildIndexAfterTheClickSound()
    {
        Open("levelmenu");
        Tap(100, 150);
        Assert.EndsWith("activity indicator started (Large)" + Environment.NewLine + "sound: Reload" + Environment.NewLine, output.ToString());
        // The level loads under the name "1" because the stub's LoadLevel(int) names scenes by
        // their number.
        AssertLoadsAfterDelay("1");
    }

    [Fact]
    public void PageTwoDrawsLevelsFiveToEight()
    {
        // No frame runs before Page is set, so the first Start and GUI pass already use page two.
        Engine.Start(800, 480, "levelmenu");
        Script<LevelsMenuScript>("LevelsMenu").Page = 2;
        Engine.Frame();
        var levels = Engine.drawn.Where(d => d.StartsWith("button LevelsMenu/level")).Select(d => d.Split(' ')[1]);
        Assert.Equal(new[] { "LevelsMenu/level5", "LevelsMenu/level6", "LevelsMenu/level7", "LevelsMenu/level8" }, levels);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BackButtonAndEscapeReturnToTheMainMenu(bool escape)
    {
        Open("levelmenu");
        if (escape) Engine.Press(KeyCode.Escape);
        else Engine.Tap(40, 30);
        Engine.Frame();
        Assert.EndsWith("sound: Reload" + Environment.NewLine, output.ToString());
        AssertLoadsAfterDelay("main manu");
    }

    [Fact]
    public void StartLevelShowsTheLoadProgressThenLoadsTheLevel()
    {
        Open("levelmenu");
        var bar = new GameObject("ProgressBar").AddComponent<Renderer>();
        var menu = Script<LevelsMenuScript>("LevelsMenu");
        menu.StartCoroutine(menu.startLevel(3));
        var progress = new System.Collections.Generic.List<float>();
        while (Engine.scene == "levelmenu")
        {
            Engine.Frame();
            progress.Add(bar.material.GetFloat("_Progress"));
        }
        // Each reading trails the load by one 0.25 step, so 1 is never recorded before the scene
        // switches.
        Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, progress);
        Assert.Equal("3", Engine.scene);
    }

    [Fact]
    public void LayoutArithmetic()
    {
        Open("levelmenu", 1920, 1080);
        var levels = Script<LevelsMenuScript>("LevelsMenu");
        Assert.Equal(291, levels.GetHeight(130));
        // At 1920 wide, 60 becomes 144, which is 60 × 1920 / 800.
        Assert.Equal(144, levels.GetWidth(60));
        Assert.Equal(72, levels.GetFontSize(15));
        Open("main manu", 1600, 960);
        var menu = Script<MainMenuNew>("MainMenu");
        // At 1600 by 960, both main-menu results are exactly double their inputs.
        Assert.Equal(480, menu.GetHeight(240));
        Assert.Equal(800, menu.GetWidth(400));
    }
}
