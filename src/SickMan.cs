/*
 * Shows the patient whose tag was stored in the clinic and counts the treatment phases. Tools call
 * FinishedCurPhase when done, which either asks every icon to tremble again or, after the last
 * phase, shows Celebrate.
 */
using DragonBones;
using UnityEngine;

/// <summary>
/// 病床上的病人和治疗阶段。curPhase 是当前道具的 id；完成一个阶段后下一个道具抖动，
/// 最后一个道具完成后显示结果。
/// </summary>
public class SickMan : Singleton<SickMan>
{
    //各个病人（标签区分），显示诊所里选中的那个
    public UnityArmatureComponent[] sickMen;
    public UnityArmatureComponent sickMan;
    public GameObject objBlood;
    public GameObject objEyes;
    public GameObject objStab;
    public GameObject[] objNoseWater;
    public GameObject objLeftTear;
    public GameObject objRightTear;
    public GameObject objStomach;
    public GameObject objBruise;
    public GameObject objHand;
    public GameObject objMouth;
    public GameObject objBigScar;
    public GameObject objNose;
    public GameObject objPimple;
    public GameObject objScar;
    public GameObject objHeart;
    public GameObject objInfectedSkin;
    public GameObject objForeHead;
    public GameObject objBlackEyes;

    public int curPhase = 0;

    void Awake()
    {
        // Before any Start: the tools read sickMan when they start.
        string sickManTag = PlayerPrefs.GetString("sickManTag", sickMen[0].tag);
        // With no stored tag, the first patient's tag is used. A tag that matches no patient hides
        // all of them and leaves sickMan as it was set.
        foreach (UnityArmatureComponent man in sickMen)
        {
            man.gameObject.SetActive(man.tag == sickManTag);
            if (man.tag == sickManTag)
            {
                sickMan = man;
            }
        }
    }

    void Start()
    {
        TrembleCurItem();
        SceneLoader.Instance.ShowScene();
    }

    //完成当前阶段
    public void FinishedCurPhase()
    {
        // With three tools, phases 0, 1 and 2 run. The third call makes curPhase 3, which equals
        // CountOfItems, so the results show instead of a tremble.
        curPhase++;
        if (curPhase >= ItemManager.Instance.CountOfItems())
        {
            Celebrate.Instance.Show();
            return;
        }
        TrembleCurItem();
    }

    void TrembleCurItem()
    {
        // Every icon gets the call, not only the current one.
        foreach (ItemIcon itemIcon in ItemManager.Instance.itemIcons)
        {
            itemIcon.PlayTremble();
        }
    }

    public void OpenMouth()
    {
        // Plays once, on the chosen patient only.
        sickMan.animation.Play("openMouth", 1);
    }

    public void CloseMouth()
    {
        sickMan.animation.Play("closeMouth", 1);
    }
}
