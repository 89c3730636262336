using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景加载：加载时显示遮挡，显示场景时隐藏。
/// With selfShow the new scene reveals itself by ShowScene(); else the loader reveals it once loaded.
/// </summary>
public class SceneLoader : Singleton<SceneLoader>
{
    private GameObject cover;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        cover = new GameObject("遮挡");
        cover.transform.SetParent(transform, false);
        cover.SetActive(false);
    }

    public void LoadScene(string sceneName, bool showCover, bool selfShow = false)
    {
        Debug.Log("加载场景 " + sceneName);
        cover.SetActive(showCover);
        SceneManager.LoadScene(sceneName);
        if (!selfShow)
        {
            StartCoroutine(ShowWhenLoaded());
        }
    }

    IEnumerator ShowWhenLoaded()
    {
        yield return null;
        ShowScene();
    }

    public void ShowScene()
    {
        cover.SetActive(false);
        Debug.Log("显示场景 " + SceneManager.GetActiveScene().name);
    }
}
