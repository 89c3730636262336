/*
 * Checks the UI shared by the mini-game scenes. Pause stops time along with any timed callbacks,
 * and a second click resumes both. The return button leaves for the entrance scene with time
 * restored. The fail and success pages hide the pause button, and replay reloads the current
 * mini-game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

// Fail and Success are called by the mini-games' own code, which is not part of this project.
public class SmallGameTests
{
    [Fact]
    public void PauseFreezesTheGameContinueAndReturnUnfreezeIt()
    {
        Start("收集药丸");
        bool done = false;
        // The callback is due after 0.5 seconds, yet it has not run after a second of pause
        // because timeScale is 0.
        WaitToDoSomething.Instance.DoThis(0.5f, () => done = true);
        Do("click pauseButton", "wait 1");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("main/pause").activeInHierarchy);
        Assert.False(done);

        Do("click pauseButton", "wait 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Find("main").activeSelf);
        Assert.True(done);

        // Returning straight from the paused state must still reset timeScale to 1.
        Do("click pauseButton", "click main/return", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("GameEntrance", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FailAndSuccessPagesHideThePauseButtonAndReplayTheGame()
    {
        Start("消灭细菌");
        UI_SmallGame.Instance.Fail();
        Assert.True(Find("main/fail").activeInHierarchy);
        Assert.False(Find("pauseButton").activeSelf);

        UI_SmallGame.Instance.Success(3, 2, 50);
        Assert.Equal("当前关卡：3", Find("main/success/level").GetComponent<UnityEngine.UI.Text>().text);
        // The life line keeps the leading spaces shown in the expected text.
        Assert.Equal("    机会：2", Find("main/success/life").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("50", Find("main/success/gold").GetComponent<UnityEngine.UI.Text>().text);

        Do("click main/replay", "wait 0.5");
        Assert.Equal("消灭细菌", SceneManager.GetActiveScene().name);
        Assert.True(Find("pauseButton").activeSelf);
        Assert.False(Find("main").activeSelf);
    }
}
