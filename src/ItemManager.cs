/*
 * Reads the illness chosen in the clinic and gives each tool its place in that illness's treatment
 * order. Tools the illness doesn't use are hidden, and the rest go into the bar, left to right.
 * SickMan counts phases with CountOfItems.
 */
using UnityEngine;

/// <summary>
/// 道具管理：诊所里选的病（PlayerPrefs "illnessType"）用哪些道具，按治疗顺序排在道具栏里，
/// 每个道具的 id 就是它的阶段；其它道具隐藏。
/// </summary>
public class ItemManager : Singleton<ItemManager>
{
    //道具栏里所有的道具
    public ItemIcon[] itemIcons;
    public IllnessType illnessType;

    //每种病的道具，按治疗顺序；下标同 IllnessType
    private static readonly ItemType[][] illnessItems =
    {
        new[] { ItemType.towel, ItemType.salve, ItemType.pimpleShot },
        new[] { ItemType.redWater, ItemType.iceStone, ItemType.needle, ItemType.bandAid },
        new[] { ItemType.tissue, ItemType.heatProbe, ItemType.medicineBottle, ItemType.needleTub },
        new[] { ItemType.blackEyeSocket, ItemType.coldStrip, ItemType.oxygen, ItemType.heartMachine, ItemType.dripFeed },
        new[] { ItemType.tweezers, ItemType.lightGun, ItemType.iceStone },
        new[] { ItemType.eyedrop, ItemType.tissue },
        new[] { ItemType.tweezers, ItemType.redWater, ItemType.bandAid },
        new[] { ItemType.XLight, ItemType.pill, ItemType.gear },
    };

    void Awake()
    {
        // Before any tool starts: ItemIcon.Start keeps the place given here.
        illnessType = (IllnessType)PlayerPrefs.GetInt("illnessType");
        // The stored int picks the row directly; no stored value gives row 0.
        ItemType[] items = illnessItems[(int)illnessType];
        foreach (ItemIcon itemIcon in itemIcons)
        {
            // IndexOf gives the tool's place in the row, or -1 when the tool is absent, which
            // hides it. In row 1, needle gets id 2 and goes to x = -720 + 240 × 2 = -240 pixels.
            itemIcon.id = System.Array.IndexOf(items, itemIcon.itemType);
            itemIcon.gameObject.SetActive(itemIcon.id >= 0);
            if (itemIcon.id >= 0)
            {
                //道具栏从左往右，格距 240
                itemIcon.SetImagePos(new Vector2(-720 + 240 * itemIcon.id, -430));
            }
        }
    }

    //这种病的道具数，也是阶段数
    public int CountOfItems()
    {
        // Counts the same row that Awake used, so phase ids and the count agree.
        return illnessItems[(int)illnessType].Length;
    }
}
