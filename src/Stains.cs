/*
 * Runs a tap-to-clean minigame. Each stain passed to TouchObject is hidden, and once every listed
 * stain is inactive, the image material fades to transparent. One second later the phase is
 * reported finished and the drawing mask is cleared. Init registers this instance with DrawMask,
 * whose itemIcon and children are used at the end. Update also keeps the canvas reference
 * resolution matched to the camera size.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Stains : MonoBehaviour
{
    public CanvasScaler canvasScale;
    public Image image;
    public List<GameObject> objStains = new List<GameObject>();
    bool isRemove;

    void Start()
    {
        Init();
    }

    void Update()
    {
        Camera mainCamera = Camera.main;
        // Scales a 1920x1080 reference by orthographicSize/5.4, so a size of 10.8 gives 3840x2160.
        var orthographicSizeRatio = mainCamera.orthographicSize / 5.4f;
        var width = 1920 * orthographicSizeRatio;
        var height = 1080 * orthographicSizeRatio;
        canvasScale.referenceResolution = new Vector2(width, height);

        //当全部点击后逐渐消失
        if (isRemove) {
            Color col = image.material.GetColor("_Color");
            col.a -= Time.deltaTime;
            // Clamping to zero lets the exact equality check below succeed; it then clears
            // isRemove so the coroutine starts only once.
            col.a = col.a <= 0 ? 0 : col.a;
            image.material.SetColor("_Color", col);
            if (col.a == 0) {
                isRemove = false;
                StartCoroutine(WaitToFinished(1));
                Debug.Log("等待");
            }
        }
    }

    //设置颜色通道
    void Init() {
        image.material.SetColor("_Color", new Color(1, 1, 1, 1));
        DrawMask.Instance.stains = this;
    }

    //点到污点
    public void TouchObject(GameObject obj) {
        Singleton<AudioManager>.Instance.PlayEffect("擦拭1", false);
        obj.SetActive(false);
        IsTouchAll();
    }

    //是否被触摸完
    public bool IsTouchAll() {
        bool isFullRemove = true;

        // An empty list counts as fully removed.
        foreach (GameObject o in objStains) {
            if (o.activeSelf) {
                isFullRemove = false;
                break;
            }
        }
        if (isFullRemove) {
            isRemove = true;
        }
        return isFullRemove;
    }

    //延迟完成小游戏阶段的函数
    IEnumerator WaitToFinished(float seconds) {
        yield return new WaitForSeconds(seconds);
        DrawMask.Instance.itemIcon.Disable(StarParticleType.small);
        SickMan.Instance.FinishedCurPhase();
        DrawMask.Instance.SetAble(false);
        gameObject.SetActive(false);

        //删除点击记录点
        for (int i = 0; i < DrawMask.Instance.transform.childCount; i++) {
            Destroy(DrawMask.Instance.transform.GetChild(i).gameObject);
        }
    }
}
