/*
 * Drives one draggable treatment-tool icon through a small state machine. A press starts a drag
 * only on the icon whose id matches the patient's current phase; the icon then follows the pointer
 * and grows, and trigger contacts record the body part it is over in objTouch. On release the icon
 * either returns to its slot or enters a per-tool finishing step. Update dispatches on itemState
 * each frame, so a state with no handler (such as waitToTouch) holds the icon still until a
 * coroutine, a click or another call changes it. Most finishing paths end in Disable plus
 * SickMan.Instance.FinishedCurPhase, after which the icon eases home, shows its mask and no longer
 * accepts input. For the current phase's item, the same methods also move the main camera's
 * orthographic size between 4.8 while dragging and 5.4 otherwise.
 */
using DragonBones;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 道具管理脚本
/// </summary>
public class ItemIcon : MonoBehaviour,UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
{
    /// <summary>
    /// Shown while the icon rests; UpdateBack swaps it back in once the image is within one unit of
    /// originPos.
    /// </summary>
    public Sprite normal;
    /// <summary>
    /// Set on press and, for several tools, set again on release so it stays until the return trip
    /// ends.
    /// </summary>
    public Sprite pressed;
    /// <summary>
    /// The moving part: it follows the pointer, is scaled and is parked on targets, while the frame
    /// and helper children stay at originPos.
    /// </summary>
    public Image curImage;
    /// <summary>
    /// Update only has handlers for wait, move, back, fall, smaller and disabled; every other value
    /// parks the icon with no per-frame work.
    /// </summary>
    enum ItemState
    {
        wait,
        move,
        back,
        stay,
        fall,
        disabled,
        waitToTouch,
        blank,
        smaller
    }
    public ItemType itemType;
    /// <summary>
    /// Phase number this tool belongs to; presses, releases, triggers and the tremble hint are
    /// ignored unless it equals SickMan.Instance.curPhase.
    /// </summary>
    public int id = -1;
    /// <summary>
    /// Upper limit of curImage's uniform scale while dragged; at the growth rate of 2 per second,
    /// going from 1 to 1.2 takes 0.1 s.
    /// </summary>
    public float maxScale = 1.2f;
    /// <summary>
    /// Its bool parameter "able" is switched on by PlayTremble and off by StopTremble.
    /// </summary>
    public Animator animator;//动画控制器

    /// <summary>
    /// What UpdateSmaller shrinks: the pill image itself, or the liquid taken off the medicine
    /// spoon.
    /// </summary>
    GameObject objSmaller;//变小的物体

    /// <summary>
    /// Starts at wait, the first enum member, so a fresh icon can be picked up right away.
    /// </summary>
    ItemState itemState;

    /// <summary>
    /// Set by SetImagePos; every return, reset and mask placement below uses it.
    /// </summary>
    Vector2 originPos;//道具图标最终应该出现的位置

    /// <summary>
    /// Body part the tool is currently over; written by OnTriggerEnter2D, cleared by
    /// OnTriggerExit2D (same object only), Back, Disable and every release except with tweezers.
    /// </summary>
    GameObject objTouch;


    /// <summary>
    /// UpdateBack lerps with factor backSpeed / 10 * deltaTime, so 100 closes about a sixth of the
    /// remaining gap per frame at 60 fps.
    /// </summary>
    private float backSpeed = 100;

    private void Start()
    {
        // Takes the image's placed position as the slot position and aligns the frame and helper
        // children with it.
        SetImagePos(curImage.transform.localPosition);
        // Only sample does anything here: it registers this icon with the DrawMask singleton;
        // every other case is empty.
        switch (itemType)
        {
            case ItemType.medicineBottle:
                break;
            case ItemType.eyedrop:
                break;
            case ItemType.XLight:
                break;
            case ItemType.pill:
                break;
            case ItemType.towel:
                break;
            case ItemType.salve:
                break;
            case ItemType.iceStone:
                break;
            case ItemType.needle:
                break;
            case ItemType.needleTub:
                break;
            case ItemType.tweezers:
                break;
            case ItemType.bandAid:
                break;
            case ItemType.heatProbe:
                break;
            case ItemType.oxygen:
                break;
            case ItemType.coldStrip:
                break;
            case ItemType.tissue:
                break;
            case ItemType.heartMachine:
                break;
            case ItemType.dripFeed:
                break;
            case ItemType.redWater:
                break;
            case ItemType.pimpleShot:
                break;
            case ItemType.blackEyeSocket:
                break;
            case ItemType.lightGun:
                break;
            case ItemType.gear:
                break;
            case ItemType.sample:
                Singleton<DrawMask>.Instance.itemIcon = this;
                break;
        }
    }

