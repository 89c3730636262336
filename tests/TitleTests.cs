/*
 * Checks the title scene's ad request, music, and ad settings. Reloading it must leave exactly one
 * root object holding UI_ShowAd.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using static Play;

public class TitleTests
{
    [Fact]
    public void TitleRequestsAnAdKeepsOneAdObjectAndPlaysItsMusic()
    {
        Start("GameEntrance");
        Assert.True(Printed("Android: currentActivity.ShowOppoAD()"));
        Assert.True(Printed("Sound: 主界面 (loop)"));

        Do("click start", "wait 1");
        Assert.Equal("levelClinic", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // Clearing the output means the later Printed check proves that the reload made a new ad
        // request.
        Host.output.Clear();
        SceneLoader.Instance.LoadScene("GameEntrance", true);
        Host.Run(0.5f);
        Assert.Single(Host.Roots, go => go.GetComponent<UI_ShowAd>() != null);
        Assert.True(Printed("Android: currentActivity.ShowOppoAD()"));
        NoException();
    }

    [Fact]
    public void AdsOffOnlyLogAndDelayedAdsWaitForTheirDate()
    {
        Start("GameEntrance");
        UI_ShowAd ad = UI_ShowAd.Instance;
        // The private strDateTime is set to tomorrow by reflection. After that, Show(true) makes
        // no Android call while Show(false) still makes exactly one.
        FieldInfo date = typeof(UI_ShowAd).GetField("strDateTime", BindingFlags.NonPublic | BindingFlags.Instance);
        Host.output.Clear();

        date.SetValue(ad, DateTime.Now.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss"));
        ad.Show(true);
        Assert.DoesNotContain(Host.output, line => line.StartsWith("Android"));
        ad.Show(false);
        Assert.Single(Host.output, line => line.StartsWith("Android"));

        Host.output.Clear();
        // With isShowAd off, Show only writes the log line and makes no Android call.
        ad.isShowAd = false;
        ad.Show(false);
        Assert.Equal(new[] { "Log: 已禁止广告" }, Host.output.ToArray());
    }
}
