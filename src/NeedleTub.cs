using UnityEngine;

/// <summary>
/// 打针：针管碰到手臂后对准手臂，托柄自己推进去；推完后针管道具完成当前阶段。
/// Sits on 打针/托柄 under the syringe's image, disabled until the syringe touches the arm.
/// </summary>
public class NeedleTub : MonoBehaviour
{
    //推针的距离和时间
    private float pushDistance = 40;
    private float pushTime = 1.5f;
    private float curTime;
    private ItemIcon itemIcon;

    public void Aiming(GameObject arm)
    {
        itemIcon = transform.parent.parent.parent.GetComponent<ItemIcon>();
        itemIcon.curImage.transform.position = arm.transform.position;
        curTime = 0;
    }

    void Update()
    {
        curTime += Time.deltaTime;
        transform.localPosition += Vector3.down * (pushDistance * Time.deltaTime / pushTime);
        if (curTime >= pushTime)
        {
            enabled = false;
            itemIcon.Disable(StarParticleType.small);
            Singleton<SickMan>.Instance.FinishedCurPhase();
        }
    }
}
