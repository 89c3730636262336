/*
 * Shows a pointer arrow at a position and remembers which object asked for it. Stop hides the
 * arrow only for that same object, while Close hides it unconditionally.
 */
using UnityEngine;

//下指针图标
public class Tips : Singleton<Tips> {
    public GameObject objArrow;
    GameObject objTouch;

    void Start() {
    }

    void Update() {
    }

    //移动下指针
    public void Play(Vector2 pos, GameObject obj, int type = 0) {
        objTouch = obj;
        objArrow.SetActive(true);
        objArrow.transform.position = pos;
        // The type picks the arrow animation through an Animator integer parameter.
        objArrow.transform.Find("箭头").GetComponent<Animator>().SetInteger("type", type);
    }
    //关闭下指针
    public void Stop(GameObject obj) {
        if (objTouch != obj) return;
        objArrow.SetActive(false);
    }
    //直接关闭
    public void Close() {
        objArrow.SetActive(false);
    }
}
