/*
 * Runs the GamePlay scene through Host and checks the mission's start, the hero's controls,
 * levelling and the pause menu. Play sets the mission, mode and hero and skips the tutorial. Each
 * test then taps HUD or GameControler buttons, waits game time and asserts on CharControl,
 * GameControler and the printed screen. A tap refused by Host comes back in the screen as "can't
 * tap ... not interactable", which the cooldown checks look for.
 */
using System.Linq;
using GoogleMobileAds.Api;
using Host;
using UnityEngine;
using Xunit;

public class GamePlayTests : GameTest
{
    [Fact]
    public void TheFirstMissionShowsTheTutorialFrozenUntilItsBackButton()
    {
        // The scene is loaded without Play, so the tutorial is not marked seen. It shows, and time
        // stays frozen until it is closed.
        screen = Player.LoadScene("GamePlay");
        Assert.Contains("Tutorial/Text: HOW TO PLAY\n", screen);
        Assert.Equal(0, Time.timeScale);
        Run("GameControler.BtnBackTut");
        Assert.False(OnScreen("Tutorial/"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void StartingAMissionBringsTheHeroHisButtonsTheSupportsTheMapAndTheMusic()
    {
        // Supports 1 and 3 are selected and 1 is marked bought, to show that starting the mission
        // uses them up.
        WaveController.skillsupportselected.AddRange(new[] { 1, 3 });
        WaveController.skillsupports[1].buy = 1;
        Play(19);

        Assert.Equal((1, new Vector3(0, 0, -6)), (CharControl._char.typeChar, CharControl._char.transform.position));
        // The hero starts with 300 × 1.03 = 309 health, the same 1.03 as addHpStart below.
        Assert.Equal(300 * 1.03f, CharControl._char.totalHealth, 3);
        Assert.Equal(CharControl._char.totalHealth, GameControler._gc.healthBar.value);
        Assert.Contains("HUD/Level: LV: 1\n", screen);
        Assert.Contains("HUD/Attack/Button/Text: ATTACK\n", screen);
        Assert.Contains("HUD/Skill1/Lock: LOCKED\n", screen);
        Assert.False(OnScreen("HUD/Damage/Lock"));
        Assert.False(OnScreen("_Char2"));
        Assert.Equal((1.22f, 1.03f), (GameControler._gc.addDamePassive, GameControler._gc.addHpStart));
        Assert.Empty(WaveController.skillsupportselected);
        Assert.Equal(0, WaveController.skillsupports[1].buy);
        Assert.NotNull(Player.Find("SkillSp2(Clone)"));
        Assert.True(Player.Find("Maps/DarkessJungle").activeSelf);
        Assert.Same(SoundManager._sound.bgMusic1, SoundManager._sound.bgMusic.clip);

        // Within 25 seconds one of the support items must be active on the field.
        Run("wait 25");
        Assert.Contains(new[] { "ItemSp1(Clone)", "ItemSp2(Clone)" }, n => Player.Find(n)?.activeSelf == true);
    }

    [Fact]
    public void TheHeroMovesAttacksInACombosDashesAndUsesSkillsAndBuffsWithCooldowns()
    {
        Play(0);
        // The map's texture offset is saved, so that walking can be shown to scroll it.
        float offset = ScrollMap._scroll.render.material.mainTextureOffset.x;
        Run("HUD.Move -1");
        Run("wait 1");
        Run("HUD.Move 0");
        Assert.InRange(CharControl._char.transform.position.x, -5.5f, -4.5f);
        Assert.False(CharAnimCtrl.ca.chkFace);
        Assert.NotEqual(offset, ScrollMap._scroll.render.material.mainTextureOffset.x);

        Run("HUD.Attack");
        Assert.True(Char1._chr1.eventAttack.activeSelf && CharControl._char.chkattac && CharControl._char.combo1);
        Run("wait 0.4");
        Assert.False(Char1._chr1.eventAttack.activeSelf || CharControl._char.chkattac);
        Run("HUD.Attack");
        // A second attack, after the first one ended, moves on to combo2.
        Assert.True(CharControl._char.combo2);

        Run("wait 0.4");
        float x = CharControl._char.transform.position.x;
        Run("HUD.Dash");
        Assert.True(CharAnimCtrl.ca.clickDash);
        Run("wait 0.3");
        // The dash carries the hero more than 3 units left in 0.3 seconds.
        Assert.True(CharControl._char.transform.position.x < x - 3);
        Assert.Equal(1, GameControler._gc.numberDash);
        Assert.Contains("can't tap HUD.Dash: not interactable", Run("HUD.Dash"));
        Run("wait 2");
        // Two seconds later the dash button takes taps again.
        Assert.DoesNotContain("can't tap", Run("HUD.Dash"));

        Run("wait 0.5");
        Run("HUD.Skill2");
        Assert.True(Char1._chr1.boxSkill2.activeSelf && CharControl._char.chkSpecial2);
        Run("wait 1");
        Assert.False(Char1._chr1.boxSkill2.activeSelf || CharControl._char.chkSpecial2);
        Run("HUD.BuffDame");
        Assert.Equal(1.5f, CharControl._char.damebuff_Char);
        Assert.Contains("can't tap HUD.BuffShield: not interactable", Run("HUD.BuffShield"));
        Assert.Contains("can't tap HUD.Skill1: not interactable", Run("HUD.Skill1"));
        // After 10 seconds the 1.5 damage buff has ended and is back at 1.
        Run("wait 10");
        Assert.Equal(1f, CharControl._char.damebuff_Char);
        Assert.DoesNotContain("! ", screen);
    }

    [Fact]
    public void EnoughExpRaisesTheLevelWithItsStatsAndAchievement()
    {
        Play(0);
        // The hero's health is dropped to 10 so the level-up can be seen to refill it.
        CharControl._char.currentHealth = 10;
        WaveController.charinfos[0].exp = 100;
        Run("wait 0.1");
        Assert.Contains("HUD/Level: LV: 2\n", screen);
        // Level 2 gives 21.6 damage and 345 health, and current health is refilled to that 345.
        Assert.Equal(21.6, WaveController.charinfos[0].damage, 6);
        Assert.Equal(345, WaveController.charinfos[0].hp, 6);
        Assert.Equal(345f, CharControl._char.currentHealth);
        Assert.True(Char1._chr1.levelUp.activeSelf);
        Run("wait 1.1");
        Assert.False(Char1._chr1.levelUp.activeSelf);

        WaveController.charinfos[0].level = 9;
        // At level 9 with exp equal to levels[8], the hero reaches level 10. That counts toward
        // achievement 0 and unlocks Skill1.
        WaveController.charinfos[0].exp = GameControler._gc.levels[8];
        Run("wait 0.1");
        Assert.Equal(1, WaveController.archis[0].numbercurrent);
        Assert.False(OnScreen("HUD/Skill1/Lock"));
    }

    [Fact]
    public void PauseStopsTimeWithABannerAndRestartOrHomeLoadTheirScene()
    {
        Play(0);
        Run("GameControler.BtnPause");
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ad/Banner: showing\n", screen);
        Assert.Contains("PausePanel/Text: PAUSE\n", screen);
        Run("GameControler.BtnResume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(OnScreen("Ad/Banner"));

        GameControler first = GameControler._gc;
        Run("GameControler.BtnPause");
        Run("GameControler.BtnRestart");
        Assert.Contains("Loading/Text: LOADING...\n", screen);
        Run("wait 3.1");
        // Restart loads a new scene, so GameControler._gc is a new instance.
        Assert.NotSame(first, GameControler._gc);
        Assert.Contains("HUD/Level: LV: 1\n", screen);

        Run("GameControler.BtnPause");
        Run("GameControler.BtnHome");
        Run("wait 3.1");
        Assert.Contains("Menu/Coin: 300\n", screen);
        Assert.True(MenuController.mc.worldMap.activeSelf);
    }
}
