/*
 * Animates an infusion image by cropping its sprite every frame once Drop has started it. With
 * dropUp false, the visible height shrinks from full to one pixel over existTime seconds. With
 * dropUp true, it grows to the full texture height instead. At the end it disables the stored
 * ItemIcon, tells SickMan the phase is finished, hides its blood object and stops updating.
 */
using UnityEngine;
using UnityEngine.UI;

public class DripFeed : MonoBehaviour 
{
    public Image image;
    /// <summary>
    /// 输液持续时间
    /// </summary>
    public float existTime =3; 
    /// <summary>
    /// 开关
    /// </summary>
    public bool dropUp;
    
    /// <summary>
    /// 流逝时间
    /// </summary>
    float curTime;
    
    /// <summary>
    /// 拖动装置是否按下
    /// </summary>
    bool isStart;

    ItemIcon itemIcon;
	// Use this for initialization
	void Start () 
    {
       
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (isStart)
        {
            if (!dropUp)
            {
                
                curTime += Time.deltaTime;
                // Clamped so the ratio never passes 1. For example, existTime 3 and curTime 1.5
                // gives half the texture height.
                curTime = curTime >= existTime ? existTime : curTime;

                // The rect starts at texture origin (0,0), the bottom-left, so the lower part of
                // the texture stays visible as the height changes.
                Texture2D texture = image.sprite.texture;
                float width = texture.width;
                float height = texture.height *(1- curTime/existTime);

                // Floored at one pixel so the sprite never has zero height; reaching this floor is
                // what ends the shrink.
                height = height <= 1f ? 1f 
                    : height;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
                image.sprite = sprite;
                // Resizes the Image to the cropped sprite so the bar visibly shortens on screen.
                image.SetNativeSize();
                if (height <= 1f)
                {
                    itemIcon.Disable(StarParticleType.small);
                    Singleton<SickMan>.Instance.FinishedCurPhase();
					Singleton<SickMan>.Instance.objBlood.SetActive(false);
                    isStart = false;
                }
            }
            else
            {
                curTime += Time.deltaTime;
                curTime = curTime >= existTime ? existTime : curTime;

                Texture2D texture = image.sprite.texture;
                float width = texture.width;
                float height = texture.height * (curTime/existTime);

                height = height <= 1f ? 1f
                    : height;
                // Capped at the full texture height; reaching the cap ends the grow branch.
                height = height >= texture.height ? texture.height : height;
                Sprite sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));
                image.sprite = sprite;
                image.SetNativeSize();
                if (height >= texture.height)
                {
                    itemIcon.Disable(StarParticleType.small);
                    Singleton<SickMan>.Instance.FinishedCurPhase();
					Singleton<SickMan>.Instance.objBlood.SetActive(false);
                    isStart = false;
                }
            }
        }

    }

    /// <summary>
    /// Saves the icon to disable at the end and starts the Update loop. curTime is not reset here,
    /// so another Drop continues from the elapsed time already stored.
    /// </summary>
    public void Drop(ItemIcon itemIcon)
    {
        
        this.itemIcon = itemIcon;
        isStart = true;
    }
}
