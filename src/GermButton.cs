/*
 * Counts presses on DragonBones germ armatures and knocks each one out with a kill animation once
 * its hit points run out. Kill lowers the matching entry's hp; the complete event registered in
 * Start disposes the armature and counts it, and when the count reaches the number of entries the
 * phase ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DragonBones;

public class GermButton : MonoBehaviour
{
    // 物品显示
    public ItemIcon itemIcon;
    // 细菌父物体
    public GameObject objGerms;
    // 已击飞的骨骼
    private UnityArmatureComponent touchGerm = null;
    // 实际击飞的数量
    private int killCount = 0;

    // 细菌数据
    public List<GermData> germBones = new List<GermData>();

    private void Start()
    {
        // 为每个骨骼添加完成动画播放完的监听事件
        foreach (var item in germBones)
        {
            item.spine.AddEventListener("complete", AfterKillGerm);
        }
    }

    // 击飞细菌
    public void Kill(UnityArmatureComponent germ)
    {
        // 移动，或杀菌时的动画播放时期
        if (germ == null)
        {
            return;
        }
        // Presses during any playing animation, including kill, are ignored, so a germ cannot be
        // hit again mid-animation.
        if (germ.animation.isPlaying)
        {
            return;
        }
        foreach (var item in germBones)
        {
            if (item.spine == germ)
            {
                item.hp--;
                Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
                // The second argument plays kill once; e.g. hp 3 needs three presses, and the
                // third starts the animation.
                if (item.hp <= 0)
                {
                    // 播放击飞动画
                    germ.animation.Play("kill", 1);
                     break;
                }
            }
        }
        
    }

    // 细菌被击飞后设置为空并给击飞计数加一
    public void AfterKillGerm(string type, EventObject eventObject)
    {
        switch (type)
        {
            case "complete":
                // Only completion of the kill animation counts; other animations finishing on the
                // same listener are ignored.
                if (eventObject.animationState.name == "kill")
                {
                    eventObject.armature.Dispose();//当前Armature显示为空
                    killCount++;

                    touchGerm = null;
                    // 全部杀死
                    if (killCount >= germBones.Count)
                    {
                        itemIcon.Disable(StarParticleType.big);
                        // 设置下一个阶段
                        Singleton<SickMan>.Instance.FinishedCurPhase();
                        //没有杀死的细菌也设置为空了
                        objGerms.SetActive(false);
                    }
                }
                break;
            default:
                break;
        }
    }
}
[Serializable]
public class GermData
{
    // 细菌骨骼动画
    public UnityArmatureComponent spine;
    // 一个细菌需要按次数
    public int hp;
}
