/*
 * Builds the whole game screen out of code-made GameObjects, giving each script component the
 * objects and named children its own code looks up. Obj, Add, Button and Window create and name
 * objects, and Prefab collects inactive templates for the pool. Fill then gives every still-empty
 * public engine reference a blank placeholder. Each component's hand-set fields are assigned
 * before its Fill call, since Fill only touches empty fields. Build must finish before Engine.Load
 * wakes the scene, and the button names follow the "<parent>.<child>" pattern that the click
 * command uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EVVONEX;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds the main game screen in code, with the names the scripts look up.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Seconds per frame for every frame Commands steps: 20 frames make one game second.
    /// </summary>
    public const float Step = 0.05f;

    /// <summary>
    /// The pooled bullet names. Prefabs gives each one a template whose poolItemName equals the
    /// name.
    /// </summary>
    static readonly string[] Bullets = { "Bullet_ScNormal_Right", "Bullet_ScNormal_Left", "Bullet_ScInc_Right", "Bullet_ScInc_Left", "Bullet_Dron01_Right", "Bullet_Dron01_Left", "Bullet_ScAtOnce" };
    static readonly string[] FlyEffects = { "Fly_Eft_Gold", "Fly_Eft_Jewel", "Fly_Eft_Coin", "Fly_Eft_Collection" };

    /// <summary>Builds the scene; Engine.Load then wakes it.</summary>
    public static void Build()
    {
        // The MainCamera tag lets Camera.main return this camera.
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Add<Camera>(cam).orthographicSize = 8;

        // Four manager components share the one App object.
        GameObject app = Obj("App");
        Add<BF_App>(app);
        Add<ItemManager>(app);
        Add<MyUtils>(app);
        Add<InputTouch>(app);
        Add<ObjectPool>(Obj("ObjectPool"));
        Add<GPGS>(Obj("GPGS"));

        // One blank sprite per resource row, named by the row's resource string, so sprite lookups
        // by resource name find something.
        List<Sprite> sprites = new List<Sprite>();
        foreach (tbl_Resource row in Rows<tbl_Resource>())
            sprites.Add(new Sprite { name = row.resource });
        Add<Dradetix_Resource>(Obj("Resource")).spritePool = sprites;
        Add<Dradetix_Prefeb>(Obj("Prefeb")).prefebPool = Prefabs();

        Dradetix_SoundManager sound = Fill(Add<Dradetix_SoundManager>(Obj("SoundManager")));
        Add<Dradetix_Popup>(Obj("Popup"));
        Fill(Add<Dradetix_NotifyManager>(Obj("NotifyLine")));
        Fill(Add<Dradetix_NotifyBoxManager>(Obj("NotifyBox")));

        GameObject results = Obj("ExplorationResultPopup");
        G2_ExplorationResultManager resultManager = Fill(Add<G2_ExplorationResultManager>(results));
        // The close button is wired before the popup is deactivated, so the popup starts hidden.
        Button(results, "ExpResultClose").onClick.AddListener(resultManager.Close);
        results.SetActive(false);

        GameObject world = Obj("World");
        foreach (string pivot in new[] { "Pivot_L", "Pivot_R", "Pivot_Center", "DronPivot_L", "DronPivot_R" })
            Obj(pivot, world);
        Add<ParticleSystem>(Obj("Effect_AttackAtOnece", world));
        G2_Charactor charactor = Add<G2_Charactor>(world);
        Add<G2_GameManager>(world);
        charactor._sm = sound;
        charactor._eft_plasma = Obj("Eft_Plasma", world);
        Add<Animator>(charactor._eft_plasma);

        GameObject planetObj = Obj("Planet");
        Add<SpriteRenderer>(planetObj);
        G2_Planet planet = Add<G2_Planet>(planetObj);
        // The character's target is the planet component.
        charactor._enermy = planet;
        planet._a = 10;
        planet._b = 5;
        planet._bossFightingTime = 30;
        planet.bossTextObj = Obj("BossText", planetObj).transform;
        Add<Animator>(planet.bossTextObj.gameObject);
        planet._spaceObj = Obj("Space", planetObj).transform;
        Add<SpriteRenderer>(planet._spaceObj.gameObject);
        // The planet's Retry and Escape buttons become "Planet.Retry" and "Planet.Escape" and call
        // the planet's own methods.
        planet._retry = Button(planetObj, "Retry");
        planet._escape = Button(planetObj, "Escape");
        planet._retry.onClick.AddListener(planet.Retry);
        planet._escape.onClick.AddListener(planet.Escape);
        Fill(charactor);

        GameObject goldObj = Obj("GoldMonster");
        G2_GoldMonster gold = Add<G2_GoldMonster>(goldObj);
        gold._clickTarget = 10;
        gold._callBtn = Button(goldObj, "GoldMonsterCall");
        // The call button starts disabled. Click refuses disabled buttons, so the gold monster
        // can't be called until something enables it.
        gold._callBtn.enabled = false;
        // The listener is the planet's CallGoldMonster, not a method of the gold monster.
        gold._callBtn.onClick.AddListener(planet.CallGoldMonster);
        Fill(gold);
        planet._goldMonster = goldObj.transform;
        // The planet is filled last, after _goldMonster and its other hand-set fields, so none of
        // them is replaced by a placeholder.
        Fill(planet);

        GameObject labPreview = Obj("LabPreView");
        Fill(Add<G2_LabPreView>(labPreview));
        labPreview.SetActive(false);
        // The lab cards live in a hidden LabPanel window.
        GameObject labs = Obj("LaboratoryContents", Window("LabPanel"));
        Add<G2_LaboratoryManager>(labs);
        // There are eight lab cards, Lab0 to Lab7, all sharing one preview popup.
        for (int i = 0; i < 8; i++)
        {
            GameObject card = Obj("Lab" + i, labs);
            G2_Laboratory lab = Add<G2_Laboratory>(card);
            lab._Icon = Add<Image>(Button(card, "Icon").gameObject);
            lab._btnObject = Button(card, "btnObject").gameObject;
            lab._LockbtnObj = Button(card, "LockbtnObj").gameObject;
            lab._LabPreViewPop = labPreview;
            // Cards 2 to 6 map to skill list 0 to 4 (Lab4 gets 2). Lab0, Lab1 and Lab7 get -1.
            lab._skillListNo = i >= 2 && i <= 6 ? i - 2 : -1;
            Fill(lab);
        }
        GameObject labNotifyObj = Obj("LabNotify");
        G2_LabNotify labNotify = Fill(Add<G2_LabNotify>(labNotifyObj));
        // The sub-notify sits on the same object and points at its tab notify. Missions and
        // explorations repeat this pairing.
        Fill(Add<G2_LabSubNofity>(labNotifyObj))._tabNotify = labNotify;

        for (int i = 0; i < 7; i++)
        {
            // Window creates MissionPanel on the first pass and returns the same panel afterwards,
            // so all seven cards share one parent.
            GameObject card = Obj("Mission" + i, Window("MissionPanel"));
            G2_MissionFormula mission = Add<G2_MissionFormula>(card);
            mission._missionID = i;
            mission._btn = Button(card, "btn").gameObject;
            Fill(mission);
        }
        // The mission card joins the same MissionPanel.
        GameObject missionCardObj = Obj("MissionCard", Window("MissionPanel"));
        G2_Mission missionCard = Add<G2_Mission>(missionCardObj);
        missionCard._btn = Button(missionCardObj, "btn").gameObject;
        Fill(missionCard);
        GameObject missionNotifyObj = Obj("MissionNotify");
        G2_MisiionNotify missionNotify = Fill(Add<G2_MisiionNotify>(missionNotifyObj));
        Fill(Add<G2_MissionSubNotify>(missionNotifyObj))._tabNotify = missionNotify;

        // The seven exploration cards get no Fill, so their engine references stay as they are.
        GameObject explorations = Obj("ExplorationContents");
        Add<G2_FacilitiesManager>(explorations);
        for (int i = 0; i < 7; i++)
            Add<G2_Exploration>(Obj("Exploration" + i, explorations));

        GameObject collectionPreview = Obj("CollectionPreview");
        Fill(Add<G2_CollectionPreview>(collectionPreview));
        collectionPreview.SetActive(false);
        // There are 14 collection cards, with ids 0 to 13, under one hidden CollectionPanel.
        for (int i = 0; i < 14; i++)
        {
            GameObject card = Obj("Collection" + i, Window("CollectionPanel"));
            G2_Collection collection = Add<G2_Collection>(card);
            collection._collectionID = i;
            collection._Icon = Add<Image>(Button(card, "Icon").gameObject);
            collection._btn = Button(card, "btn").gameObject;
            collection._collectionPreViewPop = collectionPreview;
            Fill(collection);
        }
        GameObject expNotifyObj = Obj("ExplorationNotify");
        G2_ExplorationNotify expNotify = Fill(Add<G2_ExplorationNotify>(expNotifyObj));
        Fill(Add<G2_ExplorationSubNotify>(expNotifyObj))._tabNotify = expNotify;

        GameObject buffs = Obj("BuffManager");
        G2_Buff_manager buffManager = Fill(Add<G2_Buff_manager>(buffs));
        // The two buff objects start hidden.
        buffManager._buff1.SetActive(false);
        buffManager._buff2.SetActive(false);

        GameObject languages = Obj("Language_Tbtn");
        // The language toggles are named by the enum's integer values, as text.
        Add<Toggle>(Obj(((int)eLanguage.Korean).ToString(), languages));
        Add<Toggle>(Obj(((int)eLanguage.English).ToString(), languages));
        GameObject option = Obj("Option");
        Dradetix_Option options = Add<Dradetix_Option>(option);
        options.SoundBtn = Obj("SoundBtn", option);
        Add<Toggle>(options.SoundBtn);
        options.SoundEffectBtn = Obj("SoundEffectBtn", option);
        Add<Toggle>(options.SoundEffectBtn);
        Fill(options);

        // The cheat buttons become "Cheat.btnGetGold" and so on, clickable through the click
        // command.
        GameObject cheat = Obj("Cheat");
        G2_Cheat cheats = Add<G2_Cheat>(cheat);
        cheats._btn = Button(cheat, "btn");
        cheats._btnGetGold = Button(cheat, "btnGetGold");
        cheats._btnGetRedJewel = Button(cheat, "btnGetRedJewel");
        cheats._btnGetGreenJewel = Button(cheat, "btnGetGreenJewel");
        cheats._btnEraseAll = Button(cheat, "btnEraseAll");
        Fill(cheats);

        // This creates Skill01 to Skill03 with skill ids 0 to 2, each with a "SkillNN.btn" button.
        for (int i = 0; i < 3; i++)
        {
            GameObject skill = Obj("Skill0" + (i + 1));
            Dradetix_SkillBtnMoney skillBtn = Add<Dradetix_SkillBtnMoney>(skill);
            skillBtn._SkillID = i;
            skillBtn._skilIBtn = Button(skill, "btn");
            Fill(skillBtn);
        }
        // Skill04 has only a toggle component and no button.
        Add<Dradetix_Toggle>(Obj("Skill04"));
        GameObject autoSkill = Obj("Skill05");
        Dradetix_SkillButton autoSkillBtn = Add<Dradetix_SkillButton>(autoSkill);
        autoSkillBtn._skillIcon = Button(autoSkill, "btn");
        Fill(autoSkillBtn);

        GameObject tutorial = Obj("Tutorial");
        // The tutorial object gets a RectTransform added before its popup component.
        tutorial.AddComponent<RectTransform>();
        Add<Dradetix_IniitPopup>(tutorial);
        // The popup manager holds the tutorial object.
        Add<G2_PopUpManager>(Obj("PopUpManager"))._tutorial = tutorial;
        Fill(Add<G2_MessagePop>(Obj("MessagePop")));
        Add<Dradetix_QuitWndManager>(Obj("QuitWnd"));

        GameObject demo = Obj("C2TDemo");
        C2TDemo c2t = Fill(Add<C2TDemo>(demo));
        // The demo gets a small in-memory CSV table named SampleTable, with a header and two rows.
        c2t.csv = new TextAsset("id,name,power\n1,Scout,1.5\n2,Cruiser,3") { name = "SampleTable" };
        Button(demo, "Generate").onClick.AddListener(c2t.Generate);

        // The loot objects stand 4 units up, each with an item type as its id.
        Loot<G2_ItemGoldUp>("ItemGoldUp", new Vector3(2, 4, 0)).itemID = (int)ItemType.GoldCoupon;
        Loot<G2_ItemJewelUp>("ItemJewelUp", new Vector3(-2, 4, 0)).itemID = (int)ItemType.JewelCoupon;
        G2_ItemLoot loot = Loot<G2_ItemLoot>("ItemLoot", new Vector3(0, 4, 0));
        loot.itemID = (int)ItemType.GoldCouponFromMonster;
        // Only the monster loot gets a fly effect.
        Add<Dradetix_ItemFlyEft>(loot.gameObject);
    }

    /// <summary>The prefab of every pool name the scripts pop; prefabs stay inactive, as assets do.</summary>
    static List<GameObject> Prefabs()
    {
        // Every template is made through Prefab and stays inactive.
        List<GameObject> prefabs = new List<GameObject>();
        foreach (string name in Bullets)
        {
            GameObject go = Prefab(name, prefabs);
            Add<BoxCollider>(go).size = new Vector3(0.2f, 0.2f, 1);
            G2_Bullet01 bullet = Add<G2_Bullet01>(go);
            bullet.poolItemName = name;
            // Bullets ending in "_Left" are not triggers. Bullet_ScAtOnce has no side and is a
            // trigger.
            bullet._isTrigger = !name.EndsWith("_Left");
        }
        GameObject text = Prefab("flyingText", prefabs);
        Add<flyingText>(text)._textMesh = Add<TextMesh>(text);
        Fill(Add<G2_ExplorationResult>(Prefab("ExplorationResult", prefabs)));
        foreach (string name in FlyEffects)
            Add<Dradetix_Goto>(Prefab(name, prefabs)).poolItemName = name;

        // The set starts with one resource id on top of those the planet rows list, and it makes
        // one prefab per id even when planets share a monster.
        HashSet<int> monsters = new HashSet<int> { 108 };
        foreach (tbl_Planet planet in Rows<tbl_Planet>())
            foreach (EVVONEX.Monster monster in planet.Monster)
                monsters.Add(monster.ResourceID);
        foreach (int id in monsters)
        {
            // The prefab takes the resource row's name, so pool lookups by resource name find it.
            GameObject go = Prefab(BF_Table.Instance.GetTblResource(id).resource, prefabs);
            go.tag = "Monster";
            Add<BoxCollider>(go).size = new Vector3(3, 3, 1);
            Add<Animator>(go);
            Fill(Add<G2_Monster>(go));
        }
        return prefabs;
    }

    /// <summary>A main window, hidden until Dradetix_Popup shows it.</summary>
    static GameObject Window(string name)
    {
        // An existing object with this name is reused, so repeated calls return the same panel.
        // Only the first call creates it, inactive.
        GameObject go = Engine.Objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            go = Obj(name);
            go.SetActive(false);
        }
        return go;
    }

    static GameObject Prefab(string name, List<GameObject> prefabs)
    {
        GameObject go = Obj(name);
        go.SetActive(false);
        prefabs.Add(go);
        return go;
    }

    static T Loot<T>(string name, Vector3 position) where T : G2_ItemUse, new()
    {
        GameObject go = Obj(name);
        go.transform.position = position;
        Add<BoxCollider>(go);
        Add<Animator>(go);
        T item = Add<T>(go);
        item.poolItemName = name;
        return item;
    }

    static IEnumerable<T> Rows<T>()
    {
        // Reads the same table file BF_Table reads and returns its "rows" array as parsed, without
        // BF_Table's hasValue marking or indexing.
        return JsonUtility.FromJson<Dictionary<string, T[]>>(Resources.Load<TextAsset>("Table/" + typeof(T).Name).text)["rows"];
    }

    static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    static Button Button(GameObject parent, string name)
    {
        // The child is named "<parent>.<name>", so Button(planetObj, "Retry") makes
        // "Planet.Retry". It gets an Image and a Button.
        GameObject go = Obj(parent.name + "." + name, parent);
        Add<Image>(go);
        return Add<Button>(go);
    }

    /// <summary>Fills the unassigned engine references of a component with blank placeholders under its object.</summary>
    static T Fill<T>(T component) where T : Component
    {
        // Only public instance fields are filled. Private and static fields are left alone.
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            object value = field.GetValue(component);
            // Fields already holding a value are skipped. A destroyed UnityEngine.Object tests
            // false, so it counts as empty and is refilled.
            if (value != null && (!(value is UnityEngine.Object) || (UnityEngine.Object)value))
                continue;
            // Placeholders are named "<object>.<field without leading underscores>", so _icon on
            // NotifyLine becomes "NotifyLine.icon".
            string name = component.gameObject.name + "." + field.Name.TrimStart('_');
            // A GameObject or Transform field gets a new child. An engine component type gets a
            // new child with that component added through reflection. Sprite and AudioClip get
            // blank instances. Script components and every other type stay empty.
            if (type == typeof(GameObject))
                field.SetValue(component, Obj(name, component.gameObject));
            else if (type == typeof(Transform))
                field.SetValue(component, Obj(name, component.gameObject).transform);
            else if (typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(Component).Assembly)
                field.SetValue(component, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(Obj(name, component.gameObject), null));
            else if (type == typeof(Sprite) || type == typeof(AudioClip))
                field.SetValue(component, Activator.CreateInstance(type));
        }
        return component;
    }
}
