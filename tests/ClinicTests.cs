/*
 * These tests drive the clinic through Play's typed commands. They check the flow by the active
 * scene, which objects are active, and the lines the Host prints. The first test follows an
 * illness click from the door to the sickbed. The second sets the saved play count and checks that
 * start leads to a mini-game before the clinic.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class ClinicTests
{
    [Fact]
    public void AnIllnessButtonBringsARandomPatientInToTheDoctorThenTheSickbed()
    {
        Start("levelClinic");
        GameObject patient = Find("role").transform.GetChild(0).gameObject;
        Assert.Contains(patient.tag, new[] { "boy", "girl" });
        Assert.Equal(patient.tag, PlayerPrefs.GetString("sickManTag"));

        Do("click menu/stomachache");
        Assert.False(Find("menu").activeSelf);
        Do("wait 2.5");
        Assert.False(Find("openDoor/门").activeSelf);
        Assert.True(Find("closedDoor").activeSelf);
        Do("wait 6");
        // The filter keeps only the two voices and the Show_ animation, so the order of all three
        // is checked.
        string[] said = Host.output.Where(line => line.StartsWith("Sound: 我") || line.StartsWith("Sound: 小朋友") || line.Contains("Show_")).ToArray();
        Assert.Equal(new[] { "Sound: 我肚子好痛", "Animation: think plays Show_Stomachache x1", "Sound: 小朋友不可以乱吃不卫生的东西" }, said);
        Assert.Equal("levelSickbed", SceneManager.GetActiveScene().name);
        Assert.Equal(IllnessType.stomachache, ItemManager.Instance.illnessType);
        Assert.True(Find("SickBed/" + patient.tag).activeSelf);
        NoException();
    }

    [Fact]
    public void TheSecondPlayRunsTheBacteriaGameOnce()
    {
        Start("GameEntrance");
        // The play count is set before start is clicked, so the game sees 2 on that click.
        Do("pref playTimes 2", "click start", "wait 0.5");
        Assert.Equal("消灭细菌", SceneManager.GetActiveScene().name);
        SceneLoader.Instance.LoadScene("levelClinic", true, true);
        Host.Run(0.5f);
        Assert.Equal("levelClinic", SceneManager.GetActiveScene().name);
    }
}
