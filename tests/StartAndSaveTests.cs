/*
 * Checks the game's start-up and save behaviour: the defaults shown on a first launch, progress
 * written on quit and read back on the next launch, upgrade prices on necklaces bought from both
 * shops, and saving on pause. The tests change static data in DataString and WaveController, call
 * Player.Quit, Player.Launch, pause or Focus, and then read the data and the reassigned screen
 * text back.
 */
using System.IO;
using System.Linq;
using Host;
using Xunit;

public class StartAndSaveTests : GameTest
{
    [Fact]
    public void FirstStartWritesTheDefaultsLoadsTheDataAndShowsTheCounters()
    {
        // Nothing is played before these checks, so the screen is what a fresh start shows.
        Assert.Contains("Menu/Coin: 300\n", screen);
        Assert.Contains("Menu/Diamond: 0\n", screen);
        Assert.Contains("Menu/Hero: Dragon Fist Lv.1\n", screen);
        Assert.DoesNotContain("! ", screen);
        Assert.Equal(8, DataString.numberslotUnblock);
        // On first start the first mission is open, the second reads 0 and the sixty-first reads
        // -1.
        Assert.Equal(1, WaveController.missions[0].unlock);
        Assert.Equal(0, WaveController.missions[1].unlock);
        Assert.Equal(-1, WaveController.missions[60].unlock);
        // The counts of eight loaded tables are compared as one array, so a failure shows every
        // count at once.
        Assert.Equal(new[] { 80, 5, 25, 6, 15, 28, 40, 5 }, new[] { WaveController.missions.Count, WaveController.charinfos.Count,
            WaveController.activeSkills.Count, WaveController.skillsupports.Count, WaveController.enemys.Count,
            WaveController.dailygifts.Count, WaveController.archis.Count, WaveController.dqtemps.Count });
        // Each of the three shop lists is checked for its own item count.
        Assert.Equal(new[] { 120, 24, 24 }, WaveController.allitemInShop.ConvertAll(l => l.alliteminShops.Count));
    }

    [Fact]
    public void QuitSavesTheProgressAndTheNextStartReadsItBack()
    {
        // Changes one value in each saved table before quitting so that the relaunch can prove
        // every one of them was stored.
        DataString.coin = 1234;
        DataString.diamond = 7;
        WaveController.items.Add(new Item { name = "Fronze Fist", type = 0, rare = 2, level = 3, damage = 12.5, pricesell = 60 });
        WaveController.liecs[0].itemSelectedChar[1] = new Item { name = "Fronze Armor", type = 5, rare = 1, level = 1, HP = 55 };
        WaveController.missions[1].unlock = 1;
        WaveController.archis[15].numbercurrent = 1;
        WaveController.dailygifts[0].done = 1;
        WaveController.activeSkills[3].level = 2;
        WaveController.dqtemps[0].current = 2;
        WaveController.charinfos[1].unlock = 1;
        WaveController.skillsupportselected.Add(4);
        Player.Quit();

        // Launching again replaces screen with the text shown by the new start.
        screen = Player.Launch();

        Assert.Contains("Menu/Coin: 1234\n", screen);
        Assert.Contains("Menu/Diamond: 7\n", screen);
        Item item = Assert.Single(WaveController.items);
        Assert.Equal(("Fronze Fist", 0, 2, 3, 12.5, 60), (item.name, item.type, item.rare, item.level, item.damage, item.pricesell));
        // The added item never had priceUpgrade set, yet the reloaded copy has 100 as its first
        // upgrade price, so loading fills that price in.
        Assert.Equal(100, item.priceUpgrade[0]);
        Assert.Equal(55, WaveController.liecs[0].itemSelectedChar[1].HP);
        Assert.Equal(1, WaveController.missions[1].unlock);
        Assert.Equal(1, WaveController.archis[15].numbercurrent);
        Assert.Equal(1, WaveController.dailygifts[0].done);
        Assert.Equal(2, WaveController.activeSkills[3].level);
        Assert.Equal(2, WaveController.dqtemps[0].current);
        Assert.Equal(1, WaveController.charinfos[1].unlock);
        Assert.Equal(new[] { 4 }, WaveController.skillsupportselected);
    }

    [Fact]
    public void ANecklaceBoughtOrLoadedIntoTheBagHasTheNecklacesUpgradePrices()
    {
        // One raid point lets the raid shop purchase below go through.
        DataString.raidpoint = 1;
        Run("Shop.Display 0");
        Run("Shop.Display 3");
        Run("NecklaceList/Grid/ItemCard(Clone)[0].BtnShowConfirm 0");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Run("RaidShop.Display 0");
        Run("RaidShop.Display 2");
        Run("NecklaceList/Grid/RaidCard(Clone)[0].BtnShowConfirm");
        Run("Menu.BtnConfirmBuyNewItem 0");
        // Two necklaces (type 6) are bought, one from each shop, and both get 80 as their first
        // upgrade price.
        Assert.Equal(new[] { 6, 6 }, WaveController.items.Select(i => i.type));
        Assert.Equal(new[] { 80, 80 }, WaveController.items.Select(i => i.priceUpgrade[0]));
        Player.Quit();

        screen = Player.Launch();
        // After the relaunch the first bag slot's upgrade panel still shows the necklace price of
        // 80.
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowUpgradePanel 0");
        Assert.Contains("UpgradePanel/Name: Fronze Necklace\n", screen);
        Assert.Contains("UpgradePanel/Upgrade/Price: 80\n", screen);
    }

    [Fact]
    public void APauseSavesSoAStartWithoutQuitKeepsTheCoinsButResumingDoesNot()
    {
        Run("resume");
        // No preferences file exists yet, so any file found later was written by the pause or by
        // the focus change.
        Assert.False(File.Exists(prefsFile));
        Run("Shop.Display 0");
        Run("Shop.Display 1");
        Run("FistList/Grid/ItemCard(Clone)[0].BtnShowConfirm 0");
        Run("Menu.BtnConfirmBuyNewItem 0");
        // Pauses without quitting, and the relaunch must still find the purchase saved.
        Run("pause");

        screen = Player.Launch();
        // The start coins of 300 less the 150 spent on the fist leave 150.
        Assert.Contains("Menu/Coin: 150\n", screen);
        Assert.Single(WaveController.items);

        DataString.coin = 600;
        // Losing focus writes the current coin value of 600 into the preferences file.
        Player.Focus(false);
        Assert.Contains("\"coin\": 600", File.ReadAllText(prefsFile));
    }
}
