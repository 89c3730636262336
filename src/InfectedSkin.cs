/*
 * Steps through a sprite sequence every five touches and, after the last sprite, disables the
 * icon, ends the phase and destroys itself.
 */
using UnityEngine;

public class InfectedSkin : MonoBehaviour {
    // 切换用的精灵
    public Sprite[] sprites;
    // 要切换的精灵组件
    public SpriteRenderer spriteRenderer;
    // 点击次数
    private int hitCount = 0;
    // 最大点击触发次数
    private int maxHitCount = 5;
    // 精灵计数
    private int index = -1;
    private ItemIcon itemIcon;
    
    // 切换精灵,播放当前的精灵
    public void ChangeSprite()
    {
        index++;
        if (index >= sprites.Length)
        {
            itemIcon.Disable(StarParticleType.small);
            Singleton<SickMan>.Instance.FinishedCurPhase();
            Destroy(this.gameObject);
            return;
        }
        spriteRenderer.sprite = sprites[index];
    }

    // 点击切换
    public void OnTouch(ItemIcon itemIcon)
    {
        if (index == -1)
        {
            index = 0;
            spriteRenderer.sprite = sprites[0];
        }
        this.itemIcon = itemIcon;
        hitCount++;
        // E.g. with three sprites: the first touch shows sprite 0, touches 5 and 10 show sprites 1
        // and 2, and touch 15 finishes.
        if (hitCount >= maxHitCount)
        {
            hitCount = 0;
            ChangeSprite();
        }
    }
}
