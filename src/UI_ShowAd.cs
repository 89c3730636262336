/*
 * Persistent singleton that shows an interstitial ad by calling a Java method on the current
 * Android activity. Show returns early if ads are disabled, and when isDelay is set it also waits
 * until a configured time has passed.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_ShowAd : Singleton<UI_ShowAd>{
    //用于获取安卓的当前类
    private AndroidJavaObject ajc;
    public bool isShowAd = true;
    private string strDateTime = "2018-11-02 19:00:00";

    void Awake()
    {
        // Keeps only the instance the Singleton resolves to and lets it survive scene changes;
        // duplicates created by later scene loads are destroyed.
        if (Singleton<UI_ShowAd>.Instance.gameObject != this.gameObject)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    // Use this for initialization
    void Start ()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Show(bool isDelay)
    {
        if (!isShowAd)
        {
            Debug.Log("已禁止广告");
            return;
        }
        Debug.Log("这里弹出广告");
        if (isDelay)
        {
            DateTime newTime = Convert.ToDateTime(strDateTime);
            // Compare is positive while the configured time is still later than now, so delayed
            // ads stay hidden until then.
            int retVal = DateTime.Compare(newTime, DateTime.Now);
            if (retVal > 0) //在弹出时间之前
            {
                return;
            }
        }

        Debug.Log("弹插屏");
        // The activity reference is fetched again here instead of reusing the one from Start.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
        ajc.Call("ShowOppoAD");
    }
}
