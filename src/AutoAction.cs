/*
 * Runs the clinic intro scene. Start spawns a random patient prefab under objRole, stores its tag
 * in PlayerPrefs, shows the main selection panel, and on the second recorded play can send the
 * player to a mini-game instead. When a button calls SelectIllnessType, the choice is saved to
 * PlayerPrefs and DoAction runs a linear chain of steps. Each step waits, updates doors,
 * animations or voices, then starts the coroutine for the next step: open door, close door, walk
 * to the doctor, meet the doctor, patient talks, doctor talks, and finally load the sickbed level.
 * The illness type is read back from PlayerPrefs in the roleTalk step, and doctorTalk reuses it.
 */
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

public class AutoAction : MonoBehaviour
{
    public GameObject objMain;
    /// <summary>
    /// Candidate patient prefabs. Start picks one at random, so the array must have at least one
    /// entry or the indexing throws.
    /// </summary>
    public GameObject[] prefSickMan;

    public UnityArmatureComponent doctor;
    public UnityArmatureComponent think;
    /// <summary>
    /// Its integer parameter state drives the scene movement: DoAction sets 0 when the door opens
    /// and 1 when walking to the doctor.
    /// </summary>
    public Animator animator;
    public UnityArmatureComponent patient;
    public GameObject objRole;
    public GameObject objCloseDoor;
    public GameObject objOpenDoor;

    /// <summary>
    /// Armature of the spawned patient. It is null until Start runs, and every DoAction step that
    /// animates the patient depends on it.
    /// </summary>
    private UnityArmatureComponent role;
    /// <summary>
    /// Overwritten from PlayerPrefs in the roleTalk step before doctorTalk reads it, so the default
    /// matters only if doctorTalk ran first.
    /// </summary>
    private IllnessType illnessType = IllnessType.fallHurt;

    private void Awake() { }
    // Use this for initialization
    void Start()
    {
        //实例化病人
        int index = Random.Range(0, prefSickMan.Length);
        PlayerPrefs.SetString("sickManTag", prefSickMan[index].tag);
        GameObject objSick = GameObject.Instantiate(prefSickMan[index]);
        // Passing false keeps the prefab's local position and scale relative to objRole instead of
        // its world placement.
        objSick.transform.SetParent(objRole.transform, false);
        role = objSick.GetComponent<UnityArmatureComponent>();

        objMain.SetActive(true);
        SceneLoader.Instance.ShowScene();

        //读档，玩次数为2时进入【消灭细菌】小游戏
        int playTimes = PlayerPrefs.GetInt("playTimes");
        Debug.Log(playTimes);
        // The compulsory key works as a one-time flag: the first time playTimes equals 2 the
        // mini-game loads and the key is set, so later starts with playTimes 2 stay here.
        if (playTimes == 2 && !PlayerPrefs.HasKey("compulsory"))
        {

            SceneLoader.Instance.LoadScene("消灭细菌", true);
            PlayerPrefs.SetInt("compulsory", 1);
        }
    }

    //按钮选择
    public void SelectIllnessType(int type)
    {
        Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
        // Stored as an int and cast back to IllnessType in roleTalk, so button values must follow
        // the enum order, from skinInjury 0 to stomachache 7.
        PlayerPrefs.SetInt("illnessType", type);
        StartCoroutine(DoAction(1f, ActionID.openDoor));
        objMain.SetActive(false);
    }

