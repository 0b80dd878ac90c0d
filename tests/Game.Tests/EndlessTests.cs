/*
 * Plays endless mode through menu commands. A run starts from the endless tab, each floor loads as
 * its own scene, coins carry into the account face's Money, and the daily try count refills when
 * the saved day differs from today.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class EndlessTests : BattleTest
    {
        void Begin()
        {
            OpenMenu();
            Type("TopInterface.ButtLeft 7");
            Type("EndlessInterface.ButtBegin 1");
            Engine.RunSeconds(1);
        }

        [Fact]
        public void A_run_passes_a_floor_is_revived_and_ends_with_its_floors_and_rewards()
        {
            Begin();
            Assert.Equal("endless1", Application.loadedLevelName);
            Assert.True(PlayerManager.playmanager.isEndLess);
            // Starting a run leaves 1 in SurplusTimes.
            Assert.Equal(1, PlayerPrefs.GetInt("SurplusTimes"));
            Hero.playcoins = 30;
            // Clearing the first floor loads endless2, and the coins set on the hero are carried
            // into Money.
            Fight(() => Application.loadedLevelName == "endless2", 60);
            Assert.Equal("endless2", Application.loadedLevelName);
            int coins = EDAccountFace.Money;
            Assert.True(coins >= 30);

            GoodsManager.Instances.AddGoods(GoodsName.ReLiveStone, 1);
            Engine.RunSeconds(1);
            Hero.curHp = 1;
            for (int i = 0; i < 60 && !UIManager.Self.endlesSuccUI.activeSelf; i++) Engine.RunSeconds(1);
            Type("EDAccountFace.ButtReWake");
            Assert.Equal(Hero.HP, Hero.curHp);
            // Reviving keeps the coins.
            Assert.Equal(coins, EDAccountFace.Money);

            Hero.curHp = 1;
            for (int i = 0; i < 60 && !UIManager.Self.endlesSuccUI.activeSelf; i++) Engine.RunSeconds(1);
            // Eleven more seconds pass before the account is settled.
            Engine.RunSeconds(11);
            int gold = GoodsManager.Gold;
            Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
            Type("EDAccountFace.ButtSure");
            Assert.True(GoodsManager.Gold >= gold);
            Engine.RunSeconds(1);
            Assert.Equal("kong", Application.loadedLevelName);
            // Confirming pays gold, returns to the scene kong and clears Money to 0.
            Assert.Equal(0, EDAccountFace.Money);
        }

        [Fact]
        public void The_daily_tries_come_back_on_a_new_day()
        {
            OpenMenu();
            PlayerPrefs.SetInt("SurplusTimes", 0);
            PlayerPrefs.SetInt("DayOfYear", System.DateTime.Today.DayOfYear);
            Type("TopInterface.ButtLeft 7");
            Assert.Equal("0", Active<EndlessInterface>().TSurplusTimes.text);
            Engine.RunSeconds(0.5f);
            Type("TopInterface.ButtLeft 0");
            // Yesterday's day number now differs from today's, so reopening the tab refills the
            // tries to 2.
            PlayerPrefs.SetInt("DayOfYear", System.DateTime.Today.AddDays(-1).DayOfYear);
            Engine.RunSeconds(0.5f);
            Type("TopInterface.ButtLeft 7");
            Assert.Equal("2", Active<EndlessInterface>().TSurplusTimes.text);
        }
    }
}
