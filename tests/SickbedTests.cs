/*
 * Plays each illness's treatment scene through scripted press, move, wait, release and click
 * gestures, and checks the phase counter after every tool. Each test calls Sickbed with one
 * illness and uses that illness's tools in the required order. After each tool the phase should
 * rise by exactly one, and only once the gesture's hold time has passed. Finished then checks the
 * end state. The last test checks that a tool used out of turn does nothing and that dragging a
 * tool zooms the camera.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using Xunit;
using static Play;

// Each illness played through with its tools in order: each tool finishes its phase, then the results.
public class SickbedTests
{
    /// <summary>
    /// Reads the shared SickMan singleton, so it reflects the scene from the latest Sickbed call;
    /// it starts at 0 and counts completed tools.
    /// </summary>
    static int Phase => SickMan.Instance.curPhase;

    /// <summary>
    /// End-of-treatment check: the results object is shown and GameUI can no longer be found at
    /// all, rather than just hidden, and no exception was recorded while the gestures ran.
    /// </summary>
    static void Finished()
    {
        Assert.True(Find("results").activeSelf);
        Assert.Null(Find("GameUI"));
        NoException();
    }

    [Fact]
    public void SkinInjury_TowelOverTheStainsSalvePimpleShot()
    {
        Sickbed(IllnessType.skinInjury);
        // After half a second of holding the towel, the draw mask already has children, yet the
        // phase only advances after two more seconds and the release.
        Do("press GameUI/towel/icon", "move stains/stain1", "move stains/stain2", "move stains/stain3", "wait 0.5");
        Assert.True(Find("DrawMask").transform.childCount > 0);
        Do("wait 2", "release");
        Assert.Equal(1, Phase);
        Assert.False(Find("stains").activeSelf);
        // Finishing the towel both hides the stains and empties the draw mask.
        Assert.Equal(0, Find("DrawMask").transform.childCount);

        Do("press GameUI/salve/icon", "move SickBed/infectedSkin", "wait 3.2", "release");
        Assert.Equal(2, Phase);
        Assert.Equal(0, Alpha("SickBed/infectedSkin"));

        // Two of the three pimples leave the phase at 2; the third one completes the tool.
        Do("press GameUI/pimpleShot/icon", "move SickBed/pimples/pimple1", "move SickBed/pimples/pimple2");
        Assert.Equal(2, Phase);
        Do("move SickBed/pimples/pimple3", "release");
        Assert.Equal(3, Phase);
        Finished();
    }

    [Fact]
    public void FallHurt_RedWaterIceStoneNeedleBandAid()
    {
        Sickbed(IllnessType.fallHurt);
        Do("press GameUI/redWater/icon");
        Do(Wipe("SickBed/scar", 6));
        Do("release");
        Assert.Equal(1, Phase);
        Assert.Equal(0, Alpha("SickBed/scar"));

        // The ice stone needs more than 2 seconds on the bruise: the phase is still 1 at 2 seconds
        // and becomes 2 by 3.2 seconds.
        Do("press GameUI/iceStone/icon", "move SickBed/bruise", "wait 2");
        Assert.Equal(1, Phase);
        Do("wait 1.2", "release");
        Assert.Equal(2, Phase);
        Assert.Equal(0, Alpha("SickBed/bruise"));
        NoException();

        Do("press GameUI/needle/icon", "move SickBed/bigScar", "release", "wait 1.2");
        Assert.Equal(3, Phase);
        // The needle leaves the big scar at half its width, and the band-aid then covers that same
        // target.
        Assert.Equal(0.5f, Find("SickBed/bigScar").transform.localScale.x);

        // The band-aid's hold alone does not finish the phase; the later click on its icon removes
        // the scar.
        Do("press GameUI/bandAid/icon", "move SickBed/bigScar", "release", "wait 3.2");
        Assert.Equal(3, Phase);
        Do("click GameUI/bandAid/icon");
        Assert.False(Find("SickBed/bigScar").activeSelf);
        Finished();
    }

    [Fact]
    public void HaveCold_TissueOnTheNoseWaterHeatProbeMedicineBottleNeedleTub()
    {
        Sickbed(IllnessType.haveCold);
        Do("press GameUI/tissue/icon");
        Do(Wipe("SickBed/noseWaterLeft", 7));
        Do("release");
        Assert.Equal(1, Phase);
        Assert.False(Find("SickBed/noseWaterRight").activeSelf);

        // The probe on the mouth takes between 2.5 and 3.5 seconds: the phase is 1 at 2.5 seconds
        // and 2 one second later.
        Do("press GameUI/heatProbe/icon", "move SickBed/mouth", "release", "wait 2.5");
        Assert.Equal(1, Phase);
        Do("wait 1");
        Assert.Equal(2, Phase);

        Do("press GameUI/medicineBottle/icon", "move SickBed/mouth", "release", "wait 1.2");
        Assert.Equal(3, Phase);
        // The bottle's liquid has shrunk to zero width after 1.2 seconds.
        Assert.Equal(0, Find("GameUI/medicineBottle/药水").transform.localScale.x);

        Do("press GameUI/needleTub/icon", "move SickBed/hand", "wait 1");
        // One second into the injection the named part has moved below its parent's origin; 0.6
        // seconds later the treatment is over.
        Assert.True(Find("GameUI/needleTub/icon/打针/托柄").transform.localPosition.y < 0);
        Do("wait 0.6");
        Finished();
    }

    [Fact]
    public void StayUpLate_BlackEyeSocketColdStripOxygenHeartMachineDripFeed()
    {
        Sickbed(IllnessType.stayUpLate);
        Do("press GameUI/blackEyeSocket/icon", "move SickBed/blackEyes", "release", "wait 3.2", "click GameUI/blackEyeSocket/icon");
        Assert.Equal(1, Phase);
        // In DragonBones a slot with displayIndex -1 shows no display, so the named slot on the
        // armature is hidden.
        Assert.Equal(-1, SickMan.Instance.sickMan.armature.GetSlot("黑眼圈左").displayIndex);
        Assert.False(Find("SickBed/blackEyes").activeSelf);

        Do("press GameUI/coldStrip/icon", "move SickBed/foreHead", "release", "wait 3.2", "click GameUI/coldStrip/icon");
        Assert.Equal(2, Phase);
        Assert.False(Find("SickBed/foreHead").activeSelf);

        // Each of the last tools is pressed only after a 1.2 second wait following the previous
        // tool.
        Do("wait 1.2", "press GameUI/oxygen/icon", "move SickBed/nose", "release", "wait 3.2");
        Assert.Equal(3, Phase);

        Do("wait 1.2", "press GameUI/heartMachine/icon", "move SickBed/heart", "release", "wait 1.6");
        Assert.Equal(4, Phase);
        // The object named 把手 is deactivated once the heart machine finishes.
        Assert.False(Find("把手").activeSelf);

        Do("press GameUI/dripFeed/icon", "move SickBed/blood", "wait 3.2");
        Assert.False(Find("SickBed/blood").activeSelf);
        Finished();
    }

    [Fact]
    public void HitByBee_TweezersIntoTheBinLightGunOnTheInfectedSkinIceStone()
    {
        Sickbed(IllnessType.hitByBee);
        // Each stab must be carried to the bin's top and held there for a second. After the first
        // stab the phase is still 0.
        Do("press GameUI/tweezers/icon", "move SickBed/stabs/stab1", "move GameUI/tweezers/垃圾桶/top", "wait 1");
        Assert.Equal(0, Phase);
        Do("move SickBed/stabs/stab2", "move GameUI/tweezers/垃圾桶/top", "wait 1", "release");
        Assert.Equal(1, Phase);
        // Completing the tweezers leaves the stabs parent with no children, so the stabs are
        // removed and not just hidden.
        Assert.Equal(0, Find("SickBed/stabs").transform.childCount);

        // Ten clicks on the infected skin finish the light gun, and the skin object is then
        // destroyed, so Find returns null.
        Do(Enumerable.Repeat("click SickBed/infectedSkin", 10).ToArray());
        Assert.Equal(2, Phase);
        Assert.Null(Find("SickBed/infectedSkin"));

        Do("press GameUI/iceStone/icon", "move SickBed/bruise", "wait 3.2");
        Finished();
    }

    [Fact]
    public void RedEyes_EyedropOnBothEyesTissueOnTheTears()
    {
        Sickbed(IllnessType.redEyes);
        // The eyedrop is held for 3 seconds on each eye's collider in turn, with one release at
        // the end.
        Do("press GameUI/eyedrop/icon", "move SickBed/eyes/眼睛上方左/collider", "wait 3", "move SickBed/eyes/眼睛上方右/collider", "wait 3", "release");
        Assert.Equal(1, Phase);
        // The red-eye overlay on the sick man fades to full transparency.
        Assert.Equal(0, SickMan.Instance.sickMan.transform.Find("红眼睛右边").GetComponent<MeshRenderer>().material.color.a);

        Do("press GameUI/tissue/icon");
        // The tissue wipes both tears within one press, and no release is needed before the
        // results appear.
        Do(Wipe("SickBed/leftTear", 6));
        Do(Wipe("SickBed/rightTear", 6));
        Assert.Equal(0, Alpha("SickBed/rightTear"));
        Finished();
    }

    [Fact]
    public void Stab_TweezersRedWaterBandAid()
    {
        Sickbed(IllnessType.stab);
        // The same tweezers and red water steps as in the other tests, chained without checks in
        // between.
        Do("press GameUI/tweezers/icon", "move SickBed/stabs/stab1", "move GameUI/tweezers/垃圾桶/top", "wait 1",
            "move SickBed/stabs/stab2", "move GameUI/tweezers/垃圾桶/top", "wait 1", "release", "press GameUI/redWater/icon");
        Do(Wipe("SickBed/scar", 6));
        Do("release", "press GameUI/bandAid/icon", "move SickBed/bigScar", "release", "wait 3.2", "click GameUI/bandAid/icon");
        Finished();
    }

    [Fact]
    public void Stomachache_XLightAndItsGermsPillGear()
    {
        Sickbed(IllnessType.stomachache);
        // Germ 1 is clicked twice and germ 2 once, and the phase stays 0. A second click on germ 2
        // then finishes the tool, which shows that a germ needs two clicks.
        Do("press GameUI/XLight/icon", "move SickBed/stomach", "release", "wait 0.1",
            "click GameUI/XLight/肠胃/germs/细菌1", "click GameUI/XLight/肠胃/germs/细菌1", "click GameUI/XLight/肠胃/germs/细菌2");
        Do("wait 1.2");
        Assert.Equal(0, Phase);
        Do("click GameUI/XLight/肠胃/germs/细菌2", "wait 1.2");
        Assert.Equal(1, Phase);
        // The finished germ's armature has been disposed of, and the whole germs group is hidden.
        Assert.True(Find("GameUI/XLight/肠胃/germs/细菌2").GetComponent<UnityArmatureComponent>().armature.disposed);
        Assert.False(Find("GameUI/XLight/肠胃/germs").activeSelf);

        Do("press GameUI/pill/icon", "move SickBed/mouth", "release", "wait 1.2");
        Assert.Equal(2, Phase);

        // The gear icon is pressed and released first, then each gear is dragged onto its own
        // trigger circle; the phase is still 2 one second after the last drop.
        Do("press GameUI/gear/icon", "release", "press GameUI/gear/装齿轮/齿轮/齿轮1", "move GameUI/gear/装齿轮/触发器/圆1", "release",
            "press GameUI/gear/装齿轮/齿轮/齿轮2", "move GameUI/gear/装齿轮/触发器/圆2", "release", "wait 1");
        Assert.Equal(2, Phase);
        Do("wait 1");
        Finished();
    }

    [Fact]
    public void OnlyTheCurrentToolActsAndItsDragZoomsTheCameraInAndOut()
    {
        Sickbed(IllnessType.fallHurt);
        Camera camera = Find("Main Camera").GetComponent<Camera>();
        // On a fallHurt scene the first tool is red water, so a 3.5 second ice stone hold changes
        // nothing: the phase, the bruise's alpha and the treatment sound all stay untouched.
        Do("press GameUI/iceStone/icon", "move SickBed/bruise", "wait 3.5", "release");
        Assert.Equal(0, Phase);
        Assert.Equal(1, Alpha("SickBed/bruise"));
        Assert.False(Printed("Sound: 治疗的声音"));

        Do("press GameUI/redWater/icon", "move SickBed/mouth", "wait 1");
        // While red water is dragged, the camera zooms in to size 4.8 and the tool's animator is
        // set to not able. Release restores size 5.4 and able.
        Assert.Equal(4.8f, camera.orthographicSize);
        Assert.False(Find("GameUI/redWater").GetComponent<Animator>().GetBool("able"));
        Do("release", "wait 1");
        Assert.Equal(5.4f, camera.orthographicSize);
        Assert.True(Find("GameUI/redWater").GetComponent<Animator>().GetBool("able"));
        // Dropping red water on the mouth instead of the scar does not advance the phase.
        Assert.Equal(0, Phase);
    }
}
