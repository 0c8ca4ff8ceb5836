/*
 * Plays short sessions to check hero and enemy special abilities: a hero's faster skill cooldown,
 * a one-time revive, controls locked while dead, a flying enemy that descends and dies, and
 * mini-bosses that jump away and return. Each test starts a mission with Play, drives it with Run
 * commands and WaitFor or Fight polls, then asserts on shared static state such as
 * CharControl._char, GameControler.stateGame and the screen text.
 */
using System;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class SpecialAbilityTests : GameTest
{
    [Fact]
    public void SilverThundersSkillsCoolDownIn85PercentOfTheirTime()
    {
        Play(0, 1, 1);
        Run("HUD.Skill2");
        // The tap is refused after 6.6 s but accepted once 6.9 s have passed, so the shortened
        // cooldown must end between those two times.
        Run("wait 6.6");
        Assert.Contains("can't tap HUD.Skill2: not interactable", Run("HUD.Skill2"));
        Run("wait 0.3");
        Run("HUD.Skill2");
        Assert.True(CharControl._char.chkSpecial2);
    }

    [Fact]
    public void LadyOfDeathStandsUpOnceWith40PercentOfHerHealthThenLoses()
    {
        Play(0, 1, 2);
        WaitFor(() => CharControl._char.currentHealth <= 0);
        // Polls in 0.1 s steps for at most 3 s and stops as soon as health rises above zero, which
        // is when the revive has taken effect.
        for (int i = 0; i < 30 && CharControl._char.currentHealth <= 0; i++) Run("wait 0.1");
        Assert.Equal(CharControl._char.totalHealth * 40 / 100, CharControl._char.currentHealth);
        Assert.Contains("HUD/Revival/Text: REVIVED\n", screen);
        // Right after the revive the game has not switched to the lose state.
        Assert.NotEqual(StateGame.Lose, GameControler.stateGame);

        // A second fall is not revived, so this time the session does end in defeat.
        WaitFor(() => GameControler.stateGame == StateGame.Lose);
        Assert.Contains("LosePanel/Text: DEFEAT\n", Run("wait 2"));
        Assert.True(CharControl._char.currentHealth <= 0);
    }

    [Fact]
    public void ADeadHerosControlsDoNothingUntilARevive()
    {
        // Three diamonds are enough to pay for the diamond revive used later in the test.
        DataString.diamond = 3;
        Play(0);
        WaitFor(() => GameControler.stateGame == StateGame.Lose);
        // Saves the dead hero's position so the test can show that the move and attack inputs
        // below change nothing.
        Vector3 at = CharControl._char.transform.position;
        Run("HUD.Move 1");
        Run("wait 0.5");
        Run("HUD.Attack");
        Assert.Equal(at, CharControl._char.transform.position);
        Assert.False(CharControl._char.chkattac || Char1._chr1.eventAttack.activeSelf);

        Run("GameControler.BtnRevival_Diamond");
        Run("HUD.Move 1");
        Run("wait 0.5");
        Run("HUD.Attack");
        // After the revive, the same half-second of movement carries the hero more than one unit
        // to the right.
        Assert.True(CharControl._char.transform.position.x > at.x + 1);
        Assert.True(CharControl._char.chkattac);
    }

    [Fact]
    public void AFlyerAboveTheHeroComesDownAndDies()
    {
        Play(23);
        Run("wait 0.1");
        // The chained assignment gives the hero 100000 health, so only the flyer can end the test.
        WaveController.charinfos[0].hp = CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
        WaitFor(() => Enemies().Any(e => e.typeE == 6 && e.gameObject.activeSelf), 30);
        Enemy flyer = Enemies().First(e => e.typeE == 6 && e.gameObject.activeSelf);
        // Moves the flyer to spawn point 14 so that it starts above the hero.
        flyer.transform.position = SpawnEnemyCtrl.sec.points[14].position;
        WaitFor(() => flyer.transform.position.y < 2, 5);
        Assert.True(flyer.transform.position.y < 2);
        Fight(() => !flyer.gameObject.activeSelf, 60);
        Assert.False(flyer.gameObject.activeSelf);
    }

    [Fact]
    public void MiniBosses2And3ComeBackAfterAJumpAndTheMissionIsWon()
    {
        // Runs the same checks on two missions, one for each mini-boss.
        foreach (int mission in new[] { 14, 24 })
        {
            Play(mission);
            Run("wait 0.1");
            WaveController.charinfos[0].hp = CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
            GameControler._gc.currentEnemy = 100000;
            WaitFor(() => SpawnEnemyCtrl.sec.chkMiniBoss1, 30);
            // The prefab number comes from mission / 10 + 1, so mission 14 gives MiniBoss2 and
            // mission 24 gives MiniBoss3.
            MiniBossControl boss = Player.Find("MiniBoss" + (mission / 10 + 1) + "(Clone)").GetComponent<MiniBossControl>();
            // Waits up to 120 s in 0.1 s steps until the boss gains horizontal velocity, which
            // marks the start of its jump.
            for (float time = 0; time < 120 && boss.rid2d.velocity.x == 0; time += 0.1f) Run("wait 0.1");
            Assert.NotEqual(0, boss.rid2d.velocity.x);
            Run("wait 2");
            // After the jump the boss must come back to within 3 units of the hero.
            WaitFor(() => Math.Abs(boss.transform.position.x - CharControl._char.transform.position.x) < 3, 10);
            Assert.InRange(boss.transform.position.x - CharControl._char.transform.position.x, -3, 3);
            Fight(() => GameControler.stateGame == StateGame.Win);
            Assert.Contains("WinPanel/Text: VICTORY\n", Run("wait 0.1"));
        }
    }
}
