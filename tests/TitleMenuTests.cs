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
        Assert.Equal(new[] { 40 }, EngineLoop.LoadedScenes);
        Assert.Equal(40, SceneManager.GetActiveScene().buildIndex);
    }
}
