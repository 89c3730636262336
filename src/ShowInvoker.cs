/*
 * Requests an ad from the shared UI_ShowAd once at startup, passing isDelay along.
 */
using UnityEngine;

public class ShowInvoker : MonoBehaviour {
    public bool isDelay;
	void Start () {
        showAd();
	}
	
	void showAd() {
        Singleton<UI_ShowAd>.Instance.Show(isDelay);
	}

    void Update()
	{

	}
}
