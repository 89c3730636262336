/*
 * While SetAble(true) holds, each frame with the mouse button down adds an empty child named 点击点
 * at the pointer's world position. Holding for 30 frames adds 30 points.
 */
using UnityEngine;

/// <summary>
/// 毛巾擦拭：拿着毛巾（SetAble(true)）按下时，在指针处记录点击点（子物体）；Stains 擦完后删除它们。
/// </summary>
public class DrawMask : Singleton<DrawMask>
{
    public Stains stains;
    //擦完污渍时完成的道具（毛巾）
    public ItemIcon itemIcon;
    private bool able;

    public void SetAble(bool able)
    {
        this.able = able;
    }

    void Update()
    {
        if (able && Input.GetMouseButton(0))
        {
            GameObject point = new GameObject("点击点");
            point.transform.SetParent(transform, false);
            point.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        }
    }
}
