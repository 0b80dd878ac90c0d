/*
 * Checks the start-up path. The first start seeds heroes, weapons and goods, and later starts must
 * keep what was saved. The title's Start, the CD key, the daily gift and the intro each follow the
 * saved first-run, key and day values. Restart followed by StartGame plays the part of a new
 * launch on the same save, and results are read from PlayerPrefs and the static managers.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void A_first_start_seeds_the_run_and_the_next_start_keeps_what_changed()
        {
            // A first start gives 1000 gold and 10 purple stones, owns only the first hero and its
            // first weapon, and lists 30 weapons.
            StartGame();
            Assert.Equal("迪迦", Loading.atm[0].name);
            Assert.Equal(30, Loading.weapon.Length);
            Assert.Equal(1000, GoodsManager.Gold);
            Assert.True(Loading.ReadisBuy(Loading.atm[0].name));
            Assert.False(Loading.ReadisBuy(Loading.atm[1].name));
            Assert.True(Loading.ReadisBuy(Loading.atm[0].weapon[0].name));
            Assert.Equal(10, GoodsManager.PurpleStone);
            // Using 4 stones and adding 500 gold must read back after a restart as 6 and 1500,
            // which shows the seed values are not applied again.
            GoodsManager.Instances.UseGoods(GoodsName.PurpleS, 4);
            GoodsManager.Instances.AddGoods(GoodsName.Gold, 500);

            Restart();
            StartGame();
            Assert.Equal(1500, GoodsManager.Gold);
            Assert.Equal(6, GoodsManager.PurpleStone);
        }
    }

    public class TitleTests : GameTest
    {
        [Fact]
        public void Start_goes_to_the_intro_on_a_first_run_and_to_the_main_menu_later()
        {
            // With no first-run flag, Start loads the intro scene. Once isFirst is set to 1, Start
            // shows the main menu at once and hides the cover.
            StartGame();
            Type("Cover.ButtStart");
            Engine.Run(3);
            Assert.Equal("GuiderScene", Application.loadedLevelName);

            Restart();
            PlayerPrefs.SetInt("isFirst", 1);
            StartGame();
            Type("Cover.ButtStart");
            Assert.True(UIManager.Self.mainUI.activeInHierarchy);
            Assert.False(UIManager.Self.CoverUi.activeSelf);
        }

        [Fact]
        public void A_known_cd_key_pays_once_and_an_unknown_one_shows_the_failure_tip()
        {
            StartGame();
            int diamonds = GoodsManager.Diamond, gold = GoodsManager.Gold;
            // The key is typed into the field before the tap. Its first use adds 100 diamonds and
            // 5000 gold and shows the success panel. A second use of the same key adds nothing and
            // shows the failure tip in the pop window.
            Cover.self.cdkeyInput.text = "GIFT2026";
            Type("Cover.UseCdkey");
            Engine.Run(2);
            Assert.Equal(diamonds + 100, GoodsManager.Diamond);
            Assert.Equal(gold + 5000, GoodsManager.Gold);
            Assert.True(Cover.self.cdko.activeSelf);

            Type("Cover.UseCdkey");
            Engine.Run(2);
            Assert.Equal(diamonds + 100, GoodsManager.Diamond);
            Assert.Equal("兑换失败！", PopWindow.Tips);
            Assert.True(UIManager.Self.PopWindow.activeSelf);
        }
    }

    public class DayGiftTests : GameTest
    {
        [Fact]
        public void The_days_gift_is_paid_once_a_day_and_the_next_day_pays_the_next()
        {
            PlayerPrefs.SetInt("isFirst", 1);
            StartGame();
            Type("Cover.ButtStart");
            DayGiftFace face = Active<DayGiftFace>();
            Assert.NotNull(face);
            int diamonds = GoodsManager.Diamond;
            // Claiming records today's day of year in DayNum and counts the claim in Received.
            Type("DayGiftFace.ButtGet");
            Assert.Equal(diamonds + 50, GoodsManager.Diamond);
            Assert.Equal(DateTime.Today.DayOfYear, PlayerPrefs.GetInt("DayNum"));
            // A second tap before the panel closes is refused.
            Assert.Throws<ArgumentException>(() => Type("DayGiftFace.ButtGet"));
            Assert.Equal(1, PlayerPrefs.GetInt("Received"));

            // After three seconds the panel is reopened by hand to check the claimed state: the
            // claimed mark shows and the get button is hidden.
            Engine.RunSeconds(3);
            MainUI.self.DayGiftFace.SetActive(true);
            Assert.True(face.yilingqu.activeSelf);
            Assert.False(face.buttGet.activeSelf);
            MainUI.self.DayGiftFace.SetActive(false);

            // Moving DayNum to yesterday makes the next day's gift claimable, and that gift is a
            // weapon. On 1 January, AddDays(-1) gives the previous year's last day, which still
            // differs from today's number.
            PlayerPrefs.SetInt("DayNum", DateTime.Today.AddDays(-1).DayOfYear);
            MainUI.self.DayGiftFace.SetActive(true);
            Assert.True(face.buttGet.activeSelf);
            Type("DayGiftFace.ButtGet");
            Assert.True(Loading.ReadisBuy("烈焰宽刃"));
            Assert.Equal(2, PlayerPrefs.GetInt("Received"));

            // Once the six days are claimed, a later day offers nothing more.
            Engine.RunSeconds(3);
            PlayerPrefs.SetInt("Received", 6);
            PlayerPrefs.SetInt("DayNum", DateTime.Today.AddDays(-1).DayOfYear);
            MainUI.self.DayGiftFace.SetActive(true);
            Assert.False(face.buttGet.activeSelf);
        }
    }
}

namespace Game.Tests
{
    public class IntroTests : GameTest
    {
        [Fact]
        public void The_intro_played_through_ends_in_the_main_menu_and_is_not_offered_again()
        {
            StartGame();
            Type("Cover.ButtStart");
            Type("wait 11");
            Assert.Equal("GuiderScene", Application.loadedLevelName);
            // The hero has walked to the first guide point, and the second has sent its enemies.
            Assert.Equal(1, Data.guideCount);
            Assert.Equal(clickEnum.skillPoint, PlayerManager.playmanager.curPlay.playclick);
            // A hit can miss, so the hero fights on until the field is clear.
            for (int i = 0; i < 20 && Application.loadedLevelName != "kong"; i++)
            {
                Type("Player.SetSkill 0");
                Type("Player.Attack");
                Type("wait 1");
            }
            Assert.Equal("kong", Application.loadedLevelName);
            Assert.True(UIManager.Self.mainUI.activeInHierarchy);
            // Finishing the intro saves isFirst as 1, so after a restart Start goes straight to
            // the main menu.
            Assert.Equal(1, PlayerPrefs.GetInt("isFirst"));

            Restart();
            StartGame();
            Type("Cover.ButtStart");
            Assert.True(UIManager.Self.mainUI.activeInHierarchy);
        }
    }
}
