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
        }
        return npc;
    }
}
