// Each test starts the game afresh through Host: an empty PlayerPrefs file of its own and the
// game's statics as at launch. Tests run one at a time, as the game keeps its state in statics.
using System;
using System.IO;
using System.Linq;
using Host;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected string screen;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile);
        screen = Player.Launch();
    }

    // Taps or waits as a player types it; the screen after it.
    protected string Run(string line)
    {
        return screen = Player.Run(line);
    }

    // Whether a text on the screen (not one that went away) holds this.
    protected bool OnScreen(string part)
    {
        return screen.Split('\n').Any(line => (line.StartsWith("  ") || line.StartsWith("* ")) && line.Contains(part));
    }

    public void Dispose()
    {
        File.Delete(prefsFile);
    }
}
