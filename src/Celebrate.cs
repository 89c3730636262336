/*
 * Runs the result screen after treatment. Show destroys the GameUI object, reveals objResult, and
 * plays the two effect prefabs set for the illness type read from PlayerPrefs in Start. Each step
 * is handed to WaitToDoSomething.DoThis as a callback, with a voice clip's length or one second as
 * its delay value. The other public methods are button handlers: one loads the title scene, one
 * loads the clinic or sends the player to a mini-game first, and one reloads the current scene.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// prefabs[i] is paired with the voice audioName[i]; Show reads entries 0 and 1 of both arrays.
/// </summary>
[System.Serializable]
public class IllnessAnimation
{
    public IllnessType type;
    public GameObject[] prefabs;
    public string[] audioName;
}

public class Celebrate : Singleton<Celebrate>
{
    public GameObject objParent;
    //效果动画数组
    public IllnessAnimation[] illnessAnimations;
    public GameObject objResult;
    /// <summary>
    /// Shared by Show's callbacks. It starts at 0 and is incremented before the second prefab is
    /// spawned.
    /// </summary>
    private int index = 0;

    private IllnessType illnessType;
    void Start()
    {
        illnessType = (IllnessType)PlayerPrefs.GetInt("illnessType");
    }

    void Update()
    {

    }

    private void FinishedAnimation(string type, EventObject eventObj)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                break;
        }
    }

    public void SkipAnimation()
    {

    }

    public void Show()
    {
        Destroy(GameUI.Instance.gameObject);
        objResult.SetActive(true);
        // Only the first entry whose type matches is used; the break ends the loop once the
        // callbacks are scheduled.
        foreach (IllnessAnimation ia in illnessAnimations)
        {
            if (ia.type == illnessType)
            {
                GameObject objBone = GameObject.Instantiate(ia.prefabs[index]);
                objBone.transform.SetParent(objParent.transform, false);
                // The first prefab sits at x -485 and the second at +485 in objParent's local
                // space.
                objBone.transform.localPosition = new Vector3(-485, 0, 0);

                AudioSource audio = Singleton<AudioManager>.Instance.PlayVoice(ia.audioName[index]);

                // The delay passed in is the first voice clip's length; the nested calls chain the
                // left slide, the second prefab and the right slide.
                Singleton<WaitToDoSomething>.Instance.DoThis(audio.clip.length, () =>
                {
                    objBone.GetComponent<UnityEngine.Animation>().Play("移动到左边");
                    Singleton<WaitToDoSomething>.Instance.DoThis(1, () =>
                    {
                        index++;
                        objBone = GameObject.Instantiate(ia.prefabs[index]);
                        objBone.transform.SetParent(objParent.transform, false);
                        objBone.transform.localPosition = new Vector3(485, 0, 0);
                        audio = Singleton<AudioManager>.Instance.PlayVoice(ia.audioName[index]);
                        Singleton<WaitToDoSomething>.Instance.DoThis(audio.clip.length, () =>
                        {
                            objBone.GetComponent<UnityEngine.Animation>().Play("移动到右边");
                            Singleton<WaitToDoSomething>.Instance.DoThis(1, () =>
                            {

                            });
                        });
                    });
                });
                break;
            }
        }
    }

    public void ReturnToTitle()
    {
        SceneLoader.Instance.LoadScene("GameEntrance", true);
    }

    public void ReturnToClinic()
    {
        //如果玩小游戏次数为0，则优先完成小游戏
        if (PlayerPrefs.GetInt("PlayTimes")==0)
        {
            Debug.Log("玩任意关卡后进入小游戏");
            SceneLoader.Instance.LoadScene("收集药丸",true);
            PlayerPrefs.SetInt("PlayTimes",1);
        }
        else
        {
            SceneLoader.Instance.LoadScene("levelClinic", true,true);
        }
        Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
    }
    public void Replay()
    {
        // Reloads the active scene by its name.
        SceneLoader.Instance.LoadScene(SceneManager.GetActiveScene().name, true);
    }
}
