/*
 * After Play, shrinks the big scar evenly in all three axes. It then ends the phase through the
 * icon given by the last OnTouch.
 */
using UnityEngine;

/// <summary>
/// 缝针：针放到大伤口上后，伤口缩小（还留着贴创可贴），然后针的道具完成当前阶段。
/// </summary>
public class ScarSmaller : MonoBehaviour
{
    //缩到的大小和每秒缩小的量
    private float minScale = 0.5f;
    private float speed = 0.5f;
    private ItemIcon itemIcon;
    private bool isPlay;

    public void OnTouch(ItemIcon itemIcon)
    {
        this.itemIcon = itemIcon;
    }

    public void Play()
    {
        isPlay = true;
    }

    void Update()
    {
        if (!isPlay)
        {
            return;
        }
        Vector3 scale = transform.localScale;
        // x drops by speed each second and y and z follow it. From scale 1 it reaches 0.5 after
        // one second of game time, is clamped there, and the phase ends once.
        scale.x -= Time.deltaTime * speed;
        scale.x = scale.x <= minScale ? minScale : scale.x;
        scale.y = scale.z = scale.x;
        transform.localScale = scale;
        if (scale.x <= minScale)
        {
            isPlay = false;
            itemIcon.Disable(StarParticleType.small);
            Singleton<SickMan>.Instance.FinishedCurPhase();
        }
    }
}
