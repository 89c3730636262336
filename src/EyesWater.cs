/*
 * Fades a red-eye overlay while eye drops land on this eye, and ends the current phase once both
 * eyes' overlays are clear. A drop's trigger switches the state to hit, Update then lowers the
 * overlay's alpha, and a one-second coroutine returns the state to blank. Each eye reads the other
 * eye's component to aim the tip and to check completion.
 */
using UnityEngine;
using System.Collections;

public class EyesWater : MonoBehaviour
{
    //水滴
    public GameObject objWaterDrop;
    public GameObject prefWaterDrop;
    // 指向灯
    public ItemIcon itemIcon;
    // 要滴眼药水的眼睛
    public MeshRenderer mrHit;
    // 眼睛id
    //左-1,右1
    public int eyeID = 0;
    // 眼药水状态
    private EyesWaterState eyesWaterState = EyesWaterState.blank;
    // 水滴到脸上后的消除定时器
    private Coroutine corRemoveWaterDrop;
    // 本次是否完成
    private bool finished = false;

    //枚举类,滴眼药水状态,空状态,滴药状态,点击状态,移除状态
    private enum EyesWaterState
    {
        blank,
        drop,
        hit,
        remove,
    }
    

    private void Start()
    {
        // Only -1 and 1 look up a renderer from the sick man; any other eyeID keeps the renderer
        // set in the Inspector.
        switch (eyeID)
        {
            case -1:
                mrHit = Singleton<SickMan>.Instance.sickMan.transform.Find("红眼睛左边").GetComponent<MeshRenderer>();
                break;
            case 1:
                mrHit = Singleton<SickMan>.Instance.sickMan.transform.Find("红眼睛右边").GetComponent<MeshRenderer>();
                break;
        }
    }

    private void Update()
    {
        switch (eyesWaterState)
        {
            case EyesWaterState.drop:
                break;
            case EyesWaterState.hit:
                UpdateHit();
                break;
            case EyesWaterState.remove:
                break;
        }
    }

    // 更新点击
    private void UpdateHit()
    {
        Color color = mrHit.material.color;
        // Alpha falls by 0.5 per second during hit, so clearing an overlay from alpha 1 takes two
        // seconds in hit, e.g. two drops landing a second or more apart.
        color.a -= Time.deltaTime / 2;
        color.a = color.a <= 0 ? 0 : color.a;
        mrHit.material.color = color;
        // finished limits the tip and the completion check to one run per eye, since UpdateHit
        // keeps running at alpha 0.
        if (color.a <= 0 && !finished)//点击眼镜
        {
            finished = true;
            // playTips
            GameObject leftEye = Singleton<SickMan>.Instance.objEyes.transform.Find("眼睛上方左").gameObject;
            GameObject rightEye = Singleton<SickMan>.Instance.objEyes.transform.Find("眼睛上方右").gameObject;
            MeshRenderer mrLeft = leftEye.GetComponent<EyesWater>().mrHit;
            MeshRenderer mrRight = rightEye.GetComponent<EyesWater>().mrHit;
            Vector2 posLeft = leftEye.transform.position;
            Vector2 posRight = rightEye.transform.position;
            // With the left overlay already clear the tip points at the right eye, otherwise at
            // the left one.
            Vector2 pos = mrLeft.material.color.a <= 0 ? posRight : posLeft;
            Singleton<Tips>.Instance.Play(pos, this.gameObject, 0);

            // Both alphas are zero once the second overlay clears, and that is when the phase is
            // finished.
            if (mrLeft.material.color.a <= 0)//左眼是否为0
            {
                if (mrRight.material.color.a <= 0)
                {
                    itemIcon.Disable(StarParticleType.small);
                    // 设置下一个阶段
                    Singleton<SickMan>.Instance.FinishedCurPhase();
                }
            }
        }
    }

    // 更新水滴消除
    private void UpdateRemove()
    {
        Vector3 scale = objWaterDrop.transform.localScale;
        // Shrinks the drop by one unit of scale per second, e.g. from 1 to 0 in one second, then
        // returns to blank.
        scale.x -= Time.deltaTime;
        scale.x = scale.x <= 0 ? 0 : scale.x;
        scale.y = scale.z = scale.x;
        if (scale.x <= 0)
        {
            eyesWaterState = EyesWaterState.blank;
        }
        objWaterDrop.transform.localScale = scale;
    }

    // 开始在眼睛上滴水
    public void Drop(Vector3 pos)
    {
        GameObject go = Instantiate(prefWaterDrop);
        go.transform.SetParent(this.transform, false);
        go.transform.position = pos;
        objWaterDrop.transform.localScale = Vector3.zero;
        DestroyObject(go, 3);
    }

    // 水滴离开眼睛的倒计时
    IEnumerator RemoveWaterDrop(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        eyesWaterState = EyesWaterState.blank;
    }

    #region 外部方法

    // 水滴触发器——眼睛进入事件
    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag == "眼药水珠")
        {
            eyesWaterState = EyesWaterState.hit;
            if (corRemoveWaterDrop != null)
            {
                StopCoroutine(corRemoveWaterDrop);
            }
            // Restarting the timer on each drop gives a full second of fading counted from the
            // latest drop.
            corRemoveWaterDrop = StartCoroutine(RemoveWaterDrop(1));
            DestroyObject(collider.gameObject);
        }
    }
    // 眼睛退出水滴触发器事件
    public void OnTriggerExit2D(Collider2D collider)
    {
    }
    #endregion
}
