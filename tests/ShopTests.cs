/*
 * Drives the coin shop, raid shop and packs through scripted taps, checking screen text, balances
 * and the bag. Purchases go through a shared confirm in Menu: argument 0 of BtnConfirmBuyNewItem
 * buys, argument 1 cancels, and a refused buy leaves the confirm up. Item cards are found by their
 * clone index under each list's grid.
 */
using System.Linq;
using Xunit;

public class ShopTests : GameTest
{
    /// <summary>
    /// Path of the first card in the fist list, which sells the Fronze Fist.
    /// </summary>
    const string FirstFist = "FistList/Grid/ItemCard(Clone)[0]";

    /// <summary>
    /// Character 0 is unlocked and has damage 20. Character 1 costs 1500 coins after mission 3, and
    /// skill 4 unlocks at level 10. The weapon tabs show one list at a time, fists first.
    /// </summary>
    [Fact]
    public void BrowsingShowsCharactersSkillsAndTheCardsOfEachTab()
    {
        Run("Shop.Display 0");
        Assert.Contains("Shop/Characters/Name: Dragon Fist Lv.1\n", screen);
        Assert.Contains("Shop/Characters/Damage: 20\n", screen);
        Assert.Contains("Shop/Characters/Skills/Skill0/Level/Text: Lv.1\n", screen);
        Assert.Contains("Shop/Characters/Skills/Skill4/Lock: LOCKED\n", screen);
        Run("Shop.ClickChar 1");
        Assert.Contains("Shop/Characters/UnlockCoin/Price: 1500\n", screen);
        Assert.Contains("Shop/Characters/Lock/Text: PASS MISSION 3\n", screen);
        Run("Shop.ClickSkill 4");
        Assert.Contains("SkillInfo/Unlock/Text: Level unlock:10\n", screen);
        Run("Shop.CloseSkillInfo");
        Assert.False(OnScreen("SkillInfo/"));

        Run("Shop.Display 1");
        Assert.Contains("Shop/Weapons/FistList/Grid/ItemCard(Clone)[0]/Stats/Damage: 10-16\n", screen);
        Assert.Contains("ItemCard(Clone)[3]/Lock/Text: PASS MISSION 8\n", screen);
        Assert.False(OnScreen("SpearList"));
        Run("Shop.ChangeTabWeapon 2");
        Assert.Contains("Shop/Weapons/SpearList/Grid/ItemCard(Clone)[0]/Name: Fronze Spear\n", screen);
        Assert.False(OnScreen("FistList"));
        Run("Shop.Display 2");
        Assert.Contains("Shop/Armors/ArmorList/Grid/ItemCard(Clone)[0]/Stats/Hp: 50-70\n", screen);
        Run("Shop.Display 3");
        Assert.Contains("Shop/Necklaces/NecklaceList/Grid/ItemCard(Clone)[0]/BuyCoin/Price: 150\n", screen);
        Assert.False(OnScreen("Internal Flame"));
        Assert.DoesNotContain("! ", screen);
    }

    /// <summary>
    /// With mission 3 passed but too few coins, the unlock is refused. With 2000 coins it costs
    /// 1500, leaving 500, and quest 2 reads 1000; selecting the character then makes character 1
    /// current.
    /// </summary>
    [Fact]
    public void ACharacterIsUnlockedWithCoinsOnceItsMissionIsPassedThenSelected()
    {
        DataString.missionpass = 3;
        Run("Shop.Display 0");
        Run("Shop.ClickChar 1");
        Run("Shop.Unlock 0");
        Assert.Contains("Warning/Message: NOT ENOUGH\n", screen);
        Assert.Equal(0, WaveController.charinfos[1].unlock);

        DataString.coin = 2000;
        Run("wait 1.1");
        Run("Shop.Unlock 0");
        Assert.Contains("Warning/Message: SUCCESS\n", screen);
        Assert.Equal(500, DataString.coin);
        Assert.Equal(1000, WaveController.dqtemps.First(q => q.index == 2).current);
        Run("Shop.SelectChar");
        Assert.Contains("Menu/Hero: Silver Thunder Lv.1\n", screen);
        Assert.Equal(1, DataString.currentChar);
    }

    /// <summary>
    /// Character 2's coin unlock still needs its mission, but 60 diamonds unlock it early (70 to
    /// 10).
    /// </summary>
    [Fact]
    public void ACharacterIsUnlockedWithDiamondsBeforeItsMission()
    {
        DataString.diamond = 70;
        Run("Shop.Display 0");
        Run("Shop.ClickChar 2");
        Run("Shop.Unlock 0");
        Assert.Contains("Warning/Message: YOU MUST PASS MISSION REQUIRE TO UNLOCK\n", screen);
        Run("wait 1.1");
        Run("Shop.Unlock 1");
        Assert.Equal((10, 1), (DataString.diamond, WaveController.charinfos[2].unlock));
        Run("Shop.SelectChar");
        Assert.Contains("Menu/Hero: Lady Of Death Lv.1\n", screen);
    }

