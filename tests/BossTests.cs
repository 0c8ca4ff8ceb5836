using System;
using Host;
using UnityEngine;
using Xunit;

public class BossTests : GameTest
{
    // A mission up to its mini-boss, with a hero that can't fall; the waves counted as cleared.
    T MiniBoss<T>(int mission, int character = 0) where T : MiniBossControl
    {
        Play(mission, 1, character);
        Run("wait 0.1");
        CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
        GameControler._gc.currentEnemy = 100000;
        WaitFor(() => SpawnEnemyCtrl.sec.chkMiniBoss1, 30);
        return Player.Find(typeof(T).Name + "(Clone)").GetComponent<T>();
    }

    [Fact]
    public void AMissionsMiniBossSeesChasesAttacksThenDiesGivingExpAndTheMissionIsWon()
    {
        MiniBoss1 boss = MiniBoss<MiniBoss1>(4);
        Assert.Contains("MiniBoss1(Clone)/Health: MINI BOSS", Run("wait 2"));
        float start = boss.transform.position.x;
        WaitFor(() => boss.animMiniBoss.AnimationName == "attack", 30);
        Assert.True(boss.stoppedLeft && boss.chkAtLeft);
        Assert.InRange(boss.transform.position.x, 1, start - 5);
        Run("wait 0.7");
        Assert.True(boss.boxAttack.enabled);

        double exp = WaveController.charinfos[0].exp;
        int level = WaveController.charinfos[0].level;
        Fight(() => !SpawnEnemyCtrl.sec.chkMiniBoss1);
        Assert.False(boss.gameObject.activeSelf);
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
        Run("HUD.Move 1");
        Run("HUD.Move 0");
        Run("HUD.Skill1");
        Assert.True(boss.checkIce);
        Assert.NotNull(Player.Find("ice_skill_area(Clone)"));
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
        Assert.Equal(0, (boss.healthMnBo5.maxValue - boss.healthMnBo5.value) % (140 * 0.25f), 3);
        Assert.True(boss.healthMnBo5.value < boss.healthMnBo5.maxValue);
        Assert.True(CharControl._char.currentHealth <= 100000 - 140);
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
        WaitFor(() => CharControl._char.currentHealth < CharControl._char.totalHealth - 900, 60);
        Assert.Equal(StateGame.Lose, GameControler.stateGame);

        Run("GameControler.BtnRevival_Diamond");
        WaveController.charinfos[0].hp = CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
        Fight(() => GameControler.stateGame == StateGame.Win, 300);
        Assert.Equal(1, DataString.raidpoint);
        Assert.Contains("WinPanel/RaidPoint: +1 RAID POINT\n", screen);
        Run("GameControler.BtnGift");
        Assert.Contains(WaveController.items, i => i.type == 9);
        Assert.Contains(WaveController.items, i => i.rare >= 2 && i.type <= 6);

        Run("GameControler.BtnHome");
        Run("wait 3.1");
        Run("RaidShop.Display 0");
        Run("RaidShop.Display 1");
        Run("ArmorList/Grid/RaidCard(Clone)[0].BtnShowConfirm");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Equal(0, DataString.raidpoint);
        Assert.Contains(WaveController.items, i => i.name == "Fronze Armor");
    }
}
