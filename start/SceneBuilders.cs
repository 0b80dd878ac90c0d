// The scene builders: the game has no scene files, so each scene the code loads is built here
// from the game's real components. A builder creates the objects, names them as the code looks
// them up, and sets the references and array lengths the jobs read; everything else stays a
// blank placeholder, as an empty scene object's fields would be.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilders
{
    /// <summary>
    /// Program.Start loads the scene registered under this name first, so it names the builder that
    /// sets up the managers and the UI.
    /// </summary>
    public const string First = "UIScene";

    /// <summary>
    /// Only maps scene names to builders, and it must run before any load. "kong" gets a builder
    /// that creates nothing, so loading it adds no objects of its own.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(First, BuildUIScene);
        Engine.RegisterScene("kong", () => { });
        Engine.RegisterScene("GuiderScene", BuildGuide);
        RegisterStages();
    }

    // ---- helpers ----

    /// <summary>A new object under parent (a UI object has a RectTransform), active or not.</summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        // && binds tighter than ||, so a new object gets a RectTransform when its parent has one,
        // or when it is a root named "UI". Under "UI" every descendant gets one; "Managers" and
        // its children keep a plain Transform.
        GameObject go = parent != null && parent.GetComponent<RectTransform>() != null || parent == null && name == "UI"
            ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        // Passing false keeps the new object's local position, rotation and scale rather than its
        // world ones.
        if (parent != null) go.transform.SetParent(parent, false);
        // The object is made inactive before Add attaches a component. The component then sits on
        // an inactive object, as it would on an inactive scene object.
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Returns the component, not the object; callers reach the object through .gameObject or
    /// .transform.
    /// </summary>
    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>n blank entries, as a scene's array of that length with nothing assigned.</summary>
    static T[] Blanks<T>(int n, string name = "item")
    {
        // Every entry is filled by Engine.Blank rather than left null, so code that indexes the
        // array finds an object.
        T[] a = new T[n];
        // Entries are named after their index: Blanks<Sprite>(3) gives item0, item1 and item2.
        for (int i = 0; i < n; i++) a[i] = (T)Engine.Blank(typeof(T), name + i);
        return a;
    }

    /// <summary>
    /// The prefabs: objects under an inactive holder, so they never run, which Instantiate and
    /// the pools copy. A pool finds a prefab by its name.
    /// </summary>
    static Transform prefabs;

    /// <summary>
    /// The prefab itself stays active but sits under the inactive holder, so it is inactive in the
    /// hierarchy. The prefabs field must already be set, or Obj gets a null parent and makes a root
    /// object.
    /// </summary>
    static GameObject Prefab(string name, params Pool[] pools)
    {
        GameObject prefab = Obj(name, prefabs);
        foreach (Pool pool in pools)
            pool._Targets = pool._Targets.Concat(new[] { new Pool.TargetClass { Obj = prefab } }).ToArray();
        return prefab;
    }

    /// <summary>n Texts under parent, named name0, name1, ...</summary>
    static Text[] Labels(int n, string name, Transform parent)
    {
        Text[] a = new Text[n];
        // Labels(3, "Stage", p) makes Stage0, Stage1 and Stage2.
        for (int i = 0; i < n; i++) a[i] = Label(name + i, parent);
        return a;
    }

    /// <summary>
    /// A prompt, inactive under parent: its label and its buttons, each named after the handler
    /// it calls, as the click command taps them.
    /// </summary>
    static GameObject Prompt(string name, Transform parent, string text, params (string name, UnityEngine.Events.UnityAction click)[] buttons)
    {
        // The prompt starts hidden. Its buttons are active themselves but not active in the
        // hierarchy until the game shows the prompt, so Click and a typed call cannot reach them
        // before then.
        GameObject prompt = Obj(name, parent, false);
        // The prompt's message label is always named "Text", and Show prints it beside that name.
        Label("Text", prompt.transform).text = text;
        // These buttons are wired with no arguments, so a typed call of the same handler with no
        // values matches them.
        foreach (var button in buttons) Wire(button.name, prompt.transform, button.click);
        return prompt;
    }

    /// <summary>
    /// The buttons wired to the game's handlers: the handler, its arguments and the button. A
    /// typed call of a handler with those arguments needs one of its buttons shown (Program).
    /// </summary>
    public static List<(System.Reflection.MethodInfo handler, object[] arguments, Button button)> Wired = new List<(System.Reflection.MethodInfo, object[], Button)>();

    /// <summary>A button under parent whose click calls the handler with the arguments, as a scene's button would.</summary>
    static Button Wire(string name, Transform parent, Delegate handler, params object[] arguments)
    {
        // The button object is active under its parent, so it is tappable whenever that parent is
        // shown.
        Button button = Add<Button>(name, parent);
        // The arguments are captured as an object array and passed on every tap. For Action<int>
        // with i = 2, a tap calls the handler with 2.
        button.onClick.AddListener(() => handler.DynamicInvoke(arguments));
        // Execute compares the stored arguments with SequenceEqual. A typed "TalentInterface.LvUp
        // 2" parses "2" to a boxed int equal to the stored 2, so it goes through BtnLvUp2's
        // button.
        Wired.Add((handler.Method, arguments, button));
        return button;
    }

    /// <summary>A Text under parent, shown by the show command.</summary>
    static Text Label(string name, Transform parent, bool active = true)
    {
        // Show prints "name: text" only while the text is non-empty; an empty label prints only if
        // it counts for another reason.
        return Add<Text>(name, parent, active);
    }

    // ---- UIScene: the persistent managers, the UI and its screens ----

    static void BuildUIScene()
    {
        // The managers, in the order their Awake and OnEnable need (Loading seeds the saved goods
        // before GoodsManager reads them); AldeniaManager keeps them all.
        Transform managers = Obj("Managers").transform;
        // Execute refuses typed Type.Method calls on any object whose root is named "Managers".
        // Everything added under that root, Data included, is reached only through the UI's
        // buttons or other code.
        Add<AldeniaManager>("AldeniaManager", managers);
        Add<Payment>("JavaInterface", managers);
        Add<Logment>("Logment", managers);
        Add<Loading>("Loading", managers);
        Add<GoodsManager>("GoodsManager", managers);
        Add<RolesManager>("RolesManager", managers);
        SnowDataManager gems = Add<SnowDataManager>("SnowDataManager", managers);
        gems.StonePicture = Blanks<Sprite>(27);
        gems.StoneName = Blanks<Sprite>(27);
        gems.StoneLv = Blanks<Sprite>(10);
        // Nine values, with gaps that grow by 100 each step (200, 300, ... 900): one fewer than
        // the ten level sprites above.
        gems.StoneLvUpExp = new[] { 100, 300, 600, 1000, 1500, 2100, 2800, 3600, 4500 };
        SnowManager snow = Add<SnowManager>("SnowManager", managers);
        PVPDataManager arena = Add<PVPDataManager>("PVPDataManager", managers);
        Add<SendPlayerData>("SendPlayerData", managers);
        AudioManager audio = Add<AudioManager>("AudioManager", managers);
        // The AudioSource goes on the manager's own object. Its clip is whatever guiBGM holds at
        // this point, because this builder assigns nothing to guiBGM.
        audio.Bgm = audio.gameObject.AddComponent<AudioSource>();
        audio.Bgm.loop = true;
        audio.Bgm.clip = audio.guiBGM;
        Add<StandardTime>("StandardTime", managers);
        Add<RotateCard>("RotateCard", managers);
        DeadGiftBoxDataManager deadGift = Add<DeadGiftBoxDataManager>("DeadGiftBoxDataManager", managers);
        DoubleGiftBoxDataManager doubleGift = Add<DoubleGiftBoxDataManager>("DoubleGiftBoxDataManager", managers);
        ShowGiftsBoxManager gifts = Add<ShowGiftsBoxManager>("ShowGiftsBoxManager", managers);
        Add<SanLiuLing>("SanLiuLing", managers);
        Add<BaiduInit>("BaiduInit", managers);

        // The UI, kept from scene to scene.
        UIManager ui = Add<UIManager>("UI");
        // Show walks only active roots that carry a Canvas, so this is what puts the UI on the
        // printed screen.
        ui.gameObject.AddComponent<Canvas>();
        ui.isDontDestroy = true;
        Transform root = ui.transform;
        // The holder must exist before the first Prefab call below. Being inactive, it keeps every
        // prefab from running and out of Show's output.
        prefabs = Obj("Prefabs", root, false).transform;
        Data data = Add<Data>("Data", managers);
        // The next map package, on the web stand-in's default address on this machine.
        data.address = "http://localhost:8190/map.unity3d";
        data.curVersion = 1;
        data.nextVersion = 2;
        // Show does not count a Pool component as a reason to print its object. The pool line
        // appears only when one of its active copies, such as a tip, prints beneath it.
        data.UiPool = Add<Pool>("UiPool", root);
        TipsWindow tips = Add<TipsWindow>("TipsWindow", root);
        // gameTips is both the tips window's prefab and a target of UiPool, so the pool finds it
        // by the name "gameTips".
        tips.gameTips = Prefab("gameTips", data.UiPool);
        // The copies carry this child Text, which is what Show prints for a tip.
        Label("Text", tips.gameTips.transform);

        ui.YellowNumSprites = Blanks<Sprite>(10);
        ui.RedNumSprites = Blanks<Sprite>(10);
        ui.WhiteNumSprites = Blanks<Sprite>(10);

        // The title screen.
        Cover cover = Add<Cover>("Cover", root);
        ui.CoverUi = cover.gameObject;
        cover.idtext = Label("PlayerId", cover.transform);
        cover.gameSoundImage = Blanks<GameObject>(2);
        cover.backGroundSoundImage = Blanks<GameObject>(2);
        // MoreButton has a RectTransform because the cover sits under the UI, so GetComponent here
        // does not return null.
        cover.buttons = new[] { Obj("MoreButton", cover.transform, false).GetComponent<RectTransform>() };
        cover.aboutUI = Obj("About", cover.transform, false);
        cover.helpUI = Obj("Help", cover.transform, false);
        cover.soundUI = Obj("Sound", cover.transform, false);
        cover.CDkeyUI = Obj("CDkey", cover.transform, false);
        // The field sits on the "CDkey" object itself. "input CDkey text" therefore works only
        // after the game shows that object, since Input requires it to be active in the hierarchy.
        cover.cdkeyInput = cover.CDkeyUI.AddComponent<InputField>();
        cover.cdko = Obj("CDkeyGot", cover.transform, false);
        cover.CDKTips = Label("Tips", cover.cdko.transform);
        ui.About = Label("AboutText", cover.aboutUI.transform);
        ui.help = Label("HelpText", cover.helpUI.transform);
        cover.zhouka = Obj("WeeklyCard", cover.transform, false);
        cover.SurPlusDay = Label("Days", cover.zhouka.transform);
        // The remaining days are shown through NumberToImage on the same object as the label.
        cover.SurPlusDay.gameObject.AddComponent<NumberToImage>();
        cover.mails = Label("Mails", cover.transform);
        cover.loadBt = Obj("Login360", cover.transform);

        // The loading screen.
        ui.LoadingUI = Add<LoadInterface>("Loading", root, false).gameObject;

        // The main menu and its faces.
        MainUI main = Add<MainUI>("MainUI", root, false);
        ui.mainUI = main.gameObject;
        Transform menu = main.transform;
        // BigPower is nested in BigAtmPower, so power.parent is the object that main.BigAtmPower
        // holds.
        Transform power = Obj("BigPower", Obj("BigAtmPower", menu, false).transform).transform;
        main.BigAtmPower = power.parent.gameObject;
        main.BigPowerChild = new Transform[6];
        // Six digit objects, Digit0 to Digit5, fill every slot of the six-long array.
        for (int i = 0; i < main.BigPowerChild.Length; i++) main.BigPowerChild[i] = Obj("Digit" + i, power).transform;
        TopInterface top = Add<TopInterface>("Top", menu);
        main.TopFace = top.gameObject;
        top.ShowGold = Label("Gold", top.transform);
        top.ShowDiamond = Label("Diamond", top.transform);
        FigureInterface figure = Add<FigureInterface>("Figure", menu);
        main.FigureFace = figure.gameObject;
        figure.BtnBuy = Blanks<GameObject>(3);
        figure.MaxLv = Blanks<GameObject>(3);
        // Fen, Miao and Daojishi are used here without being assigned, so they must already hold
        // objects once Add returns, or these lines throw.
        figure.Fen.gameObject.AddComponent<NumberToImage>();
        figure.Miao.gameObject.AddComponent<NumberToImage>();
        figure.ATM = Blanks<Transform>(5);
        figure.SmallButt = Blanks<Transform>(5);
        figure.AtmAttri = Blanks<GameObject>(5);
        figure.Rmb = Blanks<GameObject>(5);
        figure.WS = Blanks<WeaponShow>(5);
        // Each of the five weapon shows gets its own array of six blanks.
        foreach (WeaponShow show in figure.WS) show.Weapon = Blanks<GameObject>(6);
        figure.Daojishi.text = "0";
        figure.Daojishi.gameObject.AddComponent<NumberToImage>();
        figure.hongBao = Obj("RedEnvelope", figure.transform, false);
        figure.HeadImageSprite = Blanks<Sprite>(3);
        figure.MoneyNum = Label("Money", figure.hongBao.transform);
        figure.MoneyNum.gameObject.AddComponent<NumberToImage>();
        figure.names = Blanks<Sprite>(5);
        figure.LV = Label("Level", figure.transform);
        figure.Power = Label("Power", figure.transform);
        // The cast picks the parameterless LevelUp. A typed "FigureInterface.LevelUp" is refused
        // unless ButtLevelup is shown and interactable.
        figure.ButtLevelup = Wire("ButtLevelup", figure.transform, (UnityEngine.Events.UnityAction)figure.LevelUp).gameObject;
        LvUpInterface levelUp = Add<LvUpInterface>("LevelUp", menu, false);
        main.LevelUpFace = levelUp.gameObject;
        levelUp.SmallBookNum = Label("SmallBooks", levelUp.transform);
        levelUp.BigBookNum = Label("BigBooks", levelUp.transform);
        levelUp.L0 = Obj("L0", levelUp.transform).transform;
        levelUp.LVUPEffect = Obj("LVUPEffect", levelUp.transform, false).transform;
        // Show prints an Image's fill as a percent only while fillAmount is below 1. At 0.5 it
        // prints "Image: 50%".
        Add<Image>("Image", levelUp.LVUPEffect);

        TalentInterface talent = Add<TalentInterface>("Talent", menu, false);
        main.TalentFace = talent.gameObject;
        talent.Lv = Labels(5, "Level", talent.transform);
        talent.NeedMoney = Labels(5, "Cost", talent.transform);
        talent.Attr0 = Labels(5, "Now", talent.transform);
        talent.Attr1 = Labels(5, "Next", talent.transform);
        // Five buttons, each passing its own index: "click BtnLvUp3" and "TalentInterface.LvUp 3"
        // both reach LvUp(3).
        talent.BtnLvUp = Enumerable.Range(0, 5).Select(i => Wire("BtnLvUp" + i, talent.transform, (Action<int>)talent.LvUp, i).gameObject).ToArray();
        talent.Maxlv = Blanks<GameObject>(5);
        talent.point = Blanks<GameObject>(5);
        // Pool copies of shengji come from UiPool, the same pool the tips use.
        talent.shengji = Prefab("shengji", data.UiPool);

        // The Mall: the gold and diamond packs, pay points 101 to 106, through billing, and its close button.
        main.MallFace = Prompt("Mall", menu, "商城", Enumerable.Range(101, 6)
            .Select(n => ("Pay" + n, (UnityEngine.Events.UnityAction)(() => PopWindow.Instance.SetPayPoint(n, string.Empty))))
            .Append(("Close", () => main.MallFace.SetActive(false))).ToArray());
        WeaponInterface weapon = Add<WeaponInterface>("Weapon", menu, false);
        main.WeaponFace = weapon.gameObject;
        weapon.Name = Label("Name", weapon.transform);
        weapon.Level = Label("Level", weapon.transform);
        weapon.Attack = Label("Attack", weapon.transform);
        weapon.Hp = Label("Hp", weapon.transform);
        weapon.Price = Label("Price", weapon.transform);
        weapon.BtnBuy = Obj("Buy", weapon.transform);
        weapon.BtnEquip = Obj("Equip", weapon.transform);
        weapon.Equipped = Obj("Equipped", weapon.transform);
        weapon.BtnLvUp = Obj("Upgrade", weapon.transform);
        weapon.RecommendW = Obj("Recommend", weapon.transform);
        // The recommend buy button lives under Recommend, so it can be tapped only while the game
        // shows that object.
        Wire("BuyRecommend", weapon.RecommendW.transform, (UnityEngine.Events.UnityAction)weapon.BuyRecommend);
        WeaponLvUpFace weaponLevelUp = Add<WeaponLvUpFace>("WeaponLevelUp", menu, false);
        main.WeaponLvupface = weaponLevelUp.gameObject;
        weaponLevelUp.WStone = Label("WeaponStones", weaponLevelUp.transform);
        weaponLevelUp.Level = Label("Level", weaponLevelUp.transform);
        weaponLevelUp.NeedStone = Label("NeedStones", weaponLevelUp.transform);
        weaponLevelUp.NeedMoney = Label("NeedGold", weaponLevelUp.transform);
        weaponLevelUp.MaxLevelImg = Obj("MaxLevel", weaponLevelUp.transform, false);
        weaponLevelUp.L0 = Obj("L0", weaponLevelUp.transform).transform;
        weaponLevelUp.Shengji = Obj("Shengji", weaponLevelUp.transform, false).transform;
        Add<Image>("Image", weaponLevelUp.Shengji);
        HollowsInterface hollows = Add<HollowsInterface>("Hollows", menu, false);
        main.HollowsFace = hollows.gameObject;
        hollows.Name = Label("Name", hollows.transform);
        hollows.Level = Label("Level", hollows.transform);
        hollows.Attribute = Label("Attribute", hollows.transform);
        hollows.NeedStone = Label("NeedStones", hollows.transform);
        hollows.StoneNum = Labels(5, "Stones", hollows.transform);
        hollows.BtnLvUp = Obj("Upgrade", hollows.transform);
        hollows.NotHave = Obj("NotOwned", hollows.transform, false);
        PetInterface pet = Add<PetInterface>("Pet", menu, false);
        main.PetFace = pet.gameObject;
        pet.LVText = Labels(4, "Level", pet.transform);
        pet.AttackText = Labels(4, "Attack", pet.transform);
        pet.PetAni = Blanks<Animator>(4);
        pet.BlackImg = Blanks<GameObject>(4);
        pet.BtnPlay = Blanks<GameObject>(4);
        pet.BtnbePlay = Blanks<GameObject>(4);
        pet.Pet = Blanks<Transform>(4);
        PetLvUpFace petLevelUp = Add<PetLvUpFace>("PetLevelUp", menu, false);
        main.PetLvUpFace = petLevelUp.gameObject;
        petLevelUp.PetNameImg = Blanks<Sprite>(4);
        petLevelUp.Level = Label("Level", petLevelUp.transform);
        petLevelUp.PetFoodNum = Label("Food", petLevelUp.transform);
        petLevelUp.NeedNum = Label("Need", petLevelUp.transform);
        NormalInterface normal = Add<NormalInterface>("Normal", menu, false);
        main.NormalFace = normal.gameObject;
        normal.tip = Label("Tip", normal.transform);
        normal.update = Add<DownLoadMap>("MapUpdate", normal.transform, false);
        // One Stage label per stage point, named Stage0 upward.
        normal.Stages = Labels(NormalInterface.MaxPoint, "Stage", normal.transform);
        // One Boss label for every five stage points, rounded down by integer division.
        normal.Bosses = Labels(NormalInterface.MaxPoint / 5, "Boss", normal.transform);
        EndlessInterface endless = Add<EndlessInterface>("Endless", menu, false);
        main.EndlessFace = endless.gameObject;
        endless.TSurplusTimes = Label("Tries", endless.transform);
        endless.BestSC = Label("Best", endless.transform);
        // Starting a run: paid (0) or a try (1); the "1" buttons show while tries remain.
        endless.jipo = Wire("jipo", endless.transform, (Action<int>)endless.ButtBegin, 0).gameObject;
        endless.jipo1 = Wire("jipo1", endless.transform, (Action<int>)endless.ButtBegin, 1).gameObject;
        // Onekey is wired like ButtBegin, with 0 and 1, so "EndlessInterface.Onekey 1" taps
        // yijian1.
        endless.yijian = Wire("yijian", endless.transform, (Action<int>)endless.Onekey, 0).gameObject;
        endless.yijian1 = Wire("yijian1", endless.transform, (Action<int>)endless.Onekey, 1).gameObject;
        // AllFace below reads main.PVPFace and main.PVPSetFace, which this method never sets
        // itself, so this call has to come before it.
        BuildArena(main, menu);
        ZhuFu_UIManager bless = Add<ZhuFu_UIManager>("Bless", menu, false);
        main.BlessPanel = bless.gameObject;
        // BlessButton0 to BlessButton4 each pass their index to BlessControl.
        bless.BlessButton = Enumerable.Range(0, 5).Select(i => Wire("BlessButton" + i, bless.transform, (Action<int>)bless.BlessControl, i)).ToArray();
        bless.ShowInformations = Blanks<GameObject>(5);
        bless.ShowFree = Blanks<GameObject>(5);
        // Five prices that double each step, from 1000 to 16000.
        bless.BlessPrice = new[] { 1000, 2000, 4000, 8000, 16000 };
        bless.SetProbablity = new[] { 100, 50, 30 };
        bless.probability = new[] { 50, 40, 30, 20, 0 };
        bless.MoneyProbablity = 50;
        bless.diamond_cost = 20;
        bless.TotalGold = Label("Gold", bless.transform);
        bless.TotalDiamond = Label("Diamond", bless.transform);
        AddGem addGem = Add<AddGem>("AddGem", menu, false);
        main.AddGemPanel = addGem.gameObject;
        addGem.Heros = Blanks<GameObject>(5);
        // Six groove blanks.
        addGem.groove = Blanks<Groove>(6);
        addGem.power = Label("Power", addGem.transform);
        snow.BlessScene = bless.gameObject;
        snow.AddGemScene = addGem.gameObject;
        PackageManager bag = Add<PackageManager>("Bag", menu, false);
        snow.PackageScene = bag.gameObject;
        // The bag's slot array is exactly PackageCapacity long.
        bag.package = Blanks<Package>(PackageManager.PackageCapacity);
        bag.describe = Label("Describe", bag.transform);
        snow.IsLocked = Obj("Lock", bag.transform, false);
        snow.UnLocked = Obj("Unlock", bag.transform, false);
        snow.Equip = Obj("Equip", bag.transform, false);
        snow.Close = Obj("Close", bag.transform, false);
        snow.Barrierlayer = Obj("Barrier", menu, false);
        FlashSaleFace flashSale = Add<FlashSaleFace>("FlashSale", menu, false);
        main.FlashSale = flashSale.gameObject;
        // The offers, of which the one drawn is shown, each with its buy button.
        flashSale.Panel = Enumerable.Range(0, 8).Select(i => Obj("Panel" + i, flashSale.transform, false)).ToArray();
        // Every offer's button is named "BtnBuy", so "click BtnBuy" taps the first active one. A
        // typed "FlashSaleFace.BtnBuy 3" matches only the button Panel3's argument was wired with.
        for (int i = 0; i < flashSale.Panel.Length; i++) Wire("BtnBuy", flashSale.Panel[i].transform, (Action<int>)flashSale.BtnBuy, i);
        // Short of stones, the fusion screen sells the flash sale's offer 7: 100 of each colour.
        hollows.BuyStonePanel = Prompt("BuyStones", hollows.transform, "宝石不足，是否花费150钻石购买各色宝石*100？");
        // This button records the same handler and argument as Panel7's. A typed
        // "FlashSaleFace.BtnBuy 7" takes the first of the two in Wired order that is shown and
        // interactable.
        Wire("Buy", hollows.BuyStonePanel.transform, (Action<int>)flashSale.BtnBuy, 7);
        // Ten faces in a fixed order, stored as their transforms. The PVP entries are the ones
        // BuildArena must already have set.
        top.AllFace = new[] { main.FigureFace, main.WeaponFace, main.AddGemPanel, main.HollowsFace, main.PVPFace, main.TalentFace, main.PetFace, main.EndlessFace, main.NormalFace, main.PVPSetFace }
            .Select(f => f.transform).ToArray();
        // The buy prompts of the heroes and weapons, and the prompts of what is not open yet.
        main.TailuoBuy = Prompt("TailuoBuy", menu, "是否花费500钻石购买泰罗？", ("BuyTailuo", main.BuyTailuo), ("Close", main.Exit));
        main.SailuoBuy = Prompt("SailuoBuy", menu, "是否花费700钻石购买赛罗？", ("BuySailuo", main.BuySailuo), ("Close", main.Exit));
        main.YinheBuy = Prompt("YinheBuy", menu, "是否花费800钻石购买银河？", ("BuyYinhe", main.BuyYinhe), ("Close", main.Exit));
        main.Xbuy = Prompt("Xbuy", menu, "是否花费1000钻石购买艾克斯？", ("BuyX", main.BuyX), ("Close", main.Exit));
        main.Weapon1Buy = Prompt("Weapon1Buy", menu, "恭喜获得能量宽刃", ("Close", main.Exit));
        main.Weapon2Buy = Prompt("Weapon2Buy", menu, "是否花费500钻石购买荣耀宽刃？", ("BuyWeapon2", main.BuyWeapon2), ("Close", main.Exit));
        main.NotOpenTailuo = Prompt("NotOpenTailuo", menu, "泰罗尚未开启", ("Close", main.Exit));
        main.NotOpenSailuo = Prompt("NotOpenSailuo", menu, "赛罗尚未开启", ("Close", main.Exit));
        main.NotOpenHollow = Prompt("NotOpenHollow", menu, "武装融合尚未开启", ("Close", main.Exit));
        main.NotOpenWeapon = Prompt("NotOpenWeapon", menu, "武器尚未开启", ("Close", main.Exit));
        main.NotOpenEndless = Prompt("NotOpenEndless", menu, "无尽模式尚未开启", ("Close", main.Exit));
        DayGiftFace day = Add<DayGiftFace>("DayGift", menu, false);
        main.DayGiftFace = day.gameObject;
        day.gift = new Gift[7];
        for (int i = 0; i < day.gift.Length; i++)
            day.gift[i] = new Gift { text = Obj("GiftText" + i, day.transform), image = Obj("Got" + i, day.transform, false), name = "Diamond", num = 50 * (i + 1) };
        day.GiftImg = new Image[7];
        for (int i = 0; i < day.GiftImg.Length; i++) day.GiftImg[i] = Add<Image>("Gift" + i, day.transform);
        day.CurrDay = Blanks<GameObject>(3);
        day.buttGet = Wire("buttGet", day.transform, (UnityEngine.Events.UnityAction)day.ButtGet).gameObject;
        // The claimed label starts hidden, and its text is set just after.
        day.yilingqu = Label("Claimed", day.transform, false).gameObject;
        day.yilingqu.GetComponent<Text>().text = "已领取";
        day.Today = Obj("Today", day.transform).transform;
        day.Get = Obj("GetPopup", day.transform, false);
        // Get_get is simply the transform of the GetPopup object.
        day.Get_get = day.Get.transform;

        // arenaFighters, read just after this call, is not set in this method, so the two keep
        // this order.
        BuildFight(ui, root, data);
        arena.BattPlay = arenaFighters;
        arena.WinTimesAddPower = 0.1f;
        // Twenty-one entries: index 0 is 0, then values run from 10 down to 1.
        arena.ScoreOfWin = new[] { 0, 10, 9, 8, 7, 6, 5, 5, 4, 4, 3, 3, 3, 2, 2, 2, 2, 1, 1, 1, 1 };
        SettingInterface setting = Add<SettingInterface>("Setting", root, false);
        ui.SettingFace = setting.gameObject;

        // The pop-ups.
        PopWindow pop = Add<PopWindow>("PopWindow", root, false);
        ui.PopWindow = pop.gameObject;
        pop.PayTips = Label("Tips", pop.transform);
        GetWindow get = Add<GetWindow>("GetWindow", root, false);
        ui.GetWindow = get.gameObject;
        // Sixty-seven blank entries.
        get.GetS = Blanks<GameObject>(67);
        VIPInterface vip = Add<VIPInterface>("VIP", root, false);
        ui.VIPFace = vip.gameObject;
        vip.BtnBuy = Obj("Buy", vip.transform);
        vip.Owned = Label("Owned", vip.transform).gameObject;
        vip.Owned.GetComponent<Text>().text = "至尊VIP已开通";
        SuperGiftFace superGift = Add<SuperGiftFace>("SuperGift", root, false);
        ui.SuperGift = superGift.gameObject;
        superGift.BuyChild = Blanks<GameObject>(2);
        // A new AudioClip means the source's clip is not null.
        superGift.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        superGift.gameObject.AddComponent<DoSth>();
        WeaponsGift weaponGift = Add<WeaponsGift>("WeaponGift", root, false);
        ui.WeaponGift = weaponGift.gameObject;
        weaponGift.BuyChild = Blanks<GameObject>(2);
        weaponGift.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        weaponGift.gameObject.AddComponent<DoSth>();
        FBInterface firstBuy = Add<FBInterface>("FirstBuy", root, false);
        ui.FBPanel = firstBuy.gameObject;
        firstBuy.BuyChild = Blanks<GameObject>(2);
        firstBuy.gameObject.AddComponent<AudioSource>().clip = new AudioClip();
        ui.BarGiftPanel = Add<bargainGiftface>("BargainGift", root, false).gameObject;
        // The four gift screens, in this fixed order.
        gifts.GiftsBoxs = new[] { ui.VIPFace, ui.SuperGift, ui.WeaponGift, ui.FBPanel };
        DoubleGiftBoxUI doubleBox = Add<DoubleGiftBoxUI>("DoubleGift", root, false);
        doubleGift.DoubleGiftBoxUI = doubleBox.gameObject;
        doubleBox.Gift1 = Obj("Gift1", doubleBox.transform, false);
        doubleBox.Gift2 = Obj("Gift2", doubleBox.transform, false);
        doubleBox.Gift3 = Obj("Gift3", doubleBox.transform, false);
        doubleBox.ExitButton = Obj("Exit", doubleBox.transform, false);
        DeadGiftBoxUI deadBox = Add<DeadGiftBoxUI>("DeadGift", root, false);
        deadGift.deadGiftBoxUI = deadBox.gameObject;
        // totalTime is set to 10; the heart and time images are created active under the dead-gift
        // box.
        deadBox.totalTime = 10;
        deadBox.redHreat = Add<Image>("Heart", deadBox.transform);
        deadBox.progressLine = Add<Image>("Time", deadBox.transform);
        deadBox.timesNumImage = Blanks<Image>(2);
        deadBox.timesNumSprite = Blanks<Sprite>(10);
        deadBox.ClickButton = Obj("Click", deadBox.transform);
        deadBox.BuyButton = Obj("Buy", deadBox.transform, false);
        Teach teach = Add<Teach>("Teach", root, false);
        ui.Teach = teach.gameObject;
        // Forty-five blank tutorial steps.
        teach.Step = Blanks<TeachStep>(45);
        teach.MeiziWords = Label("Words", teach.transform);

        // The intro's tips over its guide points, and the pictures shown as it ends.
        GuideUI guide = Add<GuideUI>("GuideTips", root, false);
        ui.GuideUI = guide.gameObject;
        // Three tips, Tip0 to Tip2, all hidden until the intro shows them.
        guide.guideTips = Enumerable.Range(0, 3).Select(i => Obj("Tip" + i, guide.transform, false)).ToArray();
        // Five blank entries, the length the game's code reads.
        ui.animatests = Blanks<GameObject>(5);
    }
}
