/*
 * Runs a drag-and-drop gear: pressing picks it up so it follows the pointer and grows, releasing
 * sends it back to its start, and touching its own target circle snaps it in. Update dispatches on
 * the state that the pointer and trigger handlers set. A seated gear hides its circle, spins, and
 * checks whether every circle in the shared trigger group is hidden; a gear that finds them all
 * hidden finishes the phase after a delay.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

public class Gear : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //合齿轮的齿轮状态,空状态,移动状态,安装状态,回到状态,安装好后状态
    private enum GeatState
    {
        blank,
        move,
        installing,
        back,
        setup,
    }

    // 圆形碰撞
    public CircleCollider2D circle2d;
    // 自身齿轮状态
    private GeatState gearState = GeatState.blank;

    // 齿轮放大的值
    public float maxScale = 1.2f;
    // 齿轮移动速度
    public float moveSpeed = 10f;
    // 齿轮旋转速度
    public float rotateSpeed = 1f;

    // 物体开始坐标
    private Vector3 originPos = Vector3.zero;

    void Start()
    {
        originPos = transform.localPosition;
    }

    void Update()
    {
        switch (gearState)
        {
            case GeatState.move:
                UpdateMove();
                break;
            case GeatState.installing:
                UpdateInstalling();
                break;
            case GeatState.back:
                UpdateBack();
                break;
            case GeatState.setup:
                UpdateSetup();
                break;
        }
    }

    // 更新拖动元件时的不断变大
    void UpdateMove()
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition) * 100;
        transform.localPosition = pos;
        Vector3 scale = transform.localScale;
        // Scale grows one unit per second up to maxScale, e.g. from 1 to 1.2 in 0.2 s.
        scale.x += Time.deltaTime;
        scale.x = scale.x >= maxScale ? maxScale : scale.x;
        scale.y = scale.z = scale.x;
        transform.localScale = scale;
    }
     
    // 被设置好后在2秒内逐渐变小至正常
    void UpdateInstalling()
    {
        // Each frame covers deltaTime*moveSpeed of the remaining gap, about a sixth at 60 fps and
        // speed 10, and snaps exactly onto the circle within 0.1 units.
        Vector2 lerpPos = Vector2.Lerp(transform.localPosition, circle2d.transform.localPosition, Time.deltaTime * moveSpeed);
        float currentDis = (transform.localPosition - circle2d.transform.localPosition).magnitude;     
        transform.localPosition = currentDis <= 0.1f ? (Vector2)circle2d.transform.localPosition : lerpPos;
        
        Vector3 scale = transform.localScale;
        scale.x -= Time.deltaTime;
        scale.x = scale.x <= 1f ? 1f : scale.x;
        scale.y = scale.z = scale.x;
        transform.localScale = scale;
        // Seating needs both a distance within 1 and the scale back at 1, so a gear enlarged to
        // 1.2 takes at least 0.2 s to seat.
        if (currentDis <= 1f && scale.x <= 1f)
        {
            SetupAndCheckIsFinished();
        }
    }

    // 更新返回初始位置
    void UpdateBack()
    {
        Vector2 lerpPos = Vector2.Lerp(transform.localPosition, originPos, Time.deltaTime * moveSpeed);

        float currentDis = (transform.localPosition- originPos).magnitude;
        transform.localPosition = currentDis <= 0.1f ? (Vector2)originPos : lerpPos;
        // The state returns to blank within 1 unit of the start, so the gear can be picked up
        // again.
        if (currentDis <= 1f)
        {
            gearState = GeatState.blank;
        }
    }

    // 逆时针旋转，安装完成的齿轮
    void UpdateSetup()
    {
        transform.Rotate(Vector3.forward, rotateSpeed * Time.deltaTime);
    }

    // 设置完毕并检查是否全部安装了(合齿轮)
    void SetupAndCheckIsFinished()
    {
        Singleton<AudioManager>.Instance.PlayEffect("安装1", false);
        gearState = GeatState.setup;
        circle2d.gameObject.SetActive(false);
        // 检测
        // Expects the circles under a sibling named "触发器" of this gear's parent; every gear that
        // completes runs this check, but only when all circles are hidden does it fire.
        Transform child = this.transform.parent.parent.Find("触发器");
        bool isOk = true;
        for (int i = 0; i < child.childCount; i++)
        {
            if (child.GetChild(i).gameObject.activeSelf)
            {
                isOk = false;
                break;
            }
        }
        if (isOk)
        {
            StartCoroutine(Finished(1.5f));
        }
    }
    IEnumerator Finished(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // The ItemIcon is found three levels above the gear, and the group two levels up, which
        // holds the trigger group, is hidden last.
        this.transform.parent.parent.parent.GetComponent<ItemIcon>().Disable(StarParticleType.big);
        Singleton<SickMan>.Instance.FinishedCurPhase();
        this.transform.parent.parent.gameObject.SetActive(false);
    }

    #region 外部方法

    // 拖动，移动
    public void OnPointerDown(PointerEventData eventData)
    {
        if (gearState == GeatState.setup)
        {
            return;
        }
        gearState = GeatState.move;
        Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
    }

    // 释放，返回
    public void OnPointerUp(PointerEventData eventData)
    {
        // Releases during installing or setup are ignored, so the gear keeps heading to its
        // circle.
        if (gearState == GeatState.setup || gearState == GeatState.installing)
        {
            return;
        }
        gearState = GeatState.back;
    }

    //  齿轮接触圆圈,触发器
    public void OnTriggerEnter2D(Collider2D collider)
    {
        // A returning gear cannot be captured and other colliders are ignored; touching the circle
        // while dragged or idle starts installing.
        if (gearState == GeatState.back)
        {
            return;
        }
        if (collider.gameObject == circle2d.gameObject)
        {
            gearState = GeatState.installing;
        }
    }

    #endregion
}
