/*
 * Plays mini-boss and raid-boss fights through Host and checks both the game's statics and the
 * printed screen. MiniBoss starts a mission, gives the hero 100000 health and waits for the
 * mini-boss, then returns its component. AnyMiniBoss builds on it: it raises the hero to level 40,
 * reads the boss's health slider by field name and hides the regular enemies. Each test then taps
 * HUD buttons, lets game time pass and asserts health, animation, exp and game state.
 */
using System;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : GameTest
{
    // A mission up to its mini-boss (mission 4 brings mini-boss 1, 14 mini-boss 2, and so on), with a hero that can't fall; the waves counted as cleared.
    T MiniBoss<T>(int mission, int character = 0) where T : MiniBossControl
    {
        Play(mission, 1, character);
        Run("wait 0.1");
        // With 100000 health the hero outlasts every hit these tests wait through, so a failure
        // points at the boss and not at a lost mission.
        CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
        GameControler._gc.currentEnemy = 100000;
        // Polls in half-second steps for at most 30 seconds of game time until the spawner raises
        // its mini-boss flag.
        WaitFor(() => SpawnEnemyCtrl.sec.chkMiniBoss1, 30);
        // The clone name comes from the mission number, so mission 24 gives 24 / 10 + 1 = 3 and
        // "MiniBoss3(Clone)".
        return Player.Find("MiniBoss" + (mission / 10 + 1) + "(Clone)").GetComponent<T>();
    }

    [Fact]
    public void AMissionsMiniBossSeesChasesAttacksThenDiesGivingExpAndTheMissionIsWon()
    {
        MiniBoss1 boss = MiniBoss<MiniBoss1>(4);
        Assert.Contains("MiniBoss1(Clone)/Health: MINI BOSS", Run("wait 2"));
        // The boss's starting x is kept so the later check can prove it walked toward the hero.
        float start = boss.transform.position.x;
        WaitFor(() => boss.animMiniBoss.AnimationName == "attack", 30);
        Assert.True(boss.stoppedLeft && boss.chkAtLeft);
        // It must have moved at least 5 units left of where it began, but it must not pass x = 1.
        Assert.InRange(boss.transform.position.x, 1, start - 5);
        Run("wait 0.7");
        // The attack hitbox is checked 0.7 seconds into the attack animation, not at its first
        // frame.
        Assert.True(boss.boxAttack.enabled);

        double exp = WaveController.charinfos[0].exp;
        int level = WaveController.charinfos[0].level;
        Fight(() => !SpawnEnemyCtrl.sec.chkMiniBoss1);
        Assert.False(boss.gameObject.activeSelf);
        // The check passes on either a level rise or exp grown by at least five times the exp of
        // enemy entry 8.
        Assert.True(WaveController.charinfos[0].level > level || WaveController.charinfos[0].exp >= exp + WaveController.enemys[8].exp * 5);
        Run("wait 0.1");
        Assert.Equal(StateGame.Win, GameControler.stateGame);
        Assert.Contains("WinPanel/Text: VICTORY\n", screen);
    }

    [Fact]
    public void TheIceSkillFreezesAMiniBossThenHurtsAndStaggersIt()
    {
        MiniBoss3 boss = MiniBoss<MiniBoss3>(24, 1);
        Assert.Equal(800, boss.healthMnBo3.maxValue);
        WaitFor(() => boss.chkAtLeft, 30);
        // A short move right and a stop set the hero's facing before the skill is cast.
        Run("HUD.Move 1");
        Run("HUD.Move 0");
        Run("HUD.Skill1");
        Assert.True(boss.checkIce);
        Assert.NotNull(Player.Find("ice_skill_area(Clone)"));
        // After 1.1 seconds the freeze has ended, and the boss shows both the damage and the
        // "fall" animation.
        Run("wait 1.1");
        Assert.False(boss.checkIce);
        Assert.True(boss.healthMnBo3.value < 800);
        Assert.Equal("fall", boss.animMiniBoss.AnimationName);
    }

    [Fact]
    public void MiniBoss5sHitboxHurtsTheHeroAndThornsReflectItsDamage()
    {
        WaveController.skillsupportselected.Add(4);
        MiniBoss5 boss = MiniBoss<MiniBoss5>(44);
        WaitFor(() => boss.healthMnBo5.value < boss.healthMnBo5.maxValue, 60);
        // The health lost must be a whole multiple of 140 × 0.25 = 35, to three decimal places.
        // For example, two reflected hits leave 70 missing.
        Assert.Equal(0, (boss.healthMnBo5.maxValue - boss.healthMnBo5.value) % (140 * 0.25f), 3);
        Assert.True(boss.healthMnBo5.value < boss.healthMnBo5.maxValue);
        Assert.True(CharControl._char.currentHealth <= 100000 - 140);
    }

    // Any mini-boss and its health bar, near a hero at the last level (his skills all open, his exp only growing) with no enemies about.
    MiniBossControl AnyMiniBoss(int mission, int character, out Slider health)
    {
        WaveController.charinfos[character].level = 40;
        MiniBossControl boss = MiniBoss<MiniBossControl>(mission, character);
        // The base type has no health field, so reflection reads the concrete one. Mission 44
        // reads healthMnBo5.
        health = (Slider)boss.GetType().GetField("healthMnBo" + (mission / 10 + 1)).GetValue(boss);
        // Waits up to 60 seconds until the boss is within 2.5 units of the hero, so a single
        // attack can reach it.
        WaitFor(() => Math.Abs(boss.transform.position.x - CharControl._char.transform.position.x) < 2.5f, 60);
        // With the regular enemies gone, any exp gained and any hit taken can come only from the
        // boss.
        foreach (Enemy enemy in Enemies()) enemy.gameObject.SetActive(false);
        return boss;
    }

    [Theory]
    [InlineData(4)]
    [InlineData(14)]
    [InlineData(24)]
    [InlineData(34)]
    [InlineData(44)]
    [InlineData(54)]
    public void AMiniBossFrozenThenKilledBeforeTheIceStrikesDiesOnceGivingItsExpOnce(int mission)
    {
        MiniBossControl boss = AnyMiniBoss(mission, 1, out Slider health);
        // Steps toward whichever side the boss stands on, then stops, so the ice skill is aimed at
        // it.
        Run("HUD.Move " + (boss.transform.position.x < CharControl._char.transform.position.x ? -1 : 1));
        Run("HUD.Move 0");
        double exp = WaveController.charinfos[1].exp;
        Run("HUD.Skill1");
        Assert.True((bool)boss.GetType().GetField("checkIce").GetValue(boss));
        // At 1 health a single attack kills the boss.
        health.value = 1;
        // The 0.85-second wait lands the kill inside the frozen spell, before the ice's own
        // strike.
        Run("wait 0.85");
        Run("HUD.Attack");
        Run("wait 0.1");
        Assert.Equal(0, health.value);
        Assert.Equal(exp + boss.exp, WaveController.charinfos[1].exp);
        Run("wait 0.5");
        // A second look half a second later shows the ice striking a dead boss adds no further
        // exp.
        Assert.Equal(exp + boss.exp, WaveController.charinfos[1].exp);
    }

    [Theory]
    [InlineData(44)]
    [InlineData(54)]
    public void ABlowReflectedByLadyOfDeathsShieldKillsTheMiniBoss(int mission)
    {
        MiniBossControl boss = AnyMiniBoss(mission, 2, out Slider health);
        double exp = WaveController.charinfos[2].exp;
        health.value = 1;
        Run("HUD.BuffShield");
        // The shield turns the boss's own blow back on it, so this waits up to 10 seconds for its
        // health to reach zero.
        WaitFor(() => health.value <= 0, 10);
        Run("wait 0.1");
        Assert.Equal("die", boss.animMiniBoss.AnimationName);
        Assert.Equal(exp + boss.exp, WaveController.charinfos[2].exp);
        Run("wait 2");
        Assert.Equal(StateGame.Win, GameControler.stateGame);
    }

    [Fact]
    public void MiniBoss4FiresItsBullet()
    {
        MiniBoss4 gunner = MiniBoss<MiniBoss4>(34);
        WaitFor(() => gunner.bulletMiniBoss4.activeSelf, 90);
        Assert.Equal("attack2", gunner.animMiniBoss.AnimationName);
        Assert.Equal(gunner.spawnLeft.position, gunner.bulletMiniBoss4.transform.position);
    }

    [Fact]
    public void MiniBoss6CastsItsSkillOnTheHerosSide()
    {
        MiniBoss6 caster = MiniBoss<MiniBoss6>(54);
        WaitFor(() => caster.skillLeft.activeSelf || caster.skillRight.activeSelf, 90);
        Assert.True(caster.skillLeft.activeSelf);
        Assert.Equal("attack1", caster.animMiniBoss.AnimationName);
    }

    [Fact]
    public void ARaidFromItsButtonIsAFightWithTheBossWhoseDefeatGivesARaidPointToSpend()
    {
        // This state opens raid mission 9: ten missions passed, mission 9 unlocked, 3 diamonds for
        // the revival, and the tutorial marked seen.
        DataString.missionpass = 10;
        DataString.diamond = 3;
        WaveController.missions[9].unlock = 1;
        PlayerPrefs.SetInt("tut4", 1);
        Run("Map.SetActive true");
        Run("10.SelectRaidMode 9");
        Assert.Contains("MissionInfo/Info: ", screen);
        Run("MissionInfo.BtnPlay");
        Run("wait 2.1");
        Run("wait 2.5");
        Assert.Contains("HUD/BossHealth/Text: BOSS\n", screen);
        Assert.Equal(3000, GameControler._gc.healthBoss.value);
        // At normal health the hero loses the raid: the game must be in Lose once he has taken
        // more than 900 damage.
        WaitFor(() => CharControl._char.currentHealth < CharControl._char.totalHealth - 900, 60);
        Assert.Equal(StateGame.Lose, GameControler.stateGame);

        // The revival spends diamonds. The health set just after it keeps the hero standing
        // through the 300-second fight.
        Run("GameControler.BtnRevival_Diamond");
        WaveController.charinfos[0].hp = CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
        Fight(() => GameControler.stateGame == StateGame.Win, 300);
        Assert.Equal(1, DataString.raidpoint);
        Assert.Contains("WinPanel/RaidPoint: +1 RAID POINT\n", screen);
        Run("GameControler.BtnGift");
        // The gift gives at least one item of type 9 and one of rarity 2 or more with a type no
        // higher than 6.
        Assert.Contains(WaveController.items, i => i.type == 9);
        Assert.Contains(WaveController.items, i => i.rare >= 2 && i.type <= 6);

        Run("GameControler.BtnHome");
        Run("wait 3.1");
        Run("RaidShop.Display 0");
        Run("RaidShop.Display 1");
        Run("ArmorList/Grid/RaidCard(Clone)[0].BtnShowConfirm");
        // Buying the first raid card spends the single raid point and adds the armor to the items.
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Equal(0, DataString.raidpoint);
        Assert.Contains(WaveController.items, i => i.name == "Fronze Armor");
    }
}
