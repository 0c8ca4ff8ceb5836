/*
 * Drives the inventory, its upgrade and effect panels, the skills tab and the skill-support shop
 * through scripted taps. It then checks the rendered screen text and the shared static game state.
 * Each test seeds WaveController.items, the characters' equipped slots in liecs and DataString
 * balances before opening a panel, because the panels read that state when they open. The Gear and
 * Stack helpers build the two item shapes the bag holds: equipment with fixed stats and upgrade
 * prices, and counted stacks with only a type, count and sell price. Random outcomes, such as an
 * upgrade roll or an added effect, are checked by branching on or ranging over the result.
 */
using System.Linq;
using Host;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    /// <summary>
    /// Builds an equipment item with fixed stats of 10 damage, 60 HP and 6 crit and a sell price of
    /// 20. Its upgrade price table is copied from WaveController.wc with ToArray, so changing one
    /// item's prices leaves the shared list alone.
    /// </summary>
    static Item Gear(string name, int type, int level = 1, int rare = 1, int indexSprite = 0)
    {
        return new Item { name = name, type = type, level = level, rare = rare, indexSprite = indexSprite, damage = 10, HP = 60, crithit = 6,
            pricesell = 20, priceUpgrade = WaveController.wc.priceUpgradeWeaponArmor.ToArray() };
    }

    /// <summary>
    /// Builds a stacked item with only its type, count, sprite index and a sell price of 15 set, so
    /// selling 3 of a stack of 5 yields 3 × 15 = 45 coins.
    /// </summary>
    static Item Stack(int type, int number, int indexSprite = 0)
    {
        return new Item { type = type, number = number, indexSprite = indexSprite, pricesell = 15 };
    }

    [Fact]
    public void TheInventoryShowsSlotsLocksEquippedItemsAndStatsAndTheSelectedItemsInfo()
    {
        // With an empty bag and nothing selected, the info button warns SELECT ONE. The inventory
        // is then exited before the items are seeded, because the bag is read when the panel
        // opens.
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowInfoItem 0");
        Assert.Contains("Warning/Message: SELECT ONE\n", screen);
        Run("Menu.BtnExitInventory");

        WaveController.items.Add(Gear("Fronze Fist", 0, level: 2));
        WaveController.items.Add(Stack(7, 4, indexSprite: 1));
        // Puts the armor straight into slot 1 of the first character, so the Equipped/Armor view
        // and the stat totals include it without going through the equip flow.
        WaveController.liecs[0].itemSelectedChar[1] = Gear("Fronze Armor", 5, level: 3);
        Run("Inventory.SetActive true");
        // Equipment shows its level in the slot's number field while a stack shows its count; the
        // type-7 stack with sprite index 1 uses the sprite named Silver.
        Assert.Contains("Inventory/Bag/Page0/Slot0/Icon/Number: Lv.2\n", screen);
        Assert.Contains("Inventory/Bag/Page0/Slot1/Icon/Number: 4\n", screen);
        Assert.Equal("Silver", Player.Find("Slot1/Icon").GetComponent<Image>().sprite.name);
        Assert.Contains("Inventory/Equipped/Armor/Level: Lv.3\n", screen);
        Assert.Contains("Inventory/Name: Dragon Fist Lv.1\n", screen);
        Assert.Contains("Inventory/Stats/Hp: 330\n", screen);
        Assert.Contains("Inventory/Stats/CritHit: 51%\n", screen);
        // No slot on the first page is locked. The second page starts at Slot8, the first locked
        // slot when eight are open, and the page counter reads 2 of 6.
        Assert.False(OnScreen("Lock"));
        Run("Inventory.BtnChangePage 0");
        Assert.Contains("Inventory/Bag/Page1/Slot8/Lock: LOCKED\n", screen);
        Assert.Contains("Inventory/Bag/Page: 2/6\n", screen);
        // BtnChangePage 1 steps back to the first page.
        Run("Inventory.BtnChangePage 1");

        // With no explicit selection the first slot is used, so the info box shows the Fronze
        // Fist's damage of 10.
        Run("Inventory.BtnShowInfoItem 0");
        Assert.Contains("Inventory/ItemInfo/Box/Name: Fronze Fist\n", screen);
        Assert.Contains("Inventory/ItemInfo/Box/Damage: 10\n", screen);
        // Argument 1 closes the info box. Selecting the stack and reopening the box shows the
        // material description and hides the damage row, which only equipment fills.
        Run("Inventory.BtnShowInfoItem 1");
        Run("Slot1.SelectSlot");
        Run("Inventory.BtnShowInfoItem 0");
        Assert.Contains("Box/Description: You can use Material to upgrade level of your equipment\n", screen);
        Assert.False(OnScreen("Box/Damage"));
        Assert.DoesNotContain("! ", screen);
    }

    /// <summary>
    /// The eight open slots become twelve. The confirm offers four slots for 29 diamonds, paying
    /// leaves 0, Slot11 opens, Slot12 stays locked and the confirm closes after SUCCESS.
    /// </summary>
    [Fact]
    public void FourSlotsAreUnlockedFor29Diamonds()
    {
        DataString.diamond = 29;
        Run("Inventory.SetActive true");
        Run("Inventory.BtnChangePage 0");
        Run("Slot8.SelectSlot");
        Assert.Contains("UnlockConfirm/Text: DO YOU WANT TO UNLOCK 4 SLOTS WITH 29 DIAMOND\n", screen);
        Run("Inventory.BtnConfirmUnlock 0");
        Assert.Contains("Warning/Message: SUCCESS\n", screen);
        Assert.Contains("Menu/Diamond: 0\n", screen);
        Assert.Equal(12, DataString.numberslotUnblock);
        Assert.False(OnScreen("Slot11/Lock"));
        Assert.Contains("Slot12/Lock: LOCKED\n", screen);
        Assert.False(OnScreen("UnlockConfirm"));
    }

    /// <summary>
    /// Bag order matters here: the first fist sits at Slot0, the spear at Slot1 and the second fist
    /// at Slot2. The spear is refused for the first character, and no confirm is shown.
    /// </summary>
    [Fact]
    public void AWeaponIsEquippedOnlyOnItsOwnCharacterAndReplacesTheEquippedOne()
    {
        Item first = Gear("Fronze Fist", 0), spear = Gear("Fronze Spear", 1), second = Gear("Fire Dragon's Fist", 0, indexSprite: 3);
        WaveController.items.AddRange(new[] { first, spear, second });
        Run("Inventory.SetActive true");
        Run("Slot1.SelectSlot");
        Run("Inventory.BtnShowConfirmSelectItem 0");
        Assert.Contains("Warning/Message: THE CHARACTER CAN NOT EQUIP THIS EQUIPMENT\n", screen);
        Assert.False(OnScreen("EquipConfirm"));

        // Equipping moves the fist out of the bag, so the second fist moves up to Slot1 for the
        // next step.
        Run("Slot0.SelectSlot");
        Run("Inventory.BtnShowConfirmSelectItem 0");
        Assert.Contains("EquipConfirm/Text: DO YOU WANT TO EQUIP THIS EQUIPMENT?\n", screen);
        Run("Inventory.BtnConfirmSelectItem");
        Assert.Same(first, WaveController.liecs[0].itemSelectedChar[0]);
        Assert.Contains("Inventory/Equipped/Weapon/Level: Lv.1\n", screen);
        // The Damage stat reads 28 with the 10-damage fist equipped.
        Assert.Contains("Inventory/Stats/Damage: 28\n", screen);

        // Equipping over an occupied slot warns that the current item is destroyed. Afterward the
        // first fist is gone from both the slot and the bag, leaving only the spear.
        Run("Slot1.SelectSlot");
        Run("Inventory.BtnShowConfirmSelectItem 0");
        Assert.Contains("EquipConfirm/Text: DO YOU WANT TO CHANGE EQUIPMENT. CURRENT EQUIPMENT WILL BE DESTROY AND REPLACE BY NEW EQUIPMENT?\n", screen);
        Run("Inventory.BtnConfirmSelectItem");
        Assert.Same(second, WaveController.liecs[0].itemSelectedChar[0]);
        Assert.Equal(new[] { spear }, WaveController.items);

        // BtnChangeChar 0 moves to the next character, whose weapon slot takes the spear now at
        // Slot0; BtnChangeChar 1 moves back.
        Run("Inventory.BtnChangeChar 0");
        Assert.Contains("Inventory/Name: Silver Thunder Lv.1\n", screen);
        Run("Slot0.SelectSlot");
        Run("Inventory.BtnShowConfirmSelectItem 0");
        Run("Inventory.BtnConfirmSelectItem");
        Assert.Same(spear, WaveController.liecs[1].itemSelectedChar[0]);
        Assert.Contains("Inventory/Equipped/Weapon/Level: Lv.1\n", screen);
        Run("Inventory.BtnChangeChar 1");
        Assert.Contains("Inventory/Name: Dragon Fist Lv.1\n", screen);
    }

    /// <summary>
    /// While the upgrade panel is open the shop button does nothing. BtnShowUpgradePanel 1 closes
    /// the panel, after which the shop opens on its character tab and the inventory closes.
    /// </summary>
    [Fact]
    public void TheShopButtonOpensTheShopsCharactersUnlessTheUpgradePanelIsOpen()
    {
        WaveController.items.Add(Gear("Fronze Fist", 0));
        Run("Inventory.SetActive true");
        Run("Slot0.SelectSlot");
        Run("Inventory.BtnShowUpgradePanel 0");
        Run("Inventory.BtnShowShop");
        Assert.True(OnScreen("Inventory/UpgradePanel/Name: Fronze Fist"));
        Assert.False(OnScreen("Shop/"));

        Run("Inventory.BtnShowUpgradePanel 1");
        Run("Inventory.BtnShowShop");
        Assert.Contains("Shop/Characters/Name: Dragon Fist Lv.1\n", screen);
        Assert.False(OnScreen("Inventory/"));
    }

    /// <summary>
    /// Armor of level 2 and rare 2 sells whole for 80 with no amount slider, and the coin total of
    /// 380 implies the run started with 300. The five-stack then sells by the slider: 3 × 15 = 45
    /// coins, 380 + 45 = 425, and 5 - 3 = 2 stay in Slot0.
    /// </summary>
    [Fact]
    public void EquipmentSellsWholeAndAStackByTheSlider()
    {
        WaveController.items.Add(Gear("Fronze Armor", 5, level: 2, rare: 2));
        WaveController.items.Add(Stack(8, 5));
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowPanelSell 0");
        Assert.Contains("SellConfirm/Coins: 80\n", screen);
        Assert.False(OnScreen("SellConfirm/Amount"));
        Run("Inventory.BtnSellItem");
        Assert.Contains("Menu/Coin: 380\n", screen);

        Run("Inventory.BtnShowPanelSell 0");
        Run("Inventory.DragSlide 3");
        Assert.Contains("SellConfirm/Amount/Number: 3\n", screen);
        Assert.Contains("SellConfirm/Coins: 45\n", screen);
        Run("Inventory.BtnSellItem");
        Assert.Contains("Menu/Coin: 425\n", screen);
        Assert.Contains("Slot0/Icon/Number: 2\n", screen);
    }

    /// <summary>
    /// Bag order is the fist, a two-stack at sprite index 2 counted under Gold, a three-stack of
    /// type 9 counted under Gem, and a level-3 fire fist.
    /// </summary>
    [Fact]
    public void AnUpgradeSpendsCoinsAndAMaterialAndSucceedsOrFailsAndGemsRaiseTheRarity()
    {
        DataString.coin = 1000;
        Item fist = Gear("Fronze Fist", 0), fire = Gear("Fire Dragon's Fist", 0, level: 3, indexSprite: 3);
        WaveController.items.AddRange(new[] { fist, Stack(7, 2, indexSprite: 2), Stack(9, 3), fire });
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowUpgradePanel 0");
        Assert.Contains("UpgradePanel/Upgrade/Price: 100\n", screen);
        // Selecting material 2 sets the rate to 75%. The upgrade then charges the 100 coins and
        // one Gold whether it succeeds or fails, so the branch below checks only the
        // level-dependent part.
        Run("UpgradePanel.BtnSelectMaterial 2");
        Assert.Contains("UpgradePanel/Rate: CURRENT RATE 75%\n", screen);
        Run("UpgradePanel.BtnUpgrade");
        Assert.Contains("Menu/Coin: 900\n", screen);
        Assert.Contains("Materials/Gold/Count: 1/1\n", screen);
        // The roll is random. On success, level 2 raises damage from 10 to 11, shows the new level
        // and turns the Fx on; on failure, a FAIL warning leaves level 1 and 10 damage.
        if (fist.level == 2)
        {
            Assert.Equal((11, 3), (fist.damage, fist.combo));
            Assert.Contains("UpgradePanel/Level: Lv.2\n", screen);
            Assert.True(Player.Find("UpgradePanel/Fx").activeSelf);
        }
        else
        {
            Assert.Contains("Warning/Message: FAIL\n", screen);
            Assert.Equal((1, 10.0), (fist.level, fist.damage));
        }
        // The upgrade Fx is off again after 1.1 seconds, and argument 1 closes the panel.
        Run("wait 1.1");
        Assert.False(Player.Find("UpgradePanel/Fx").activeSelf);
        Run("Inventory.BtnShowUpgradePanel 1");

        // At level 3 and rare 1 the next step is a rarity upgrade. It needs 2 of the 3 gems, rolls
        // at 100% and costs 200 (900 to 700). Rare goes from 1 to 2 while the level stays 3, the
        // sprite index steps from 3 to 4, and the icon's sprite name becomes the item name with
        // the new rare appended.
        Run("Slot3.SelectSlot");
        Run("Inventory.BtnShowUpgradePanel 0");
        Assert.Contains("UpgradePanel/Next: Upgrade To Rare\n", screen);
        Assert.Contains("Materials/Gem/Count: 2/3\n", screen);
        Assert.Contains("UpgradePanel/Rate: CURRENT RATE 100%\n", screen);
        Run("UpgradePanel.BtnUpgrade");
        Assert.Equal((2, 3, 4), (fire.rare, fire.level, fire.indexSprite));
        Assert.Contains("Menu/Coin: 700\n", screen);
        Assert.Contains("UpgradePanel/Next: UPGRADDE TO LEVEL 4\n", screen);
        Assert.Equal("Fire Dragon's Fist2", Player.Find("UpgradePanel/Icon").GetComponent<Image>().sprite.name);
    }

    /// <summary>
    /// The necklace at Slot0 cannot take an effect. The fist costs 500 of the 600 coins and 2 of
    /// the 3 scrolls, leaving 100 coins and a one-scroll stack at Slot2. The effect lands in the
    /// range 1 to 6, and its name is read from DataString.EFFECTNAME at effect - 1.
    /// </summary>
    [Fact]
    public void AnEffectIsAddedToAWeaponForCoinsAndScrollsOnly()
    {
        DataString.coin = 600;
        Item fist = Gear("Fronze Fist", 0);
        WaveController.items.AddRange(new[] { Gear("Fronze Necklace", 6), fist, Stack(8, 3) });
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowAddEffectPanel 0");
        Assert.Contains("Warning/Message: CAN NOT ADD EFFECT THIS ITEM\n", screen);
        Run("wait 1.1");

        Run("Slot1.SelectSlot");
        Run("Inventory.BtnShowAddEffectPanel 0");
        Assert.Contains("EffectPanel/Effect: NONE\n", screen);
        Assert.Contains("EffectPanel/Scrolls: 2/3\n", screen);
        Assert.Contains("EffectPanel/Coins: 500/600\n", screen);
        Run("EffectPanel.BtnAddEffect");
        Assert.InRange(fist.effect, 1, 6);
        Assert.Contains("EffectPanel/Effect: " + DataString.EFFECTNAME[fist.effect - 1] + "\n", screen);
        Assert.Contains("Menu/Coin: 100\n", screen);
        Assert.Contains("Slot2/Icon/Number: 1\n", screen);
    }

    /// <summary>
    /// Character 1's skills tab hides the bag. Skill1 costs 500 to reach level 2 and 1000 to reach
    /// level 3, taking coins from 2000 to 1500 to 500. At level 3 the price row is hidden, and the
    /// check reads that skill at WaveController.activeSkills[6].
    /// </summary>
    [Fact]
    public void ActiveSkillsAreUpgradedWithCoinsUpToLevel3AndTheSpecialAbilityIsShown()
    {
        DataString.coin = 2000;
        DataString.currentChar = 1;
        Run("Inventory.SetActive true");
        Run("Inventory.ChangeTab 1");
        Assert.False(OnScreen("Inventory/Bag"));
        Assert.Contains("SkillsPanel/Name: Thunder Combo\n", screen);
        Run("Skill1.Select");
        Assert.Contains("SkillsPanel/Name: Thunder Dash\n", screen);
        Assert.Contains("SkillsPanel/Info: Dash forward like lightning.\n", screen);
        Assert.Contains("SkillsPanel/Upgrade/Price: 500\n", screen);
        Run("SkillsPanel.Upgrade");
        Assert.Contains("SkillsPanel/Skill1/Level: Lv.2\n", screen);
        Assert.Contains("SkillsPanel/Upgrade/Price: 1000\n", screen);
        Assert.Contains("Menu/Coin: 1500\n", screen);
        Run("wait 1.1");
        Run("SkillsPanel.Upgrade");
        Assert.Equal((3, 500), (WaveController.activeSkills[6].level, DataString.coin));
        Assert.False(OnScreen("SkillsPanel/Upgrade/Price"));

        Run("SkillsPanel.ClickSpecialAbility");
        Assert.Contains("SkillsPanel/Info: DECREASES 15% SPECIAL SKILL’S COOLDOWN TIME.\n", screen);
    }

    /// <summary>
    /// With 10 missions passed, support 4 stays locked behind mission 15 and its buy is refused.
    /// Support 0 costs 300 (500 to 200). Supports 1 to 3 are marked as bought beforehand, so four
    /// supports can be toggled.
    /// </summary>
    [Fact]
    public void SkillSupportsAreBoughtOnceUnlockedAndUpToThreeSelected()
    {
        DataString.missionpass = 10;
        DataString.coin = 500;
        WaveController.skillsupports[1].buy = WaveController.skillsupports[2].buy = WaveController.skillsupports[3].buy = 1;
        Run("Shop.Display 0");
        Run("Shop.Display 4");
        Assert.Contains("Support4/Lock/Text: PASS MISSION 15\n", screen);
        Run("Support4.Buy");
        Assert.Contains("Warning/Message: YOU MUST PASS MISSION REQUIRE TO UNLOCK\n", screen);
        Run("wait 1.1");
        Run("Support0.Buy");
        Assert.Contains("Menu/Coin: 200\n", screen);
        Assert.Equal(1, WaveController.skillsupports[0].buy);

        Run("Support0.Select");
        Run("Support1.Select");
        Run("Support2.Select");
        Assert.Equal("Selected", Player.Find("Support2/Select").GetComponent<Image>().sprite.name);
        // A fourth selection is refused. Deselecting support 1 frees a place, and the selected
        // list keeps the order of selection: 0, 2, then 3.
        Run("Support3.Select");
        Assert.Contains("Warning/Message: YOU ONLY CAN SELECT 3 SKILL\n", screen);
        Run("Support1.Select");
        Run("Support3.Select");
        Assert.Equal(new[] { 0, 2, 3 }, WaveController.skillsupportselected);
    }

    /// <summary>
    /// 28 diamonds is one short of the 29 needed. Slot12 lies beyond the next four and opens no
    /// confirm. Slot8 does open one, but confirming changes neither the diamonds nor the eight open
    /// slots, and the confirm stays up until argument 1 closes it.
    /// </summary>
    [Fact]
    public void WithoutEnoughDiamondsNoSlotIsUnlockedAndOnlyTheNextFourOfferIt()
    {
        DataString.diamond = 28;
        Run("Inventory.SetActive true");
        Run("Inventory.BtnChangePage 0");
        Run("Slot12.SelectSlot");
        Assert.False(OnScreen("UnlockConfirm"));
        Run("Slot8.SelectSlot");
        Run("Inventory.BtnConfirmUnlock 0");
        Assert.Equal((28, 8), (DataString.diamond, DataString.numberslotUnblock));
        Assert.Contains("Slot8/Lock: LOCKED\n", screen);
        Assert.True(OnScreen("UnlockConfirm/Text"));
        Run("Inventory.BtnConfirmUnlock 1");
        Assert.False(OnScreen("UnlockConfirm"));
    }

    /// <summary>
    /// Trying the 100-coin upgrade with 50 coins warns NOT ENOUGH and leaves the material count,
    /// coins and level unchanged. A level-12 armor shows MAX and a material stack cannot be
    /// upgraded, and neither opens the panel.
    /// </summary>
    [Fact]
    public void AnUpgradeIsRefusedWithoutCoinsAtLevel12AndForAMaterial()
    {
        DataString.coin = 50;
        Item bronze = Stack(7, 1);
        WaveController.items.AddRange(new[] { Gear("Fronze Fist", 0), Gear("Fronze Armor", 5, level: 12), bronze });
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowUpgradePanel 0");
        Run("UpgradePanel.BtnUpgrade");
        Assert.Contains("Warning/Message: NOT ENOUGH\n", screen);
        Assert.Equal((1, 50, 1), (bronze.number, DataString.coin, WaveController.items[0].level));
        Run("Inventory.BtnShowUpgradePanel 1");

        Run("Slot1.SelectSlot");
        Run("Inventory.BtnShowUpgradePanel 0");
        Assert.Contains("Warning/Message: MAX\n", screen);
        Run("Slot2.SelectSlot");
        Run("Inventory.BtnShowUpgradePanel 0");
        Assert.Contains("Warning/Message: CAN NOT UPGRADE THIS ITEM\n", screen);
        Assert.False(OnScreen("UpgradePanel"));
    }

    /// <summary>
    /// The first effect takes 2 of the 4 scrolls, leaving 2 of 2, and its Fx turns off after 1.1
    /// seconds so a second effect can be added. The second effect takes the last two scrolls and
    /// the remaining 500 coins, and both emptied stacks are removed so only the fist stays.
    /// </summary>
    [Fact]
    public void TheAddEffectGoesOffAfterPlayingSoASecondEffectCanBeAdded()
    {
        DataString.coin = 1000;
        Item fist = Gear("Fronze Fist", 0);
        WaveController.items.AddRange(new[] { fist, Stack(8, 1), Stack(8, 3) });
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowAddEffectPanel 0");
        Run("EffectPanel.BtnAddEffect");
        Assert.Contains("EffectPanel/Scrolls: 2/2\n", screen);
        Assert.True(Player.Find("EffectPanel/Fx").activeSelf);
        Run("wait 1.1");
        Assert.False(Player.Find("EffectPanel/Fx").activeSelf);
        Run("EffectPanel.BtnAddEffect");
        Assert.Contains("Menu/Coin: 0\n", screen);
        Assert.Equal(new[] { fist }, WaveController.items);
        Assert.Contains("EffectPanel/Scrolls: 2/0\n", screen);
    }

    /// <summary>
    /// The material at Slot0 cannot be equipped. Clicking the equipped armor with ClickItemSelected
    /// 1 clears the bag selection, so selling warns SELECT ONE and equipping opens nothing. The
    /// info box still shows the armor's 60 HP, and the bag keeps both items.
    /// </summary>
    [Fact]
    public void AMaterialCannotBeEquippedAndAnEquippedItemIsNeitherSoldNorEquippedAgain()
    {
        WaveController.items.AddRange(new[] { Stack(7, 3), Gear("Fronze Spear", 1) });
        WaveController.liecs[0].itemSelectedChar[1] = Gear("Fronze Armor", 5);
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowConfirmSelectItem 0");
        Assert.Contains("Warning/Message: CAN NOT EQUIP THIS ITEM\n", screen);

        Run("Inventory.ClickItemSelected 1");
        Run("Inventory.BtnShowPanelSell 0");
        Assert.Contains("Warning/Message: SELECT ONE\n", screen);
        Run("Inventory.BtnShowConfirmSelectItem 0");
        Assert.False(OnScreen("SellConfirm") || OnScreen("EquipConfirm"));
        Run("Inventory.BtnShowInfoItem 0");
        Assert.Contains("ItemInfo/Box/Hp: 60\n", screen);
        Assert.Equal(2, WaveController.items.Count);
    }

    /// <summary>
    /// Gems are drawn across stacks in bag order. The fist's upgrade empties the two single stacks,
    /// and the level-7 rare-2 armor's upgrade takes the whole two-stack plus 2 from the
    /// three-stack. Emptied stacks are removed, the last stack moves to Slot2 with 1 left, and
    /// DataString.gem reads that 1.
    /// </summary>
    [Fact]
    public void GemsAreTakenAcrossStacksForARarityUpgrade()
    {
        DataString.coin = 1000;
        Item fist = Gear("Fronze Fist", 0, level: 3), armor = Gear("Fronze Armor", 5, level: 7, rare: 2);
        Item two = Stack(9, 2), last = Stack(9, 3);
        WaveController.items.AddRange(new[] { fist, Stack(9, 1), Stack(9, 1), armor, two, last });
        Run("Inventory.SetActive true");
        Run("Inventory.BtnShowUpgradePanel 0");
        Run("UpgradePanel.BtnUpgrade");
        Assert.Equal(new[] { fist, armor, two, last }, WaveController.items);
        Run("wait 1.1");
        Run("Inventory.BtnShowUpgradePanel 1");
        Run("Slot1.SelectSlot");
        Run("Inventory.BtnShowUpgradePanel 0");
        Run("UpgradePanel.BtnUpgrade");
        Assert.Equal((2, 3), (fist.rare, armor.rare));
        Assert.Equal(new[] { fist, armor, last }, WaveController.items);
        Assert.Contains("Slot2/Icon/Number: 1\n", screen);
        Assert.Equal(1, DataString.gem);
    }

    /// <summary>
    /// Adding the effect uses both scrolls and removes the emptied Slot0, so the fist moves up and
    /// nothing is selected; equipping then warns SELECT ONE. The second character shows its own
    /// Damage 33 and Hp 280 with its rare-2 spear, and its weapon glow is on.
    /// </summary>
    [Fact]
    public void ASlotEmptiedByAnEffectWarnsOnEquipAndAnotherHeroShowsItsOwnStats()
    {
        DataString.coin = 500;
        WaveController.items.AddRange(new[] { Stack(8, 2), Gear("Fronze Fist", 0) });
        WaveController.liecs[1].itemSelectedChar[0] = Gear("Fronze Spear", 1, rare: 2);
        Run("Inventory.SetActive true");
        Run("Slot1.SelectSlot");
        Run("Inventory.BtnShowAddEffectPanel 0");
        Run("EffectPanel.BtnAddEffect");
        Run("Inventory.BtnShowAddEffectPanel 1");
        Run("Inventory.BtnShowConfirmSelectItem 0");
        Assert.Contains("Warning/Message: SELECT ONE\n", screen);

        Run("Inventory.BtnChangeChar 0");
        Assert.Contains("Inventory/Stats/Damage: 33\n", screen);
        Assert.Contains("Inventory/Stats/Hp: 280\n", screen);
        Assert.True(Player.Find("Inventory/Chars/SilverThunder/WeaponGlow").activeSelf);
    }
}
