/*
 * Controls the minigame overlay. The pause button toggles a pause panel and freezes time, while
 * Fail and Success show their result panels and hide the pause button. Return and Replay reset
 * timeScale to 1 before loading a scene through SceneLoader, because timeScale is global and would
 * otherwise stay at zero after a load from the pause screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_SmallGame : Singleton<UI_SmallGame> {
    public GameObject objMain;  //暂停和返回页面的根物体
    public GameObject objPauseUI;
    public GameObject objPauseButton;
    public GameObject objFailUI;
    public GameObject objSuccessUI;
    public Text text_level;
    public Text text_life;
    public Text text_gold;

	void Start () {
		
	}

    void Update() {
    }

    //小游戏失败
    public void Fail() {
        Debug.Log("Fail()");
        objMain.SetActive(true);
        objPauseButton.SetActive(false);
        objFailUI.SetActive(true);
    }

    //小游戏成功
    public void Success(int curLevel, int curLife, int gold) {
        objMain.SetActive(true);
        objPauseButton.SetActive(false);
        objSuccessUI.SetActive(true);
        text_level.text = "当前关卡：" + curLevel;
        text_life.text = "    机会：" + curLife;
        text_gold.text = gold.ToString();
    }

    //点击暂停按钮
    public void OnClickPause() {
        // The toggle runs first, so the new active state picks the branch: a root that becomes
        // shown pauses the game, and one that becomes hidden continues it.
        objMain.SetActive(!objMain.activeSelf);
        Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
        if (objMain.activeSelf)
        {
            Pause();
        } else
        {
            Continue();
        }
    }
    //暂停
    private void Pause() {
        // With timeScale at 0, Time.deltaTime is zero, which halts motion scaled by it.
        Time.timeScale = 0;
        Debug.Log("Pause()");
        objMain.SetActive(true);
        objPauseUI.SetActive(true);
    }
    //继续（从暂停界面回到游戏界面）
    private void Continue() {
        Time.timeScale = 1;
        Debug.Log("Continue()");
        objMain.SetActive(false);
        objPauseUI.SetActive(false);
    }
    //返回(从暂停界面回到主页面、或游戏失败时返回主页面、通关后回到主界面)
    public void Return(string sceneName) {
        Time.timeScale = 1;
        Debug.Log("Return()");
        Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
        Singleton<SceneLoader>.Instance.LoadScene(sceneName, true, false);
    }
    //重玩
    public void Replay() {
        Time.timeScale = 1;
        Debug.Log("Replay()");
        Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
        // Reloads whichever scene is active, which restarts the current minigame.
        Singleton<SceneLoader>.Instance.LoadScene(SceneManager.GetActiveScene().name, true, false);
    }
}
