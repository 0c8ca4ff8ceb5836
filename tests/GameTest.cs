// Each test starts the game afresh through Host: an empty PlayerPrefs file of its own and the
// game's statics as at launch. Tests run one at a time, as the game keeps its state in statics.
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    /// <summary>
    /// One file per test, so no saved state crosses tests.
    /// </summary>
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected string screen;

    protected GameTest()
    {
        // Set before the launch so the game reads and writes this test's file.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        screen = Player.Launch();
    }

    // Taps or waits as a player types it; the screen after it.
    protected string Run(string line)
    {
        // Every tap refreshes screen, which the asserts read.
        return screen = Player.Run(line);
    }

    // Opens GamePlay for a mission in a mode, past the first run's tutorial.
    protected void Play(int mission, int mode = 1, int character = 0)
    {
        MenuController.mode = mode;
        MenuController.currentMission = mission;
        DataString.currentChar = character;
        UnityEngine.PlayerPrefs.SetInt("tut4", 1);
        screen = Player.LoadScene("GamePlay");
        // Unsubscribed so a rewarded video raised in play doesn't reach the menu's handler.
        MenuController.mc.rewardBasedVideo.OnAdRewarded -= MenuController.mc.HandleAdRewarded;
    }

    protected static List<Enemy> Enemies()
    {
        // Enemies are named Enemy1 to Enemy15.
        return Enumerable.Range(1, 15).SelectMany(k => Player.FindAll("Enemy" + k)).Select(g => g.GetComponent<Enemy>()).ToList();
    }

    // Everything on the field that fights the hero: enemies, mini-bosses and raid bosses.
    static IEnumerable<UnityEngine.GameObject> Foes()
    {
        return Enemies().Select(e => e.gameObject).Concat(new[] { "MiniBoss1(Clone)", "MiniBoss2(Clone)", "MiniBoss3(Clone)", "MiniBoss4(Clone)", "MiniBoss5(Clone)", "MiniBoss6(Clone)", "Boss2(Clone)", "Boss3(Clone)" }.SelectMany(Player.FindAll));
    }

    // Plays as a player would until `done`: turns to the nearest foe, steps up to it, attacks.
    protected void Fight(Func<bool> done, float seconds = 120)
    {
        // Each round counts as 0.5 s though it waits 0.4 s, so seconds caps rounds rather than
        // game time.
        for (float time = 0; time < seconds && !done(); time += 0.5f)
        {
            float x = CharControl._char.transform.position.x;
            UnityEngine.GameObject near = Foes().OrderBy(e => Math.Abs(e.transform.position.x - x)).FirstOrDefault();
            // Steps when the hero faces away from the foe (chkFace is true facing right) or stands
            // more than 2.2 units off. A move and a stop in one round make a single step.
            if (near != null && (near.transform.position.x < x == CharAnimCtrl.ca.chkFace || Math.Abs(near.transform.position.x - x) > 2.2f))
            {
                Run("HUD.Move " + (near.transform.position.x < x ? -1 : 1));
                Run("HUD.Move 0");
            }
            Run("HUD.Attack");
            Run("wait 0.4");
        }
    }

    // Lets the game run, the hero standing still, until `done`.
    protected void WaitFor(Func<bool> done, float seconds = 120)
    {
        for (float time = 0; time < seconds && !done(); time += 0.5f) Run("wait 0.5");
    }

    // Whether a text on the screen (not one that went away) holds this.
    protected bool OnScreen(string part)
    {
        // Live texts start with two spaces or "* "; other lines are texts that went away.
        return screen.Split('\n').Any(line => (line.StartsWith("  ") || line.StartsWith("* ")) && line.Contains(part));
    }

    public void Dispose()
    {
        // Each test's prefs file is removed after it.
        File.Delete(prefsFile);
    }
}
