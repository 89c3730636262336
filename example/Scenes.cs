// The host's part: builds each scene that the game loads as its scene file would hold it: objects,
// components, tags, inspector values and button wiring. The art is blank placeholders made here.
using System;
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from code; Commands.Start hands Build to Host as the scene builder. Each
/// helper below creates an object or component, applies its settings and returns it, so calls nest,
/// as in Trigger(Painted(Obj(...)), r).
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The main camera is made for every scene, even for an unknown name, which then gets nothing
    /// else. The two small-game scenes share one layout.
    /// </summary>
    public static void Build(string scene)
    {
        MainCamera();
        switch (scene)
        {
            case "GameEntrance": Title(); break;
            case "levelClinic": Clinic(); break;
            case "levelSickbed": Sickbed(); break;
            case "收集药丸":
            case "消灭细菌": SmallGame(); break;
            default: Host.Print("no such scene: " + scene); break;
        }
    }

    /// <summary>
    /// The parent is set with worldPositionStays false, so x and y are local to it; a null parent
    /// leaves the object at the scene root. The active flag is applied last, after the tag and the
    /// position.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent?.transform, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// set runs on the new component right after AddComponent and before it is returned, so the
    /// caller always gets it configured.
    /// </summary>
    static T Add<T>(GameObject go, Action<T> set = null) where T : Component
    {
        T component = go.AddComponent<T>();
        set?.Invoke(component);
        return component;
    }

    /// <summary>
    /// Makes a blank texture of the given size, named so that the sprite takes the same name. The
    /// sprite covers the whole texture with its pivot in the middle, so its rect height equals the
    /// texture height.
    /// </summary>
    static Sprite Art(string name, int width = 100, int height = 100) =>
        Sprite.Create(new Texture2D(width, height) { name = name }, new Rect(0, 0, width, height), new Vector2(0.5f, 0.5f));

    /// <summary>
    /// radius is in local units and grows with the world scale: an icon under GameUI (scale 0.01)
    /// with radius 25 covers 0.25 world units.
    /// </summary>
    static GameObject Trigger(GameObject go, float radius)
    {
        Add<CircleCollider2D>(go, c => { c.radius = radius; c.isTrigger = true; });
        return go;
    }

    /// <summary>
    /// size is the full width and height in local units, and the box is always a trigger, like the
    /// circles.
    /// </summary>
    static GameObject Box(GameObject go, float width, float height)
    {
        Add<BoxCollider2D>(go, c => { c.size = new Vector2(width, height); c.isTrigger = true; });
        return go;
    }

    static GameObject Clickable(GameObject go, UnityEngine.Events.UnityAction onClick)
    {
        Add<Button>(go).onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// The sprite is named after its object, and that name is what Show reports.
    /// </summary>
    static GameObject Painted(GameObject go)
    {
        Add<SpriteRenderer>(go, r => r.sprite = Art(go.name));
        return go;
    }

    /// <summary>
    /// Size 5.4 on a 1920x1080 screen shows 10.8 units high and 5.4 × 2 × 1920 / 1080 = 19.2 units
    /// wide, so one world unit is 100 pixels. The 0.01 scale of GameUI in Sickbed relies on this.
    /// </summary>
    static void MainCamera()
    {
        GameObject camera = Obj("Main Camera", null, 0, 0, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        Add<Camera>(camera, c => c.orthographicSize = 5.4f);
    }

    /// <summary>
    /// Each scene's music is chosen by the bgm name set on its AutoPlayBGM.
    /// </summary>
    static void Music(string bgmName) => Add<AutoPlayBGM>(Obj("AutoPlayBGM"), a => a.bgmName = bgmName);

    static void Title()
    {
        Add<UI_ShowAd>(Obj("UI_ShowAd"));
        Add<ShowInvoker>(Obj("ShowInvoker"), s => s.isDelay = true);
        Music("主界面");
        Clickable(Obj("start"), () => SceneLoader.Instance.LoadScene("levelClinic", true, true));
    }

    static UnityArmatureComponent Armature(GameObject go) => Add<UnityArmatureComponent>(go);

    static void Clinic()
    {
        GameObject menu = Obj("menu", null, 0, 0, "Untagged", false);
        GameObject role = Obj("role", null, -6, -1);
        GameObject openDoor = Obj("openDoor", null, -6, 0, "Untagged", false);
        Obj("门", openDoor);
        Obj("前门", openDoor);
        AutoAction autoAction = Add<AutoAction>(Obj("AutoAction"), a =>
        {
            a.objMain = menu;
            // The two patient prefabs carry their own names as tags. These are the same tags as
            // the patients in Sickbed, where SickMan picks one by tag.
            a.prefSickMan = new[] { "boy", "girl" }.Select(tag => Host.MakePrefab(Armature(Obj(tag, null, 0, 0, tag)).gameObject)).ToArray();
            a.doctor = Armature(Obj("doctor", null, 4, 0));
            a.think = Armature(Obj("think", null, 4, 3, "Untagged", false));
            a.patient = Armature(Obj("patient", null, -2, 3, "Untagged", false));
            a.animator = Add<Animator>(role);
            a.objRole = role;
            a.objCloseDoor = Obj("closedDoor", null, -6, 0);
            a.objOpenDoor = openDoor;
        });
        // Adds one button per IllnessType under the hidden menu, 200 apart starting from x = -700,
        // so index 3 sits at -100. Each loop pass has its own type, so each button passes its own
        // index to SelectIllnessType.
        foreach (IllnessType type in Enum.GetValues(typeof(IllnessType)))
        {
            Clickable(Obj(type.ToString(), menu, -700 + 200 * (int)type, -400), () => autoAction.SelectIllnessType((int)type));
        }
        GameObject nurse = Obj("nurse", null, 7, 0);
        // The nurse's FadeAnimation drives the armature on the same object.
        Add<FadeAnimation>(nurse, f => f.bones = Armature(nurse));
        Music("诊所");
    }

    static void SmallGame()
    {
        // Everything under main stays hidden until UI_SmallGame shows it. The level, life and gold
        // texts sit inside the success panel, while the pause button stays outside main.
        GameObject main = Obj("main", null, 0, 0, "Untagged", false);
        UI_SmallGame ui = Add<UI_SmallGame>(Obj("UI_SmallGame"), u =>
        {
            u.objMain = main;
            u.objPauseUI = Obj("pause", main, 0, 0, "Untagged", false);
            u.objFailUI = Obj("fail", main, 0, 0, "Untagged", false);
            u.objSuccessUI = Obj("success", main, 0, 0, "Untagged", false);
            u.text_level = Add<Text>(Obj("level", u.objSuccessUI));
            u.text_life = Add<Text>(Obj("life", u.objSuccessUI));
            u.text_gold = Add<Text>(Obj("gold", u.objSuccessUI));
        });
        // objPauseButton is assigned after the setter, once ui exists, because the button's
        // listener is ui's own OnClickPause.
        ui.objPauseButton = Clickable(Obj("pauseButton"), ui.OnClickPause);
        Clickable(Obj("return", main), () => ui.Return("GameEntrance"));
        Clickable(Obj("replay", main), ui.Replay);
    }

    /// <summary>
    /// Holds one line per illness, spoken first in that illness's result tip. The order of these
    /// entries is the order of Celebrate's illnessAnimations.
    /// </summary>
    static readonly Dictionary<IllnessType, string> doctorLines = new Dictionary<IllnessType, string>
    {
        { IllnessType.skinInjury, "要注意皮肤卫生" },
        { IllnessType.fallHurt, "小朋友玩的时候要注意安全" },
        { IllnessType.haveCold, "小朋友注意保暖不要着凉哦" },
        { IllnessType.stayUpLate, "小朋友不可以太晚睡" },
        { IllnessType.hitByBee, "让我帮你看看吧" },
        { IllnessType.redEyes, "小朋友看书的时候别靠太近哦" },
        { IllnessType.stab, "嗯嗯让我来看看" },
        { IllnessType.stomachache, "小朋友不可以乱吃不卫生的东西" },
    };

    static void Sickbed()
    {
        SickMan sickMan = Add<SickMan>(Obj("SickBed"));
        GameObject bed = sickMan.gameObject;
        // Each patient has two eye children with a MeshRenderer, and sickMan starts as the first
        // patient. SickMan.Awake then shows only the patient whose tag matches the stored
        // sickManTag.
        sickMan.sickMen = new[] { "boy", "girl" }.Select(tag =>
        {
            GameObject man = Obj(tag, bed, 0, 0, tag);
            Add<MeshRenderer>(Obj("红眼睛左边", man, -1, 2.8f));
            Add<MeshRenderer>(Obj("红眼睛右边", man, 1, 2.8f));
            return Armature(man);
        }).ToArray();
        sickMan.sickMan = sickMan.sickMen[0];

        // The drop is built in the scene and turned into a prefab by Host.MakePrefab, then handed
        // to both eyes as the drop to copy.
        GameObject drop = Trigger(Painted(Obj("眼药水珠", null, 0, 0, "眼药水珠")), 0.1f);
        Host.MakePrefab(drop);
        sickMan.objEyes = Obj("eyes", bed, 0, 2.8f);
        // eyeID -1 is the left eye at x -1 and 1 is the right eye at x 1. Each eye has a
        // Rigidbody2D and a tagged collider child of radius 0.3.
        foreach (int eyeID in new[] { -1, 1 })
        {
            GameObject eye = Obj(eyeID < 0 ? "眼睛上方左" : "眼睛上方右", sickMan.objEyes, eyeID, 0);
            Add<Rigidbody2D>(eye);
            Trigger(Obj("collider", eye, 0, 0, "眼睛上方"), 0.3f);
            Add<EyesWater>(eye, e => { e.eyeID = eyeID; e.prefWaterDrop = drop; e.objWaterDrop = Obj("水滴", eye); });
        }
        sickMan.objForeHead = Box(Obj("foreHead", bed, 0, 3.7f, "额头"), 2, 0.4f);
        sickMan.objBlackEyes = Box(Obj("blackEyes", bed, 0, 2.4f, "黑眼圈"), 3, 0.2f);
        sickMan.objLeftTear = Trigger(Painted(Obj("leftTear", bed, -1, 2.1f, "tear")), 0.15f);
        sickMan.objRightTear = Trigger(Painted(Obj("rightTear", bed, 1, 2.1f, "tear")), 0.15f);
        sickMan.objNose = Trigger(Obj("nose", bed, 0, 2, "nose"), 0.2f);
        sickMan.objNoseWater = new[] { -0.3f, 0.3f }.Select(x => Trigger(Painted(Obj(x < 0 ? "noseWaterLeft" : "noseWaterRight", bed, x, 1.5f, "noseWater")), 0.1f)).ToArray();
        sickMan.objMouth = Trigger(Obj("mouth", bed, 0, 0.9f, "mouth"), 0.25f);
        sickMan.objPimple = Obj("pimples", bed, -1.6f, 1.2f);
        // The three pimples must be the only children of objPimple, because Pimple.Boom ends the
        // phase only when every child there is hidden.
        foreach (var (n, x, y) in new[] { (1, 0f, 0f), (2, 0.6f, 0f), (3, 0.3f, -0.6f) })
        {
            Add<Pimple>(Trigger(Painted(Obj("pimple" + n, sickMan.objPimple, x, y, "痘痘")), 0.1f));
        }
        sickMan.objHeart = Trigger(Obj("heart", bed, 1, -0.5f, "心脏"), 0.3f);
        sickMan.objStomach = Trigger(Obj("stomach", bed, 0, -1.6f, "肚子"), 0.4f);
        sickMan.objScar = Trigger(Painted(Obj("scar", bed, -2.5f, -1, "伤口")), 0.3f);
        sickMan.objBigScar = Trigger(Painted(Obj("bigScar", bed, -2.5f, -2.2f, "大伤口")), 0.3f);
        // ScarSmaller shrinks the big scar from scale 1 to 0.5 at 0.5 per second, which takes one
        // second once it is played.
        Add<ScarSmaller>(sickMan.objBigScar);
        sickMan.objBruise = Trigger(Painted(Obj("bruise", bed, 2.5f, -1, "淤青")), 0.3f);
        sickMan.objHand = Box(Obj("hand", bed, 3.5f, -2.6f, "手臂"), 1.2f, 0.4f);
        sickMan.objBlood = Trigger(Obj("blood", bed, 3.5f, -1.9f, "血管", false), 0.2f);
        sickMan.objStab = Obj("stabs", bed, -3.5f, 0.5f);
        foreach (var (n, x, y) in new[] { (1, 0f, 0f), (2, 0.4f, -0.6f) })
        {
            GameObject stab = Trigger(Obj("stab" + n, sickMan.objStab, x, y, "刺"), 0.1f);
            // The Stab keeps the renderer added here and two sprites: one for the stab in place
            // and one for the stab pulled out.
            Add<Stab>(stab, s => { s.spriteRenderer = Add<SpriteRenderer>(stab); s.spriteStay = Art("刺"); s.spriteMove = Art("拔出的刺"); });
        }
        sickMan.objInfectedSkin = Box(Painted(Obj("infectedSkin", bed, 1.8f, 1.2f, "皮炎")), 0.8f, 0.6f);
        // InfectedSkin draws on the renderer that Painted added and switches between two sprites.
        // Clicking the skin touches it with the light gun's icon.
        InfectedSkin skin = Add<InfectedSkin>(sickMan.objInfectedSkin, s =>
        {
            s.spriteRenderer = s.GetComponent<SpriteRenderer>();
            s.sprites = new[] { Art("皮炎1"), Art("皮炎2") };
        });

        // The UI is scaled to 0.01, so its children are placed in pixels: a tool at x -720 sits at
        // -7.2 world units, within the camera's half width of 9.6.
        GameObject ui = Obj("GameUI");
        ui.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        Add<GameUI>(ui);
        CanvasScaler scaler = Add<CanvasScaler>(ui);
        // Makes one tool per ItemType except sample, keyed by type so the later lines can reach a
        // given tool's image.
        Dictionary<ItemType, ItemIcon> items = Enum.GetValues(typeof(ItemType)).Cast<ItemType>().Where(t => t != ItemType.sample).ToDictionary(t => t, t => Tool(ui, t));
        // ItemManager gets every tool. Its Awake hides the tools that the chosen illness does not
        // use and places the rest.
        Add<ItemManager>(Obj("ItemManager"), m => m.itemIcons = items.Values.ToArray());
        Clickable(skin.gameObject, () => skin.OnTouch(items[ItemType.lightGun]));

        // From here on, each tool or its image gets the parts that tool's script works with, most
        // of them hidden at first.
        GameObject icon = items[ItemType.medicineBottle].curImage.gameObject;
        Obj("药水", Obj("药勺", icon, 0, 0, "Untagged", false));
        Obj("药瓶", items[ItemType.medicineBottle].gameObject, 0, 0, "Untagged", false);
        // The drop under the eyedrop starts at scale zero, 20 pixels below the image.
        Obj("水珠", items[ItemType.eyedrop].curImage.gameObject, 0, -20).transform.localScale = Vector3.zero;
        foreach (ItemType type in new[] { ItemType.pill, ItemType.tissue, ItemType.redWater, ItemType.salve })
        {
            Obj("固定图标", items[type].gameObject, 0, 0, "Untagged", false);
        }
        Add<NeedleTub>(Obj("托柄", Obj("打针", items[ItemType.needleTub].curImage.gameObject)), n => n.enabled = false);
        Obj("魔法特效", items[ItemType.needle].curImage.gameObject, 0, 0, "Untagged", false);
        Obj("镊子头", items[ItemType.tweezers].curImage.gameObject);
        // The bin sits 600 pixels right of and 200 pixels below the tweezers and starts hidden.
        // Its top and bottom boxes are 150×40 pixels, which is 1.5×0.4 world units.
        GameObject bin = Obj("垃圾桶", items[ItemType.tweezers].gameObject, 600, -200, "Untagged", false);
        Box(Obj("top", bin, 0, 50, "垃圾桶顶部"), 150, 40);
        Box(Obj("bottom", bin, 0, -50, "垃圾桶底部"), 150, 40);
        icon = items[ItemType.heatProbe].curImage.gameObject;
        // The probe's own image drives a DripFeed with dropUp set.
        Add<DripFeed>(icon, d => { d.image = icon.GetComponent<Image>(); d.dropUp = true; });
        Obj("温度", icon, 0, 0, "Untagged", false);
        Armature(Obj("心率仪", items[ItemType.heartMachine].gameObject));
        Obj("把手", items[ItemType.heartMachine].curImage.gameObject, 0, 0, "Untagged", false);
        GameObject liquid = Obj("点滴液", Obj("点滴", items[ItemType.dripFeed].gameObject));
        // The drip liquid's image is 300 pixels high, three times the default art.
        Add<DripFeed>(liquid, d => d.image = Add<Image>(liquid, i => i.sprite = Art("点滴液", 100, 300)));
        Add<ParticleSystem>(Obj("激光", items[ItemType.lightGun].curImage.gameObject));
        Add<Brush>(items[ItemType.towel].curImage.gameObject);
        Gears(items[ItemType.gear]);
        Germs(items[ItemType.XLight]);

        Add<Tips>(Obj("Tips"), t =>
        {
            t.objArrow = Obj("arrow", t.gameObject, 0, 0, "Untagged", false);
            Add<Animator>(Obj("箭头", t.objArrow));
        });
        GameObject finger = Obj("TipsClick");
        Add<TipsClick>(finger, t => t.finger = Armature(finger));
        // The big and small particle systems match the two StarParticleType values.
        Add<StarParticle>(Obj("StarParticle"), s =>
        {
            s.bigStar = Add<ParticleSystem>(Obj("bigStar", s.gameObject, 0, 0, "Untagged", false));
            s.smallStar = Add<ParticleSystem>(Obj("smallStar", s.gameObject, 0, 0, "Untagged", false));
        });
        Add<DrawMask>(Obj("DrawMask"), d => d.itemIcon = items[ItemType.towel]);
        GameObject stains = Obj("stains");
        // Makes three stain triggers at local x -1, 0 and 1. Stains also keeps the canvas scaler.
        Add<Stains>(stains, s =>
        {
            s.canvasScale = scaler;
            s.image = Add<Image>(stains);
            s.objStains = new[] { (1, -1f, 0f), (2, 0f, 0.2f), (3, 1f, 0f) }.Select(p => Trigger(Obj("stain" + p.Item1, stains, p.Item2, p.Item3, "stain"), 0.15f)).ToList();
        });
        // The towel's Brush is linked only after the Stains component exists on stains.
        items[ItemType.towel].curImage.GetComponent<Brush>().stains = stains.GetComponent<Stains>();

        // The results panel starts hidden, and its title, clinic and replay buttons call
        // Celebrate.
        GameObject result = Obj("results", null, 0, 0, "Untagged", false);
        Add<Celebrate>(Obj("Celebrate"), c =>
        {
            c.objResult = result;
            c.objParent = Obj("tips", result);
            // Each illness gets two tip prefabs with a legacy Animation. Its audio names are its
            // doctor line followed by the get-well line.
            c.illnessAnimations = doctorLines.Select(line => new IllnessAnimation
            {
                type = line.Key,
                prefabs = new[] { 1, 2 }.Select(n => Host.MakePrefab(Add<UnityEngine.Animation>(Obj(line.Key + " tip " + n)).gameObject)).ToArray(),
                audioName = new[] { line.Value, "祝你早日康复" },
            }).ToArray();
            Clickable(Obj("title", result), c.ReturnToTitle);
            Clickable(Obj("clinic", result), c.ReturnToClinic);
            Clickable(Obj("replay", result), c.Replay);
        });
        Music("病房");
    }

    // a tool in the tray: its frame, its image (with a collider), its mask
    static ItemIcon Tool(GameObject ui, ItemType type)
    {
        // The tool carries the Rigidbody2D, the ItemIcon and the Animator. The image and its
        // trigger of radius 25 (0.25 world units under GameUI) sit on the child icon.
        GameObject tool = Obj(type.ToString(), ui);
        Add<Rigidbody2D>(tool);
        Obj("道具框", tool);
        GameObject icon = Trigger(Obj("icon", tool), 25);
        Obj("遮罩", tool, 0, 0, "Untagged", false);
        return Add<ItemIcon>(tool, i =>
        {
            i.itemType = type;
            i.normal = Art(type.ToString());
            i.pressed = Art(type + " pressed");
            // The image starts with the normal sprite; the id and the position are left for
            // ItemManager.Awake.
            i.curImage = Add<Image>(icon, image => image.sprite = i.normal);
            i.animator = Add<Animator>(tool);
        });
    }

    // two gears to fit into their circles
    static void Gears(ItemIcon gear)
    {
        // The gears and their circles sit under one hidden object. The circles are at x 350 and
        // 600, the gears at -400 and -650, all 100 pixels up with radius 40, and each gear gets
        // the circle of its own number.
        GameObject fit = Obj("装齿轮", gear.gameObject, 0, 0, "Untagged", false);
        GameObject gears = Obj("齿轮", fit);
        GameObject circles = Obj("触发器", fit);
        foreach (int n in new[] { 1, 2 })
        {
            GameObject circle = Trigger(Obj("圆" + n, circles, 100 + 250 * n, 100), 40);
            Add<Gear>(Trigger(Obj("齿轮" + n, gears, -150 - 250 * n, 100), 40), g => g.circle2d = circle.GetComponent<CircleCollider2D>());
        }
    }

    // the X-ray's stomach, with two germs to tap away
    static void Germs(ItemIcon xLight)
    {
        GameObject stomach = Obj("肠胃", xLight.gameObject, 0, -160, "Untagged", false);
        GameObject germs = Obj("germs", stomach);
        GermButton germButton = Add<GermButton>(stomach, g => { g.itemIcon = xLight; g.objGerms = germs; });
        foreach (int n in new[] { 1, 2 })
        {
            // The two germs are 200 apart at x -100 and 100 and start with hp 2. Clicking a germ
            // calls Kill for that germ.
            UnityArmatureComponent germ = Armature(Obj("细菌" + n, germs, -100 + 200 * (n - 1), 0));
            germButton.germBones.Add(new GermData { spine = germ, hp = 2 });
            Clickable(germ.gameObject, () => germButton.Kill(germ));
        }
    }
}
