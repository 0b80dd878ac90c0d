/*
 * Checks the menu screens that change a hero's stats: weapons, fusion pieces, pets and gems. Each
 * test opens the menu, switches tabs with TopInterface.ButtLeft and types the screen's button
 * commands. It then checks stored levels, PlayerPrefs counts and the stats RolesManager
 * recomputes, including refused actions that must leave them unchanged.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WeaponTests : MenuTest
    {
        /// <summary>
        /// Attack of the first hero entry at level 1, using the weapon the named hero has equipped;
        /// it is recomputed on each call, so it follows the weapon change.
        /// </summary>
        static int Attack() { return RolesManager.Instances.CalculateRoleAttribute(Loading.atm[0], RolesManager.Instances.QueryRole_WeaponID("迪迦"), 1).attack; }

        [Fact]
        public void A_weapon_bought_and_equipped_changes_the_heros_attack()
        {
            // 150 diamonds cover the weapon's price and leave 50 after the purchase below.
            OpenMenu(diamonds: 150);
            Type("TopInterface.ButtLeft 1");
            int attack = Attack();
            Type("WeaponInterface.SelectWeapon 1");
            // Equipping before buying is refused, so the weapon id stays 0.
            Type("WeaponInterface.ButtEquip");
            Assert.Equal(0, RolesManager.Instances.QueryRole_WeaponID("迪迦"));
            // The purchase costs 100 of the 150 diamonds.
            Type("WeaponInterface.ButtBuy");
            Assert.True(Loading.ReadisBuy("能量宽刃"));
            Assert.Equal(50, GoodsManager.Diamond);
            Type("WeaponInterface.ButtEquip");
            Assert.Equal(1, RolesManager.Instances.QueryRole_WeaponID("迪迦"));
            Assert.True(Attack() > attack);
            Assert.True(WeaponInterface.self.Equipped.activeSelf);
        }

        [Fact]
        public void An_upgrade_spends_stones_and_gold_and_is_refused_when_short_of_stones()
        {
            OpenMenu(gold: 10000);
            // Six weapon stones: the first upgrade spends 5 and leaves 1, which is too few for the
            // second.
            GoodsManager.Instances.AddGoods(GoodsName.WeaponStone, 6);
            Type("TopInterface.ButtLeft 1");
            Type("WeaponInterface.ButtLvUp");
            Type("WeaponLvUpFace.ButtLvUp");
            Assert.Equal(1, Loading.ReadLevel("迪迦长剑"));
            Assert.Equal(1, GoodsManager.WeaponStone);
            // The upgrade takes no gold, so all 10000 stay.
            Assert.Equal(10000, GoodsManager.Gold);
            // At level 1 the weapon screen shows attack 25.
            Assert.Equal("25", WeaponInterface.self.Attack.text);

            Type("WeaponLvUpFace.ButtLvUp");
            Assert.Equal(1, Loading.ReadLevel("迪迦长剑"));
            Assert.Equal(1, GoodsManager.WeaponStone);
            // The refusal opens the pop-up window and changes neither the level nor the stones.
            Assert.True(UIManager.Self.PopWindow.activeSelf);
        }
    }

    public class FusionTests : MenuTest
    {
        [Fact]
        public void A_fusion_upgrade_spends_coloured_stones_and_raises_every_heros_stats()
        {
            OpenMenu();
            int hp0 = RolesManager.Instances.CalculateRoleAttribute(Loading.atm[0], 0, 1).hp;
            int hp3 = RolesManager.Instances.CalculateRoleAttribute(Loading.atm[3], 0, 1).hp;
            Type("TopInterface.ButtLeft 3");
            // One upgrade raises the first piece to level 2 and leaves 5 purple stones; both
            // heroes checked gain 10 HP.
            Type("HollowsInterface.ButtLvUp");
            Assert.Equal(2, Loading.ReadLevel(Loading.equipment[0].name));
            Assert.Equal(5, GoodsManager.PurpleStone);
            Assert.Equal(hp0 + 10, RolesManager.Instances.CalculateRoleAttribute(Loading.atm[0], 0, 1).hp);
            Assert.Equal(hp3 + 10, RolesManager.Instances.CalculateRoleAttribute(Loading.atm[3], 0, 1).hp);

            // A second press is refused and opens the panel for buying more stones.
            Type("HollowsInterface.ButtLvUp");
            Assert.Equal(2, Loading.ReadLevel(Loading.equipment[0].name));
            Assert.True(HollowsInterface.self.BuyStonePanel.activeSelf);
        }

        [Fact]
        public void A_piece_not_owned_adds_nothing_and_cannot_be_upgraded()
        {
            OpenMenu();
            int hp = RolesManager.Instances.CalculateRoleAttribute(Loading.atm[0], 0, 1).hp;
            Type("TopInterface.ButtLeft 3");
            // Piece 1 is not owned, so its upgrade is refused with level 1 and 10 blue stones
            // kept.
            Type("HollowsInterface.SelectHollows 1");
            Type("HollowsInterface.ButtLvUp");
            Assert.Equal(1, Loading.ReadLevel(Loading.equipment[1].name));
            Assert.Equal(10, GoodsManager.BlueStone);
            // Marking the piece bought afterwards raises HP by exactly its hp, which shows it
            // added nothing while unowned.
            Loading.SaveIsBuy(Loading.equipment[1].name, true);
            Assert.Equal(hp + Loading.equipment[1].hp, RolesManager.Instances.CalculateRoleAttribute(Loading.atm[0], 0, 1).hp);
        }
    }

    public class PetTests : MenuTest
    {
        [Fact]
        public void The_chosen_pet_is_saved_and_a_level_up_spends_food()
        {
            OpenMenu();
            // With 10 food, one level-up spends 2 and leaves 8.
            PlayerPrefs.SetInt("PetFood", 10);
            Type("TopInterface.ButtLeft 6");
            // Choosing pet 0 saves 0 as PlayPet.
            Type("PetInterface.Play 0");
            Assert.Equal(0, PlayerPrefs.GetInt("PlayPet"));
            Type("PetInterface.LevelUp");
            Type("PetLvUpFace.ButtLvUp");
            Assert.Equal(1, Loading.ReadLevel(Loading.pet[0].name));
            Assert.Equal(8, PlayerPrefs.GetInt("PetFood"));
        }

        [Fact]
        public void The_level_up_panel_shows_the_pets_progress_and_spends_no_food_at_max_level()
        {
            OpenMenu();
            PlayerPrefs.SetInt("PetFood", 1000);
            PetData pet = Loading.pet[0];
            // Half of the pet's exp value must show as a slider value of 0.5, to three decimal
            // places.
            Loading.SaveEXP(pet.name, pet.exp / 2);
            Type("TopInterface.ButtLeft 6");
            Type("PetInterface.LevelUp");
            Assert.Equal(0.5, Active<PetLvUpFace>().ExpValue.value, 3);
            Type("PetLvUpFace.Exit");

            // At maxlevel the level-up is refused: no food is spent and the level stays.
            Loading.SaveLevel(pet.name, pet.maxlevel);
            Type("PetInterface.LevelUp");
            Type("PetLvUpFace.ButtLvUp");
            Assert.Equal(1000, PlayerPrefs.GetInt("PetFood"));
            Assert.Equal(pet.maxlevel, Loading.ReadLevel(pet.name));
        }
    }

    public class GemTests : MenuTest
    {
        [Fact]
        public void A_drawn_gem_socketed_into_a_hero_raises_its_stats()
        {
            OpenMenu(gold: 10000);
            Type("TopInterface.ButtLeft 2");
            // Power of hero 0 before any gem is socketed.
            int power = RolesManager.Instances.CalculateRolePower(0);
            // The first draw at tier 0 costs nothing, so the gold stays at 10000.
            Type("AddGem.BlessButton");
            Type("ZhuFu_UIManager.BlessControl 0");
            Engine.RunSeconds(2.5f);
            Assert.Equal(10000, GoodsManager.Gold);
            // A draw can give a fragment (colour 0); the free draws, then gold, go on to a gem,
            // each at the tier whose button is open.
            int gem = SnowDataManager.PackageList.FindIndex(g => g.color > 0);
            for (int i = 0; i < 12 && gem < 0; i++)
            {
                // Each further draw presses the first tier button that is interactable. At most 12
                // more draws are made, until some bag item has a colour above 0.
                Type("ZhuFu_UIManager.BlessControl " + System.Array.FindIndex(Active<ZhuFu_UIManager>().BlessButton, b => b.interactable));
                Engine.RunSeconds(2.5f);
                gem = SnowDataManager.PackageList.FindIndex(g => g.color > 0);
            }
            Assert.True(gem >= 0);
            Type("TopInterface.ButtReturn");
            // Socket 0 of hero 0 opens the bag.
            Type("AddGem.GrooveButton 0");
            // The bag opens with slot 0 chosen and described; socketing offers Equip, not the locks.
            PackageManager bagScreen = Active<PackageManager>();
            Assert.True(bagScreen.package[0].IsChosen.gameObject.activeSelf);
            Assert.StartsWith(SnowDataManager.PackageList[0].name + "\n", bagScreen.describe.text);
            // Choosing the gem's slot offers Equip. Equipping fills socket 0 of hero 0, raises the
            // hero's power and saves a nonzero dijialist1 key.
            Type("PackageManager.PackageButton " + gem);
            Assert.True(SnowManager.getInstance().Equip.activeSelf);
            Assert.False(SnowManager.getInstance().IsLocked.activeSelf || SnowManager.getInstance().UnLocked.activeSelf);
            Type("PackageManager.EquipButton");
            Assert.NotNull(SnowDataManager.ATM_List[0][0]);
            Assert.True(RolesManager.Instances.CalculateRolePower(0) > power);
            Assert.NotEqual(0, PlayerPrefs.GetInt("dijialist1"));

            // After a restart the gem is in its socket only, not in the bag too.
            int bag = SnowDataManager.PackageList.Count;
            // Restart clears the engine and the game's statics but keeps this test's PlayerPrefs
            // file, so StartGame reloads from the save.
            Restart();
            StartGame();
            Assert.Equal(bag, SnowDataManager.PackageList.Count);
            Assert.NotNull(SnowDataManager.ATM_List[0][0]);
        }

        [Fact]
        public void A_one_key_bless_short_of_gold_leaves_the_bag_empty()
        {
            OpenMenu(gold: 500);
            // Today's free draws are used up.
            PlayerPrefs.SetInt("TodayOfYear", System.DateTime.Today.DayOfYear);
            PlayerPrefs.SetInt("TodayFreeTimes", 0);
            Type("TopInterface.ButtLeft 2");
            Type("AddGem.BlessButton");
            // The output is captured so that a printed exception fails the test.
            string printed = Printed(() => { Type("ZhuFu_UIManager.YiJianZhuFu"); Engine.RunSeconds(1); });
            Assert.DoesNotContain("Exception", printed);
            // The screen shows the shortage message, nothing is drawn and no gold is spent.
            Assert.Contains("您的金币不足！", Screen());
            Assert.Empty(SnowDataManager.PackageList);
            Assert.Equal(500, GoodsManager.Gold);
        }

        [Fact]
        public void A_diamond_bless_draws_from_the_fourth_tier_and_opens_the_fifth_at_its_own_rate()
        {
            OpenMenu(gold: 100000);
            // Past the first draws' fixed rates: the diamond draw always opens the fifth tier, a
            // plain fourth-tier draw never does.
            PlayerPrefs.SetInt("UsedTimes", 3);
            Type("TopInterface.ButtLeft 2");
            Type("AddGem.BlessButton");
            ZhuFu_UIManager bless = Active<ZhuFu_UIManager>();
            // Both odds are set by hand so the result is fixed: 100 for the diamond draw and 0 for
            // the tier at index 3.
            bless.MoneyProbablity = 100;
            bless.probability[3] = 0;
            Type("ZhuFu_UIManager.ZuanShiZhuFu");
            // A draw at tier index 3 after the diamond bless; its item id must lie between 7 and
            // 18.
            Type("ZhuFu_UIManager.BlessControl 3");
            Assert.InRange(SnowDataManager.PackageList[0].id, 7, 18);
            Assert.True(bless.BlessButton[4].interactable);
            // The fifth tier's button opens, and the fourth's is closed.
            Assert.False(bless.BlessButton[3].interactable);
        }

        [Fact]
        public void A_one_key_merge_feeds_the_first_gem_and_each_level_adds_its_bonus_once()
        {
            OpenMenu();
            Type("TopInterface.ButtLeft 2");
            Type("AddGem.BlessButton");
            // An orange gem fed purple ones, 20 exp each: 100 exp is level 2, 300 level 3.
            BlessData orange = SnowDataManager.BlessGoods[6];
            SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(orange));
            // Two merges: 5 purple gems give 5 × 20 = 100 exp, which is level 2; 10 more add 200,
            // making 300 and level 3.
            foreach (int feed in new[] { 5, 10 })
            {
                for (int i = 0; i < feed; i++) SnowDataManager.PackageList.Add(SnowDataManager.CopyBlessGood(SnowDataManager.BlessGoods[3]));
                Type("ZhuFu_UIManager.YiJianHeCheng");
            }
            // Assert.Single returns the one remaining item, so every fed gem was consumed.
            BlessData gem = Assert.Single(SnowDataManager.PackageList);
            Assert.Equal(300, gem.totalExp);
            Assert.Equal(3, gem.SoulStoneLv);
            // Two level-ups add lvup twice in total, so the second merge does not add the first
            // level's bonus again.
            Assert.Equal(orange.hp5s + 2 * orange.lvup, gem.hp5s);
        }
    }
}
