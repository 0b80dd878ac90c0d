/*
 * Drives the main menu through typed taps and checks the saved values and visible panels after
 * each action. MenuTest.OpenMenu prepares a save that skips the intro, sets the gold and diamond
 * balances and taps Start. Each test class below starts from that menu: the top bar's counts and
 * pay window, buying and levelling heroes, talent upgrades, the settings pause and a teach step.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>The main menu, reached from the title screen on a save past the intro.</summary>
    public abstract class MenuTest : GameTest
    {
        /// <summary>
        /// Sets the balances to exactly the given amounts. AddGoods is passed the difference from
        /// the current count, so a starting balance above the target is passed a negative amount.
        /// The defaults open the menu with 1000 gold and 0 diamonds.
        /// </summary>
        protected void OpenMenu(int gold = 1000, int diamonds = 0)
        {
            // Marking the save as past its first run makes Start lead to the main menu rather than
            // the intro, as TitleTests checks.
            PlayerPrefs.SetInt("isFirst", 1);
            PlayerPrefs.SetInt("PlayTimes", 130);
            // The map package is taken as downloaded, so the stage select does not fetch it.
            PlayerPrefs.SetInt("curVersion", 2);
            // StartGame seeds the starting counts, so the balances are adjusted only after it.
            StartGame();
            GoodsManager.Instances.AddGoods(GoodsName.Gold, gold - GoodsManager.Gold);
            GoodsManager.Instances.AddGoods(GoodsName.Diamond, diamonds - GoodsManager.Diamond);
            Type("Cover.ButtStart");
            Engine.RunSeconds(0.5f);
        }
    }

    public class TopBarTests : MenuTest
    {
        [Fact]
        public void The_counts_follow_spending_and_a_short_purchase_opens_the_pay_window()
        {
            OpenMenu(gold: 1000, diamonds: 100);
            // With 1000 gold, spending 400 must update both the label and the saved count to 600.
            Assert.True(TopInterface.self.UseGold(400));
            Assert.Equal("600", TopInterface.self.ShowGold.text);
            Assert.Equal(600, PlayerPrefs.GetInt("Gold"));

            // With 100 diamonds, the pay point depends on the shortfall. Spends of 500 and 900
            // (400 and 800 short) give 103, 901 (801 short) gives 104 and 1701 (1601 short) gives
            // 105, so these calls pin both boundaries. Each refused spend leaves the 100 diamonds
            // in place.
            Assert.False(TopInterface.self.UseDiamond(500));
            Assert.Equal(100, GoodsManager.Diamond);
            Assert.True(UIManager.Self.PopWindow.activeSelf);
            Assert.Equal(103, PopWindow.PayPoint);

            Assert.False(TopInterface.self.UseDiamond(900));
            Assert.Equal(103, PopWindow.PayPoint);
            Assert.False(TopInterface.self.UseDiamond(901));
            Assert.Equal(104, PopWindow.PayPoint);
            Assert.False(TopInterface.self.UseDiamond(1701));
            Assert.Equal(105, PopWindow.PayPoint);
        }

        [Fact]
        public void A_bought_weapon_gift_is_not_offered_again()
        {
            PlayerPrefs.SetString("BigGift", "true");
            PlayerPrefs.SetString("WeaponsGift", "true");
            // Both gift flags are set once before the loop. Each pass sets the characterbananer
            // flag afresh because Restart ends the pass, and the weapon gift must stay hidden on
            // all twenty starts.
            for (int i = 0; i < 20; i++)
            {
                AldeniaManager.characterbananer = true;
                OpenMenu();
                Assert.False(UIManager.Self.WeaponGift.activeSelf);
                Restart();
            }
        }

        [Fact]
        public void Faces_open_from_the_top_bar_and_back_returns_to_the_title()
        {
            OpenMenu();
            // ButtLeft 5 opens the talent face from the top bar. Each return tap then goes back
            // one step: first to the figure face, then to the title.
            Type("TopInterface.ButtLeft 5");
            Assert.True(MainUI.self.TalentFace.activeSelf);
            Assert.False(MainUI.self.FigureFace.activeSelf);
            Type("TopInterface.ButtReturn");
            Assert.True(MainUI.self.FigureFace.activeSelf);
            Type("TopInterface.ButtReturn");
            Assert.True(UIManager.Self.CoverUi.activeSelf);
            Assert.False(UIManager.Self.mainUI.activeSelf);
        }
    }

    public class HeroTests : MenuTest
    {
        [Fact]
        public void A_hero_bought_with_diamonds_is_owned_and_the_diamonds_are_gone()
        {
            // 600 diamonds leave 100 after the purchase, so the hero at index 1 costs 500. Once it
            // is owned, its buy button is hidden.
            OpenMenu(diamonds: 600);
            Type("FigureInterface.ChangeAtm 1");
            Assert.Equal("泰罗", FigureInterface.atm.name);
            Type("FigureInterface.BuyAtm");
            Assert.True(Loading.ReadisBuy("泰罗"));
            Assert.Equal(100, GoodsManager.Diamond);
            Assert.False(FigureInterface.self.ButtBuy.activeSelf);
        }

        [Fact]
        public void Books_level_the_shown_hero_up_and_its_power_rises()
        {
            OpenMenu();
            // The SmallBook assert below shows the save held none before, so these two books are
            // all there is. One takes the shown hero to level 2, the second adds only experience,
            // and the third tap finds none and opens the pay window.
            GoodsManager.Instances.AddGoods(GoodsName.SmallBook, 2);
            float power = FigureInterface.AtmPower;
            Type("FigureInterface.LevelUp");
            Type("LvUpInterface.UseSmallBook");
            Assert.Equal(2, Loading.ReadLevel("迪迦"));
            Assert.Equal(1, GoodsManager.SmallBook);
            Assert.Equal("1", LvUpInterface.self.SmallBookNum.text);
            Assert.True(FigureInterface.AtmPower > power);

            // 120 more experience is needed for level 3: one small book is not enough.
            Type("LvUpInterface.UseSmallBook");
            Assert.Equal(2, Loading.ReadLevel("迪迦"));
            Assert.Equal(100, Loading.ReadEXP("迪迦"));
            Type("LvUpInterface.UseSmallBook");
            Assert.True(UIManager.Self.PopWindow.activeSelf);
        }
    }

    public class TalentTests : MenuTest
    {
        [Fact]
        public void A_talent_levels_up_with_gold_and_stops_at_ten()
        {
            // Ten upgrades of talent 2 cost 1000 + 500·k gold for k = 0 to 9. That is 10 × 1000 +
            // 500 × 45 = 32500, which leaves 67500 of the 100000.
            OpenMenu(gold: 100000);
            Type("TopInterface.ButtLeft 5");
            TalentInterface talent = Active<TalentInterface>();
            for (int i = 0; i < 10; i++) Type("TalentInterface.LvUp 2");
            Assert.Equal(10, Loading.ReadLevel("生命"));
            Assert.Equal(100000 - (10 * 1000 + 500 * 45), GoodsManager.Gold);
            // At level 10 the upgrade button is hidden and the attribute text is replaced by the
            // fixed label checked here.
            Assert.False(talent.BtnLvUp[2].activeSelf);
            Assert.Equal("满级", talent.Attr1[2].text);
            // Its button hidden, the typed tap is refused and takes nothing.
            Assert.Throws<System.ArgumentException>(() => Type("TalentInterface.LvUp 2"));
            Assert.Equal(10, Loading.ReadLevel("生命"));
            Assert.Equal(100000 - (10 * 1000 + 500 * 45), GoodsManager.Gold);
        }

        [Fact]
        public void Short_of_gold_a_talent_opens_the_pay_window()
        {
            // 100 gold does not cover the first upgrade of talent 0. Its level stays 0 and the pay
            // window opens with pay point 1.
            OpenMenu(gold: 100);
            Type("TopInterface.ButtLeft 5");
            Type("TalentInterface.LvUp 0");
            Assert.Equal(0, Loading.ReadLevel("魔法"));
            Assert.True(UIManager.Self.PopWindow.activeSelf);
            Assert.Equal(1, PopWindow.PayPoint);
        }
    }

    public class SettingTests : MenuTest
    {
        [Fact]
        public void Music_off_is_saved_and_the_music_stops()
        {
            OpenMenu();
            Assert.True(AudioManager.self.Bgm.isPlaying);
            // Opening settings pauses the game at time scale 0 and closing restores 1. The music
            // choice is saved as the string "False", not as an integer.
            Type("TopInterface.Setting");
            Assert.Equal(0, Time.timeScale);
            Type("SettingInterface.CtrlMusic");
            Type("SettingInterface.ButtClose");
            Assert.Equal("False", PlayerPrefs.GetString("isPlayMusic"));
            Assert.False(AudioManager.self.Bgm.isPlaying);
            Assert.Equal(1, Time.timeScale);
        }
    }

    public class TeachTests : MenuTest
    {
        [Fact]
        public void A_teach_step_opens_on_its_screen_and_a_click_closes_it()
        {
            OpenMenu();
            // PlayTimes is lowered after the menu opens, so opening the talent face shows teach
            // step 11. A click on the spawned Sth(Clone) object then closes the teach panel.
            PlayerPrefs.SetInt("PlayTimes", 4);
            Type("TopInterface.ButtLeft 5");
            Assert.True(UIManager.Self.Teach.activeSelf);
            Assert.Equal(11, Teach.num);
            Type("click Sth(Clone)");
            Assert.False(UIManager.Self.Teach.activeSelf);
        }
    }
}
