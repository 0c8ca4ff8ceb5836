using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class DailyQuestDayTests : GameTest
{
    // A time stored under "timedaily" that has passed: the day has run out.
    const string Yesterday = "2020#1#1#0#0#0";

    // The names of the daily quests the open panel shows.
    string[] Quests()
    {
        Run("DailyQuests.SetActive true");
        return Enumerable.Range(0, 5).Select(i => screen.Split('\n').Single(line => line.Contains("/Quest" + i + "/Name: ")).Split(": ")[1]).ToArray();
    }

    [Fact]
    public void ADayThatRunsOutDuringAMissionBringsTheMenuNewQuestsAndItsCards()
    {
        Run("Map.SetActive true");
        Run("1.SelectMode");
        Run("MissionTutorial/Close.ClickTut");
        Run("MissionInfo.BtnPlay");
        Run("wait 2.1");
        Run("GameControler.BtnBackTut");
        PlayerPrefs.SetString("timedaily", Yesterday);
        Run("GameControler.BtnPause");
        Run("GameControler.BtnHome");
        Run("wait 3.1");
        Assert.DoesNotContain("! ", screen);
        Run("DailyGift.SetActive true");
        Assert.Contains("GiftCard(Clone)[0]/Day: DAY 1\n", screen);
        Run("Achievements.SetActive true");
        Assert.Contains("AchievementCard(Clone)[0]/Name: Level 10\n", screen);
        Assert.Equal(5, Quests().Distinct().Count());
    }

    [Fact]
    public void EachNewDayShowsFiveDifferentQuests()
    {
        for (int day = 2; day <= 8; day++)
        {
            PlayerPrefs.SetString("timedaily", Yesterday);
            Player.Quit();
            screen = Player.Launch();
            Run("wait 0.1");
            Assert.Equal(5, Quests().Distinct().Count());
        }
    }
}