    /// <summary>
    /// The first fist leaves 150 coins and rolls damage between 10 and 12, and card 3 costs all 10
    /// diamonds. Card 1's coin price is refused, and its confirm stays up until cancelled. Once the
    /// bag is full a buy is refused without taking any coins.
    /// </summary>
    [Fact]
    public void EquipmentIsBoughtWithCoinsOrDiamondsIntoTheBagUntilItIsFull()
    {
        DataString.diamond = 10;
        Run("Shop.Display 0");
        Run("Shop.Display 1");
        Run(FirstFist + ".BtnShowConfirm 0");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Contains("Menu/Coin: 150\n", screen);
        Assert.Contains("NewItem/Name: Fronze Fist\n", screen);
        Assert.False(OnScreen("ConfirmBuy/"));
        Item bought = Assert.Single(WaveController.items);
        Assert.Equal((0, 1, 1, 0), (bought.type, bought.rare, bought.level, bought.indexSprite));
        Assert.InRange(bought.damage, 10, 12);
        Run("NewItem/OK.ClickTut");
        Assert.False(OnScreen("NewItem/"));

        Run("ItemCard(Clone)[3].BtnShowConfirm 1");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Equal((0, 2), (DataString.diamond, WaveController.items.Count));
        Assert.Equal("Fire Dragon's Fist", WaveController.items[1].name);

        Run("FistList/Grid/ItemCard(Clone)[1].BtnShowConfirm 0");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Contains("Warning/Message: NOT ENOUGH\n", screen);
        Assert.Contains("ConfirmBuy/Text", screen);
        Run("Menu.BtnConfirmBuyNewItem 1");
        Assert.False(OnScreen("ConfirmBuy/"));

        DataString.coin = 5000;
        while (WaveController.items.Count < DataString.numberslotUnblock) WaveController.items.Add(new Item());
        Run("wait 1.1");
        Run(FirstFist + ".BtnShowConfirm 0");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Contains("Warning/Message: INVENTORY IS FULL\n", screen);
        Assert.Equal(5000, DataString.coin);
    }

    /// <summary>
    /// The armor costs 1 raid point: with 0 points it is refused, with 3 points one is spent, and
    /// the rare-2 armor rolls HP between 95 and 110.
    /// </summary>
    [Fact]
    public void TheRaidShopSellsForRaidPoints()
    {
        Run("RaidShop.Display 0");
        Run("RaidShop.Display 1");
        Run("ArmorList/Grid/RaidCard(Clone)[0].BtnShowConfirm");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Contains("Warning/Message: NOT ENOUGH\n", screen);

        DataString.raidpoint = 3;
        Run("wait 1.1");
        Run("Menu.BtnConfirmBuyNewItem 0");
        Assert.Equal(2, DataString.raidpoint);
        Item bought = Assert.Single(WaveController.items);
        Assert.Equal(("Fronze Armor", 5, 2), (bought.name, bought.type, bought.rare));
        Assert.InRange(bought.HP, 95, 110);
    }

    /// <summary>
    /// The free video raises coins on tab 0 and diamonds on tab 1, and the 1000-coin pack costs 10
    /// diamonds (320 to 1320 coins). Gems are refused with 10 diamonds, while Scrolls and Gold each
    /// arrive as a five-stack. Buying Gold again adds 5 to the existing stack, making 10, instead
    /// of adding a new entry.
    /// </summary>
    [Fact]
    public void PacksTradeDiamondsForCoinsAndStacksAndTheVideoGivesCoinsOrDiamonds()
    {
        Run("Packs.ChangeTab 0");
        Run("Menu.BtnVideoFree");
        Assert.Contains("Menu/Coin: 320\n", screen);
        Run("Packs.ChangeTab 1");
        Run("Menu.BtnVideoFree");
        Assert.Contains("Menu/Diamond: 20\n", screen);

        Run("Packs.ChangeTab 0");
        Run("Coins1000.BtnBuy");
        Run("Packs.BtnConfirm 0");
        Assert.Contains("Menu/Coin: 1320\n", screen);
        Assert.Contains("Menu/Diamond: 10\n", screen);

        Run("wait 1.1");
        Run("Packs.ChangeTab 3");
        Run("Gems.BtnBuy");
        Run("Packs.BtnConfirm 0");
        Assert.Contains("Warning/Message: NOT ENOUGH\n", screen);
        Run("wait 1.1");
        Run("Scrolls.BtnBuy");
        Run("Packs.BtnConfirm 0");
        Run("wait 1.1");
        Run("Packs.ChangeTab 1");
        Run("Menu.BtnVideoFree");
        Run("Packs.ChangeTab 2");
        Run("Gold.BtnBuy");
        Run("Packs.BtnConfirm 0");
        Assert.Contains("Menu/Diamond: 0\n", screen);
        Assert.Equal(new[] { (8, 0, 5), (7, 2, 5) }, WaveController.items.Select(i => (i.type, i.indexSprite, i.number)));

        DataString.diamond = 20;
        Run("wait 1.1");
        Run("Gold.BtnBuy");
        Run("Packs.BtnConfirm 0");
        Assert.Equal(new[] { (8, 0, 5), (7, 2, 10) }, WaveController.items.Select(i => (i.type, i.indexSprite, i.number)));
    }

    /// <summary>
    /// Clearing an armor's crit ranges in both shops makes its card show 0%, while the price row
    /// still renders.
    /// </summary>
    [Fact]
    public void AnArmorWithoutCritRangesShowsNoneAndStillItsPrice()
    {
        WaveController.allitemInShop[1].alliteminShops[0].crithits.Clear();
        WaveController.allitemInShopRaid[1].alliteminShops[0].critrates.Clear();
        Run("Shop.Display 0");
        Run("Shop.Display 2");
        Assert.Contains("ItemCard(Clone)[0]/Stats/CritHit: 0%\n", screen);
        Assert.Contains("ItemCard(Clone)[0]/BuyCoin/Price: 150\n", screen);
        Run("RaidShop.Display 0");
        Run("RaidShop.Display 1");
        Assert.Contains("RaidCard(Clone)[0]/Stats/CritRate: 0%\n", screen);
        Assert.Contains("RaidCard(Clone)[0]/Buy/Price: 1\n", screen);
    }
}