    /// <summary>
    /// Stores pos as originPos and moves the image, the "道具框" frame and, for dripFeed or
    /// heartMachine, their extra child to it; the named children must exist, since Find returns
    /// null and the property access would then throw.
    /// </summary>
    public void SetImagePos(Vector2 pos)
    {
        originPos = pos;
        curImage.transform.localPosition = pos;
        transform.Find("道具框").localPosition = originPos;
        switch (itemType)
        {
            case ItemType.dripFeed:
                transform.Find("点滴").localPosition = originPos;
                break;
            case ItemType.heartMachine:
                transform.Find("心率仪").localPosition = originPos;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts the shake hint only for the current phase's tool and never while it is being dragged.
    /// </summary>
    public void PlayTremble()
    {
        if (id != SickMan.Instance.curPhase)
        {
            return;
        }
        if (itemState == ItemState.move)
        {
            return;
        }
        animator.SetBool("able", true);
    }

    public void StopTremble()
    {
        animator.SetBool("able", false);
    }

    void Update()
    {
        // The disabled state runs the same return logic as back, so a freshly disabled icon still
        // settles and then shows its mask.
        switch (itemState)
        {
            case ItemState.wait:
                UpdateWait();
                break;
            case ItemState.move:
                UpdateMove();
                break;
            case ItemState.back:
                UpdateBack();
                break;
            case ItemState.fall:
                UpdateFall();
                break;
            case ItemState.smaller:
                UpdateSmaller();
                break;
            case ItemState.disabled:
                UpdateDisabled();
                break;
            default:
                break;
        }
    }

    //变小
    void UpdateSmaller()
    {
        // Nothing to shrink until a release has set objSmaller.
        if (objSmaller == null)
        {
            return;
        }
        Vector3 scale = objSmaller.transform.localScale;
        // All axes shrink by deltaTime per second, so a scale of 1 reaches 0 in one second; x is
        // clamped at 0 and copied to y and z.
        scale.x -= Time.deltaTime;
        scale.x = scale.x <= 0 ? 0 : scale.x;
        scale.y = scale.z = scale.x;
        objSmaller.transform.localScale = scale;
        // Disable moves the state away from smaller, so the phase is finished only once.
        if (scale.x <= 0)
        {
            Disable();
            SickMan.Instance.FinishedCurPhase();
        }
    }
    //下落
    void UpdateFall()
    {
        Vector2 pos = curImage.transform.localPosition;
        // Lerp with factor deltaTime covers a fraction of the remaining distance to (0, -1080)
        // each frame, easing out; it runs until ItemBack resets the image.
        curImage.transform.localPosition = Vector2.Lerp(pos, new Vector2(0, -1080), Time.deltaTime);
    }

    //移动
    void UpdateMove()
    {
        // ScreenToWorldPoint returns a Vector3; going through a Vector2 drops z, so the image sits
        // under the pointer at world z 0.
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        curImage.transform.position = mousePos;
        Vector3 scale = curImage.transform.localScale;
        // Grows at 2 per second up to maxScale, with the same value copied to all axes.
        scale.x += Time.deltaTime * 2;
        scale.x = scale.x > maxScale ? maxScale : scale.x;
        scale.y = scale.x;
        scale.z = scale.x;
        curImage.transform.localScale = scale;
        switch (itemType)
        {
            case ItemType.eyedrop:
                {
                    if (objTouch != null)
                    {
                        // The droplet child grows toward 1 / parent scale, so its size times the
                        // parent's reaches 1; with the parent at 1.2 the target is about 0.833,
                        // reached in about one second because the growth rate equals the target.
                        // This local maxScale hides the field inside the block.
                        GameObject objWater = curImage.transform.Find("水珠").gameObject;
                        float maxScale = 1 / scale.x;

                        scale = objWater.transform.localScale;
                        scale.x += Time.deltaTime * (maxScale);
                        scale.x = scale.x >= maxScale ? maxScale : scale.x;
                        scale.y = scale.z = scale.x;
                        // A full droplet is dropped on the eye at its world position and reset to
                        // zero, so holding the bottle over the eye drops again about every second.
                        if (scale.x >= maxScale)
                        {
                            objTouch.transform.parent.GetComponent<EyesWater>().Drop(objWater.transform.position);
                            scale = Vector3.zero;
                        }
                        objWater.transform.localScale = scale;
                    }
                }
                break;
            case ItemType.towel:
                {
                }
                break;
            case ItemType.iceStone:
                {
                    if (objTouch != null)
                    {
                        // The bruise loses 1/3 alpha per second of contact, so a fully opaque
                        // bruise clears in three seconds.
                        Color color = objTouch.GetComponent<SpriteRenderer>().color;
                        color.a -= Time.deltaTime / 3;
                        if (color.a <= 0)
                        {
                            color.a = 0;
                            objTouch.GetComponent<SpriteRenderer>().color = color;
                            // Disable clears objTouch, which is why the write below checks it
                            // again.
                            Disable();
                            SickMan.Instance.FinishedCurPhase();
                        }
                        if (objTouch != null && objTouch.GetComponent<SpriteRenderer>() != null)
                        {
                            objTouch.GetComponent<SpriteRenderer>().color = color;
                        }
                    }
                }
                break;
            case ItemType.salve:
                {
                    if (objTouch != null)
                    {
                        // Fades the InfectedSkin's spriteRenderer at 1/3 alpha per second, writing
                        // the same color to the touched object's own SpriteRenderer; at zero the
                        // phase ends.
                        InfectedSkin skin = objTouch.GetComponent<InfectedSkin>();
                        Color color = skin.spriteRenderer.color;
                        color.a -= Time.deltaTime / 3;
                        color.a = color.a <= 0 ? 0 : color.a;
                        skin.GetComponent<SpriteRenderer>().color = color;
                        skin.spriteRenderer.color = color;
                        if (color.a <= 0)
                        {
                            Disable();
                            SickMan.Instance.FinishedCurPhase();
                        }
                    }
                }
                break;
            default:
                break;
        }
        // Only the current phase's item zooms: orthographicSize drops 1 per second to a floor of
        // 4.8, which from 5.4 takes 0.6 s.
        if (SickMan.Instance.curPhase == id)
        {
            Camera camera = Camera.main;
            camera.orthographicSize -= Time.deltaTime;
            camera.orthographicSize = camera.orthographicSize <= 4.8f ? 4.8f : camera.orthographicSize;
        }
    }
    //返回
    void UpdateBack()
    {
        // Zooms back out at 1 per second up to 5.4; the later switch of a disabled icon to
        // waitToTouch waits on this value.
        if (SickMan.Instance.curPhase == id)
        {
            Camera camera = Camera.main;
            camera.orthographicSize += Time.deltaTime;
            camera.orthographicSize = camera.orthographicSize >= 5.4f ? 5.4f : camera.orthographicSize;
        }
        // pos is read before the lerp, so the arrival tests below use last frame's position.
        Vector2 pos = curImage.transform.localPosition;
        // With backSpeed 100 this moves 10 * deltaTime of the gap, about 17% per frame at 60 fps,
        // so it approaches without landing exactly; the 1-unit threshold below ends the trip.
        curImage.transform.localPosition = Vector2.Lerp(pos, originPos, backSpeed / 10 * Time.deltaTime);
        //缩小
        Vector3 scale = curImage.transform.localScale;
        // Shrinks by 1 per second down to a floor of 1, undoing the growth from dragging.
        scale.x -= Time.deltaTime;
        scale.x = scale.x < 1 ? 1 : scale.x;
        scale.y = scale.x;
        scale.z = scale.x;
        curImage.transform.localScale = scale;
        switch (itemType)
        {
            case ItemType.medicineBottle:
                {
                    // On arrival the bottle becomes its plain icon again: curImage is shown and
                    // the spoon and bottle helpers are hidden.
                    if ((pos - originPos).magnitude <= 1)
                    {
                        curImage.enabled = true;

                        curImage.transform.Find("药勺").gameObject.SetActive(false);
                        transform.Find("药瓶").gameObject.SetActive(false);
                    }
                }
                break;
            case ItemType.dripFeed:
                {
                    if ((pos - originPos).magnitude <= 1)
                    {
                        // The drip's moving image is hidden on arrival.
                        curImage.enabled = false;
                    }
                }
                break;
            case ItemType.heartMachine:
                {
                    // Only in back, not disabled, the handle is hidden; GameObject.Find searches
                    // the scene by name, so it also finds the handle after release moved it to the
                    // scene root.
                    if ((pos - originPos).magnitude <= 1 && itemState == ItemState.back)
                    {
                        GameObject.Find("把手").SetActive(false);
                    }
                }
                break;
            case ItemType.tissue:
                {
                    // Tissue, pill, redWater and salve show their "固定图标" object at the slot while
                    // dragged; it is hidden again once the image is home.
                    if ((pos - originPos).magnitude <= 1)
                    {
                        curImage.sprite = normal;

                        transform.Find("固定图标").gameObject.SetActive(false);
                    }
                }
                break;
            case ItemType.pill:
                {
                    if ((pos - originPos).magnitude <= 1)
                    {
                        curImage.sprite = normal;

                        transform.Find("固定图标").gameObject.SetActive(false);

                    }
                }
                break;
            case ItemType.redWater:
                {
                    if ((pos - originPos).magnitude <= 1)
                    {
                        curImage.sprite = normal;

                        transform.Find("固定图标").gameObject.SetActive(false);
                    }
                }
                break;
            case ItemType.salve:
                {
                    if ((pos - originPos).magnitude <= 1)
                    {
                        curImage.sprite = normal;

                        transform.Find("固定图标").gameObject.SetActive(false);
                    }
                }
                break;
            case ItemType.lightGun:
                {
                    if ((pos - originPos).magnitude <= 1)
                    {
                        // Stops the laser particles on arrival in case they are still running.
                        curImage.transform.Find("激光").GetComponent<ParticleSystem>().Stop();
                    }
                }
                break;
        }
        // Shared arrival step: the normal sprite comes back; a disabled icon then shows its "遮罩"
        // mask at the slot and drops its hints, while any other icon starts trembling and becomes
        // pickable again.
        if ((pos - originPos).magnitude <= 1)
        {
            curImage.sprite = normal;
            if (itemState == ItemState.disabled)
            {
                GameObject obj = transform.Find("遮罩").gameObject;
                obj.SetActive(true);
                obj.transform.localPosition = originPos;
                StopTremble();
                Tips.Instance.Stop(gameObject);

                // A disabled icon re-runs this every frame until the camera is back at 5.4, then
                // parks in waitToTouch, where Update does nothing.
                if (Camera.main.orthographicSize >= 5.4f)
                {
                    itemState = ItemState.waitToTouch;
                }
            }
            else
            {
                // PlayTremble itself only shakes the current phase's item.
                PlayTremble();
                itemState = ItemState.wait;
            }
        }
    }
    //取出时等待
    void UpdateWait()
    {
        // Eases the camera back out after a drag and keeps running every frame while the item
        // waits.
        if (SickMan.Instance.curPhase == id)
        {
            Camera camera = Camera.main;
            camera.orthographicSize += Time.deltaTime;
            camera.orthographicSize = camera.orthographicSize >= 5.4f ? 5.4f : camera.orthographicSize;
        }
    }

    /// <summary>
    /// Disabled icons reuse the return path so they glide home and then settle.
    /// </summary>
    void UpdateDisabled()
    {
        UpdateBack();
    }

    //回到底下
    public void Back()
    {
        // Once disabled, an icon is never sent back into play from here.
        if (itemState == ItemState.disabled)
        {
            return;
        }
        // Also pulls a parked waitToTouch icon back; the touched object is forgotten.
        itemState = ItemState.back;
        objTouch = null;
    }

    /// <summary>
    /// Ends the tool's use. Repeated calls do nothing because of the guard. It forgets the touched
    /// object, closes hints and the mouth, snaps the image home at scale 1, stops tool-specific
    /// effects and plays the star particle of the given size. Update then runs UpdateBack to place
    /// the mask.
    /// </summary>
    public void Disable(StarParticleType type = StarParticleType.small)
    {
        if (itemState == ItemState.disabled)
        {
            return;
        }
        itemState = ItemState.disabled;
        objTouch = null;
        Tips.Instance.Close();
        SickMan.Instance.CloseMouth();
        curImage.transform.localPosition = originPos;
        curImage.transform.localScale = new Vector3(1, 1, 1);
        switch (itemType)
        {
            case ItemType.lightGun:
                {
                    curImage.transform.Find("激光").GetComponent<ParticleSystem>().Stop();
                }
                break;
            case ItemType.dripFeed:
                {
                    transform.Find("点滴").transform.localPosition = originPos;
                }
                break;
        }
        StarParticle.Instance.Play(type);
    }

    /// <summary>
    /// 按下去
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Only an idle icon of the current phase can be picked up; the press sets the pressed
        // sprite, switches to move and plays the treatment sound before the per-tool setup.
        if (itemState != ItemState.wait)
        {
            return;
        }
        if (id != SickMan.Instance.curPhase)
        {
            return;
        }
        curImage.sprite = pressed;

        itemState = ItemState.move;

        AudioManager.Instance.PlayEffect("治疗的声音", false);

        // Most cases point the Tips hint at the body part the tool is meant for.
        switch (itemType)
        {
            case ItemType.eyedrop:
                {
                    GameObject left = SickMan.Instance.objEyes.transform.Find("眼睛上方左").gameObject;
                    GameObject right = SickMan.Instance.objEyes.transform.Find("眼睛上方右").gameObject;
                    MeshRenderer leftMesh = left.GetComponent<EyesWater>().mrHit;
                    MeshRenderer rightMesh = right.GetComponent<EyesWater>().mrHit;
                    Vector2 leftPos = left.transform.position;
                    Vector2 rightPos = right.transform.position;
                    // Points at the left eye unless its hit mesh is already fully transparent, in
                    // which case it points at the right eye.
                    Vector2 pos = leftMesh.material.color.a <= 0 ? rightPos : leftPos;
                    Tips.Instance.Play(pos, gameObject, 0);
                }
                break;
            case ItemType.XLight:
                {
                    Tips.Instance.Play(SickMan.Instance.objStomach.transform.position, gameObject, 0);
                }
                break;
            case ItemType.iceStone:
                {
                    Tips.Instance.Play(SickMan.Instance.objBruise.transform.position, gameObject, 0);
                }
                break;
            case ItemType.needleTub:
                {
                    Tips.Instance.Play(SickMan.Instance.objHand.transform.position, gameObject, 0);
                }
                break;
            case ItemType.heatProbe:
                {
                    Tips.Instance.Play(SickMan.Instance.objMouth.transform.position, gameObject, 0);
                }
                break;
            case ItemType.bandAid:
                {
                    Tips.Instance.Play(SickMan.Instance.objBigScar.transform.position, gameObject, 0);
                }
                break;
            case ItemType.towel:
                {
                    // The towel enables DrawMask drawing only while dragged; release turns it off
                    // again.
                    Singleton<DrawMask>.Instance.SetAble(true);
                    Tips.Instance.Play(SickMan.Instance.objNose.transform.position, gameObject, 0);
                }
                break;
            case ItemType.oxygen:
                {
                    Tips.Instance.Play(SickMan.Instance.objNose.transform.position, gameObject, 0);
                }
                break;
            case ItemType.pimpleShot:
                {
                    Tips.Instance.Play(SickMan.Instance.objPimple.transform.position, gameObject, 0);
                }
                break;
            case ItemType.redWater:
                {
                    // The fixed icon is placed at the slot and shown while the moving image is
                    // away; UpdateBack hides it on arrival.
                    transform.Find("固定图标").transform.localPosition = originPos;
                    transform.Find("固定图标").gameObject.SetActive(true);
                    Tips.Instance.Play(SickMan.Instance.objScar.transform.position, gameObject, 0);
                }
                break;
            case ItemType.medicineBottle:
                {
                    // The bottle splits: the plain image hides, the spoon with liquid (a child of
                    // curImage) follows the pointer, and a bottle stays at the slot.
                    curImage.enabled = false;
                    curImage.transform.Find("药勺").gameObject.SetActive(true);
                    transform.Find("药瓶").gameObject.SetActive(true);

                    transform.Find("药瓶").localPosition = originPos;

                    curImage.transform.Find("药勺").Find("药水").gameObject.SetActive(true);

                    if (SickMan.Instance.curPhase == id)
                    {
                        SickMan.Instance.OpenMouth();
                    }

                    Tips.Instance.Play(SickMan.Instance.objMouth.transform.position, gameObject, 0);
                }
                break;
            case ItemType.lightGun:
                {
                    curImage.transform.Find("激光").GetComponent<ParticleSystem>().Play();

                    Tips.Instance.Play(SickMan.Instance.objPimple.transform.position, gameObject, 0);
                }
                break;
            case ItemType.dripFeed:
                {
                    // The blood target is shown only during the drag; release hides it again.
                    curImage.enabled = true;
                    SickMan.Instance.objBlood.SetActive(true);
                    transform.Find("点滴").localPosition = originPos;
                    Tips.Instance.Play(SickMan.Instance.objBlood.transform.position, gameObject, 0);
                }
                break;
            case ItemType.heartMachine:
                {
                    // The handle stays a child of the moving image until a successful release
                    // detaches it.
                    GameObject obj = curImage.transform.Find("把手").gameObject;
                    obj.SetActive(true);
                    Tips.Instance.Play(SickMan.Instance.objHeart.transform.position, gameObject, 0);
                }
                break;
            case ItemType.tissue:
                {
                    transform.Find("固定图标").transform.localPosition = originPos;
                    transform.Find("固定图标").gameObject.SetActive(true);
                    // 鼻涕还是眼泪
                    if (ItemManager.Instance.illnessType == IllnessType.haveCold)
                    {
                        Tips.Instance.Play(SickMan.Instance.objNose.transform.position, gameObject, 0);
                    }
                    else if (ItemManager.Instance.illnessType == IllnessType.redEyes)
                    {
                        Vector2 posLeft = SickMan.Instance.objLeftTear.transform.position;
                        Vector2 posRight = SickMan.Instance.objRightTear.transform.position;
                        Vector2 pos = SickMan.Instance.objLeftTear.GetComponent<SpriteRenderer>().color.a <= 0 ? posRight : posLeft;
                        Tips.Instance.Play(pos, gameObject, 0);
                    }
                }
                break;
            case ItemType.needle:
                {
                    Tips.Instance.Play(SickMan.Instance.objBigScar.transform.position, gameObject, 0);
                }
                break;
            case ItemType.pill:
                {
                    transform.Find("固定图标").transform.localPosition = originPos;
                    transform.Find("固定图标").gameObject.SetActive(true);
                    if (SickMan.Instance.curPhase == id)
                    {
                        SickMan.Instance.OpenMouth();
                    }
                    Tips.Instance.Play(SickMan.Instance.objMouth.transform.position, gameObject, 0);
                }
                break;
            case ItemType.salve:
                {
                    transform.Find("固定图标").transform.localPosition = originPos;
                    transform.Find("固定图标").gameObject.SetActive(true);
                    Tips.Instance.Play(SickMan.Instance.objInfectedSkin.transform.position, gameObject, 0);
                }
                break;
            case ItemType.coldStrip:
                {
                    Tips.Instance.Play(SickMan.Instance.objForeHead.transform.position, gameObject, 0);
                }
                break;
            case ItemType.tweezers:
                {
                    // The trash bin is shown while the tweezers are held and hidden on release.
                    curImage.transform.parent.Find("垃圾桶").gameObject.SetActive(true);
                    Tips.Instance.Play(SickMan.Instance.objStab.transform.position, gameObject, 0);
                }
                break;
            case ItemType.blackEyeSocket:
                {
                    Tips.Instance.Play(SickMan.Instance.objBlackEyes.transform.position, gameObject, 0);
                }
                break;
            case ItemType.gear:
                {
                    // The gear never enters move: it parks in waitToTouch at once and shows "装齿轮",
                    // so OnPointerUp ignores it.
                    itemState = ItemState.waitToTouch;
                    transform.Find("装齿轮").gameObject.SetActive(true);
                }
                break;
        }
        // Pressing always stops the shake; the return path restarts it.
        StopTremble();
    }
    /// <summary>
    /// 松开
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // Ends only a drag of the current phase's item; tools parked by a trigger (needleTub,
        // dripFeed) or the gear are not in move and keep their place.
        if (itemState != ItemState.move)
        {
            return;
        }
        if (id != SickMan.Instance.curPhase)
        {
            return;
        }
        // Defaults to returning home; the cases below replace this with smaller or waitToTouch
        // when released over their target.
        itemState = ItemState.back;
        Tips.Instance.Stop(gameObject);
        SickMan.Instance.CloseMouth();
        switch (itemType)
        {
            case ItemType.eyedrop:
                {
                    curImage.transform.Find("水珠").transform.localScale = Vector3.zero;
                }
                break;
            case ItemType.towel:
                {
                    Singleton<DrawMask>.Instance.SetAble(false);
                }
                break;
            case ItemType.oxygen:
                {
                    if (objTouch != null)
                    {
                        // Placed at the nose's world position times 100, minus 75 in y, as a local
                        // position; WaitToFall then finishes the phase after 3 s without a click.
                        curImage.transform.localPosition = (Vector2)SickMan.Instance.objNose.transform.position * 100 - new Vector2(0, 75);
                        curImage.transform.localScale = new Vector3(maxScale, maxScale, maxScale);
                        itemState = ItemState.waitToTouch;
                        StartCoroutine(WaitToFall(3));
                    }
                }
                break;
            case ItemType.coldStrip:
                {
                    if (objTouch != null)
                    {
                        curImage.transform.localPosition = (Vector2)objTouch.transform.position * 100 - new Vector2(0, 0);
                        curImage.transform.localScale = new Vector3(1, 1, 1);
                        itemState = ItemState.waitToTouch;
                        // After 3 s WaitToTouch shows a finger hint and makes the strip clickable;
                        // the click finishes the phase.
                        StartCoroutine(WaitToTouch(3, objTouch));
                    }
                }
                break;
            case ItemType.blackEyeSocket:
                {
                    if (objTouch != null)
                    {

                        curImage.transform.localPosition = (Vector2)objTouch.transform.position * 100 - new Vector2(0, 0);
                        curImage.transform.localScale = new Vector3(2, 2, 2);

                        itemState = ItemState.waitToTouch;

                        StartCoroutine(WaitToTouch(3, objTouch));
                    }
                }
                break;
            case ItemType.heatProbe:
                {
                    if (objTouch != null)
                    {
                        curImage.transform.localScale = new Vector3(1, 1, 1);
                        curImage.enabled = false;
                        for (int i = 0; i < curImage.transform.childCount; i++)
                        {
                            curImage.transform.GetChild(i).gameObject.SetActive(true);
                        }
                        // The probe hides its image, shows all children and hands itself to the
                        // DripFeed on curImage, parked 100 units above the mouth.
                        curImage.GetComponent<DripFeed>().Drop(this);
                        itemState = ItemState.waitToTouch;
                        curImage.transform.localPosition = (Vector2)objTouch.transform.position * 100 + new Vector2(0, 100);
                    }

                }
                break;
            case ItemType.pill:
                {
                    // Keeps the pressed sprite; if released on the mouth, the image itself becomes
                    // objSmaller and shrinks 0.15 units below the mouth.
                    curImage.sprite = pressed;
                    if (objTouch != null)
                    {
                        SickMan.Instance.OpenMouth();
                        itemState = ItemState.smaller;
                        objSmaller = curImage.gameObject;
                        curImage.transform.position = objTouch.transform.position + new Vector3(0, -0.15f, 0);
                    }
                }
                break;
            case ItemType.needle:
                {
                    if (objTouch != null)
                    {
                        // Parked at (65, -55) from the wound with a magic effect and sound, its
                        // image hidden, and the wound's ScarSmaller started.
                        curImage.transform.localPosition = (Vector2)objTouch.transform.position * 100 + new Vector2(65, -55);
                        Debug.Log(curImage.transform.localPosition);

                        GameObject magic = curImage.transform.Find("魔法特效").gameObject;
                        magic.transform.position = (Vector2)objTouch.transform.position;
                        AudioManager.Instance.PlayEffect("缝针", false);
                        magic.SetActive(true);
                        curImage.enabled = false;
                        objTouch.GetComponent<ScarSmaller>().Play();

                        itemState = ItemState.waitToTouch;

                        curImage.transform.localScale = new Vector3(1, 1, 1);
                    }
                }
                break;
            case ItemType.bandAid:
                {
                    if (objTouch != null)
                    {
                        // Sticks exactly on the wound at scale 1, then waits for the same
                        // click-to-finish flow as the cold strip.
                        curImage.transform.position = (Vector2)objTouch.transform.position;
                        curImage.transform.localScale = new Vector3(1, 1, 1);
                        itemState = ItemState.waitToTouch;
                        StartCoroutine(WaitToTouch(3, objTouch));
                    }

                }
                break;
            case ItemType.tweezers:
                {
                    curImage.transform.parent.Find("垃圾桶").gameObject.SetActive(false);
                }
                break;
            case ItemType.XLight:
                {
                    if (objTouch != null)
                    {
                        // Shows the "肠胃" view and leaves the light over the belly in waitToTouch.
                        transform.Find("肠胃").gameObject.SetActive(true);
                        curImage.transform.position = objTouch.transform.position;
                        itemState = ItemState.waitToTouch;
                    }
                }
                break;
            case ItemType.medicineBottle:
                {
                    if (objTouch != null)
                    {
                        SickMan.Instance.OpenMouth();
                        itemState = ItemState.smaller;
                        // The liquid is moved from the spoon onto this object without keeping its
                        // world values, placed just below the mouth to shrink away, and the spoon
                        // is hidden.
                        GameObject obj = curImage.transform.Find("药勺").Find("药水").gameObject;
                        objSmaller = obj;
                        obj.transform.SetParent(transform, false);
                        obj.transform.position = objTouch.transform.position + new Vector3(0, -0.15f, 0);
                        curImage.transform.Find("药勺").gameObject.SetActive(false);
                    }
                }
                break;
            case ItemType.lightGun:
                {
                    curImage.transform.Find("激光").GetComponent<ParticleSystem>().Stop();
                }
                break;
            case ItemType.gear:
                {
                }
                break;
            case ItemType.dripFeed:
                {
                    curImage.sprite = pressed;
                    SickMan.Instance.objBlood.SetActive(false);
                }
                break;
            case ItemType.heartMachine:
                {
                    curImage.sprite = pressed;
                    if (objTouch != null)
                    {
                        // A successful release plays the "start" animation, shows the mask,
                        // flattens z, moves the handle to the scene root keeping its world
                        // position and finishes after 1.5 s in WaitToTreat.
                        transform.Find("心率仪").GetComponent<UnityArmatureComponent>().animation.Play("start", 0);
                        GameObject objMask = transform.Find("遮罩").gameObject;
                        objMask.SetActive(true);
                        objMask.transform.localPosition = originPos;
                        Vector3 pos = curImage.transform.localPosition;
                        pos.z = 0;
                        curImage.transform.localPosition = pos;
                        GameObject obj = curImage.transform.Find("把手").gameObject;
                        obj.transform.SetParent(null, true);
                        itemState = ItemState.waitToTouch;
                        StartCoroutine(WaitToTreat(1.5f));
                    }
                }
                break;
            case ItemType.salve:
                {
                    curImage.sprite = pressed;
                }
                break;
            case ItemType.tissue:
                {
                    curImage.sprite = pressed;
                }
                break;
            default:
                break;
        }
        // Tweezers keep objTouch after release; all other tools forget it here.
        if (itemType != ItemType.tweezers)
        {
            objTouch = null;
        }
    }

