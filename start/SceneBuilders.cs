// The scene builders: the game has no scene files, so each scene the code loads is built here
// from the game's real components. A builder creates the objects, names them as the code looks
// them up, and sets the references and array lengths the jobs read; everything else stays a
// blank placeholder, as an empty scene object's fields would be.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class SceneBuilders
{
    public const string First = "UIScene";

    public static void Register()
    {
        Engine.RegisterScene(First, BuildUIScene);
        Engine.RegisterScene("kong", () => { });
        Engine.RegisterScene("GuiderScene", () => { });
    }

    // ---- helpers ----

    /// <summary>A new object under parent (a UI object has a RectTransform), active or not.</summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject go = parent != null && parent.GetComponent<RectTransform>() != null || parent == null && name == "UI"
            ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (!active) go.SetActive(false);
        return go;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>n blank entries, as a scene's array of that length with nothing assigned.</summary>
    static T[] Blanks<T>(int n, string name = "item")
    {
        T[] a = new T[n];
        for (int i = 0; i < n; i++) a[i] = (T)Engine.Blank(typeof(T), name + i);
        return a;
    }

    /// <summary>A Text under parent, shown by the show command.</summary>
    static Text Label(string name, Transform parent, bool active = true)
    {
        return Add<Text>(name, parent, active);
    }

    // ---- UIScene: the persistent managers, the UI and its screens ----

    static void BuildUIScene()
    {
        // The managers, in the order their Awake and OnEnable need (Loading seeds the saved goods
        // before GoodsManager reads them); AldeniaManager keeps them all.
        Transform managers = Obj("Managers").transform;
        Add<AldeniaManager>("AldeniaManager", managers);
        Add<Payment>("JavaInterface", managers);
        Add<Logment>("Logment", managers);
        Add<Loading>("Loading", managers);
        Add<GoodsManager>("GoodsManager", managers);
        Add<RolesManager>("RolesManager", managers);
        Add<SnowDataManager>("SnowDataManager", managers);
        AudioManager audio = Add<AudioManager>("AudioManager", managers);
        audio.Bgm = audio.gameObject.AddComponent<AudioSource>();
        audio.Bgm.loop = true;
        audio.Bgm.clip = audio.guiBGM;
        Add<StandardTime>("StandardTime", managers);
        Add<RotateCard>("RotateCard", managers);
        Add<DeadGiftBoxDataManager>("DeadGiftBoxDataManager", managers);
        Add<DoubleGiftBoxDataManager>("DoubleGiftBoxDataManager", managers);
        Add<ShowGiftsBoxManager>("ShowGiftsBoxManager", managers);
        Add<SanLiuLing>("SanLiuLing", managers);

        // The UI, kept from scene to scene.
        UIManager ui = Add<UIManager>("UI");
        ui.gameObject.AddComponent<Canvas>();
        ui.isDontDestroy = true;
        Transform root = ui.transform;
        Add<TipsWindow>("TipsWindow", root);

        ui.YellowNumSprites = Blanks<Sprite>(10);
        ui.RedNumSprites = Blanks<Sprite>(10);
        ui.WhiteNumSprites = Blanks<Sprite>(10);

        // The title screen.
        Cover cover = Add<Cover>("Cover", root);
        ui.CoverUi = cover.gameObject;
        cover.idtext = Label("PlayerId", cover.transform);
        cover.gameSoundImage = Blanks<GameObject>(2);
        cover.backGroundSoundImage = Blanks<GameObject>(2);
        cover.buttons = new[] { Obj("MoreButton", cover.transform, false).GetComponent<RectTransform>() };
        cover.aboutUI = Obj("About", cover.transform, false);
        cover.helpUI = Obj("Help", cover.transform, false);
        cover.soundUI = Obj("Sound", cover.transform, false);
        cover.CDkeyUI = Obj("CDkey", cover.transform, false);
        cover.cdkeyInput = cover.CDkeyUI.AddComponent<InputField>();
        cover.cdko = Obj("CDkeyGot", cover.transform, false);
        cover.CDKTips = Label("Tips", cover.cdko.transform);
        ui.About = Label("AboutText", cover.aboutUI.transform);
        ui.help = Label("HelpText", cover.helpUI.transform);
        cover.zhouka = Obj("WeeklyCard", cover.transform, false);
        cover.SurPlusDay = Label("Days", cover.zhouka.transform);
        cover.SurPlusDay.gameObject.AddComponent<NumberToImage>();
        cover.mails = Label("Mails", cover.transform);
        cover.loadBt = Obj("Login360", cover.transform);

        // The loading screen.
        ui.LoadingUI = Add<LoadInterface>("Loading", root, false).gameObject;

        // The main menu and its faces.
        MainUI main = Add<MainUI>("MainUI", root, false);
        ui.mainUI = main.gameObject;
        Transform menu = main.transform;
        Transform power = Obj("BigPower", Obj("BigAtmPower", menu, false).transform).transform;
        main.BigAtmPower = power.parent.gameObject;
        main.BigPowerChild = new Transform[6];
        for (int i = 0; i < main.BigPowerChild.Length; i++) main.BigPowerChild[i] = Obj("Digit" + i, power).transform;
        TopInterface top = Add<TopInterface>("Top", menu);
        main.TopFace = top.gameObject;
        top.ShowGold = Label("Gold", top.transform);
        top.ShowDiamond = Label("Diamond", top.transform);
        FigureInterface figure = Add<FigureInterface>("Figure", menu);
        main.FigureFace = figure.gameObject;
        figure.BtnBuy = Blanks<GameObject>(3);
        figure.MaxLv = Blanks<GameObject>(3);
        figure.Fen.gameObject.AddComponent<NumberToImage>();
        figure.Miao.gameObject.AddComponent<NumberToImage>();
        figure.ATM = Blanks<Transform>(5);
        figure.SmallButt = Blanks<Transform>(5);
        figure.AtmAttri = Blanks<GameObject>(5);
        figure.Rmb = Blanks<GameObject>(5);
        figure.WS = Blanks<WeaponShow>(5);
        foreach (WeaponShow show in figure.WS) show.Weapon = Blanks<GameObject>(6);
        figure.Daojishi.text = "0";
        figure.names = Blanks<Sprite>(5);
        figure.LV = Label("Level", figure.transform);
        figure.Power = Label("Power", figure.transform);
        DayGiftFace day = Add<DayGiftFace>("DayGift", menu, false);
        main.DayGiftFace = day.gameObject;
        day.gift = new Gift[7];
        for (int i = 0; i < day.gift.Length; i++)
            day.gift[i] = new Gift { text = Obj("GiftText" + i, day.transform), image = Obj("Got" + i, day.transform, false), name = "Diamond", num = 50 * (i + 1) };
        day.GiftImg = new Image[7];
        for (int i = 0; i < day.GiftImg.Length; i++) day.GiftImg[i] = Add<Image>("Gift" + i, day.transform);
        day.CurrDay = Blanks<GameObject>(3);
        day.buttGet = Obj("Get", day.transform);
        day.yilingqu = Label("Claimed", day.transform, false).gameObject;
        day.yilingqu.GetComponent<Text>().text = "已领取";
        day.Today = Obj("Today", day.transform).transform;
        day.Get = Obj("GetPopup", day.transform, false);
        day.Get_get = day.Get.transform;

        // The pop-ups.
        ui.PopWindow = Add<PopWindow>("PopWindow", root, false).gameObject;
        ui.GetWindow = Add<GetWindow>("GetWindow", root, false).gameObject;
        Teach teach = Add<Teach>("Teach", root, false);
        ui.Teach = teach.gameObject;
        teach.Step = Blanks<TeachStep>(45);
        teach.MeiziWords = Label("Words", teach.transform);
    }
}
