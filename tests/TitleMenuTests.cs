/*
 * Tests the title menu, built and gazed through TitleMenu helpers, and checks the scene or quit
 * each option leads to, its highlight sprites and the dwell restart. The assembly attribute turns
 * off parallel test runs, which every file relies on because EngineLoop and PlayerPrefs are static
 * state that each test resets and reads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TitleMenuTests
{
    [Fact]
    public void Btn2HeldClearsTheBoardAndLoads40()
    {
        EngineLoop.Reset();
        // All 33 board keys are set to 1 so BTN2 can be seen clearing them to 0; the default -1
        // tells a cleared key from a missing one.
        for (int i = 0; i < 33; i++)
        {
            PlayerPrefs.SetInt("B" + i, 1);
        }
        TitleMenu.Gaze(TitleMenu.Build(), "BTN2");
        TitleMenu.Run(15);
        for (int i = 0; i < 33; i++)
        {
            Assert.Equal(0, PlayerPrefs.GetInt("B" + i, -1));
        }
        // Exactly one load, of scene 40, is expected, and the active scene must report it too.
        Assert.Equal(new[] { 40 }, EngineLoop.LoadedScenes);
        Assert.Equal(40, SceneManager.GetActiveScene().buildIndex);
    }

    [Theory]
    [InlineData("BTN1", 1)]
    [InlineData("BTN3", 41)]
    [InlineData("關於", 39)]
    [InlineData("離開", null)]
    public void EachOptionActsOnItsTag(string option, int? buildIndex)
    {
        EngineLoop.Reset();
        TitleMenu.Gaze(TitleMenu.Build(), option);
        TitleMenu.Run(15);
        Assert.Equal(buildIndex, Host.Loaded);
        // 離開 is expected to quit instead of loading.
        Assert.Equal(buildIndex == null, EngineLoop.QuitRequested);
    }

    [Fact]
    public void HighlightShowsOnlyWhileGazed()
    {
        EngineLoop.Reset();
        var menu = TitleMenu.Build();
        var exit = menu.Btn4.GetComponent<SpriteRenderer>();
        var start = menu.Btn1.GetComponent<SpriteRenderer>();
        // Each button shows sprite 1 while gazed and sprite 0 otherwise; the empty tag gazes at no
        // option.
        TitleMenu.Gaze(menu, "離開");
        Host.Frames(10);
        Assert.Same(menu.BtnSprites4[1], exit.sprite);
        TitleMenu.Gaze(menu, "BTN1");
        Host.Frames(1);
        Assert.Same(menu.BtnSprites4[0], exit.sprite);
        Assert.Same(menu.BtnSprites1[1], start.sprite);
        TitleMenu.Gaze(menu, "");
        Host.Frames(1);
        Assert.Same(menu.BtnSprites1[0], start.sprite);
    }

    [Fact]
    public void AnotherOptionOrAGlanceAwayRestartsTheDwell()
    {
        EngineLoop.Reset();
        var menu = TitleMenu.Build();
        TitleMenu.Gaze(menu, "BTN1");
        Host.Frames(60);
        // The 60 frames on BTN1 and the glances both restart the dwell, so Btn3 still needs 102
        // frames before Status turns 1.
        Host.Glances(menu, menu.Btn3);
        Host.Frames(101);
        Assert.Equal(0, menu.Status);
        Host.Frames(1);
        Assert.Equal(1, menu.Status);
    }
}