    //state=0为出门，state=1为下台阶，state=2为门口跑
    IEnumerator DoAction(float seconds, ActionID actionId)
    {
        // Each step runs only after its delay, then starts a fresh DoAction for the next step, so
        // only one step is pending at a time.
        yield return new WaitForSeconds(seconds);
        switch (actionId)
        {
            case ActionID.openDoor:
                objCloseDoor.SetActive(false);
                objOpenDoor.SetActive(true);

                animator.SetInteger("state", 0);
                // In DragonBones a playTimes of 0 loops without end, so the walk repeats until a
                // later step replaces it.
                role.animation.Play("walkFront", 0);
                StartCoroutine(DoAction(1f, ActionID.closeDoor));
                break;
            case ActionID.closeDoor:
                objCloseDoor.SetActive(true);
                // Find searches the open-door object's children by name; a renamed child makes
                // Find return null and this line throw.
                objOpenDoor.transform.Find("门").gameObject.SetActive(false);
                objOpenDoor.transform.Find("前门").gameObject.SetActive(false);
                role.animation.Play("idleUpset", 0);
                // Raises the patient's sorting order so it draws over the scenery it now walks in
                // front of.
                role.sortingOrder = 10;

                StartCoroutine(DoAction(1f, ActionID.moveToDoctor));
                break;
            case ActionID.moveToDoctor:
                role.animation.Play("walkFront", 0);
                animator.SetInteger("state", 1);
                StartCoroutine(DoAction(1f, ActionID.findDoctor));
                break;
            case ActionID.findDoctor:
                role.animation.Play("idleUpset", 0);
                patient.gameObject.SetActive(true);
                // Played once (playTimes 1), unlike the patient's looping animations.
                patient.animation.Play("newAnimation", 1);
                StartCoroutine(DoAction(1f, ActionID.roleTalk));
                break;
            case ActionID.roleTalk:
                role.animation.Play("upsetTalk", 0);

                // A stored value outside 0–7 matches no case below, so no next step is started and
                // the sequence stops after this talk animation.
                illnessType = (IllnessType)PlayerPrefs.GetInt("illnessType");
                switch (illnessType)
                {
                    case IllnessType.fallHurt:
                        // The delay equals the returned voice clip's length, so a 2.5-second clip
                        // makes the doctor answer 2.5 seconds later.
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我摔伤了").clip.length, ActionID.doctorTalk));
                        break;
                    case IllnessType.haveCold:
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我感冒了").clip.length, ActionID.doctorTalk));
                        break;
                    case IllnessType.hitByBee:
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我被蜜蜂蜇伤了").clip.length, ActionID.doctorTalk));
                        break;
                    case IllnessType.redEyes:
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我眼睛不舒服").clip.length, ActionID.doctorTalk));
                        break;
                    case IllnessType.skinInjury:
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我皮肤不舒服").clip.length, ActionID.doctorTalk));
                        break;
                    case IllnessType.stab:
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我被刺扎到了").clip.length, ActionID.doctorTalk));
                        break;
                    case IllnessType.stayUpLate:
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我发烧了").clip.length, ActionID.doctorTalk));
                        break;
                    case IllnessType.stomachache:
                        StartCoroutine(DoAction(Singleton<AudioManager>.Instance.PlayVoice("我肚子好痛").clip.length, ActionID.doctorTalk));
                        break;
                }
                break;
            case ActionID.doctorTalk:
                patient.gameObject.SetActive(false);
                role.animation.Play("idleUpset", 0);

                // Loops the doctor's Talk animation (playTimes 0) until doctorTalkOver replaces
                // it.
                doctor.animation.FadeIn("Talk", -1, 0, 0, null, AnimationFadeOutMode.SameGroup);
                think.gameObject.SetActive(true);
                // Fallback delay, used only when illnessType matches none of the cases.
                float waitTime = 5;

                switch (illnessType)
                {
                    case IllnessType.fallHurt:
                        think.animation.Play("Show_Fall", 1);
                        // The delay becomes the advice clip's length, so doctorTalkOver starts as
                        // the doctor's voice ends.
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("小朋友玩的时候要注意安全").clip.length;
                        break;
                    case IllnessType.haveCold:
                        think.animation.Play("Show_Flu", 1);
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("小朋友注意保暖不要着凉哦").clip.length;
                        break;
                    case IllnessType.hitByBee:
                        think.animation.Play("Show_Stings", 1);
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("让我帮你看看吧").clip.length;
                        break;
                    case IllnessType.redEyes:
                        think.animation.Play("Show_EyeInfection", 1);
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("小朋友看书的时候别靠太近哦").clip.length;
                        break;
                    case IllnessType.skinInjury:
                        think.animation.Play("Show_Skin", 1);
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("要注意皮肤卫生").clip.length;
                        break;
                    case IllnessType.stab:
                        think.animation.Play("Show_Thron", 1);
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("嗯嗯让我来看看").clip.length;
                        break;
                    case IllnessType.stayUpLate:
                        think.animation.Play("Show_StayupLate", 1);
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("小朋友不可以太晚睡").clip.length;
                        break;
                    case IllnessType.stomachache:
                        think.animation.Play("Show_Stomachache", 1);
                        waitTime = Singleton<AudioManager>.Instance.PlayVoice("小朋友不可以乱吃不卫生的东西").clip.length;
                        break;
                }
                StartCoroutine(DoAction(waitTime, ActionID.doctorTalkOver));
                break;
            case ActionID.doctorTalkOver:
                doctor.animation.Play("newAnimation", 0);
                StartCoroutine(DoAction(1f, ActionID.waitToGame));
                break;
            case ActionID.waitToGame:
                // The illnessType key stays in PlayerPrefs, and Celebrate.Start reads the same key
                // later.
                SceneLoader.Instance.LoadScene("levelSickbed", true, true);
                break;
        }
    }
}