    //碰到伤口
    public void OnTriggerEnter2D(Collider2D collider)
    {
        // Contacts count only for an enabled item of the current phase; there is no check for
        // move.
        if (itemState == ItemState.disabled)
        {
            return;
        }
        if (id != SickMan.Instance.curPhase)
        {
            return;
        }
        // Each block pairs a collider tag with one tool type; most only record the touched object
        // for the release logic, while some act right away.
        if (collider.tag == "眼睛上方" && itemType == ItemType.eyedrop)
        {
            objTouch = collider.gameObject;
            // Registers this icon on the EyesWater of the touched object's parent.
            objTouch.transform.parent.GetComponent<EyesWater>().itemIcon = this;
            Debug.Log("眼药水碰到眼睛上方");
        }
        if (collider.tag == "nose")
        {
            if (itemType == ItemType.oxygen)
            {
                objTouch = collider.gameObject;
            }
        }
        if (collider.tag == "noseWater" && itemType == ItemType.tissue)
        {
            objTouch = collider.gameObject;
            Debug.Log(SickMan.Instance.objNoseWater.Length);
            AudioManager.Instance.PlayEffect("擦鼻涕", false);
            // Every contact shrinks all nose-water objects by 0.15, clamped at 0, so from scale 1
            // it takes seven contacts.
            for (int i = 0; i < SickMan.Instance.objNoseWater.Length; i++)
            {
                Vector3 scale = SickMan.Instance.objNoseWater[i].transform.localScale;
                scale.x -= 0.15f;
                scale.x = scale.x <= 0 ? 0 : scale.x;
                scale.y = scale.x;
                scale.z = scale.x;
                SickMan.Instance.objNoseWater[i].transform.localScale = scale;
            }
            // Deactivates zero-scale entries in order and stops at the first one still visible; if
            // none remains, or the array is empty, the phase ends.
            bool isAllWiped = true;
            for (int i = 0; i < SickMan.Instance.objNoseWater.Length; i++)
            {
                if (SickMan.Instance.objNoseWater[i].transform.localScale.x > 0)
                {
                    isAllWiped = false;
                    break;
                }
                SickMan.Instance.objNoseWater[i].SetActive(false);
            }
            if (isAllWiped)
            {
                Disable();
                SickMan.Instance.FinishedCurPhase();
            }
        }
        if (collider.tag == "tear" && itemType == ItemType.tissue)
        {
            objTouch = collider.gameObject;
            // Each contact removes 0.2 alpha from the touched tear, so a fully opaque tear needs
            // about five wipes.
            Color color = collider.gameObject.GetComponent<SpriteRenderer>().color;
            color.a -= 0.2f;
            color.a = color.a <= 0 ? 0 : color.a;
            collider.gameObject.GetComponent<SpriteRenderer>().color = color;

            // When a tear is gone, the hint moves to the left tear if it still shows, else to the
            // right.
            if (color.a <= 0)
            {
                Vector2 posLeft = SickMan.Instance.objLeftTear.transform.position;
                Vector2 posRight = SickMan.Instance.objRightTear.transform.position;
                Vector2 pos = SickMan.Instance.objLeftTear.GetComponent<SpriteRenderer>().color.a <= 0 ? posRight : posLeft;
                Tips.Instance.Play(pos, gameObject, 0);
            }



            // The phase ends only when both tears are fully transparent.
            if (SickMan.Instance.objLeftTear.GetComponent<SpriteRenderer>().color.a <= 0)
            {
                if (SickMan.Instance.objRightTear.GetComponent<SpriteRenderer>().color.a <= 0)
                {
                    Disable();
                    SickMan.Instance.FinishedCurPhase();
                }
            }
        }

        if (collider.tag == "伤口" && itemType == ItemType.redWater)
        {
            // The wound fades by 0.2 alpha per contact, like the tears, and finishes the phase at
            // zero.
            AudioManager.Instance.PlayEffect("擦拭1", false);

            objTouch = collider.gameObject;
            Color color = collider.gameObject.GetComponent<SpriteRenderer>().color;
            color.a -= 0.2f;
            color.a = color.a <= 0 ? 0 : color.a;
            collider.gameObject.GetComponent<SpriteRenderer>().color = color;
            if (color.a <= 0)
            {
                Disable();
                SickMan.Instance.FinishedCurPhase();
            }
        }
        if (collider.tag == "mouth" && itemType == ItemType.heatProbe)
        {
            objTouch = collider.gameObject;
        }
        if (collider.tag == "手臂" && itemType == ItemType.needleTub)
        {
            objTouch = collider.gameObject;
            // Touching the arm enables the NeedleTub under "打针/托柄", aims it at the arm and parks
            // the icon, so the later release is ignored.
            NeedleTub needleTub = curImage.transform.Find("打针").Find("托柄").GetComponent<NeedleTub>();
            needleTub.enabled = true;
            needleTub.Aiming(objTouch);

            itemState = ItemState.waitToTouch;
        }

        //碰到淤青
        if (collider.tag == "淤青" && itemType == ItemType.iceStone)
        {
            objTouch = collider.gameObject;
        }

        if (collider.tag == "mouth" && itemType == ItemType.medicineBottle)
        {
            objTouch = collider.gameObject;
        }


        if (collider.tag == "大伤口" && itemType == ItemType.needle)
        {
            objTouch = collider.gameObject;
            // The wound's ScarSmaller is told about this needle as soon as it is touched.
            objTouch.GetComponent<ScarSmaller>().OnTouch(this);
        }

        if (collider.tag == "皮炎" && itemType == ItemType.salve)
        {
            objTouch = collider.gameObject;
            // Shows the InfectedSkin overlay that UpdateMove then fades.
            objTouch.GetComponent<InfectedSkin>().spriteRenderer.gameObject.SetActive(true);
        }

        if (collider.tag == "mouth" && itemType == ItemType.pill)
        {
            objTouch = collider.gameObject;
        }

        if (collider.tag == "额头" && itemType == ItemType.coldStrip)
        {
            objTouch = collider.gameObject;
        }

        if (collider.tag == "心脏" && itemType == ItemType.heartMachine)
        {
            objTouch = collider.gameObject;
        }

        if (collider.tag == "黑眼圈" && itemType == ItemType.blackEyeSocket)
        {
            objTouch = collider.gameObject;
        }

        if (collider.tag == "大伤口" && itemType == ItemType.bandAid)
        {
            objTouch = collider.gameObject;
        }

        if (collider.tag == "肚子" && itemType == ItemType.XLight)
        {
            objTouch = collider.gameObject;
        }

        if (collider.tag == "痘痘" && itemType == ItemType.pimpleShot)
        {
            objTouch = collider.gameObject;
            // The pimple reacts on contact; no release is needed.
            objTouch.GetComponent<Pimple>().Boom(this);
        }

        if (collider.tag == "血管" && itemType == ItemType.dripFeed)
        {
            objTouch = collider.gameObject;

            GameObject obj = transform.Find("点滴").gameObject;
            // Starts the DripFeed on "点滴/点滴液", moves the drip to (-250, 250) from the image and
            // parks the icon.
            obj.transform.Find("点滴液").GetComponent<DripFeed>().Drop(this);

            obj.transform.localPosition = curImage.transform.localPosition + new Vector3(-250, 250, 0);

            itemState = ItemState.waitToTouch;
        }

        if (collider.tag == "刺" && itemType == ItemType.tweezers)
        {
            // Ignored while the tweezers head already holds something, when this thorn is already
            // out, or while the icon returns.
            if (curImage.transform.Find("镊子头").childCount > 0 || collider.gameObject.transform.GetComponent<Stab>().IsOut() || itemState == ItemState.back)
            {
                return;
            }
            objTouch = collider.gameObject;

            // The thorn is reparented under the tweezers head without keeping world values, scaled
            // up 100 times and drawn at sorting order 25, then given the trash bin as its target.
            objTouch.transform.SetParent(curImage.transform.Find("镊子头"), false);
            objTouch.transform.localScale *= 100;
            objTouch.transform.GetComponent<SpriteRenderer>().sortingOrder = 25;
            AudioManager.Instance.PlayEffect("拔刺", false);
            GameObject objRubbish = curImage.transform.parent.Find("垃圾桶").gameObject;
            objTouch.transform.GetComponent<Stab>().ComeToTweezers(this, objRubbish);
            objRubbish.SetActive(true);
        }
    }

