/*
 * These tests open the sickbed with a saved illness through Play.Sickbed, then call
 * Celebrate.Instance.Show to bring up the results panel. They check its two tips, with their
 * sounds, animations and end positions, and where each button leads.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class ResultsTests
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void TheResultsShowTheIllnessTwoTipsWithTheirVoices()
    {
        Sickbed(IllnessType.haveCold);
        // Clearing first means only lines printed from Show onward are matched.
        Host.output.Clear();
        Celebrate.Instance.Show();
        // Four seconds covers both tips with their voices.
        Host.Run(4);
        string[] shown = Host.output.Where(line => line.StartsWith("Sound") || line.StartsWith("Animation: haveCold")).ToArray();
        Assert.Equal(new[] { "Sound: 小朋友注意保暖不要着凉哦", "Animation: haveCold tip 1(Clone) plays 移动到左边",
            "Sound: 祝你早日康复", "Animation: haveCold tip 2(Clone) plays 移动到右边" }, shown);
        // The two tips are mirrored on x, at -485 and 485.
        Assert.Equal(-485, Find("results/tips/haveCold tip 1(Clone)").transform.localPosition.x);
        Assert.Equal(485, Find("results/tips/haveCold tip 2(Clone)").transform.localPosition.x);
    }

    [Fact]
    public void TheFirstReturnToTheClinicRunsThePillGameThenTheClinic()
    {
        Sickbed(IllnessType.stab);
        Celebrate.Instance.Show();
        Do("click results/clinic", "wait 0.5");
        Assert.Equal("收集药丸", Scene);

        // The sickbed is reloaded directly, not through Play.Sickbed, so the state left by the
        // first return carries over. Only that first return runs the pill game.
        SceneLoader.Instance.LoadScene("levelSickbed", true, true);
        Host.Run(0.1f);
        Celebrate.Instance.Show();
        Do("click results/clinic", "wait 0.5");
        Assert.Equal("levelClinic", Scene);
    }

    [Fact]
    public void TheResultsReplayTheSameIllnessOrGoBackToTheTitle()
    {
        Sickbed(IllnessType.stab);
        Celebrate.Instance.Show();
        Do("click results/replay", "wait 0.5");
        Assert.Equal("levelSickbed", Scene);
        Assert.False(Find("results").activeSelf);
        // Replay must set the tweezers' "able" flag again, so the same illness can be played.
        Assert.True(Find("GameUI/tweezers").GetComponent<Animator>().GetBool("able"));

        Celebrate.Instance.Show();
        Do("click results/title", "wait 0.5");
        Assert.Equal("GameEntrance", Scene);
        NoException();
    }
}
