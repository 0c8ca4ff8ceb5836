/*
 * Checks the menu's daily systems: the gift calendar, achievements and daily quests. NextDay
 * stores a past time under the daily key and then quits and relaunches the game. Because the game
 * reads that time at launch, each relaunch acts as a new day. OpenFists and Buy go through the
 * shop to raise quest and achievement progress. Quests reads the open panel's five quest names
 * from the screen lines.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class DailyTests : GameTest
{
    // A time stored under "timedaily" that has passed: a day has gone by since the last gift.
    const string Yesterday = "2020#1#1#0#0#0";

    void NextDay()
    {
        PlayerPrefs.SetString(DataString.TIMEDAILY, Yesterday);
        // The stored time is read only at launch, so a relaunch is needed for the passed day to
        // count.
        Player.Quit();
        screen = Player.Launch();
        Run("wait 0.1");
    }

    void OpenFists()
    {
        Run("Shop.Display 0");
        // The shop's tab 1 is opened after tab 0, which fills FistList with its cards.
        Run("Shop.Display 1");
    }

    void Buy(int card)
    {
        Run("FistList/Grid/ItemCard(Clone)[" + card + "].BtnShowConfirm 0");
        Run("Menu.BtnConfirmBuyNewItem 0");
    }

    [Fact]
    public void TodaysGiftIsTakenOnceAndTheNextDaysGiftADayLater()
    {
        // One short wait lets the first frame run, so the badge and the cards are set before they
        // are read.
        Run("wait 0.1");
        Assert.True(OnScreen("Menu/DailyGiftBadge: !"));
        Run("DailyGift.SetActive true");
        Assert.False(OnScreen("GiftCard(Clone)[0]/Lock"));
        Assert.Contains("GiftCard(Clone)[1]/Lock: LOCKED\n", screen);
        Run("DailyGift.BtnGetReward");
        Assert.Contains("Menu/Coin: 400\n", screen);
        Assert.Contains("GiftCard(Clone)[0]/Done: DONE\n", screen);
        Assert.False(OnScreen("DailyGiftBadge"));
        Run("wait 1.1");
        // The gift is already taken, so a second claim one second later is refused and the coins
        // stay at 400.
        Run("DailyGift.BtnGetReward");
        Assert.Contains("Warning/Message: DAILY GIFT NOT AVAILABLE\n", screen);
        Assert.Contains("Menu/Coin: 400\n", screen);

        NextDay();
        Run("DailyGift.SetActive true");
        Assert.False(OnScreen("GiftCard(Clone)[1]/Lock"));
        Run("DailyGift.BtnGetReward");
        // The second day's gift adds 125, bringing the coins from 400 to 525.
        Assert.Contains("Menu/Coin: 525\n", screen);
        Assert.Contains("GiftCard(Clone)[1]/Done: DONE\n", screen);
    }

    [Fact]
    public void AnAchievementFilledByPlayIsClaimedForItsCoinsAndMarkedDone()
    {
        OpenFists();
        Buy(0);
        Assert.Contains("Menu/AchievementBadge: !\n", screen);
        Run("Achievements.SetActive true");
        // One purchase moves achievement card 16 to 1 of 5.
        Assert.Contains("AchievementCard(Clone)[16]/Progress/Text: 1/5\n", screen);
        Run("AchievementCard(Clone)[15].BtnGet");
        Assert.Contains("Warning/Message: +200 Coin\n", screen);
        // The 350 is the coins left after the purchase plus the 200 from card 15.
        Assert.Contains("Menu/Coin: 350\n", screen);
        Assert.Contains("AchievementCard(Clone)[15]/Done: DONE\n", screen);
        Assert.False(OnScreen("AchievementBadge"));
    }

    [Fact]
    public void DailyQuestsFilledByPlayAreClaimedAndTheFifthEnablesTheBonus()
    {
        // 2000 coins pay for all three purchases, whatever each card costs.
        DataString.coin = 2000;
        OpenFists();
        Buy(0);
        Buy(1);
        Buy(1);
        Assert.Contains("Menu/DailyQuestBadge: !\n", screen);
        Run("Shop.SetActive false");
        Run("Map.SetActive true");
        Run("1.SelectMode");
        Run("MissionTutorial/Close.ClickTut");
        // Four campaign starts, each won with a hero that can't fall: 36 kills.
        for (int i = 0; i < 4; i++)
        {
            Run("MissionInfo.BtnPlay");
            Run("wait 2.1");
            // Only the first run stops on the tutorial, which its back button closes.
            if (i == 0) Run("GameControler.BtnBackTut");
            CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
            Fight(() => GameControler.stateGame == StateGame.Win, 300);
            Run("GameControler.Next");
            Run("wait 3.1");
        }
        Run("DailyQuests.SetActive true");
        Assert.Contains("DailyQuests/List/Quest1/Progress/Text: 1000/1000\n", screen);
        Assert.Contains("DailyQuests/List/Quest2/Progress/Text: 30/30\n", screen);
        Assert.Contains("DailyQuests/List/Quest4/Progress/Text: 3/3\n", screen);
        int diamonds = DataString.diamond;
        // Quests 0 to 3 are claimed first, so the bonus button is still disabled until the fifth
        // claim.
        for (int i = 0; i < 4; i++) Run("Quest" + i + ".BtnGet");
        Assert.False(MenuController.mc.btnget2Diamond.interactable);
        Run("Quest4.BtnGet");
        Assert.True(MenuController.mc.btnget2Diamond.interactable);
        // All five claims together add 15 diamonds.
        Assert.Contains("Menu/Diamond: " + (diamonds + 15) + "\n", screen);
        Assert.Contains("DailyQuests/List/Quest4/Done: DONE\n", screen);
        Assert.False(OnScreen("DailyQuestBadge"));
    }

    [Fact]
    public void TheDayAfterTheLastGiftStartsTheGiftsAgain()
    {
        // Day 28 is set, so the claim below takes the last gift, worth 20 diamonds.
        DataString.currentday = 28;
        Run("wait 0.1");
        Run("DailyGift.SetActive true");
        Run("DailyGift.BtnGetReward");
        Assert.Contains("Menu/Diamond: 20\n", screen);

        NextDay();
        Run("DailyGift.SetActive true");
        Run("DailyGift.BtnGetReward");
        Assert.Contains("Menu/Coin: 400\n", screen);
        // After the last gift the calendar starts over: the next day pays day one's 400 coins and
        // card 27 is locked again.
        Assert.Contains("GiftCard(Clone)[27]/Lock: LOCKED\n", screen);
        Assert.DoesNotContain("! ", screen);
    }

    [Fact]
    public void ANewDayDrawsFreshQuestsOnceAndTheCountStartsAgain()
    {
        // Every quest is marked done and the total set to 5, so the reset on the next day can be
        // seen.
        foreach (DailyQuest quest in WaveController.dqtemps) quest.current = quest.done = 1;
        DataString.totaldailyquestdone = 5;
        NextDay();
        Assert.Equal(0, DataString.totaldailyquestdone);
        // The five new quests must each have a different index.
        Assert.Equal(5, WaveController.dqtemps.Select(q => q.index).Distinct().Count());
        Assert.All(WaveController.dqtemps, q => Assert.Equal((0, 0), (q.current, q.done)));

        OpenFists();
        Buy(0);
        int[] progress = WaveController.dqtemps.Select(q => q.current).ToArray();
        Assert.Contains(progress, p => p > 0);
        Player.Quit();
        screen = Player.Launch();
        Run("wait 0.1");
        // Progress made after the reset must still be there after a relaunch.
        Assert.Equal(progress, WaveController.dqtemps.Select(q => q.current));
    }

    // The names of the daily quests the open panel shows.
    string[] Quests()
    {
        Run("DailyQuests.SetActive true");
        // Each of Quest0 to Quest4 must have exactly one name line, because Single throws on none
        // or on two. The name is the text after ": ".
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
        // The day is made to pass while the mission is running, so only the return home can show
        // the new day.
        PlayerPrefs.SetString(DataString.TIMEDAILY, Yesterday);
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
        // Seven relaunches, each a day after the last, and each must show five different quest
        // names.
        for (int day = 2; day <= 8; day++)
        {
            PlayerPrefs.SetString(DataString.TIMEDAILY, Yesterday);
            Player.Quit();
            screen = Player.Launch();
            Run("wait 0.1");
            Assert.Equal(5, Quests().Distinct().Count());
        }
    }
}