    //离开
    public void OnTriggerExit2D(Collider2D collider)
    {
        if (itemState == ItemState.disabled)
        {
            return;
        }
        // Only leaving the recorded object clears it, so brushing another collider keeps the
        // current target.
        if (objTouch == collider.gameObject)
        {
            objTouch = null;
        }
    }

    /// <summary>
    /// True only while the icon is being dragged.
    /// </summary>
    public bool IsControll()
    {
        if (itemState == ItemState.move)
        {
            return true;
        }
        return false;
    }

    //治疗
    IEnumerator WaitToTreat(float seconds)
    {
        // Stops the heart-monitor animation and hides the handle, found by name, before disabling
        // and finishing the phase.
        yield return new WaitForSeconds(seconds);
        switch (itemType)
        {
            case ItemType.heartMachine:
                transform.Find("心率仪").GetComponent<UnityArmatureComponent>().animation.Stop(null);
                GameObject.Find("把手").SetActive(false);
                break;
        }
        Disable(StarParticleType.small);
        SickMan.Instance.FinishedCurPhase();
    }

    //偷偷等待
    IEnumerator WaitToTouch(float seconds, GameObject objToRemove)
    {
        yield return new WaitForSeconds(seconds);
        // Shows a finger offset by (2, -1) from the target and turns the parked image into a
        // Button; one click finishes the phase, hides the target, removes the Button and starts
        // the fall.
        TipsClick.Instance.ShowFinger(objToRemove.transform.position + new Vector3(2, -1, 0));
        itemState = ItemState.waitToTouch;
        curImage.transform.gameObject.AddComponent<Button>();
        curImage.transform.GetComponent<Button>().onClick.AddListener(delegate
        {
            SickMan.Instance.FinishedCurPhase();
            TipsClick.Instance.CloseFinger();
            // fall runs UpdateFall for the one second before ItemBack snaps the image home and
            // disables the icon.
            itemState = ItemState.fall;
            objToRemove.SetActive(false);
            Destroy(curImage.transform.GetComponent<Button>());
            StartCoroutine(ItemBack(1));
            switch (itemType)
            {
                case ItemType.blackEyeSocket:
                    // Sets both dark-circle slots on the patient's armature to display index -1,
                    // so they show nothing.
                    SickMan.Instance.sickMan.armature.GetSlot("黑眼圈左").displayIndex = -1;
                    SickMan.Instance.sickMan.armature.GetSlot("黑眼圈右").displayIndex = -1;
                    break;
            }
        });
    }
    //偷偷等待
    IEnumerator WaitToFall(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Finishes the phase when the wait ends, without a click, then falls and returns like the
        // clicked tools.
        SickMan.Instance.FinishedCurPhase();
        itemState = ItemState.fall;
        StartCoroutine(ItemBack(1));
    }
    //回去
    IEnumerator ItemBack(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Snaps home at scale 1 before Disable; if the icon is already disabled, Disable returns
        // early and only this reset happens.
        curImage.transform.localPosition = originPos;
        curImage.transform.localScale = new Vector3(1, 1, 1);
        Disable();
    }
    //等待
    IEnumerator WaitToFinishTreat(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // Sets disabled directly, skipping Disable's resets and particle, then finishes the phase.
        itemState = ItemState.disabled;
        SickMan.Instance.FinishedCurPhase();
    }
}
