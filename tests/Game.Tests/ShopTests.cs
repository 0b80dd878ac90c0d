using System;
using com.aldenia.PaymentSdkV2;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : BattleTest
    {
        public override void Dispose()
        {
            PaymentJoy.AnswerPaidForTest(false);
            base.Dispose();
        }

        [Fact]
        public void VIP_from_the_top_bar_takes_its_pay_point_and_is_refused()
        {
            OpenMenu(diamonds: 100);
            Type("TopInterface.VIP 人物界面");
            Assert.Equal("人物界面", VIPInterface.oripage);
            // The page name passed to the VIP tap is stored as the page to return to, and the buy
            // tap requests pay point 25.
            Type("VIPInterface.ButtBuy");
            Assert.Equal(25, PopWindow.PayPoint);
            // After two steps the refused payment has ended. There is no VIP flag, the 100
            // diamonds are untouched, and the VIP face still offers its buy button.
            Engine.Run(2);
            Assert.False(Payment.self.isPaying);
            Assert.NotEqual("true", PlayerPrefs.GetString("isVip"));
            Assert.Equal(100, GoodsManager.Diamond);
            Assert.True(UIManager.Self.VIPFace.activeSelf);
            Assert.True(Active<VIPInterface>().BtnBuy.activeSelf);

            // A typed line can't answer for the billing SDK or add goods: the managers are no screen.
            Assert.Throws<ArgumentException>(() => Type("Payment.handleResult 1"));
            Assert.Throws<ArgumentException>(() => Type("GoodsManager.AddGoods Diamond 5000"));
            Assert.NotEqual("true", PlayerPrefs.GetString("isVip"));
            Assert.Equal(100, GoodsManager.Diamond);
        }

        [Fact]
        public void A_refused_revive_gift_goes_back_to_the_revive_countdown()
        {
            // With the hero's HP set to 1, the stage kills it; up to 60 seconds run until the fail
            // screen shows. Hiding Fail1 and showing the revive gift puts the gift in front before
            // its buy tap is refused.
            StartStage(1);
            Hero.curHp = 1;
            for (int i = 0; i < 60 && !UIManager.Self.FailUI.activeSelf; i++) Engine.RunSeconds(1);
            UIManager.Self.FailUI.GetComponent<FailUI>().Fail1.SetActive(false);
            DeadGiftBoxDataManager.self.deadGiftBoxUI.SetActive(true);
            Type("DeadGiftBoxUI.BtnBuyGift");
            Engine.Run(2);
            Assert.False(DeadGiftBoxDataManager.self.deadGiftBoxUI.activeSelf);
            Assert.True(UIManager.Self.FailUI.GetComponent<FailUI>().Fail1.activeSelf);
            Assert.Equal(Player.StateEnum.Dead, Hero._StateEnum);
        }

        [Fact]
        public void A_diamond_offer_spends_its_diamonds_and_grants_its_items()
        {
            // 1600 − 1500 + 200 = 300: the offer costs 1500 diamonds and grants 200 back, along
            // with a hero, a weapon and the BigGift flag. The get window then opens with selection
            // 19.
            OpenMenu(diamonds: 1600);
            Type("TopInterface.Shop 人物界面");
            Type("SuperGiftFace.BtnBuy");
            Assert.Equal(1600 - 1500 + 200, GoodsManager.Diamond);
            Assert.True(Loading.ReadisBuy("泰罗"));
            Assert.True(Loading.ReadisBuy("荣耀双刃"));
            Assert.Equal("true", PlayerPrefs.GetString("BigGift"));
            Assert.True(UIManager.Self.GetWindow.activeSelf);
            Assert.Equal(19, GetWindow.select);
        }

        [Fact]
        public void A_second_purchase_while_one_is_paying_is_ignored()
        {
            OpenMenu();
            // With payments answered as paid, the first SetBuy for pay point 9 starts paying. The
            // second, made while isPaying is true, is dropped: its callback never runs, while the
            // first runs once.
            PaymentJoy.AnswerPaidForTest(true);
            int first = 0, second = 0;
            Payment.self.SetBuy(9, () => first++);
            Payment.self.SetBuy(9, () => second++);
            Engine.Run(2);
            Assert.Equal(1, first);
            Assert.Equal(0, second);
            Assert.False(Payment.self.isPaying);
        }

        [Fact]
        public void A_gift_written_straight_to_the_save_is_kept_at_the_next_change()
        {
            OpenMenu(gold: 1000);
            // clickGift changes the saved gold rather than the in-memory 1000. The next AddGoods
            // of 10 saves 1110, so the change builds on the saved 1100 rather than on the
            // manager's count.
            UIManager.Self.clickGift();
            GoodsManager.Instances.AddGoods(GoodsName.Gold, 10);
            Assert.Equal(1110, PlayerPrefs.GetInt("Gold"));
            DoubleGiftBoxDataManager.Instances.DoubleGiftBoxUI.SetActive(true);
            Type("DoubleGiftBoxUI.BtnGetFreeGift1");
            // Using zero stones changes no count, yet this change must keep the stone that the
            // free gift wrote to the save.
            GoodsManager.Instances.UseGoods(GoodsName.WeaponStone, 0);
            Assert.Equal(1, PlayerPrefs.GetInt("WeaponStone"));
        }
    }

    public class MapUpdateTests : BattleTest
    {
        [Fact]
        public void A_map_update_downloads_the_next_package_and_records_its_version()
        {
            using (new WebStandIn("http://127.0.0.1:8192/", TimeSpan.Zero))
            {
                Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:8192");
                try
                {
                    OpenMenu();
                    // OpenMenu marked version 2 as downloaded. Setting 1 afterwards makes the
                    // normal-stage tap fetch the next package, and up to 100 steps are allowed for
                    // the version to reach 2.
                    PlayerPrefs.SetInt("curVersion", 1);
                    Type("FigureInterface.ButtNormal");
                    for (int i = 0; i < 100 && PlayerPrefs.GetInt("curVersion") != 2; i++) Engine.Step();
                    Assert.Equal(2, PlayerPrefs.GetInt("curVersion"));
                    Assert.Equal(2, Data.Self.curVersion);
                    Assert.Equal("下载更新包成功", NormalInterface.self.tip.text);
                }
                finally { Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null); }
            }
        }

        [Fact]
        public void A_failed_download_shows_its_error_and_records_nothing()
        {
            Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:1");
            try
            {
                OpenMenu();
                PlayerPrefs.SetInt("curVersion", 1);
                Type("FigureInterface.ButtNormal");
                for (int i = 0; i < 100 && NormalInterface.self.tip.text != "下载更新包失败"; i++) Engine.Step();
                Assert.Equal("下载更新包失败", NormalInterface.self.tip.text);
                Assert.Equal(1, PlayerPrefs.GetInt("curVersion"));
            }
            finally { Environment.SetEnvironmentVariable("UNITY_WWW_HOST", null); }
        }
    }
}
