// The fight: its screens and prefabs kept with the UI, and the stage scenes the code loads.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilders
{
    /// <summary>
    /// LINQ First throws InvalidOperationException when no entry in pool._Targets holds this
    /// prefab, so the prefab must already be among that pool's entries.
    /// </summary>
    static Pool.TargetClass Target(Pool pool, GameObject prefab)
    {
        return pool._Targets.First(t => t.Obj == prefab);
    }

    /// <summary>A pooled on-screen number (damage, crit) drawn with UIManager's digits.</summary>
    static GameObject NumberPrefab(string name, Pool pool)
    {
        GameObject prefab = Prefab(name, pool);
        // Sets the entry's isUInumber flag, then gives UINumber five Image children, Digit0 to
        // Digit4, as its digit images.
        Target(pool, prefab).isUInumber = true;
        UINumber number = prefab.AddComponent<UINumber>();
        number.NumImage = Enumerable.Range(0, 5).Select(i => Add<Image>("Digit" + i, prefab.transform)).ToArray();
        return prefab;
    }

    static GameObject PropPrefab(string name, PropType type, Pool pool, GameObject effect)
    {
        GameObject prefab = Prefab(name, pool);
        Prop prop = prefab.AddComponent<Prop>();
        prop.proptype = type;
        prop.effect = effect;
        // The sound does not play when a pickup is spawned, and the trigger collider lets the hero
        // pass through while overlaps are still reported.
        prefab.AddComponent<AudioSource>().playOnAwake = false;
        prefab.AddComponent<SphereCollider>().isTrigger = true;
        return prefab;
    }

    /// <summary>Hero i (0-based, as FigureInterface counts them): the prefab PlayerManager clones.</summary>
    static GameObject HeroPrefab(int i)
    {
        GameObject prefab = Prefab("Hero" + i);
        prefab.tag = "Player";
        prefab.layer = LayerMask.NameToLayer("Player");
        Player player = prefab.AddComponent<Player>();
        player.playType = i;
        Obj("Model", prefab.transform).AddComponent<Animator>();
        player.bip = Obj("bip", prefab.transform).transform;
        player.bodyCenter = Obj("bodyCenter", prefab.transform).transform;
        player.bodyCenter.localPosition = Vector3.up;
        player.AIPoints = new[] { Obj("AIPoint", prefab.transform).transform };
        // The body is kinematic and ignores gravity, so physics never moves the hero, only its
        // transform does; the capsule, centred one unit up, still reports contacts.
        Rigidbody body = prefab.AddComponent<Rigidbody>();
        body.isKinematic = true;
        body.useGravity = false;
        prefab.AddComponent<CapsuleCollider>().center = Vector3.up;
        player._Attacks = Blanks<Player.AttackClass>(3);
        foreach (Player.AttackClass attack in player._Attacks)
        {
            attack.delay = 0.4f;
            attack.Force = 5;
        }
        player._playSkill = Blanks<Player.SkillClass>(4);
        // Skill k waits 4 + 2k, so skills 0 to 3 get cooldowns of 4, 6, 8 and 10; the even skills
        // hurt normally, while skills 1 and 3 use hitFly.
        for (int k = 0; k < player._playSkill.Length; k++)
        {
            player._playSkill[k].skillCD = 4 + 2 * k;
            player._playSkill[k].Force = 10;
            player._playSkill[k].enemyHurtType = k % 2 == 0 ? EnemyHurtType.normalHurt : EnemyHurtType.hitFly;
        }
        player.skillsound = Blanks<GameObject>(5);
        // The test component turns the hero to the nearest living enemy every frame-th frame while
        // enabled; it is kept in tt for the code that switches it on and off.
        player.tt = prefab.AddComponent<test>();
        return prefab;
    }

    /// <summary>
    /// Pet i (as PetInterface counts them): a Summoner that appears by the hero with the pool's
    /// effect, follows it and hits the enemies near with its two attacks. Its animator goes to
    /// the state its parameters name, as the pet's animator controller would.
    /// </summary>
    static GameObject PetPrefab(int i, GameObject effect)
    {
        GameObject prefab = Prefab("Pet" + i);
        Summoner pet = prefab.AddComponent<Summoner>();
        pet.anima = Obj("Model", prefab.transform).AddComponent<Animator>();
        // The transitions go from any state: attack 0 plays Attack0, 1 plays Attack1 and -1 goes
        // back to Idle, while the run and idle flags play Run and Idle.
        pet.anima.runtimeAnimatorController = new RuntimeAnimatorController()
            .AnyState("attack", 0, "Attack0").AnyState("attack", 1, "Attack1").AnyState("attack", -1, "Idle")
            .AnyState("run", true, "Run").AnyState("idle", true, "Idle");
        // Gravity is off and drag is 5, so any push the pet takes fades quickly instead of
        // carrying it away.
        Rigidbody body = prefab.AddComponent<Rigidbody>();
        body.useGravity = false;
        body.drag = 5;
        pet.showEffect = effect;
        pet.farAway = 8;
        pet.findEnemyDistance = 10;
        pet.AttackDistance = 2;
        pet.rotateSpeed = 10;
        pet.moveSpeed = 4;
        pet.Attacks = Blanks<Summoner.AttackClass>(2);
        foreach (Summoner.AttackClass attack in pet.Attacks)
        {
            attack.FireWithAima = 0.5f;
            attack.Angle = 90;
            attack.Distance = 3;
            attack.Force = 3;
        }
        return prefab;
    }

    /// <summary>An enemy prefab: level table, one melee attack, the pooled hit numbers, health bar and rage orb.</summary>
    static GameObject EnemyPrefab(string name, EnemyType type, int hp, int damage, UIManager ui, GameObject number, GameObject crit, GameObject miss, GameObject bar, GameObject orb)
    {
        GameObject prefab = Prefab(name, ui.pool);
        prefab.layer = LayerMask.NameToLayer("Enemy");
        Enemy enemy = prefab.AddComponent<Enemy>();
        enemy.enemyType = type;
        // The head marker sits two units up and the body centre one, the same height the hero's
        // body centre uses.
        Obj("Model", prefab.transform).AddComponent<Animator>();
        enemy.ThisRigidbody = prefab.AddComponent<Rigidbody>();
        enemy.ThisRigidbody.useGravity = false;
        enemy.ThisRigidbody.drag = 5;
        enemy.ThisCapsuleCollider = prefab.AddComponent<CapsuleCollider>();
        enemy.head = Obj("head", prefab.transform).transform;
        enemy.head.localPosition = Vector3.up * 2;
        enemy.bip = Obj("bip", prefab.transform).transform;
        enemy.bodyCenter = Obj("bodyCenter", prefab.transform).transform;
        enemy.bodyCenter.localPosition = Vector3.up;
        // Per-level growth is a fifth of the base by integer division: the Monster's 100 hp and 10
        // damage add 20 and 2 a level, and the boss's 600 and 20 add 120 and 4.
        enemy._Levels.Hp = hp;
        enemy._Levels.addHp = hp / 5;
        enemy._Levels.dagame = damage;
        enemy._Levels.adddamage = damage / 5;
        enemy._Levels.MissRate = 5;
        enemy._Attacks = Blanks<Enemy.AttackClass>(1);
        enemy._Attacks[0].Distance = 2.5f;
        // It hits all round: within 3 of the hero it no longer turns to it (Enemy.SetRotationToTarget),
        // and a hit can leave the hero beside or behind it.
        enemy._Attacks[0].Angle = 180;
        enemy._Attacks[0].attackDamageBase = 1;
        enemy._Attacks[0].dodamage.Force = 5;
        enemy._Attacks[0].doanima.FireWithAima = 0.5f;
        enemy._Attacks[0].doanima.EndWithAnim = 1f;
        enemy.WalkSpeed = 2;
        enemy.RunSpeed = 4;
        enemy.runR = 8;
        enemy.attackR = 2;
        enemy.stopDistance = 1.5f;
        enemy.AttackCD = 2;
        enemy.BodyRadius = 0.5f;
        enemy.MissKeepTime = 0.3f;
        // Every enemy gets the same pooled number, crit, miss, health bar and rage orb prefabs
        // that BuildFight passes in.
        enemy.HurtNumOgj = number;
        enemy.critPre = crit;
        enemy.missPre = miss;
        enemy.bloodPfe = bar;
        enemy.violentPrefab = orb;
        return prefab;
    }

    /// <summary>The fight's screens, pools and prefabs, kept with the UI from scene to scene.</summary>
    static void BuildFight(UIManager ui, Transform root, Data data)
    {
        // The pool is made first, since the pooled prefabs below are given it and Target then
        // searches its entries.
        ui.pool = Add<Pool>("Pool", root);
        Camera uiCamera = Add<Camera>("UICamera", root);
        ui.UICamera = uiCamera;
        ui.cuttcamera = uiCamera;
        // HeroPrefab is passed as the selector for 0 to 4, so characters[i] is hero i.
        ui.characters = Enumerable.Range(0, 5).Select(HeroPrefab).ToArray();

        GameObject number = NumberPrefab("HurtNum", ui.pool);
        GameObject crit = NumberPrefab("CritNum", ui.pool);
        GameObject miss = Prefab("Miss", ui.pool);
        GameObject bar = Prefab("EnemyBlood", ui.pool);
        bar.AddComponent<Slider>();
        // Only the health bar is flagged isSlide and only the digit prefabs isUInumber; the miss
        // prefab, the pick-up effect and the orb stay unflagged.
        Target(ui.pool, bar).isSlide = true;
        GameObject effect = Prefab("PickEffect", ui.pool);
        GameObject orb = Prefab("RageOrb", ui.pool);
        // One pick-up effect is shared by the orb's moveToPlay, every pickup and every pet; the
        // orb's trigger reports overlaps up to three units from its centre.
        orb.AddComponent<moveToPlay>().effect = effect;
        SphereCollider orbCollider = orb.AddComponent<SphereCollider>();
        orbCollider.isTrigger = true;
        orbCollider.radius = 3;
        // The boss has six times the Monster's hp and twice its damage; everything else about the
        // two prefabs is identical.
        stagePrefabs.Enemy = EnemyPrefab("Monster", EnemyType.normal, 100, 10, ui, number, crit, miss, bar, orb);
        stagePrefabs.Boss = EnemyPrefab("BossMonster", EnemyType.Boss, 600, 20, ui, number, crit, miss, bar, orb);
        stagePrefabs.Coin = PropPrefab("Coin", PropType.Coin, ui.pool, effect);
        stagePrefabs.Book = PropPrefab("SmallBook", PropType.Smallbook, ui.pool, effect);
        stagePrefabs.Stone = PropPrefab("WeaponStone", PropType.Duanzaoshi, ui.pool, effect);
        // Pets 0 to 3 each show the shared effect when they appear.
        stagePrefabs.Pets = Enumerable.Range(0, 4).Select(i => PetPrefab(i, effect)).ToArray();

        // The fight screen.
        FightUI fight = Add<FightUI>("Fight", root, false);
        ui.Fightui = fight.gameObject;
        Transform f = fight.transform;
        ui.playHpSlider = Add<Image>("Hp", f);
        ui.playMpSlider = Add<Image>("Mp", f);
        ui.violentBar = Add<Image>("Rage", f);
        // The rage bar starts empty; BossPanel gets ten images, Wave0 to Wave9, and the boss,
        // elite and normal wave sprites are two blanks each.
        ui.violentBar.fillAmount = 0;
        ui.enemyblood = Add<Slider>("BossHp", f, false);
        ui.BossPanel = Enumerable.Range(0, 10).Select(i => Add<Image>("Wave" + i, f, false).gameObject).ToArray();
        ui.BossImg = Blanks<Sprite>(2);
        ui.EliteImg = Blanks<Sprite>(2);
        ui.NormalImg = Blanks<Sprite>(2);
        ui.skillUIeffect = Blanks<GameObject>(5);
        ui.ComboUI = Obj("Combo", f, false);
        ui.combo = ui.ComboUI.AddComponent<Animator>();
        GamePanel panel = Add<GamePanel>("GamePanel", f);
        ui.GamePanelObj = panel.gameObject;
        // The combo counter is drawn with three digit images under GamePanel.
        panel.ComboNumImage = Enumerable.Range(0, 3).Select(i => Add<Image>("ComboDigit" + i, panel.transform)).ToArray();
        fight.HeadImg = Blanks<Sprite>(5);
        fight.DijiaSkillImg = Blanks<SkillSprite>(5);
        fight.TailuoSkillImg = Blanks<SkillSprite>(5);
        fight.SailuoSkillImg = Blanks<SkillSprite>(5);
        fight.YinheSkillImg = Blanks<SkillSprite>(5);
        fight.XSkillImg = Blanks<SkillSprite>(5);
        fight.SkillImg = Blanks<Image>(5);
        fight.ReadyLight = Blanks<GameObject>(5);
        fight.NotOverTime = Blanks<GameObject>(5);
        fight.MPLess = Blanks<GameObject>(5);
        fight.SkiiCD = Blanks<countdown>(5);
        // Each of the five skill countdowns gets its own three CD images.
        foreach (countdown cd in fight.SkiiCD) cd.CD = Blanks<Image>(3);
        fight.skillCDSprite = Blanks<Sprite>(10);
        fight.BossNameImg = Blanks<Sprite>(8);
        fight.skill = Blanks<GameObject>(5);
        fight.guideTips = Blanks<GameObject>(12);
        fight.PVPEnemyRoleImage = Blanks<Image>(2);
        fight.MyPVPRoleImage = Blanks<Image>(2);
        fight.PVPEnemyDead = Blanks<GameObject>(2);
        fight.MyPVPRoleDead = Blanks<GameObject>(2);
        fight.VSMyRoleImage = Blanks<Image>(3);
        fight.VSEnemyRoleImage = Blanks<Image>(3);
        // These three come from data.UiPool, Data's pool, not from ui.pool like the fight's other
        // prefabs.
        fight.nuqi = Prefab("nuqi", data.UiPool);
        fight.nengliang = Prefab("nengliang", data.UiPool);
        fight.weilengque = Prefab("weilengque", data.UiPool);
        fight.TailuoFree = Obj("Free1", f, false);
        fight.SailuoFree = Obj("Free2", f, false);
        fight.Weapon1Free = Obj("Free3", f, false);
        fight.Weapon2Free = Obj("Free4", f, false);
        fight.bosslaile = Obj("BossComing", f, false);
        fight.NorNum2Image = Label("Stage", f);
        // The escort's progress to its goal and, beside it, its health; shown on an escort stage.
        fight.PlanePos = Add<Slider>("PlanePos", f, false);
        // The health slider is a child of the progress slider, so hiding the progress slider hides
        // both.
        fight.PlaneBlood = Add<Slider>("PlaneBlood", fight.PlanePos.transform);
        fight.EndNum2Image = Label("Floor", f);

        // The win and defeat screens.
        SuccessUI success = Add<SuccessUI>("Success", root, false);
        ui.SuccessUI = success.gameObject;
        Transform s = success.transform;
        success.Stars = Blanks<Image>(3);
        success.Rights = Blanks<Image>(3);
        success.Get = Enumerable.Range(0, 6).Select(i => Obj("Get" + i, s, false)).ToArray();
        // The Select runs over Get, so GetValue[i] is the Value label found under Get[i].
        success.GetValue = success.Get.Select(g => Label("Value", g.transform)).ToArray();
        success.GetImg = Blanks<Image>(6);
        success.GoodsBoxs = Blanks<GameObject>(7);
        success.BeSelect = Blanks<GameObject>(7);
        success.goods = Blanks<Goods>(7);
        success.BtnBuyAll = Blanks<GameObject>(3);
        success.SpecailThing = Add<Image>("Special", Obj("Specials", s).transform);
        success.delay = 0.3f;
        // The box draw: the normal boxes draw 0..100, the VIP box 0..110, each from its ranges.
        success.NormalBox = new[]
        {
            new ItemsRange { name = "Gold", Min = 0, Max = 40, num = 500 },
            new ItemsRange { name = "SmallBook", Min = 40, Max = 70, num = 1 },
            new ItemsRange { name = "WeaponStone", Min = 70, Max = 90, num = 2 },
            new ItemsRange { name = "Diamond", Min = 90, Max = 101, num = 10 },
        };
        // The ranges meet end to start, so there are no gaps between them: a normal-box draw of 50
        // lands in SmallBook's 40 to 70 and gives one, and a VIP-box draw of 95 lands in Gold's
        // range and gives 5000.
        success.VIPBox = new[]
        {
            new ItemsRange { name = "Diamond", Min = 0, Max = 40, num = 50 },
            new ItemsRange { name = "BigBook", Min = 40, Max = 80, num = 1 },
            new ItemsRange { name = "Gold", Min = 80, Max = 111, num = 5000 },
        };
        FailUI fail = Add<FailUI>("Fail", root, false);
        ui.FailUI = fail.gameObject;
        Transform l = fail.transform;
        // The defeat screen has two panels: Revive, with the revive stone count and a special
        // image nested under Specials and then Frame, and Defeat, which holds the six reward rows.
        fail.Fail1 = Obj("Revive", l, false);
        fail.Fail2 = Obj("Defeat", l, false);
        fail.StoneTxt = Label("ReviveStones", fail.Fail1.transform);
        fail.Get = Enumerable.Range(0, 6).Select(i => Obj("Get" + i, fail.Fail2.transform, false)).ToArray();
        fail.GetValue = fail.Get.Select(g => Label("Value", g.transform)).ToArray();
        fail.GetImg = Blanks<Image>(6);
        fail.NumImgs = Blanks<Sprite>(10);
        fail.SpecailThing = Add<Image>("Special", Obj("Frame", Obj("Specials", fail.Fail1.transform).transform).transform);
        ui.Fuhuoshi = Obj("ReviveStone", root, false);

        // The arena: the rivals' fighters, the score a win adds, and the result screens.
        arenaFighters = Enumerable.Range(0, 5).Select(i => RivalPrefab(i, ui, number, crit, miss, bar, orb)).ToArray();
        // The rival's hp and mp images sit under the fight screen's PVP panel, beside the VS
        // panel; arenaFighters holds one rival fighter for each hero index 0 to 4.
        fight.PVPUI = Obj("PVP", f, false);
        ui.EnemyPlayHpSlider = Add<Image>("RivalHp", fight.PVPUI.transform);
        ui.EnemyPlayMpSlider = Add<Image>("RivalMp", fight.PVPUI.transform);
        fight.PVPVS = Obj("VS", f, false);
        PVPSuccess pvpWin = Add<PVPSuccess>("PVPSuccess", root, false);
        ui.PVPSuccessPanel = pvpWin.gameObject;
        pvpWin.AddScore = Label("Score", pvpWin.transform);
        pvpWin.AddMoney = Label("Gold", pvpWin.transform);
        ui.PVPFailPanel = Add<PVPFail>("PVPFail", root, false).gameObject;

        // The result of an endless run.
        EDAccountFace endless = Add<EDAccountFace>("EndlessResult", root, false);
        ui.endlesSuccUI = endless.gameObject;
        Transform e = endless.transform;
        endless.end0 = Obj("Revive", e, false);
        endless.end1 = Obj("Result", e, false);
        endless.StoneTxt = Label("ReviveStones", endless.end0.transform);
        endless.Ni = Blanks<Sprite>(10);
        endless.NumImgs = Blanks<Sprite>(10);
        endless.Points = Blanks<Image>(2);
        // The endless result has twelve reward rows, twice the stage screens' six, each with its
        // own Value label.
        endless.Get = Enumerable.Range(0, 12).Select(i => Obj("Get" + i, endless.end1.transform, false)).ToArray();
        endless.GetValue = endless.Get.Select(g => Label("Value", g.transform)).ToArray();
        endless.GetImg = Blanks<Image>(12);
        endless.NewRcord = Obj("NewRecord", endless.end1.transform, false);
        // Every floor gets the same EDDate of 100 money, 20 exp, 0.5 SmallBook and 0.2 Diamond,
        // with one entry per floor up to EndlessFloors.
        endless.PointsItem = Enumerable.Range(0, EndlessFloors).Select(i => new EDDate { Money = 100, Exp = 20, SmallBook = 0.5f, Diamond = 0.2f }).ToArray();
    }

    /// <summary>The arena's screens in the main menu.</summary>
    static void BuildArena(MainUI main, Transform menu)
    {
        PVPInterfaceManager pvp = Add<PVPInterfaceManager>("PVP", menu, false);
        main.PVPFace = pvp.gameObject;
        Transform a = pvp.transform;
        pvp.NickName = Label("NickName", a);
        pvp.Score = Label("Score", a);
        pvp.Power = Label("Power", a);
        pvp.ChallengeNum = Label("Challenges", a);
        pvp.Rank = Label("Rank", a);
        // The rank label also gets a NumberToImage component, and the NotRanked label carries a
        // fixed text.
        pvp.Rank.gameObject.AddComponent<NumberToImage>();
        pvp.notInRank = Label("NotRanked", a, false).gameObject;
        pvp.notInRank.GetComponent<Text>().text = "未入围";
        pvp.PlayerHeadSprite = Blanks<Sprite>(10);
        pvp.RoleHeadImage = Blanks<Image>(3);
        pvp.RoleHeadSprite = Blanks<Sprite>(5);
        pvp.SelectToPlayRolePanel = Obj("Team", a, false);
        // Five Chosen marks, one per hero, sit in the Team panel, as on the first-visit screen
        // built below.
        pvp.beSelect = Enumerable.Range(0, 5).Select(i => Obj("Chosen" + i, pvp.SelectToPlayRolePanel.transform, false)).ToArray();
        pvp.NotHave = Blanks<GameObject>(5);
        // The daily rewards' bars and lights show as the challenges are played.
        pvp.ProgressBra = Enumerable.Range(0, 4).Select(i => Obj("Progress" + i, a, false)).ToArray();
        pvp.HighLight = Enumerable.Range(0, 4).Select(i => Obj("HighLight" + i, a, false)).ToArray();
        pvp.GotImage = Enumerable.Range(0, 4).Select(i => Obj("Got" + i, a, false)).ToArray();
        // Five opponent cards, Opponent0 to Opponent4, each with a head image, name, score and
        // power labels, and three blank hero head images.
        pvp.EnemyRole = Enumerable.Range(0, 5).Select(i =>
        {
            Transform card = Obj("Opponent" + i, a).transform;
            return new EnemyRoleInfo { HeadImage = Add<Image>("Head", card), Name = Label("Name", card), Score = Label("Score", card), Power = Label("Power", card), RoleHeadImage = Blanks<Image>(3) };
        }).ToArray();
        pvp.RankPanel = Obj("Ranks", a, false);
        pvp.rankList = Enumerable.Range(0, 10).Select(i =>
        {
            // Row names start at Rank1, so rankList[i] shows rank i + 1.
            Transform row = Obj("Rank" + (i + 1), pvp.RankPanel.transform).transform;
            return new RankListInfo { Name = Label("Name", row), Power = Label("Power", row) };
        }).ToArray();
        // A rank takes the tier whose DownEdge to UpEdge holds it: rank 5 falls in 4 to 10, worth
        // 50 diamonds and 5000 gold, and any rank from 10000 on gets 500 gold only.
        pvp.rankAward = new[]
        {
            new RankAwardInfo { DownEdge = 1, UpEdge = 1, Diamond = 200, Gold = 20000 },
            new RankAwardInfo { DownEdge = 2, UpEdge = 3, Diamond = 100, Gold = 10000 },
            new RankAwardInfo { DownEdge = 4, UpEdge = 10, Diamond = 50, Gold = 5000 },
            new RankAwardInfo { DownEdge = 11, UpEdge = 9999, Diamond = 10, Gold = 2000 },
            new RankAwardInfo { DownEdge = 10000, UpEdge = int.MaxValue, Diamond = 0, Gold = 500 },
        };
        pvp.Ranking = Label("Ranking", pvp.RankPanel.transform);
        pvp.DiamondNum = Label("Diamonds", pvp.RankPanel.transform);
        pvp.GoldNum = Label("Gold", pvp.RankPanel.transform);
        pvp.BtnGet = Obj("Get", pvp.RankPanel.transform);
        pvp.Geted = Obj("Got", pvp.RankPanel.transform, false);
        // The cast turns the method group into a UnityAction, so Wire is given that delegate type.
        pvp.BuyChallengeTimesButton = Wire("BuyChallengeTimesButton", a, (UnityEngine.Events.UnityAction)pvp.BtnBuyChallengeNum).gameObject;
        // The prompt takes its question text and two buttons, each given as a name and the handler
        // it calls.
        pvp.buyCNPanel = Prompt("BuyChallenges", a, "是否花费100钻石购买5次挑战？", ("BuyChallengeNum", pvp.BuyChallengeNum), ("Close", pvp.BtnExitBCNPanel));
        pvp.TipsOfBuyAoteman = Obj("BuyHero", a, false);

        PvPFirstEnterSet set = Add<PvPFirstEnterSet>("PVPSet", menu, false);
        main.PVPSetFace = set.gameObject;
        Transform f = set.transform;
        set.SelectHeadImagePanel = Obj("Avatar", f, false);
        set.SetNickNmaePanel = Obj("NickName", f, false);
        // The nickname is typed into an InputField placed on the NickName panel itself.
        set.InputNickName = set.SetNickNmaePanel.AddComponent<InputField>();
        set.SelectToPlayRolePanel = Obj("Team", f, false);
        set.beSelect = Enumerable.Range(0, 5).Select(i => Obj("Chosen" + i, set.SelectToPlayRolePanel.transform, false)).ToArray();
        set.NotHave = Blanks<GameObject>(5);
        set.HeadSprite = Blanks<Sprite>(10);
        set.TipsOfBuyAoteman = Obj("BuyHero", f, false);
        main.Top_downFace = Obj("TopDown", menu);
    }

    /// <summary>
    /// The rival fighters, one per hero index, built in BuildFight.
    /// </summary>
    static GameObject[] arenaFighters;

    /// <summary>The fighter of a rival's hero i: an enemy that fights with the rival's stats and weapon.</summary>
    static GameObject RivalPrefab(int i, UIManager ui, GameObject number, GameObject crit, GameObject miss, GameObject bar, GameObject orb)
    {
        // With hp and damage of 1, the fifth-per-level growth comes to 0 by integer division, so
        // the level table adds nothing.
        GameObject prefab = EnemyPrefab("Rival" + i, EnemyType.BattlePlayer, 1, 1, ui, number, crit, miss, bar, orb);
        Enemy rival = prefab.GetComponent<Enemy>();
        // Thirty weapon slots per hand match the rows SendPlayerData numbers: hero i's k-th of six
        // weapons is row i * 6 + k, so heroes 0 to 4 use rows 0 to 29.
        rival.weaponLeft = Blanks<GameObject>(30);
        rival.weaponRight = Blanks<GameObject>(30);
        rival.skills = Blanks<Enemy.Skill>(1);
        // The single skill costs 10 mp and has a cooldown of 6, a reach of 5 in a 90 degree arc,
        // and a damage base of 2 against the melee attack's 1.
        Enemy.Skill skill = rival.skills[0];
        skill.skillcd = 6;
        skill.mp = 10;
        skill.canSkill = 6;
        skill.distance = 5;
        skill.angle = 90;
        skill.skillDamageBase = 2;
        skill.force = 10;
        skill.fireAnima = 0.3f;
        skill.damageAnima = 0.5f;
        skill.endAnima = 1;
        return prefab;
    }

    /// <summary>
    /// The stage scenes' prefabs, filled in by BuildFight.
    /// </summary>
    static class stagePrefabs
    {
        public static GameObject Enemy, Boss, Coin, Book, Stone;
        public static GameObject[] Pets;
    }
}
