using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The arena, with the time page's stand-in on this machine.</summary>
    public abstract class ArenaTest : BattleTest
    {
        WebStandIn web;

        /// <summary>The time page's stand-in, its date moved by the given days.</summary>
        protected void StartWeb(int daysOff = 0)
        {
            web = new WebStandIn("http://127.0.0.1:8191/", TimeSpan.FromDays(daysOff));
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:8191");
        }

        /// <summary>A first entry: avatar 3, nickname Hero, the first heroes in the team.</summary>
        protected void EnterArena(int heroes = 1)
        {
            if (web == null) StartWeb();
            OpenMenu();
            Type("FigureInterface.BtnPVP");
            Type("PvPFirstEnterSet.BtnSelectHeadImage 3");
            Type("input NickName Hero");
            Type("PvPFirstEnterSet.BtnSureNickName");
            Engine.RunSeconds(0.2f);
            // Picks heroes 0 up to heroes-1 in order; EnterArena(3) selects 0, 1 and 2.
            for (int i = 0; i < heroes; i++) Type("PvPFirstEnterSet.BtnSelectRole " + i);
            Type("PvPFirstEnterSet.BtnExitSelectRolePanel");
            Engine.RunSeconds(0.2f);
        }

        public override void Dispose()
        {
            // Environment variables are process-wide, so clearing it here keeps this test's host
            // from redirecting the WWW requests of tests that run after it.
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null);
            web?.Dispose();
            base.Dispose();
        }
    }

    public class ArenaEntryTests : ArenaTest
    {
        [Fact]
        public void A_first_entry_saves_avatar_nickname_and_team_and_lists_the_servers_opponents()
        {
            EnterArena();
            Assert.Equal(3, PlayerPrefs.GetInt("PlayerIcon"));
            // The saved nickname is decoded with UnEscapeURL before it is compared.
            Assert.Equal("Hero", WWW.UnEscapeURL(PlayerPrefs.GetString("PlayerNickName")));
            Assert.Equal(1, PlayerPrefs.GetInt("PVPFirstEnter"));
            // QueryRolePVPToPlay(0) gives 0, the hero index that EnterArena() picked.
            Assert.Equal(0, RolesManager.Instances.QueryRolePVPToPlay(0));
            Assert.True(MainUI.self.PVPFace.activeSelf);
            Assert.Equal("星辰", PVPDataManager.Instances.UserList[0].nickname);
            Assert.Equal("星辰", PVPInterfaceManager.Instances.EnemyRole[0].Name.text);
            // The challenge counter starts at 5; the won-challenge test sees it fall to 4 once a
            // challenge begins.
            Assert.Equal("5", PVPInterfaceManager.Instances.ChallengeNum.text);
        }

        [Fact]
        public void A_banned_nickname_is_refused()
        {
            StartWeb();
            OpenMenu();
            Type("FigureInterface.BtnPVP");
            Type("PvPFirstEnterSet.BtnSelectHeadImage 1");
            Type("input NickName admin");
            Type("PvPFirstEnterSet.BtnSureNickName");
            Engine.RunSeconds(0.2f);
            // The refused nickname is not saved, so the stored string stays empty and the nickname
            // panel stays open.
            Assert.Equal("", PlayerPrefs.GetString("PlayerNickName"));
            Assert.True(PvPFirstEnterSet.Instances.SetNickNmaePanel.activeSelf);
            // The refusal's tip is on the screen.
            Assert.Contains("该昵称不能使用，请重新输入！", Screen());
        }
    }

    public class ChallengeTests : ArenaTest
    {
        [Fact]
        public void A_won_challenge_fights_the_rivals_team_adds_score_and_gold_and_ranks_the_player()
        {
            StartWeb();
            // These PlayerPrefs are written before EnterArena, so they are already in place when
            // the arena and the team are set up.
            PlayerPrefs.SetString("isVip", "true");
            PlayerPrefs.SetInt("迪迦level", 30);
            PlayerPrefs.SetString("迪迦isBuy", "True");
            EnterArena();
            int weakest = 0;
            // Finds the lowest-power rival among the first five; the strict < keeps the earliest
            // on a tie, e.g. powers 7, 3, 3, 9, 8 give index 1.
            for (int i = 1; i < 5; i++) if (PVPDataManager.Instances.UserList[i].power < PVPDataManager.Instances.UserList[weakest].power) weakest = i;
            Type("PVPInterfaceManager.Challenge " + weakest);
            Engine.RunSeconds(1);
            Assert.Equal("PVP", Application.loadedLevelName);
            Assert.True(PVPInterfaceManager.isPvP);
            // The hp stored in roleInfo[0] must equal what CalculateRoleAttribute computes from
            // that same entry.
            Assert.Equal(RolesManager.Instances.CalculateRoleAttribute(PVPDataManager.roleInfo[0]).hp, PVPDataManager.roleInfo[0].hp);
            // Starting the challenge used one of the five tries.
            Assert.Equal(4, PlayerPrefs.GetInt("PVPChallengeNum"));
            int gold = GoodsManager.Gold;
            Engine.RunSeconds(4);
            Type("FightUI.autoPlay");
            // Waits up to 90 one-second runs for the success panel; the assertion after the loop
            // fails if it never showed.
            for (int i = 0; i < 90 && !UIManager.Self.PVPSuccessPanel.activeSelf; i++) Engine.RunSeconds(1);
            Assert.True(UIManager.Self.PVPSuccessPanel.activeSelf);
            // The reward is the rival's power divided by 1000 in integer division, plus 200: a
            // power of 2500 adds 2 + 200 = 202 gold.
            Assert.Equal(gold + PVPDataManager.Instances.UserList[weakest].power / 1000 + 200, GoodsManager.Gold);

            Type("PVPSuccess.BtnExit");
            // Leaving the success panel clears the arena flag at once, before the engine runs
            // again.
            Assert.False(PVPInterfaceManager.isPvP);
            Engine.RunSeconds(1);
            Type("FigureInterface.BtnPVP");
            Engine.RunSeconds(0.2f);
            // The won challenge raised the score shown in the arena to 10.
            Assert.Equal("10", PVPInterfaceManager.Instances.Score.text);
            Type("PVPInterfaceManager.OpenRankAward");
            Engine.RunSeconds(0.2f);
            // Twelve rivals hold 10 to 120; the player's 10 ranks after the one it ties with.
            Assert.Equal(13, PVPDataManager.myRank);
            // Rank 13 falls in the 11-9999 band, the same band the rank-reward test checks for
            // rank 11.
            Assert.Equal("11-9999", PVPInterfaceManager.Instances.Ranking.text);
            Assert.Equal("雷霆", PVPInterfaceManager.Instances.rankList[0].Name.text);
        }

        [Fact]
        public void A_team_of_three_is_read_with_its_stones_and_the_challenge_is_won_when_all_three_fall()
        {
            // Three heroes at level 60, each bought, so that EnterArena(3) picks heroes 0, 1 and 2
            // for the team.
            foreach (string hero in new[] { "迪迦", "泰罗", "赛罗" })
            {
                PlayerPrefs.SetInt(hero + "level", 60);
                PlayerPrefs.SetString(hero + "isBuy", "True");
            }
            EnterArena(3);
            // The rival is found by nickname, so the test does not depend on the order of
            // UserList; FindIndex gives -1 when no user has that name.
            int rival = System.Array.FindIndex(PVPDataManager.Instances.UserList, u => u.nickname == "天启");
            Type("PVPInterfaceManager.Challenge " + rival);
            Engine.RunSeconds(1);
            // One roleInfo entry for each hero of the three-hero team.
            Assert.Equal(3, PVPDataManager.roleInfo.Length);
            // Each stone entry is the hero's index and then its nine stats, attack first.
            Assert.Equal(30, PVPDataManager.roleInfo[0].soulStone.attack);
            Assert.Equal(0, PVPDataManager.roleInfo[0].soulStone.crit);
            Engine.RunSeconds(4);
            // The rival's heroes are struck down one by one; the fallen one's portrait is marked.
            for (int i = 0; i < 60 && !UIManager.Self.PVPSuccessPanel.activeSelf; i++)
            {
                // Strikes every enemy for 1000000 on each pass; iterating a copy lets a hit remove
                // an enemy from _Enemys, which would make a foreach over the live List throw.
                foreach (Enemy e in Data.Self._Enemys.ToArray()) e.SetReceiveAttack(1000000, Vector3.zero, EnemyHurtType.normalHurt);
                Engine.RunSeconds(1);
                // Slot 0 is marked only once it holds the first hero to fall.
                if (FightUI.fighUI.PVPEnemyDead[0].activeSelf)
                    Assert.Same(FightUI.fighUI.HeadImg[PVPDataManager.roleInfo[0].id], FightUI.fighUI.PVPEnemyRoleImage[0].sprite);
            }
            Assert.True(UIManager.Self.PVPSuccessPanel.activeSelf);
        }

        [Fact]
        public void A_challenge_is_refused_at_once_without_the_time_page_and_taps_while_entering_enter_once()
        {
            EnterArena();
            // Nothing in this test listens on port 8199, so the time request fails; the stopwatch
            // checks that the challenge returns within 3 real seconds instead of blocking.
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:8199");
            var clock = System.Diagnostics.Stopwatch.StartNew();
            Type("PVPInterfaceManager.Challenge 0");
            Assert.True(clock.Elapsed.TotalSeconds < 3, "the game froze " + clock.Elapsed);
            Assert.Contains("获取时间失败，请重新尝试！", Screen());
            // The refused challenge left all five tries.
            Assert.Equal(5, PlayerPrefs.GetInt("PVPChallengeNum"));

            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:8191");
            // Three calls with no engine run between them stand for quick repeated taps; the count
            // falls by one, 5 to 4, so only one entry went through.
            for (int i = 0; i < 3; i++) PVPInterfaceManager.Instances.Challenge(0);
            Engine.RunSeconds(1);
            Assert.Equal("PVP", Application.loadedLevelName);
            Assert.Equal(4, PlayerPrefs.GetInt("PVPChallengeNum"));
        }

        [Fact]
        public void A_wrong_date_refuses_the_challenge()
        {
            // The time page reports yesterday, so the day the game reads differs from today.
            StartWeb(daysOff: -1);
            EnterArena();
            Type("PVPInterfaceManager.Challenge 0");
            Engine.RunSeconds(1);
            // The scene stays on the menu and no try is spent.
            Assert.Equal("UIScene", Application.loadedLevelName);
            Assert.Equal(5, PlayerPrefs.GetInt("PVPChallengeNum"));
        }
    }

    public class ArenaRuleTests : ArenaTest
    {
        [Fact]
        public void Before_a_challenge_only_the_first_daily_reward_is_lit()
        {
            EnterArena();
            int gold = GoodsManager.Gold;
            // Rewards 1 to 3 are tried; before any challenge none pays out and reward 1 is not
            // recorded as taken.
            for (int i = 1; i < 4; i++) Type("PVPInterfaceManager.GetChallengeAward " + i);
            Assert.Equal(gold, GoodsManager.Gold);
            Assert.False(PVPDataManager.Instances.QueryGot(1));
        }

        [Fact]
        public void Leaving_a_lost_challenge_ends_the_arena_and_the_next_stage_is_a_normal_fight()
        {
            EnterArena();
            Type("PVPInterfaceManager.Challenge 0");
            Engine.RunSeconds(5);
            // One hit of 1000000 on the current player loses the fight; up to 10 one-second runs
            // then wait for the fail panel.
            PlayerManager.playmanager.curPlay.SetReceiveAttack(1000000, Vector3.zero);
            for (int i = 0; i < 10 && !UIManager.Self.PVPFailPanel.activeSelf; i++) Engine.RunSeconds(1);
            Type("PVPFail.BtnExit");
            Assert.False(PVPInterfaceManager.isPvP);
            Engine.RunSeconds(1);
            Type("FigureInterface.ButtNormal");
            Type("NormalInterface.ChooseStage 1");
            Engine.RunSeconds(2);
            // Stage 1 loads the scene named 1-1 with no arena state left: the wave is not in PvP
            // mode and every enemy is normal.
            Assert.Equal("1-1", Application.loadedLevelName);
            Assert.False(NpcWave.npcWave.isPvPModal);
            Assert.All(Data.Self._Enemys, e => Assert.Equal(EnemyType.normal, e.enemyType));
        }

        [Fact]
        public void The_daily_tries_and_rewards_come_back_on_a_new_day_only()
        {
            OpenMenu();
            PVPDataManager data = PVPDataManager.Instances;
            MainUI.self.PVPFace.SetActive(true);
            // Calling FreeChallengeNum again with the same day string keeps the used try, the
            // taken reward and the claimed rank award; a different day restores 5 tries and clears
            // both.
            data.FreeChallengeNum("20261213");
            // One try is used, reward 1 taken and the rank award claimed, all under the same day.
            data.DecChallengeNum();
            data.RecordGot(1);
            data.ReceiveRankAward();
            data.FreeChallengeNum("20261213");
            Assert.Equal(4, data.QueryChallengeNum());
            Assert.True(data.QueryGot(1));
            Assert.False(data.QueryCanRecive());
            data.FreeChallengeNum("20261214");
            Assert.Equal(5, data.QueryChallengeNum());
            Assert.False(data.QueryGot(1));
            Assert.True(data.QueryCanRecive());
        }

        [Fact]
        public void The_rank_reward_follows_the_band_the_rank_falls_in()
        {
            OpenMenu();
            MainUI.self.PVPFace.SetActive(true);
            PVPInterfaceManager arena = PVPInterfaceManager.Instances;
            // Every rank-list entry is replaced, so the list holds known ranks from 1 upward,
            // named p0 upward.
            for (int i = 0; i < PVPDataManager.Instances.RankList.Length; i++)
                PVPDataManager.Instances.RankList[i] = new EnemyPlayerData { Rank = i + 1, nickname = "p" + i };
            // Each rank is paired with the band text expected for it: 1 stands alone, 3 ends 2-3,
            // 4 and 10 are both ends of 4-10, 11 starts 11-9999, and 10000 lies past every band.
            int[] ranks = { 1, 3, 4, 10, 11, 10000 };
            string[] bands = { "1-1", "2-3", "4-10", "4-10", "11-9999", "未入围" };
            for (int i = 0; i < ranks.Length; i++)
            {
                PVPDataManager.myRank = ranks[i];
                arena.InitRankList();
                Assert.Equal(bands[i], arena.Ranking.text);
            }
            // Checked after the last loop pass, with myRank at 10000.
            Assert.Equal("x500", arena.GoldNum.text);
            arena.BtnGetRankAward();
            Assert.False(PVPDataManager.Instances.QueryCanRecive());
            // The first claim used up the rank award; gold is read only after it, so the second
            // claim must add nothing.
            int gold = GoodsManager.Gold;
            arena.BtnGetRankAward();
            Assert.Equal(gold, GoodsManager.Gold);
        }
    }
}
