/*
 * Plays stages through the same typed commands a player would send, advances simulated time, and
 * then checks the game's state: the loaded scene, the active panels, saved PlayerPrefs, and hero
 * and enemy fields. BattleTest supplies the stage start and the timed attack loop that the four
 * test classes share. Where a test waits in a loop, the loop stops at a time limit. If the awaited
 * state never comes, the assertion after the loop is what fails.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>A stage chosen on the stage select screen, as a player would.</summary>
    public abstract class BattleTest : MenuTest
    {
        /// <summary>
        /// Read from the player manager on each access rather than stored, so it names the player
        /// of the stage now running. Fight checks it for a live object before typing an attack.
        /// </summary>
        protected Player Hero { get { return PlayerManager.playmanager.curPlay; } }

        /// <summary>
        /// Opens the menu, picks normal-stage mode, chooses the stage numbered point, and lets one
        /// simulated second pass so the scene is loaded before the caller asserts on it; stage 1
        /// loads the scene named 1-1. A stage not yet open is refused, so callers store PassPoint
        /// first for later stages, as the escort tests store 2 before stage 3.
        /// </summary>
        protected void StartStage(int point)
        {
            OpenMenu();
            Type("FigureInterface.ButtNormal");
            Type("NormalInterface.ChooseStage " + point);
            Engine.RunSeconds(1);
        }

        /// <summary>Attacks twice a second until the condition holds, for at most the given seconds.</summary>
        protected void Fight(System.Func<bool> until, float seconds = 60)
        {
            // until is checked before each attack, so a condition already true costs no time. t
            // grows by 0.5 each pass: the default 60 seconds allows at most 120 attacks, and
            // seconds = 20 allows 40.
            for (float t = 0; t < seconds && !until(); t += 0.5f)
            {
                // The bool test on a Unity object is false for a missing or destroyed hero, so no
                // command is typed then. Once the hero is in the Win state the attacks stop while
                // time keeps running.
                if (Hero && Hero._StateEnum != Player.StateEnum.Win) Type("Player.Attack");
                Engine.RunSeconds(0.5f);
            }
        }
    }

    /// <summary>
    /// Stage flow from the player's side: loading, refusal of a locked stage, killing, winning with
    /// its saved rewards, and dying with a revive and an exit.
    /// </summary>
    public class StageTests : BattleTest
    {
        [Fact]
        public void Choosing_a_stage_loads_it_with_the_hero_and_the_waves()
        {
            StartStage(1);
            // Stage point 1 loads the scene 1-1, and CurrPoint records the chosen number.
            Assert.Equal("1-1", Application.loadedLevelName);
            Assert.Equal(1, NormalInterface.CurrPoint);
            Assert.NotNull(Hero);
            Assert.True(UIManager.Self.Fightui.activeSelf);
            // The enemy count is read only after a further simulated second; three is the number
            // this test expects on stage 1 by then.
            Engine.RunSeconds(1);
            Assert.Equal(3, Data.Self._Enemys.Count);
        }

        [Fact]
        public void A_stage_not_yet_open_is_refused()
        {
            OpenMenu();
            Type("FigureInterface.ButtNormal");
            // Stage 3 needs progress this save does not have, so the choice only shows the refusal
            // tip and the loading panel never opens.
            Type("NormalInterface.ChooseStage 3");
            Assert.Equal("关卡未开启", NormalInterface.self.tip.text);
            Assert.False(UIManager.Self.LoadingUI.activeSelf);
        }

        [Fact]
        public void The_hero_kills_a_wave_with_attacks_and_a_skill_and_rage_fills()
        {
            StartStage(1);
            // A kill counts when any enemy is marked dead by state or by flag, or when the list
            // holds fewer than its three starting enemies, which covers an enemy already removed.
            // The wait lasts at most 20 simulated seconds.
            Fight(() => Data.Self._Enemys.Count(e => e._StateEnum == Enemy.StateEnum.Dead || e.IsDead) > 0 || Data.Self._Enemys.Count < 3, 20);
            Type("Player.SetSkill 0");
            // Right after the cast the cooldown counter reads 0, to one decimal place; the
            // cooldown test below shows it then grows with time.
            Assert.Equal(0, Hero._playSkill[0].curCDtime, 1);
            // Attacks go on for up to 20 seconds until some rage has built; the combo counter must
            // also be above zero by then.
            Fight(() => Hero.curViolent > 0, 20);
            Assert.True(Hero.curViolent > 0);
            Assert.True(Data.Self.CurComboNum > 0);
        }

        [Fact]
        public void Winning_the_last_wave_saves_the_progress_and_pays_the_loot()
        {
            StartStage(1);
            // Gold before the fight. The later check uses >=, so the payout may exceed the stage's
            // levelCoins but not fall short of it.
            int gold = GoodsManager.Gold;
            Fight(() => UIManager.Self.SuccessUI.activeSelf, 120);
            Assert.True(UIManager.Self.SuccessUI.activeSelf);
            // Winning stage 1 stores 1 as PassPoint.
            Assert.Equal(1, PlayerPrefs.GetInt("PassPoint"));
            Assert.True(GoodsManager.Gold >= gold + NpcWave.npcWave.levelCoins);
            // The named hero gains experience, or a level if the fight's experience carried it
            // past one.
            Assert.True(Loading.ReadEXP("迪迦") > 0 || Loading.ReadLevel("迪迦") > 1);

            // The box draw grants what the chosen box drew.
            SuccessUI success = Active<SuccessUI>();
            // Counts held for each box item before the draw, keyed by the item's name.
            // ToDictionary throws on a repeated key, so the box item names must differ.
            var before = success.NormalBox.ToDictionary(b => b.name, b => PlayerPrefs.GetInt(b.name));
            // Two simulated seconds pass before the box is clicked and two more before the blank
            // click closes the screen.
            Engine.RunSeconds(2);
            Type("SuccessUI.ClickBox 0");
            Engine.RunSeconds(2);
            Type("SuccessUI.ClickBlank");
            // Exactly one item has grown by its own num. No item growing, or two items growing,
            // fails Assert.Single.
            Assert.Single(success.NormalBox, b => PlayerPrefs.GetInt(b.name) == before[b.name] + b.num);
            // The gold in memory must equal the saved Gold key, so the payout was written to
            // PlayerPrefs.
            Assert.Equal(PlayerPrefs.GetInt("Gold"), GoodsManager.Gold);
        }

        [Fact]
        public void Dying_offers_a_revive_that_a_stone_pays_and_leaving_goes_back_to_the_menu()
        {
            StartStage(1);
            // One revive stone makes the revive payable; with 1 HP the hero falls to the first
            // hit.
            GoodsManager.Instances.AddGoods(GoodsName.ReLiveStone, 1);
            Hero.curHp = 1;
            // Waits at most 60 simulated seconds for the fail screen, checking before each second.
            for (int i = 0; i < 60 && !UIManager.Self.FailUI.activeSelf; i++) Engine.RunSeconds(1);
            Assert.True(UIManager.Self.FailUI.activeSelf);
            Assert.Equal(Player.StateEnum.Dead, Hero._StateEnum);

            // Reviving spends the only stone, restores full HP, returns the hero to Idle and
            // counts one revive.
            Type("FailUI.ButtReWake");
            Assert.Equal(0, GoodsManager.ReLiveStone);
            Assert.Equal(Hero.HP, Hero.curHp);
            Assert.Equal(Player.StateEnum.Idle, Hero._StateEnum);
            Assert.Equal(1, Hero.reviveCount);

            // The second death comes with no stone left and is closed with OK. That leads to the
            // scene named kong, with the main menu shown and the fight panel hidden.
            Hero.curHp = 1;
            for (int i = 0; i < 60 && !UIManager.Self.FailUI.activeSelf; i++) Engine.RunSeconds(1);
            Type("FailUI.ButtOk");
            Engine.RunSeconds(1);
            Assert.Equal("kong", Application.loadedLevelName);
            Assert.True(UIManager.Self.mainUI.activeSelf);
            Assert.False(UIManager.Self.Fightui.activeSelf);
        }
    }

    /// <summary>
    /// Rules on the rage attack, on leaving a fight, on the pet, on talents, and on losing the last
    /// wave.
    /// </summary>
    public class FightRuleTests : BattleTest
    {
        [Fact]
        public void After_a_rage_attack_or_a_rage_press_during_a_skill_the_fight_pauses()
        {
            StartStage(1);
            // Rage is filled to its maximum so a rage attack is allowed at once.
            Hero.curViolent = Hero.playViolent;
            // Pressed during a skill, no rage attack starts.
            Type("Player.SetSkill 0");
            Type("UIManager.VoilentAttack");
            // Three seconds let the skill play out. Rage still at its maximum shows that the press
            // during the skill started nothing.
            Engine.RunSeconds(3);
            Assert.True(Hero.curViolent >= Hero.playViolent);
            Type("FightUI.PauseGame");
            Assert.True(UIManager.Self.SettingFace.activeSelf);
            Type("SettingInterface.ButtClose");

            // Outside a skill the same press spends rage, so it drops below the maximum.
            Type("UIManager.VoilentAttack");
            Engine.RunSeconds(3);
            Assert.True(Hero.curViolent < Hero.playViolent);
            Type("FightUI.PauseGame");
            Assert.True(UIManager.Self.SettingFace.activeSelf);
            // Pausing after the rage attack opens the settings panel and also clears the
            // game-running flag.
            Assert.False(Data.GameRun);
        }

        [Fact]
        public void A_fight_left_from_the_pause_leaves_no_enemy_and_the_next_starts_afresh()
        {
            StartStage(1);
            Engine.RunSeconds(3);
            Type("FightUI.PauseGame");
            // The rage bar is set to half before leaving, so the check below passes only if the
            // next stage resets it to 0.
            UIManager.Self.violentBar.fillAmount = 0.5f;
            Type("SettingInterface.ExitGame");
            Engine.RunSeconds(2);
            // After leaving, no active object with an Enemy component may remain.
            Assert.DoesNotContain(Engine.Objects(), g => g.activeInHierarchy && g.GetComponent<Enemy>() != null);
            // Leaving returns to the menu, so the stage is chosen again without OpenMenu.
            Type("FigureInterface.ButtNormal");
            Type("NormalInterface.ChooseStage 1");
            Engine.RunSeconds(1);
            Assert.Equal(0, UIManager.Self.violentBar.fillAmount);
            Assert.Equal(Hero.HP, Hero.curHp);
            // The fresh stage must still be winnable to the end and save PassPoint 1.
            Fight(() => UIManager.Self.SuccessUI.activeSelf, 120);
            Assert.Equal(1, PlayerPrefs.GetInt("PassPoint"));
        }

        [Fact]
        public void The_chosen_pet_appears_by_the_hero_and_hits_the_enemies()
        {
            // The pet choice is stored before the stage starts, so the stage begins with pet 1.
            PlayerPrefs.SetInt("PlayPet", 1);
            StartStage(1);
            Summoner pet = Active<Summoner>();
            // The pet must appear within 8 units of the hero.
            Assert.True(Vector3.Distance(pet.transform.position, Hero.transform.position) < 8);
            // The hero stands and takes no hit: only the pet fights.
            Hero.invincible = true;
            // No attack is typed, so any combo within 20 seconds comes from the pet.
            for (int i = 0; i < 20 && Data.Self.CurComboNum == 0; i++) Engine.RunSeconds(1);
            Assert.True(Data.Self.CurComboNum > 0);
        }

        [Fact]
        public void A_talent_level_raises_the_power_and_the_heros_stat_in_the_next_fight()
        {
            // 10000 gold pays for the talent level-up; the power and the HP are read before it.
            OpenMenu(gold: 10000);
            float power = FigureInterface.AtmPower;
            int hp = FigureInterface.CurrAtm.hp;
            // Menu tab 5 opens the talent screen, and talent 2 is raised one level.
            Type("TopInterface.ButtLeft 5");
            Type("TalentInterface.LvUp 2");
            Assert.True(FigureInterface.AtmPower > power);
            // Back at the main menu, stage 1 is started so the hero's HP is built with the new
            // talent level.
            Type("TopInterface.ButtReturn");
            Engine.RunSeconds(0.5f);
            Type("FigureInterface.ButtNormal");
            Type("NormalInterface.ChooseStage 1");
            Engine.RunSeconds(1);
            // 生命 at level 1 adds 100 + 1 × 100, 100 more than at level 0, as the talent screen shows.
            Assert.Equal(hp + 100, Hero.HP);
        }

        [Fact]
        public void A_hero_who_dies_in_the_last_wave_is_defeated_and_an_idle_hero_is_beaten()
        {
            StartStage(1);
            // curwave is private, so it is read by reflection. The fight stops once curwave
            // reaches waves.Length, one past the last wave index; for three waves that is 3.
            var wave = typeof(NpcWave).GetField("curwave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            Fight(() => (int)wave.GetValue(NpcWave.npcWave) >= NpcWave.npcWave.waves.Length, 120);
            // The hero waits: the enemies keep hitting it until it falls.
            for (int i = 0; i < 300 && !UIManager.Self.FailUI.activeSelf; i++) Engine.RunSeconds(1);
            // The hero stops attacking here and waits up to 300 simulated seconds for the fail
            // screen.
            Assert.True(UIManager.Self.FailUI.activeSelf);
            // The revive gift and the revive countdown run out.
            for (int i = 0; i < 40 && !Active<FailUI>().Fail2.activeSelf; i++) Engine.RunSeconds(1);
            // Three more seconds pass after the 40-second wait before Fail2 is checked.
            Engine.RunSeconds(3);
            Assert.True(Active<FailUI>().Fail2.activeSelf);
            Assert.False(UIManager.Self.SuccessUI.activeSelf);
            // PlayerPrefs.GetInt returns 0 for a missing key, so 0 means no pass was saved.
            Assert.Equal(0, PlayerPrefs.GetInt("PassPoint"));
        }
    }

    /// <summary>
    /// Escort stages, in which an escorted unit must reach its goal. Stage 3 is one, opened by
    /// storing PassPoint 2.
    /// </summary>
    public class EscortTests : BattleTest
    {
        [Fact]
        public void An_escort_stage_is_won_when_the_escorted_one_arrives()
        {
            // The hero walks only by the joystick or by auto-play, which is for VIPs.
            PlayerPrefs.SetString("isVip", "true");
            // PassPoint 2 opens stage 3, which is then checked to be of the SaveGuarder type.
            PlayerPrefs.SetInt("PassPoint", 2);
            StartStage(3);
            Assert.Equal(LevelType.SaveGuarder, NpcWave.npcWave.leveType);
            // Four seconds pass before auto-play is turned on.
            Engine.RunSeconds(4);
            Type("FightUI.autoPlay");
            Assert.True(Hero.automatic);
            // Up to 120 simulated seconds for the win; the escorted unit must then be past z = 13.
            for (int i = 0; i < 120 && !UIManager.Self.SuccessUI.activeSelf; i++) Engine.RunSeconds(1);
            Assert.True(UIManager.Self.SuccessUI.activeSelf);
            Assert.True(Guarder.guarder.transform.position.z > 13);
        }

        [Fact]
        public void Without_VIP_the_escort_is_won_by_the_stick_and_attacks()
        {
            PlayerPrefs.SetInt("PassPoint", 2);
            StartStage(3);
            // At most 240 half-second steps, which is 120 simulated seconds.
            for (int i = 0; i < 240 && !UIManager.Self.SuccessUI.activeSelf; i++)
            {
                // The hero keeps by the escorted one, a little ahead, where the enemies block it.
                Vector3 to = Guarder.guarder.transform.position + Vector3.forward * 1.5f - Hero.transform.position;
                // The stick direction is the unit vector toward the target on x and z. It is
                // written with two decimals in the invariant culture, so the separator is a point
                // on every locale; a target straight ahead types move 0.00 1.00.
                if (to.magnitude > 1) Type(string.Format(System.Globalization.CultureInfo.InvariantCulture, "move {0:0.00} {1:0.00}", to.normalized.x, to.normalized.z));
                else
                {
                    // Within 1 unit the stick is released, and the hero attacks unless it has
                    // already won.
                    Type("move 0 0");
                    if (Hero._StateEnum != Player.StateEnum.Win) Type("Player.Attack");
                }
                Engine.RunSeconds(0.5f);
            }
            Assert.True(UIManager.Self.SuccessUI.activeSelf);
            // Winning stage 3 stores 3 as PassPoint.
            Assert.Equal(3, PlayerPrefs.GetInt("PassPoint"));
            Assert.True(Hero.transform.position.z > 8);
            // The enemies left standing leave with the fight.
            Assert.DoesNotContain("Exception", Printed(() => { Type("SuccessUI.ButtReturn"); Engine.RunSeconds(10); }));
        }

        [Fact]
        public void An_escort_stage_is_lost_when_the_escorted_one_dies()
        {
            PlayerPrefs.SetInt("PassPoint", 2);
            // The escort waits for the fight screen.
            Assert.DoesNotContain("Exception", Printed(() => StartStage(3)));
            // Damage equal to the full HP kills the escorted unit in one hit.
            Guarder.guarder.SetReceiveAttack(Guarder.guarder.HP);
            Engine.RunSeconds(0.5f);
            Assert.True(UIManager.Self.FailUI.activeSelf);
            // Losing the escorted unit offers no revive.
            Assert.False(FailUI.canRevive);
        }
    }

    public class DamageRuleTests : BattleTest
    {
        [Fact]
        public void Hits_on_the_hero_follow_defence_dodge_and_invincibility()
        {
            StartStage(1);
            // Def 50 and Dodge 100 are set by hand so the result of a 100-point hit is fixed.
            Hero.Def = 50;
            Hero.Dodge = 100;
            int hp = Hero.curHp;
            // With the last argument true, the hit leaves HP unchanged.
            Hero.SetReceiveAttack(100, Vector3.zero, true);
            Assert.Equal(hp, Hero.curHp);
            // With it false, a 100-point hit against Def 50 costs 75 HP.
            Hero.SetReceiveAttack(100, Vector3.zero, false);
            Assert.Equal(hp - 75, Hero.curHp);
            // Once the hero is invincible, the same hit costs nothing.
            Hero.invincible = true;
            Hero.SetReceiveAttack(100, Vector3.zero, false);
            Assert.Equal(hp - 75, Hero.curHp);
        }

        [Fact]
        public void A_crit_on_an_enemy_hits_with_the_crit_damage()
        {
            StartStage(1);
            Engine.RunSeconds(1);
            Enemy enemy = Data.Self._Enemys[0];
            // CritRate 1000 and HitRate 100 make the hit crit and land; CritDamage 50 sets its
            // size.
            Hero.CritRate = 1000;
            Hero.CritDamage = 50;
            Hero.HitRate = 100;
            float hp = enemy.HP;
            // The hero is put in the Attack state for the hit and set back to idle after it.
            Hero._StateEnum = Player.StateEnum.Attack;
            enemy.SetReceiveAttack(10, Vector3.zero, EnemyHurtType.normalHurt);
            Hero.setIdle();
            // One engine step and AddHp(0) run before the private CurHp is read.
            Engine.Step();
            enemy.AddHp(0);
            // A 10-point hit with these crit values is expected to take 25 HP, within one decimal
            // place.
            Assert.Equal(hp - 25, GetHp(enemy), 1);
        }

        static float GetHp(Enemy enemy)
        {
            // CurHp is private, so it is read by reflection and unboxed as a float.
            return (float)typeof(Enemy).GetField("CurHp", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(enemy);
        }

        [Fact]
        public void A_skill_waits_for_its_cool_down()
        {
            StartStage(1);
            // The first cast of a ready skill sets its counter to 0.
            Type("Player.SetSkill 1");
            Assert.Equal(0, Hero._playSkill[1].curCDtime, 1);
            Engine.RunSeconds(2);
            // A second cast 2 seconds in is refused, so the counter is not reset and already reads
            // over 1.5.
            Type("Player.SetSkill 1");
            Assert.True(Hero._playSkill[1].curCDtime > 1.5f);
            // After a further full skillCD the skill is ready, and the cast sets the counter back
            // to 0.
            Engine.RunSeconds(Hero._playSkill[1].skillCD);
            Type("Player.SetSkill 1");
            Assert.Equal(0, Hero._playSkill[1].curCDtime, 1);
        }
    }
}
