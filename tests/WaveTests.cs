/*
 * Checks mission play from spawn to payout: waves spawning and fighting, win rewards and
 * first-clear diamonds, bonus-quest and bag-limited gifts, revives after a fall, and survival pay
 * by wave. The Win helper starts a mission, gives the hero 100000 health, performs any requested
 * dashes and fights until the game reaches the win state, so later steps can act on the reward
 * panels. Tests then press panel buttons through Run and assert on DataString, WaveController
 * tables and the screen text.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class WaveTests : GameTest
{
    // Plays the mission to its end with a hero that can't fall, who dashes `dashes` times first.
    void Win(int mission, int dashes = 0)
    {
        Play(mission);
        Run("wait 0.1");
        // Health high enough that only the win condition can end the fight.
        CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
        for (int i = 0; i < dashes; i++)
        {
            Run("HUD.Dash");
            // Waits 2.1 s after each dash before the next one.
            Run("wait 2.1");
        }
        // Fights for up to 300 before the assertion below reports a mission that never ended.
        Fight(() => GameControler.stateGame == StateGame.Win, 300);
        Assert.Equal(StateGame.Win, GameControler.stateGame);
    }

    [Fact]
    public void AMissionsWavesSpawnFightHurtTheHeroAndDieCountingKillsAndExp()
    {
        Play(0);
        // By 4.5 s the first wave has spawned.
        Run("wait 4.5");
        Assert.Equal(1, SpawnEnemyCtrl.sec.totalwave);
        Assert.NotEmpty(Enemies());
        Enemy first = Enemies()[0];
        // The first enemy's health depends on its type: 60 for type 1, 100 for every other type.
        Assert.Equal(first.typeE == 1 ? 60 : 100, first.health);
        Run("wait 12");
        Assert.True(CharControl._char.currentHealth < CharControl._char.totalHealth);

        Fight(() => SpawnEnemyCtrl.sec.totalwave == 2);
        // Clearing wave 1 records four kills in currentEnemy.
        Assert.Equal(4, GameControler._gc.currentEnemy);
        // The kills must have given at least 40 experience or a new level.
        Assert.True(WaveController.charinfos[0].exp >= 40 || WaveController.charinfos[0].level > 1);
        // Hit numbers taken from the object pool appeared on screen during the fight.
        Assert.Contains("ObjectPooler/NumBerHit(Clone)", screen);
        Assert.DoesNotContain("! ", screen);
    }

    [Fact]
    public void AWinPaysFirstClearDiamondsOpensTheNextMissionAndGivesAllGiftsWithRoomInTheBag()
    {
        Win(3);
        Assert.Contains("WinPanel/Coin: +140\n", screen);
        Assert.Contains("WinPanel/Diamond/Text: +2\n", screen);
        Assert.Contains("GiftPanel/Text: YOUR REWARD\n", screen);
        // Coins go from 300 to 440 with the 140 payout; the two first-clear diamonds, one mission
        // passed and the fifth mission unlocked are checked together as a tuple.
        Assert.Equal((440, 2, 1, 1), (DataString.coin, DataString.diamond, DataString.missionpass, WaveController.missions[4].unlock));

        Run("GameControler.BtnGift");
        Assert.False(OnScreen("GiftPanel/"));
        Assert.Contains(WaveController.items, i => i.name == "Fronze Fist" && i.type == 0);
        // Besides the fist, the gifts include a type 7 or 8 item stacked at least twice.
        Assert.Contains(WaveController.items, i => (i.type == 7 || i.type == 8) && i.number >= 2);
        Assert.Contains(WaveController.dqtemps, q => q.index == 3 && q.current == GameControler._gc.currentEnemy);
        // Achievements 20 to 24 and the daily quest with index 3 are all set to the kill count of
        // the win.
        Assert.All(WaveController.archis.Skip(20).Take(5), a => Assert.Equal(GameControler._gc.currentEnemy, a.numbercurrent));

        Run("GameControler.BtnReward");
        // The reward button pays the 140 a second time, 440 + 140 = 580, and the panel shows
        // +140x2.
        Assert.Equal(580, DataString.coin);
        Assert.Contains("WinPanel/Coin: +140x2\n", screen);
        Run("GameControler.Next");
        Run("wait 3.1");
        // Entry 5 on the map, the mission unlocked by the win, is now the selected one.
        Assert.Contains("Map/5/Selected: SELECTED\n", screen);
        Assert.Contains("Menu/Coin: 580\n", screen);
    }

    [Fact]
    public void ABonusQuestMetByTheWinAddsItsItemToTheGifts()
    {
        // Five dashes and no special kill meet three of the nine quests the win draws from.
        for (int tries = 0; tries < 25 && !WaveController.items.Any(i => i.type <= 6); tries++)
        {
            // Each try starts with an empty bag so that the single-item check below sees only this
            // win's gifts.
            WaveController.items.Clear();
            Win(0, 5);
            Run("GameControler.BtnGift");
        }
        // Exactly one item of type 6 or lower, the quest gift, arrives at level 1 with rarity 1 or
        // 2.
        Item bonus = Assert.Single(WaveController.items, i => i.type <= 6);
        Assert.Contains(bonus.rare, new[] { 1, 2 });
        Assert.Equal(1, bonus.level);
        Assert.True(Player.Find("QuestGift").activeSelf);
    }

    [Fact]
    public void WithOneFreeSlotOneGiftIsPickedAndWithNoneTheBagIsFull()
    {
        while (WaveController.items.Count < DataString.numberslotUnblock - 1) WaveController.items.Add(new Item { type = 5, name = "Armor" });
        Win(0);
        Assert.Contains("GiftPanel/Text: SELECT 1 ITEM YOU GET\n", screen);
        // The gift button stays disabled until one gift has been chosen.
        Assert.Contains("can't tap GameControler.BtnGift: not interactable", Run("GameControler.BtnGift"));
        Run("GameControler.SelectGift 2");
        Assert.Contains("GiftPanel/Gift2/Taken: TAKEN\n", screen);
        // A gift that has been taken cannot be picked a second time.
        Assert.Contains("can't tap GameControler.SelectGift 2: not interactable", Run("GameControler.SelectGift 2"));
        Run("GameControler.BtnGift");
        Assert.Equal(DataString.numberslotUnblock, WaveController.items.Count);
        // The one gift taken fills the last slot and is of type 7 or 8.
        Assert.Contains(WaveController.items.Last().type, new[] { 7, 8 });

        Run("GameControler.BtnHome");
        Run("wait 3.1");
        // A second win with every slot in use takes no gift at all.
        Win(1);
        Assert.Contains("GiftPanel/Text: YOUR INVENTORY IS FULL\n", screen);
        Run("GameControler.BtnGift");
        Assert.Equal(DataString.numberslotUnblock, WaveController.items.Count);
    }

    [Fact]
    public void AFallenHeroRevivesForDiamondsAtRisingPricesOrByVideo()
    {
        // Eleven diamonds pay for the first revive at 3 and leave 8 for the later check.
        DataString.diamond = 11;
        Play(0);
        Run("wait 0.1");
        CharControl._char.currentHealth = 1;
        WaitFor(() => GameControler.stateGame == StateGame.Lose);
        Assert.Contains("LosePanel/Text: DEFEAT\n", screen);
        Assert.Contains("LosePanel/ReviveDiamond/Price: -3\n", screen);
        Run("GameControler.BtnRevival_Diamond");
        Assert.False(OnScreen("LosePanel/"));
        Assert.Equal(8, DataString.diamond);
        // The revive restores about 40% of total health, up to 20 below it.
        Assert.InRange(CharControl._char.currentHealth, CharControl._char.totalHealth * 40 / 100 - 20, CharControl._char.totalHealth * 40 / 100);

        CharControl._char.currentHealth = 1;
        WaitFor(() => OnScreen("LosePanel/"));
        // With 8 diamonds left the second diamond revive is refused and nothing is charged.
        Assert.Contains("can't tap GameControler.BtnRevival_Diamond: not interactable", Run("GameControler.BtnRevival_Diamond"));
        Assert.Equal(8, DataString.diamond);
        Run("GameControler.BtnRevival_Video");
        // A video revive restores about 30% of total health, again up to 20 below it.
        Assert.InRange(CharControl._char.currentHealth, CharControl._char.totalHealth * 30 / 100 - 20, CharControl._char.totalHealth * 30 / 100);
        Assert.False(OnScreen("LosePanel/"));

        CharControl._char.currentHealth = 1;
        WaitFor(() => OnScreen("LosePanel/"));
        // After a third fall the home button returns to the menu.
        Run("GameControler.BtnHome");
        Run("wait 3.1");
        Assert.Contains("Menu/Coin:", screen);
    }

    [Fact]
    public void SurvivalWavesKeepComingAndTheFallPaysByTheWaveReached()
    {
        // A best wave of 1 lets the fall at wave 4 raise the record.
        DataString.bestwave = 1;
        Play(0, 2);
        Run("wait 0.1");
        CharControl._char.totalHealth = CharControl._char.currentHealth = 100000;
        Fight(() => SpawnEnemyCtrl.sec.totalwave == 4);
        CharControl._char.currentHealth = 1;
        // In survival mode the fall after wave 4 ends in the win state, and the pay depends on the
        // wave reached.
        WaitFor(() => GameControler.stateGame == StateGame.Win);
        Assert.Contains("GiftPanel/CurrentWave: Current wave: 4\n", screen);
        Assert.Contains("GiftPanel/BestWave: Best wave: 4\n", screen);
        // The fall at wave 4 pays 700 coins and 4 diamonds and saves 4 as the new best wave.
        Assert.Equal((700, 4, 4), (DataString.coin, DataString.diamond, DataString.bestwave));
        Run("GameControler.BtnGift");
        Run("wait 3.1");
        Assert.True(Player.Find("Map").activeSelf);
        Assert.Contains("Menu/Coin: 700\n", screen);
        // The survival gifts include a type 7 item.
        Assert.Contains(WaveController.items, i => i.type == 7);
    }
}
