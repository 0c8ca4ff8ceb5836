/*
 * Drives the map, mission info, raid and survival entries, starting a mission and returning from
 * play. State is seeded per test, and the checks cover screen text, sprite names and
 * MenuController's mode and mission indexes. A map node is tapped by the number it shows, which is
 * one above the mission index the controller stores. Timed steps such as loading and returning
 * from play are advanced with wait, and campaign starts are counted through the first-time quest.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// Returns the sprite name of the Image at path, or null when no sprite is set.
    /// </summary>
    static string Sprite(string path) { return Player.Find(path).GetComponent<Image>().sprite?.name; }

    /// <summary>
    /// Reads the progress of the first-time quest, which the tests use as the count of campaign
    /// starts; First throws if that quest is absent.
    /// </summary>
    static int StartQuest() { return WaveController.dqtemps.First(q => q.index == IDQuest.firsttime).current; }

    // Items in the bag until only `free` slots are left.
    static void Fill(int free)
    {
        while (WaveController.items.Count < DataString.numberslotUnblock - free) WaveController.items.Add(new Item { type = 7 });
    }

    /// <summary>
    /// Node 1 is selected on open and node 2 is locked; tapping the locked node shows nothing and
    /// node 61 warns Comming Soon. Node 1 sets mode 1 and mission 0. It shows the equipped rare-2
    /// weapon's sprite name and only the two chosen supports, with the third support image hidden.
    /// </summary>
    [Fact]
    public void SelectMission_AnOpenNodeShowsItsInfo_ALockedOneNothing_AComingSoonOneWarns()
    {
        WaveController.liecs[0].itemSelectedChar[0] = new Item { type = 0, rare = 2, level = 3, indexSprite = 1 };
        WaveController.skillsupportselected.AddRange(new[] { 1, 4 });
        Run("Map.SetActive true");
        Assert.Contains("Map/1/Selected: SELECTED\n", screen);
        Assert.Contains("Map/2/Lock: LOCKED\n", screen);
        Run("2.SelectMode");
        Assert.False(OnScreen("MissionInfo/"));
        Run("61.SelectMode");
        Assert.Contains("Warning/Message: Comming Soon\n", screen);
        Assert.False(OnScreen("MissionInfo/"));

        Run("1.SelectMode");
        Assert.Contains("MissionInfo/Info: 9\n", screen);
        Assert.Contains("MissionInfo/Map: Darkess Jungle\n", screen);
        Assert.Contains("MissionInfo/RewardCoin: 110\n", screen);
        Assert.Contains("MissionInfo/RewardDiamond: 2\n", screen);
        Assert.Contains("MissionInfo/Items/Weapon/Level: Lv.3\n", screen);
        Assert.False(OnScreen("Items/Armor"));
        Assert.Equal(("Fronze Fist2", "MaterialAndScroll"), (Sprite("MissionInfo/Items/Weapon"), Sprite("MissionInfo/Reward2")));
        Assert.Equal(new[] { "SkillSupport1", "SkillSupport4" }, new[] { 0, 1 }.Select(i => Sprite("MissionInfo/SkillSupports/SkillSupport" + i)));
        Assert.False(Player.Find("MissionInfo/SkillSupports/SkillSupport2").activeSelf);
        Assert.True(Player.Find("MissionInfo/Chars/DragonFist/WeaponGlow").activeInHierarchy);
        Assert.Equal((1, 0), (MenuController.mode, MenuController.currentMission));
        Assert.DoesNotContain("! ", screen);
    }

    /// <summary>
    /// A raid on a passed mission is reached through node 10's raid button with raid index 9, which
    /// sets mode 3. Survival then reuses the mission info with the best wave, no rewards and no
    /// raid shop, and sets mode 2.
    /// </summary>
    [Fact]
    public void RaidAndSurvival_APassedMissionsRaidButtonShowsTheRaid_TheSurvivalButtonTheBestWave()
    {
        DataString.missionpass = 10;
        DataString.bestwave = 7;
        for (int i = 0; i < 10; i++) WaveController.missions[i].unlock = 1;
        Run("Map.SetActive true");
        Run("10.SelectRaidMode 9");
        Assert.Contains("MissionInfo/Info: 13\\nKill Boss\n", screen);
        Assert.Contains("MissionInfo/RewardCoin: 200\n", screen);
        Assert.Equal(new[] { "HiddenItem1", "HiddenItem2", "Gem" }, new[] { 0, 1, 2 }.Select(i => Sprite("MissionInfo/Reward" + i)));
        Assert.Equal((3, 9), (MenuController.mode, MenuController.currentMissionRaid));
        Run("MissionInfo.BtnShowShopRaid");
        Assert.Contains("RaidShop/RaidPoint: 0\n", screen);
        Assert.False(OnScreen("MissionInfo/"));

        Run("Menu.BtnSurvival");
        Assert.Contains("MissionInfo/Info: Best:7\n", screen);
        Assert.False(Player.Find("MissionInfo/Reward0").activeSelf || Player.Find("MissionInfo/Reward2").activeSelf);
        Assert.False(OnScreen("MissionInfo/RaidShop"));
        Assert.Equal(2, MenuController.mode);
    }

    /// <summary>
    /// Fill(2) leaves two free slots, which brings up the almost-full warning instead of loading,
    /// and argument 1 opens the inventory. With three free slots, play loads directly and counts
    /// one start.
    /// </summary>
    [Fact]
    public void StartMission_FewerThanThreeFreeSlotsWarnAndOpenTheInventory_EnoughPlayTheMission()
    {
        Fill(2);
        Run("Map.SetActive true");
        Run("1.SelectMode");
        Run("MissionInfo.BtnPlay");
        Assert.Contains("SlotWarning/Text: YOUR INVENTORY IS ALMOST FULL\n", screen);
        Assert.False(OnScreen("Loading/"));
        Run("MissionInfo.BtnWarningSlotInventory 1");
        Assert.False(OnScreen("SlotWarning/") || OnScreen("MissionInfo/"));
        // The inventory is opened; what it shows is left to InventoryTests.
        Assert.True(MenuController.mc.InventoryPanel.gameObject.activeSelf);

        WaveController.items.RemoveAt(0);
        Run("1.SelectMode");
        Run("MissionInfo.BtnPlay");
        Assert.Contains("Loading/Text: LOADING...\n", screen);
        Assert.False(OnScreen("SlotWarning/"));
        Assert.Equal(1, StartQuest());
        // Loading has not finished at 1.5 seconds. By 2.1 seconds the tutorial and the Darkess
        // Jungle map show, and mission 0 has two waves.
        Run("wait 1.5");
        Assert.Null(GameControler._gc);
        Run("wait 0.6");
        Assert.Contains("Tutorial/Text: HOW TO PLAY\n", screen);
        Assert.True(Player.Find("Maps/DarkessJungle").activeSelf);
        Assert.Equal(2, WaveController.missions[MenuController.currentMission].waves.Count);
    }

    [Fact]
    public void BackFromGamePlay_HomeShowsTheMap_NextAfterAWinSelectsTheNextMission()
    {
        // A full bag still warns, but argument 0 plays anyway. Home from the pause menu returns to
        // the map with node 1 selected, no mission info and outfromgameplay reset to 0.
        Fill(0);
        Run("Map.SetActive true");
        Run("1.SelectMode");
        Run("MissionInfo.BtnPlay");
        Run("MissionInfo.BtnWarningSlotInventory 0");
        Assert.Contains("Loading/Text: LOADING...\n", screen);
        Run("wait 2.1");
        Run("GameControler.BtnBackTut");
        Run("GameControler.BtnPause");
        Run("GameControler.BtnHome");
        Run("wait 3.1");
        Assert.Contains("Map/1/Selected: SELECTED\n", screen);
        Assert.False(OnScreen("MissionInfo/"));
        Assert.Equal(0, MenuController.outfromgameplay);

        // Emptying the bag lets the second start play without the warning.
        WaveController.items.Clear();
        Run("1.SelectMode");
        Run("MissionInfo.BtnPlay");
        Run("wait 2.1");
        // The win as GameControler.WinState leaves it: mission 1 passed, mission 2 open, the win panel up.
        WaveController.missions[0].first = 1;
        WaveController.missions[1].unlock = 1;
        DataString.missionpass = 1;
        Player.Find("WinPanel").SetActive(true);
        // Next after the simulated win returns to the map with node 2 selected and its mission
        // info open. Node 1 is drawn as passed, mode is 1 and currentMission is 1.
        Run("GameControler.Next");
        Run("wait 3.1");
        Assert.Contains("Map/2/Selected: SELECTED\n", screen);
        Assert.Contains("MissionInfo/RewardCoin: 120\n", screen);
        Assert.False(OnScreen("Map/2/Lock"));
        Assert.Equal("MissionPass", Sprite("Map/1"));
        Assert.Equal((1, 1, 0), (MenuController.mode, MenuController.currentMission, MenuController.outfromgameplay));
        Assert.DoesNotContain("! ", screen);
    }

    /// <summary>
    /// The inventory and upgrade tutorials show on the first open and do not return on reopening.
    /// The mission tutorial shows once with its hand hidden, the second tap on node 1 goes straight
    /// to the info, and PlayerPrefs key tut2 ends at 1.
    /// </summary>
    [Fact]
    public void Tutorials_TheInventoryMissionInfoAndUpgradeTutorialsShowOnceAndTheirButtonsCloseThem()
    {
        WaveController.items.Add(new Item { name = "Fronze Fist", type = 0, rare = 1, level = 1, priceUpgrade = new int[12] });
        Run("Inventory.SetActive true");
        Assert.Contains("InventoryTutorial/Text: INVENTORY TUTORIAL\n", screen);
        Run("InventoryTutorial/Close.ClickTut");
        Run("Inventory.BtnShowUpgradePanel 0");
        Assert.Contains("UpgradeTutorial/Text: UPGRADE TUTORIAL\n", screen);
        Run("UpgradeTutorial/Close.ClickTut");
        Assert.False(OnScreen("Tutorial/"));
        Run("Menu.BtnExitInventory");
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowUpgradePanel 0");
        Assert.False(OnScreen("Tutorial/"));
        Run("Menu.BtnExitInventory");

        Run("Map.SetActive true");
        Run("1.SelectMode");
        Assert.Contains("MissionTutorial/Text: MISSION TUTORIAL\n", screen);
        Assert.False(Player.Find("MissionTutorial/Hand").activeSelf);
        Run("MissionTutorial/Close.ClickTut");
        Assert.False(OnScreen("MissionTutorial/"));
        Run("MissionInfo.BtnClosePanel");
        Run("1.SelectMode");
        Assert.Contains("MissionInfo/Info: 9\n", screen);
        Assert.False(OnScreen("MissionTutorial/"));
        Assert.Equal(1, PlayerPrefs.GetInt("tut2"));
    }

    /// <summary>
    /// missions[11] and missions[23] are nodes 12 and 24. The reward icon's sprite name joins the
    /// item name with the rarity set here, the region name follows the node, and node 24 shows no
    /// second reward.
    /// </summary>
    [Fact]
    public void SelectMission_RewardIconsShowTheRarityTheDropWillHave_AndTheMapNameTheMissionsRegion()
    {
        WaveController.missions[11].unlock = WaveController.missions[23].unlock = 1;
        WaveController.missions[11].rareweapon = WaveController.missions[23].rareweapon = 1;
        WaveController.missions[11].rarejewelry = WaveController.missions[23].rarearmor = 2;
        Run("Map.SetActive true");
        Run("12.SelectMode");
        Assert.Equal("Fire Dragon's Necklace2", Sprite("MissionInfo/Reward0"));
        Assert.Contains("MissionInfo/Map: Darkess Jungle\n", screen);
        Run("24.SelectMode");
        Assert.Equal("Fallen Angel's Armor2", Sprite("MissionInfo/Reward0"));
        Assert.Contains("MissionInfo/Map: City Of Death\n", screen);
        Assert.False(Player.Find("MissionInfo/Reward1").activeSelf);
    }

    /// <summary>
    /// With mission 0 passed and missions 1 to 29 unlocked, node sprites mark passed, open,
    /// mini-boss and boss nodes, and node 31 stays locked. Node 10 offers a raid once 10 missions
    /// are passed while node 30 does not, and tapping node 30's raid returns a not-on-screen
    /// message.
    /// </summary>
    [Fact]
    public void SelectMission_NodesMarkPassedMiniBossBossAndLockedMissions_AndARaidOnlyOnceItsMissionIsPassed()
    {
        WaveController.missions[0].first = 1;
        for (int i = 1; i < 30; i++) WaveController.missions[i].unlock = 1;
        DataString.missionpass = 10;
        Run("Map.SetActive true");
        Assert.Equal(new[] { "MissionPass", "MissionUnlock", "MiniBossUnlock", "Boss", "MissionUnlock" }, new[] { 1, 2, 5, 20, 31 }.Select(n => Sprite("Map/" + n)));
        Assert.Equal(new[] { false, false, true }, new[] { 2, 30, 31 }.Select(n => OnScreen("Map/" + n + "/Lock")));
        Assert.Contains("Map/10/Raid/Text: RAID\n", screen);
        Assert.False(OnScreen("Map/30/Raid"));
        Assert.Contains("can't tap 30.SelectRaidMode 29: not on screen", Run("30.SelectRaidMode 29"));
    }

    /// <summary>
    /// A second Play tap before loading ends adds no second start, and the same game controller is
    /// still in place a further 2.1 seconds later.
    /// </summary>
    [Fact]
    public void StartMission_PlayTappedTwiceLoadsGamePlayOnceAndCountsOneStart()
    {
        Run("Map.SetActive true");
        Run("1.SelectMode");
        Run("MissionInfo.BtnPlay");
        Run("MissionInfo.BtnPlay");
        Assert.Equal(1, StartQuest());
        Run("wait 2.1");
        GameControler first = GameControler._gc;
        Run("wait 2.1");
        Assert.Same(first, GameControler._gc);
    }

    /// <summary>
    /// Survival plays in mode 2 and leaves the first-time quest at 0.
    /// </summary>
    [Fact]
    public void RaidAndSurvival_ASurvivalStartPlaysMode2AndCountsNoCampaignStart()
    {
        Run("Map.SetActive true");
        Run("Menu.BtnSurvival");
        Run("MissionInfo.BtnPlay");
        Run("wait 2.1");
        Assert.NotNull(GameControler._gc);
        Assert.Equal((2, 0), (MenuController.mode, StartQuest()));
    }
}
