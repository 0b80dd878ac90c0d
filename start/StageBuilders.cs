// The stage scenes: the hero's birth point, the waves of enemies and what they drop, and the
// camera. The fight's screens and prefabs are kept with the UI (FightBuilders.cs).
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class SceneBuilders
{
    static void RegisterStages()
    {
        for (int point = 1; point <= NormalInterface.MaxPoint; point++)
        {
            int p = point;
            // Stage 3 of each chapter is an escort stage.
            LevelType type = (p - 1) % 10 == 2 ? LevelType.SaveGuarder : LevelType.KillAll;
            Engine.RegisterScene(NormalInterface.SceneName(p), () =>
            {
                BuildStage(type, 2 + (p - 1) / 10, 1 + (p - 1) / 5);
                // The chapters after the first are in the downloaded map package.
                if (p > 10 && PlayerPrefs.GetInt("curVersion") >= Data.Self.nextVersion)
                    Add<DownloadPrefab>("Map").PathURL = Data.Self.address;
            });
        }
        for (int n = 1; n <= NormalInterface.MaxPoint / 5; n++)
        {
            int level = n * 2;
            Engine.RegisterScene("Boss" + n, () => BuildStage(LevelType.KillBoss, 1, level));
        }
        Engine.RegisterScene("shiwan", () => BuildStage(LevelType.KillAll, 2, 5));
        // The arena fight: NpcWave sends the rival's heroes one by one.
        Engine.RegisterScene("PVP", () => BuildStage(LevelType.KillAll, 1, 1).isPvPModal = true);
        for (int floor = 1; floor <= EndlessFloors; floor++)
        {
            int f = floor;
            Engine.RegisterScene("endless" + f, () => BuildEndless(f));
        }
    }

    public const int EndlessFloors = 99;

    /// <summary>
    /// A floor of the endless run: one wave a floor, stronger floor by floor; when it is cleared
    /// the door opens where the hero stands and takes it to the next floor.
    /// </summary>
    static void BuildEndless(int floor)
    {
        NpcWave npc = BuildStage(LevelType.KillAll, 1, floor);
        PlayerManager.playmanager.isEndLess = true;
        npc.door = Obj("Door", null, false);
        npc.door.AddComponent<door>();
        BoxCollider gate = npc.door.AddComponent<BoxCollider>();
        gate.isTrigger = true;
        gate.size = new Vector3(100, 10, 100);
    }

    /// <summary>
    /// A stage: waves of enemies of the given level that come from one area; a boss stage ends
    /// with a wave of its boss. An escort stage has the escorted one walk to its goal.
    /// </summary>
    static NpcWave BuildStage(LevelType type, int waves, int level)
    {
        Obj("Tool").AddComponent<Tool>();
        CameraFollow follow = Add<CameraFollow>("CameraFollow");
        follow.mainCamera = Obj("MainCamera", follow.transform);
        follow.mainCamera.tag = "MainCamera";
        follow.mainCamera.AddComponent<Camera>();
        follow.mainCamera.transform.localPosition = new Vector3(0, 10, -10);
        follow.mainCamera.transform.localEulerAngles = new Vector3(45, 0, 0);
        follow.MinX = follow.MinY = follow.MinplayerPtX = follow.MinplayerPtY = -1000;
        follow.MaxX = follow.MaxY = follow.MaxplayerPtX = follow.MaxplayerPtY = 1000;

        PlayerManager players = Add<PlayerManager>("PlayerManager");
        PlayerManager.playmanager = players;
        players.BothPoint = Obj("BirthPoint").transform;
        players.cameraFollow = follow.gameObject;
        players.pets = stagePrefabs.Pets;

        NpcWave npc = Add<NpcWave>("NpcWave");
        npc.leveType = type;
        npc.maxEnemyCount = 4;
        npc.levelExp = 50 * level;
        npc.levelCoins = 100 * level;
        Transform area = Obj("Area", npc.transform).transform;
        area.position = new Vector3(0, 0, 8);
        for (int i = 0; i < 3; i++) Obj("RoadPoint" + i, area).transform.localPosition = new Vector3(4 * (i - 1), 0, 0);
        npc.Area = new[] { area };
        npc.bossPoints = new[] { area };
        npc.waves = new EnemyWave[waves + (type == LevelType.KillBoss ? 1 : 0)];
        for (int i = 0; i < npc.waves.Length; i++)
        {
            bool boss = type == LevelType.KillBoss && i == npc.waves.Length - 1;
            npc.waves[i] = new EnemyWave { wavetype = boss ? WaveType.boss : WaveType.normal };
            npc.waves[i].enemys = new[] { new Enemys { enemy = boss ? stagePrefabs.Boss : stagePrefabs.Enemy, level = level, count = boss ? 1 : 3, showUIblood = boss } };
        }
        npc.props = new[]
        {
            new Props { prop = stagePrefabs.Coin, weight = 6 },
            new Props { prop = stagePrefabs.Book, weight = 2 },
            new Props { prop = stagePrefabs.Stone, weight = 2 },
        };
        if (type == LevelType.SaveGuarder)
        {
            GameObject escorted = Obj("Escorted");
            escorted.tag = "Guarder";
            escorted.AddComponent<BoxCollider>();
            Guarder guarder = escorted.AddComponent<Guarder>();
            guarder.radius = 3;
            MoveAI move = escorted.AddComponent<MoveAI>();
            move.guarder = guarder;
            move.speed = 3;
            move.Target = Obj("Goal").transform;
            move.Target.position = new Vector3(0, 0, 15);
            npc.maxEnemyCount = 2;
            WinTrg goal = move.Target.gameObject.AddComponent<WinTrg>();
            move.Target.gameObject.AddComponent<BoxCollider>().isTrigger = true;
            goal.winAnima = Obj("WinAnima", null, false);
            // The escort stays stopped until the fight screen is up: Guarder then starts it.
            Data.GameRun = false;
        }
        return npc;
    }

    /// <summary>
    /// The intro: six pictures, each with a line of dialogue, around the first fight. In the fight
    /// the guide points lead the hero: walk to the first, beat the enemies at the second with a
    /// skill, and the third fades back to the main menu.
    /// </summary>
    static void BuildGuide()
    {
        // A first run has not opened the hero screen, which sets the hero that fights.
        if (FigureInterface.CurrAtm.id == 0)
            FigureInterface.CurrAtm = RolesManager.Instances.CalculateRoleAttribute(Loading.atm[0], 0, Loading.ReadLevel(Loading.atm[0].name));
        var before = Engine.Roots().ToList();
        NpcWave npc = BuildStage(LevelType.Newerguide, 0, 1);
        GameObject level = Obj("Level", null, false);
        foreach (GameObject go in Engine.Roots().Except(before).Where(g => g != level).ToList())
            go.transform.SetParent(level.transform, false);

        guide1 fight = level.AddComponent<guide1>();
        fight.maxEnemyCount = 2;
        // Its enemy stands by the first guide point, in reach of the skill the hero learns there.
        Transform area = Obj("Area", level.transform).transform;
        area.position = new Vector3(0, 0, 6);
        Obj("RoadPoint", area);
        fight.Area = new[] { area };
        fight.waves = new[] { new EnemyWave { enemys = new[] { new Enemys { enemy = stagePrefabs.Enemy } } } };

        GuideTrag walk = Add<GuideTrag>("GuideTrag", npc.transform, false);
        walk.transform.position = new Vector3(0, 0, 6);
        walk.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        guiderCreat enemies = Add<guiderCreat>("GuiderCreat", npc.transform, false);
        enemies.transform.position = walk.transform.position;
        enemies.Points = new[] { 0, 1 }.Select(i => Obj("Point" + i, enemies.transform).transform).ToArray();
        enemies.Points[0].localPosition = new Vector3(-2, 0, 2);
        enemies.Points[1].localPosition = new Vector3(2, 0, 2);
        enemies.waves = fight.waves[0];
        enemies.guiderPoint = 1;
        enemies.clickenum = clickEnum.skillPoint;
        SceneFade fade = Add<SceneFade>("SceneFade", npc.transform, false);
        fade.isguiade = true;
        fade.guidePoint = 2;
        fade.time = 0.5f;
        npc.guiderPoints = new[] { walk.gameObject, enemies.gameObject, fade.gameObject };
        npc.guideBithPoint = new Transform[3];

        Guide guide = Add<Guide>("Intro");
        guide.gameObject.AddComponent<Canvas>();
        guide.Scene = level;
        guide.UI = UIManager.Self.GuideUI;
        guide.scene = new Scenes[6];
        for (int i = 0; i < guide.scene.Length; i++)
        {
            GameObject picture = Obj("Scene" + i, guide.transform, i == 0);
            guide.scene[i] = new Scenes { Scene = picture, Anim = picture.AddComponent<Animator>() };
            guide.scene[i].Dia = new[] { new dialogue { str = "……", text = Label("Line", picture.transform, false), time = 0.5f } };
        }
        guide.S5Canver = guide.scene[4].Scene;
        guide.S6Canver = guide.scene[5].Scene;
        // The camera of the fifth picture turns to it while its animation plays.
        SceneAnima turn = Add<SceneAnima>("Camera", guide.S5Canver.transform);
        turn.camera = turn.gameObject;
        turn.target = guide.S5Canver.transform;
        turn.animator = turn.gameObject.AddComponent<Animator>();
    }
}
