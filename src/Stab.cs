/*
 * Moves this object through a removal sequence: it rides the tweezers, drops out when it touches
 * the trash-bin top, then falls until it reaches the trash-bin bottom and destroys itself.
 * ComeToTweezers must run first, because it stores the ItemIcon and trash object that the bottom
 * trigger uses. Trigger callbacks advance the state, and Update only animates the falling state.
 */
using UnityEngine;

public class Stab : MonoBehaviour {
    public Sprite spriteStay;
    public Sprite spriteMove;
    public SpriteRenderer spriteRenderer;
    StabState stabState;    //钻头状态
    ItemIcon itemIcon;      //第三步一开始按下的垃圾
    GameObject objTrash;

    /// <summary>
    /// 描述钻头的移动状态
    /// </summary>
    private enum StabState {
        onSkin,
        onTweezers,
        onTrashTop,
        onTrashBottom,
        outTweezers,
    };

	/// <summary>
	/// Only outTweezers does work each frame: it shows the trash object and falls at 2 world units
	/// per second, for example 0.032 units in a 16 ms frame.
	/// </summary>
	void Update () {
        switch (stabState) {
            case StabState.onSkin:
                break;
            case StabState.onTrashBottom:
                break;
            case StabState.outTweezers:
                if (objTrash != null) objTrash.SetActive(true);
                transform.position += Vector3.down * Time.deltaTime * 2;
                break;
            case StabState.onTweezers:
                break;
        }
	}

    //到达镊子位置，跟随镊子移动
    public void ComeToTweezers(ItemIcon itemIcon, GameObject objTrash) {
        this.objTrash = objTrash;
        this.itemIcon = itemIcon;
        spriteRenderer.sprite = spriteMove;
        stabState = StabState.onTweezers;
    }
    /// <summary>
    /// Returns true for every state except onSkin, which is also the default state before
    /// ComeToTweezers runs.
    /// </summary>
    public bool IsOut() {
        if (stabState == StabState.onSkin) {
            return false;
        } else
            return true;
    }
    public void OutTweezers() {
        if (stabState == StabState.onTrashTop) {
            // With worldPositionStays set to true, the object keeps its world position while
            // moving from the tweezers to the shared stab holder.
            transform.SetParent(SickMan.Instance.objStab.transform, true);
            stabState = StabState.outTweezers;
        }
    }
    //与垃圾桶相交时伸缩
    public void OnTriggerEnter2D(Collider2D collision) {
        if (collision.tag == "垃圾桶顶部" && stabState == StabState.onTweezers) {
            stabState = StabState.onTrashTop;
            OutTweezers();
        }
        if (collision.tag == "垃圾桶底部" && stabState == StabState.outTweezers) {
            // The phase finishes only when the shared stab holder has at most this one child and
            // the tweezer head on the icon's current image has no children left.
            if (SickMan.Instance.objStab.transform.childCount <= 1 && itemIcon.curImage.transform.Find("镊子头").childCount <= 0) {
                itemIcon.Disable(StarParticleType.small);
                SickMan.Instance.FinishedCurPhase();
                objTrash.SetActive(false);
            }
            if (!itemIcon.IsControll()) { //假如是通过镊子被出来，确保能吧垃圾桶依次关闭
                objTrash.SetActive(false);
            }
            Destroy(gameObject);
        }
    }

    public void OnTriggerExit2D(Collider2D collision) {
    }
}
