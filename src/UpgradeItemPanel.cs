/*
 * Runs an item-upgrade panel for the inventory's selected item,
 * MenuController.mc.InventoryPanel.itemselectforChange. It counts the bronze, silver, gold and gem
 * stacks in WaveController.items, then spends them together with coins on upgrade attempts.
 * Display opens the panel: it rescans the materials, resets the chosen material to bronze and
 * draws the stat rows. BtnSelectMaterial changes the material, and with it the success chance held
 * in cer. BtnUpgrade calls UpgradeFunc, which either rolls a chance-based level-up through LevelUp
 * or, at the gate levels, spends gems for a certain rarity upgrade and re-picks the sprite with
 * DisplayAgainSprite. The material totals live in static DataString counters shared with the rest
 * of the game, so each spend lowers a counter and a stack count together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every method reads and writes the same selected item through
/// MenuController.mc.InventoryPanel.itemselectforChange. The panel therefore always reflects
/// whichever item that field holds at the moment of the call, and it keeps no copy of the item's
/// values of its own.
/// </summary>
public class UpgradeItemPanel : MonoBehaviour
{
    /// <summary>
    /// Stat rows, indexed by how DisplayInfoItem uses them: 0 shows damage, 1 shows HP, 2 shows
    /// crithit and 3 shows critrate. The list needs at least four entries. Rows that do not apply
    /// to the item type are hidden rather than cleared.
    /// </summary>
    public List<Text> infos;
    /// <summary>
    /// Marker that DisplayNumbermaterial moves onto the display of the chosen material. It is
    /// hidden while a gem upgrade is pending, since no material choice applies then.
    /// </summary>
    public GameObject selectMatObj;
    /// <summary>
    /// The three metal displays and the gem display are shown as opposite sets. Which set appears
    /// depends on whether the next step is a rolled level-up or a gem rarity upgrade.
    /// </summary>
    public GameObject gemDisplay, bronzeDisplay, silverDisplay, goldDisplay;
    public Image itemImg;
    /// <summary>
    /// The material texts pair the cost of one attempt with the owned total, as "1/n" for metals
    /// and "2/n" or "4/n" for gems.
    /// </summary>
    public Text bronzeText, silverText, goldText, gemText, currentcerText, priceUpgradeText, nameitemText, levelitemText, levelnextText;
    /// <summary>
    /// The stack each material is taken from. CheckMaterialOrGemItem sets each reference to the
    /// first stack in WaveController.items that has a positive number, or to null when no stack
    /// does. UpgradeFunc decrements only the referenced stack.
    /// </summary>
    public Item itembronze, itemsilver, itemgold, itemgem;

    /// <summary>
    /// Selected material: 0 is bronze, 1 is silver and 2 is gold. Display resets it to 0 and
    /// BtnSelectMaterial sets it from its argument. A value outside 0 to 2 matches none of the
    /// branches in DisplayNumbermaterial or in UpgradeFunc's metal paths.
    /// </summary>
    int typeMaterial;
    /// <summary>
    /// cer is the success chance in percent. Only DisplayNumbermaterial writes it, as 15, 25 or 75,
    /// and UpgradeFunc reads it. ran holds the last roll, from 0 to 99. Because cer is set only on
    /// a refresh, DisplayNumbermaterial must have run for the current material before an upgrade is
    /// attempted.
    /// </summary>
    int cer, ran;

    /// <summary>
    /// Activated after a successful level-up or rarity upgrade. BtnUpgrade ignores presses while it
    /// is active, so whatever hides it again decides when the next attempt can be made.
    /// </summary>
    public GameObject upgradeeffect;

    /// <summary>
    /// Opens the panel for the currently selected item, and the order of steps matters. The scan
    /// first fills the DataString counters and the stack references that DisplayNumbermaterial
    /// prints and UpgradeFunc consumes. typeMaterial is reset before the refresh so that cer starts
    /// at 15 and the marker sits on the bronze display. The panel is activated last, after every
    /// text is set.
    /// </summary>
    public void Display()
    {
        // The sprite is looked up by item type first and indexSprite second, so indexSprite must
        // be valid within that type's itemSprite array. DisplayAgainSprite uses the same lookup
        // after a rarity change.
        itemImg.sprite = WaveController.wc.itemSprites[MenuController.mc.InventoryPanel.itemselectforChange.type].itemSprite[MenuController.mc.InventoryPanel.itemselectforChange.indexSprite];

        // Rescans on every opening so that stacks gained or removed since the last visit are
        // counted. Without it the counters and stack references could be stale or point at removed
        // items.
        CheckMaterialOrGemItem();
        typeMaterial = 0;
        DisplayNumbermaterial();

        DisplayInfoItem();

        nameitemText.text = MenuController.mc.InventoryPanel.itemselectforChange.name;
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Builds the price, the next-step label and the stat rows. Below level 12, each shown row
    /// pairs the current stat, truncated by the int cast, with the percentage the next successful
    /// LevelUp will add. The level bands and percentages here repeat those in LevelUp, so a change
    /// to one table must be made in the other. At level 12 or above, every shown row and both
    /// labels read MAX.
    /// </summary>
    void DisplayInfoItem()
    {
        if (MenuController.mc.InventoryPanel.itemselectforChange.level < 12)
        {
            // priceUpgrade is indexed by level minus one, so level 1 reads entry 0 and level 11
            // reads entry 10. The array therefore needs an entry for every level from 1 to 11, and
            // UpgradeFunc charges the same entry.
            priceUpgradeText.text = string.Empty + MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
            // The two gate cases line up with UpgradeFunc: a rare 1 item at level 3 and a rare 2
            // item at level 7 can only advance by a gem rarity upgrade. In those cases the label
            // names the new rarity instead of the next level.
            if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 1 && MenuController.mc.InventoryPanel.itemselectforChange.level == 3)
            {
                levelnextText.text = "Upgrade To Rare";
                Debug.Log("??");
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 2 && MenuController.mc.InventoryPanel.itemselectforChange.level == 7)
            {
                levelnextText.text = "Upgrade To Legendary";
                Debug.Log("??");
            }
            else
            {
                // Every other case advances by one level; for example, level 4 shows 5.
                levelnextText.text = "UPGRADDE TO LEVEL " + (MenuController.mc.InventoryPanel.itemselectforChange.level + 1);
                Debug.Log("??");
            }



            // Type 5 items show HP, crit hit and crit rate but no damage, and type 6 shows only
            // the two crit rows. Every other type shows damage and the two crit rows. LevelUp
            // still raises all four stats for every type; only the display differs.
            if (MenuController.mc.InventoryPanel.itemselectforChange.type == 5)
            {
                // The bands by current level are: below 2, 2 to 6, 7 to 9, 10, and 11. For
                // example, HP 250 at level 4 falls in the second band and displays as "250 +15%".
                if (MenuController.mc.InventoryPanel.itemselectforChange.level < 2)
                {
                    infos[1].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.HP + " +10%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +15%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +15%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 2 && MenuController.mc.InventoryPanel.itemselectforChange.level < 7)
                {
                    infos[1].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.HP + " +15%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +18%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +20%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 7 && MenuController.mc.InventoryPanel.itemselectforChange.level < 10)
                {
                    infos[1].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.HP + " +18%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +23%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +25%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 10 && MenuController.mc.InventoryPanel.itemselectforChange.level < 11)
                {
                    infos[1].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.HP + " +20%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +25%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +30%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 11 && MenuController.mc.InventoryPanel.itemselectforChange.level < 12)
                {
                    infos[1].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.HP + " +25%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +30%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +35%";
                }

                // Visibility is set on every call, after the texts. The same rows are reused
                // across item types, and a previous item may have left a different set visible.
                infos[0].gameObject.SetActive(false);
                infos[1].gameObject.SetActive(true);
                infos[2].gameObject.SetActive(true);
                infos[3].gameObject.SetActive(true);

            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.type == 6)
            {
                // Type 6 leaves the text of infos[0] and infos[1] as it was. Both rows are hidden
                // below, so stale values from a previous item are not shown.
                if (MenuController.mc.InventoryPanel.itemselectforChange.level < 2)
                {
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +15%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +15%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 2 && MenuController.mc.InventoryPanel.itemselectforChange.level < 7)
                {
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +18%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +20%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 7 && MenuController.mc.InventoryPanel.itemselectforChange.level < 10)
                {
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +23%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +25%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 10 && MenuController.mc.InventoryPanel.itemselectforChange.level < 11)
                {
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +25%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +30%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 11 && MenuController.mc.InventoryPanel.itemselectforChange.level < 12)
                {
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +30%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +35%";
                }

                infos[0].gameObject.SetActive(false);
                infos[1].gameObject.SetActive(false);
                infos[2].gameObject.SetActive(true);
                infos[3].gameObject.SetActive(true);
            }
            else
            {


                // Default branch for every type other than 5 and 6. infos[1] is hidden here, so
                // LevelUp still raises HP on these types but the panel does not show it.
                if (MenuController.mc.InventoryPanel.itemselectforChange.level < 2)
                {
                    // Damage uses the same percentages as HP, matching LevelUp, which raises both
                    // at the same rate in each band.
                    infos[0].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.damage + " +10%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +15%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +15%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 2 && MenuController.mc.InventoryPanel.itemselectforChange.level < 7)
                {
                    infos[0].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.damage + " +15%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +18%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +20%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 7 && MenuController.mc.InventoryPanel.itemselectforChange.level < 10)
                {
                    infos[0].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.damage + " +18%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +23%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +25%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 10 && MenuController.mc.InventoryPanel.itemselectforChange.level < 11)
                {
                    infos[0].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.damage + " +20%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +25%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +30%";
                }
                else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 11 && MenuController.mc.InventoryPanel.itemselectforChange.level < 12)
                {
                    infos[0].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.damage + " +25%";
                    infos[2].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + " +30%";
                    infos[3].text = (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + " +35%";
                }
                infos[0].gameObject.SetActive(true);
                infos[1].gameObject.SetActive(false);
                infos[2].gameObject.SetActive(true);
                infos[3].gameObject.SetActive(true);
            }
        }
        else
        {
            // Level 12 and above is the cap. BtnUpgrade refuses to call UpgradeFunc at this level,
            // so these labels only need to report the cap.
            levelnextText.text = "MAX";
            priceUpgradeText.text = "MAX";

            // Same row sets as the upgradeable branch, with every value replaced by MAX.
            if (MenuController.mc.InventoryPanel.itemselectforChange.type == 5)
            {
                infos[1].text = "MAX";
                infos[2].text = "MAX";
                infos[3].text = "MAX";
                infos[0].gameObject.SetActive(false);
                infos[1].gameObject.SetActive(true);
                infos[2].gameObject.SetActive(true);
                infos[3].gameObject.SetActive(true);
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.type == 6)
            {
                infos[2].text = "MAX";
                infos[3].text = "MAX";
                infos[0].gameObject.SetActive(false);
                infos[1].gameObject.SetActive(false);
                infos[2].gameObject.SetActive(true);
                infos[3].gameObject.SetActive(true);
            }
            else
            {
                infos[0].text = "MAX";
                infos[2].text = "MAX";
                infos[3].text = "MAX";
                infos[0].gameObject.SetActive(true);
                infos[1].gameObject.SetActive(false);
                infos[2].gameObject.SetActive(true);
                infos[3].gameObject.SetActive(true);
            }
        }

        // Written after both branches, so the level label stays current, including right after
        // LevelUp raises the level.
        levelitemText.text = "Lv." + MenuController.mc.InventoryPanel.itemselectforChange.level;
    }

    /// <summary>
    /// Refreshes the material counts, shows either the metal or the gem displays, and sets cer from
    /// the chosen material. The mode follows the same gates as UpgradeFunc: rare 1 at level 3 and
    /// rare 2 at level 7 need gems, and every other case spends a metal with a chance. For an item
    /// whose rare is not 1, 2 or 3, none of the displays or cer change.
    /// </summary>
    void DisplayNumbermaterial()
    {

        // Each attempt costs one unit of the chosen metal, so the text reads cost over owned
        // total; with 4 bronze in stock it shows "1/4".
        bronzeText.text = "1/" + DataString.bronze;
        silverText.text = "1/" + DataString.silver;
        goldText.text = "1/" + DataString.gold;

        // Rarity decides whether a gem gate exists at all: rare 1 and rare 2 each have one gate
        // level, while rare 3 has none.
        if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 1)
        {
            // Any level except the gate level uses metals. The same holds for rare 2 below, with
            // level 7 as its gate.
            if (MenuController.mc.InventoryPanel.itemselectforChange.level != 3)
            {
                goldDisplay.SetActive(true);
                silverDisplay.SetActive(true);
                bronzeDisplay.SetActive(true);
                gemDisplay.SetActive(false);
                // The rate table is 15% for bronze, 25% for silver and 75% for gold. A
                // typeMaterial outside 0 to 2 leaves cer and the marker at the last valid
                // selection.
                if (typeMaterial == 0)
                {
                    cer = 15;
                    selectMatObj.transform.position = bronzeDisplay.transform.position;
                }
                else if (typeMaterial == 1)
                {
                    cer = 25;
                    selectMatObj.transform.position = silverDisplay.transform.position;
                }
                else if (typeMaterial == 2)
                {
                    cer = 75;
                    selectMatObj.transform.position = goldDisplay.transform.position;
                }
                // For example, choosing silver displays "CURRENT RATE 25%".
                currentcerText.text = "CURRENT RATE " + cer + "%";
                selectMatObj.gameObject.SetActive(true);
            }
            else
            {
                // The rare 1 gate costs 2 gems, matching the loop count and the DataString.gem >=
                // 2 check in UpgradeFunc.
                gemText.text = "2/" + DataString.gem;
                goldDisplay.SetActive(false);
                silverDisplay.SetActive(false);
                bronzeDisplay.SetActive(false);
                gemDisplay.SetActive(true);
                // The marker is hidden because no metal choice applies. The gem upgrade never
                // rolls, which is why the rate text is fixed at 100%.
                selectMatObj.gameObject.SetActive(false);
                currentcerText.text = "CURRENT RATE 100%";
            }

        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 2)
        {
            // rare 2 items use metals at every level except 7.
            if (MenuController.mc.InventoryPanel.itemselectforChange.level != 7)
            {
                goldDisplay.SetActive(true);
                silverDisplay.SetActive(true);
                bronzeDisplay.SetActive(true);
                gemDisplay.SetActive(false);
                if (typeMaterial == 0)
                {
                    cer = 15;
                    selectMatObj.transform.position = bronzeDisplay.transform.position;
                }
                else if (typeMaterial == 1)
                {
                    cer = 25;
                    selectMatObj.transform.position = silverDisplay.transform.position;
                }
                else if (typeMaterial == 2)
                {
                    cer = 75;
                    selectMatObj.transform.position = goldDisplay.transform.position;
                }
                currentcerText.text = "CURRENT RATE " + cer + "%";
                selectMatObj.gameObject.SetActive(true);
            }
            else
            {
                // The rare 2 gate costs 4 gems, matching UpgradeFunc's loop of four and its
                // DataString.gem >= 4 check.
                gemText.text = "4/" + DataString.gem;
                goldDisplay.SetActive(false);
                silverDisplay.SetActive(false);
                bronzeDisplay.SetActive(false);
                gemDisplay.SetActive(true);
                selectMatObj.gameObject.SetActive(false);
                currentcerText.text = "CURRENT RATE 100%";
            }

        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 3)
        {

            // rare 3 items have no gem gate, so metals are shown at every level up to the cap.
            goldDisplay.SetActive(true);
            silverDisplay.SetActive(true);
            bronzeDisplay.SetActive(true);
            gemDisplay.SetActive(false);
            if (typeMaterial == 0)
            {
                cer = 15;
                selectMatObj.transform.position = bronzeDisplay.transform.position;
            }
            else if (typeMaterial == 1)
            {
                cer = 25;
                selectMatObj.transform.position = silverDisplay.transform.position;
            }
            else if (typeMaterial == 2)
            {
                cer = 75;
                selectMatObj.transform.position = goldDisplay.transform.position;
            }
            // Written on every refresh, so the rate text follows the latest material choice.
            currentcerText.text = "CURRENT RATE " + cer + "%";
            selectMatObj.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Rebuilds the shared material totals and the stack references from scratch. Type 7 items are
    /// metals, told apart by indexSprite (0 bronze, 1 silver, 2 gold), and type 9 items are gems.
    /// Each total adds the number of every matching stack, while the reference keeps only the first
    /// stack with a positive number. With bronze stacks of 0 and 3 in that order, the total is 3
    /// and itembronze is the second stack. UpgradeFunc calls this again whenever it removes an
    /// emptied stack, which moves the reference to the next non-empty stack or to null.
    /// </summary>
    void CheckMaterialOrGemItem()
    {
        // Cleared first, so a material with no non-empty stack left ends up null, which
        // UpgradeFunc treats as not enough.
        itembronze = null;
        itemsilver = null;
        itemgold = null;
        itemgem = null;

        // Reset before summing, since the loop only adds. Skipping the reset would inflate the
        // totals on every rescan.
        DataString.bronze = 0;
        DataString.silver = 0;
        DataString.gold = 0;
        DataString.gem = 0;
        // Walks the whole list, and its order decides which stack of a kind is consumed first.
        for (int i = 0; i < WaveController.items.Count; i++)
        {
            // A type 7 item whose indexSprite is not 0, 1 or 2 is counted under none of the
            // metals.
            if (WaveController.items[i].type == 7)
            {
                if (WaveController.items[i].indexSprite == 0)
                {
                    DataString.bronze += WaveController.items[i].number;
                    // The null check keeps the earliest non-empty stack; later stacks of the same
                    // metal only add to the total.
                    if (WaveController.items[i].number > 0 && itembronze == null)
                    {
                        itembronze = WaveController.items[i];
                    }
                }
                else if (WaveController.items[i].indexSprite == 1)
                {
                    DataString.silver += WaveController.items[i].number;
                    if (WaveController.items[i].number > 0 && itemsilver == null)
                    {
                        itemsilver = WaveController.items[i];
                    }
                }
                else if (WaveController.items[i].indexSprite == 2)
                {
                    DataString.gold += WaveController.items[i].number;
                    if (WaveController.items[i].number > 0 && itemgold == null)
                    {
                        itemgold = WaveController.items[i];
                    }
                }
            }

            // Checked separately from the type 7 branch. An item matches at most one of the two,
            // since its type is a single value.
            if (WaveController.items[i].type == 9)
            {
                DataString.gem += WaveController.items[i].number;
                // Same first-non-empty rule as the metals, applied to type 9 stacks whatever their
                // indexSprite.
                if(WaveController.items[i].number > 0 && itemgem == null)
                {
                    itemgem = WaveController.items[i];
                }
            }
        }
    }
    /// <summary>
    /// Applies one successful level step to the selected item. The percentages are chosen by the
    /// level before the increment, in the same bands DisplayInfoItem shows, so the "+n%" on screen
    /// is what gets applied. For example, HP 200 at level 1 gains 200 / 100 * 10 = 20 and becomes
    /// 220, and the level becomes 2. Afterwards the method sets combo for types up to 4, may grant
    /// an achievement, and asks the inventory panel to redraw the item detail.
    /// </summary>
    void LevelUp()
    {

        if (MenuController.mc.InventoryPanel.itemselectforChange.level < 2)
        {

            // Each stat grows by a fraction of its own current value, so growth compounds across
            // levels, and a stat that is 0 stays 0.
            MenuController.mc.InventoryPanel.itemselectforChange.HP += (MenuController.mc.InventoryPanel.itemselectforChange.HP / 100 * 10);
            MenuController.mc.InventoryPanel.itemselectforChange.damage += (MenuController.mc.InventoryPanel.itemselectforChange.damage / 100 * 10);
            MenuController.mc.InventoryPanel.itemselectforChange.crithit += (MenuController.mc.InventoryPanel.itemselectforChange.crithit / 100 * 15);
            MenuController.mc.InventoryPanel.itemselectforChange.critrate += (MenuController.mc.InventoryPanel.itemselectforChange.critrate / 100 * 15);

        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 2 && MenuController.mc.InventoryPanel.itemselectforChange.level < 7)
        {
            // Levels 2 to 6: HP and damage gain 15%, crit hit 18% and crit rate 20%.
            MenuController.mc.InventoryPanel.itemselectforChange.HP += (MenuController.mc.InventoryPanel.itemselectforChange.HP / 100 * 15);
            MenuController.mc.InventoryPanel.itemselectforChange.damage += (MenuController.mc.InventoryPanel.itemselectforChange.damage / 100 * 15);
            MenuController.mc.InventoryPanel.itemselectforChange.crithit += (MenuController.mc.InventoryPanel.itemselectforChange.crithit / 100 * 18);
            MenuController.mc.InventoryPanel.itemselectforChange.critrate += (MenuController.mc.InventoryPanel.itemselectforChange.critrate / 100 * 20);
        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 7 && MenuController.mc.InventoryPanel.itemselectforChange.level < 10)
        {
            // Levels 7 to 9: HP and damage gain 18%, crit hit 23% and crit rate 25%.
            MenuController.mc.InventoryPanel.itemselectforChange.HP += (MenuController.mc.InventoryPanel.itemselectforChange.HP / 100 * 18);
            MenuController.mc.InventoryPanel.itemselectforChange.damage += (MenuController.mc.InventoryPanel.itemselectforChange.damage / 100 * 18);
            MenuController.mc.InventoryPanel.itemselectforChange.crithit += (MenuController.mc.InventoryPanel.itemselectforChange.crithit / 100 * 23);
            MenuController.mc.InventoryPanel.itemselectforChange.critrate += (MenuController.mc.InventoryPanel.itemselectforChange.critrate / 100 * 25);
        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 10 && MenuController.mc.InventoryPanel.itemselectforChange.level < 11)
        {
            // Level 10: HP and damage gain 20%, crit hit 25% and crit rate 30%.
            MenuController.mc.InventoryPanel.itemselectforChange.HP += (MenuController.mc.InventoryPanel.itemselectforChange.HP / 100 * 20);
            MenuController.mc.InventoryPanel.itemselectforChange.damage += (MenuController.mc.InventoryPanel.itemselectforChange.damage / 100 * 20);
            MenuController.mc.InventoryPanel.itemselectforChange.crithit += (MenuController.mc.InventoryPanel.itemselectforChange.crithit / 100 * 25);
            MenuController.mc.InventoryPanel.itemselectforChange.critrate += (MenuController.mc.InventoryPanel.itemselectforChange.critrate / 100 * 30);
        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 11 && MenuController.mc.InventoryPanel.itemselectforChange.level < 12)
        {
            // Level 11 is the last band, and the increment below then reaches the cap of 12.
            MenuController.mc.InventoryPanel.itemselectforChange.HP += (MenuController.mc.InventoryPanel.itemselectforChange.HP / 100 * 25);
            MenuController.mc.InventoryPanel.itemselectforChange.damage += (MenuController.mc.InventoryPanel.itemselectforChange.damage / 100 * 25);
            MenuController.mc.InventoryPanel.itemselectforChange.crithit += (MenuController.mc.InventoryPanel.itemselectforChange.crithit / 100 * 30);
            MenuController.mc.InventoryPanel.itemselectforChange.critrate += (MenuController.mc.InventoryPanel.itemselectforChange.critrate / 100 * 35);
        }

        // Incremented after the stat changes; moving it above them would apply the next band's
        // percentages.
        MenuController.mc.InventoryPanel.itemselectforChange.level += 1;
        // For types up to 4, combo depends on the new level: 3 below 7, 4 from 7 to 11, and 6 at
        // 12. Types above 4 keep whatever combo they had.
        if (MenuController.mc.InventoryPanel.itemselectforChange.level < 7 && MenuController.mc.InventoryPanel.itemselectforChange.type <= 4)
        {
            MenuController.mc.InventoryPanel.itemselectforChange.combo = 3;
        }
        if (MenuController.mc.InventoryPanel.itemselectforChange.level >= 7 && MenuController.mc.InventoryPanel.itemselectforChange.level < 12 && MenuController.mc.InventoryPanel.itemselectforChange.type <= 4)
        {
            MenuController.mc.InventoryPanel.itemselectforChange.combo = 4;
        }

        // In this panel, level 12 is reached only through a successful roll, since rarity upgrades
        // leave the level unchanged. At that point a rare 3 item triggers DoArchivment with 35 and
        // 1.
        if (MenuController.mc.InventoryPanel.itemselectforChange.level == 12)
        {
            if (MenuController.mc.InventoryPanel.itemselectforChange.type <= 4)
            {
                MenuController.mc.InventoryPanel.itemselectforChange.combo = 6;
            }
            if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 3)
            {
                MenuController.mc.DoArchivment(35, 1);
            }
        }
        // Refreshes the inventory's own detail view so it shows the raised stats without being
        // reopened.
        MenuController.mc.InventoryPanel.DisplayDetail();
    }

    /// <summary>
    /// Picks indexSprite from the item's rarity and name. Sprites sit in groups of three per name,
    /// one for each rarity, so the index is three times the name's position in the checks below
    /// plus rare minus one; a name containing "Fire" gives 3, 4 or 5 for rare 1, 2 or 3. The checks
    /// run in order and the first match wins. If no listed substring is found, or rare is outside 1
    /// to 3, indexSprite keeps its old value.
    /// </summary>
    public void DisplayAgainSprite()
    {
        if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 1)
        {
            // string.Contains is case-sensitive, so the name must hold these words with exactly
            // this capitalisation.
            if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fronze"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 0;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fire"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 3;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fallen"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 6;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Darkness"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 9;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Undead"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 12;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Ragnarok"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 15;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Internal"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 18;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Chaos"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 21;
            }
        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 2)
        {
            // rare 2 uses the middle slot of each group of three.
            if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fronze"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 1;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fire"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 4;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fallen"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 7;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Darkness"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 10;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Undead"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 13;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Ragnarok"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 16;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Internal"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 19;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Chaos"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 22;
            }
        }
        else if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 3)
        {
            // rare 3 uses the last slot of each group of three.
            if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fronze"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 2;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fire"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 5;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Fallen"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 8;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Darkness"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 11;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Undead"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 14;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Ragnarok"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 17;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Internal"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 20;
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.name.Contains("Chaos"))
            {
                MenuController.mc.InventoryPanel.itemselectforChange.indexSprite = 23;
            }
        }


        // Runs even when no name matched, so the image always follows the current indexSprite.
        itemImg.sprite = WaveController.wc.itemSprites[MenuController.mc.InventoryPanel.itemselectforChange.type].itemSprite[MenuController.mc.InventoryPanel.itemselectforChange.indexSprite];
    }

    /// <summary>
    /// Performs one upgrade attempt for the selected item. On the metal paths it spends one unit of
    /// the chosen metal plus the level's coin price and rolls against cer. These paths cover rare 1
    /// at any level other than 3, rare 2 at any level other than 7, and rare 3 at every level. Rare
    /// 1 at level 3 and rare 2 at level 7 instead spend 2 or 4 gems plus coins for a certain rarity
    /// step that leaves the level unchanged. A rare outside 1 to 3, or a typeMaterial outside 0 to
    /// 2 on a metal path, does nothing at all, not even the NOT ENOUGH warning.
    /// </summary>
    public void UpgradeFunc()
    {
        
        if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 1)
        {
            if (MenuController.mc.InventoryPanel.itemselectforChange.level != 3)
            {

                // The metal branches differ only in which counter, stack reference and rate they
                // use. The same shape repeats for rare 2 and rare 3, so a change to one of the
                // nine branches must be copied to the others.
                if (typeMaterial == 0)
                {
                    // All three conditions are checked before anything is spent, so a refused
                    // attempt changes no state. The reference is only ever set to a stack with a
                    // positive number, so a null reference means no bronze is left.
                    if (itembronze != null && itembronze.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                    {
                        // The shared total and the stack count are lowered together, so the
                        // displayed "1/n" stays equal to the sum of the stacks.
                        DataString.bronze -= 1;
                        itembronze.number -= 1;
                        if (itembronze.number == 0)
                        {
                            // An emptied stack is removed from the inventory list and the scan is
                            // rerun, which points itembronze at the next non-empty bronze stack or
                            // at null.
                            WaveController.items.Remove(itembronze);
                            CheckMaterialOrGemItem();
                        }

                        // The price is read at the level before any LevelUp below, so the charge
                        // and the quest progress both use the current level's entry. Placing these
                        // after the roll would charge the next level's price on success.
                        DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                        // Reports the coins spent to daily quest 2.
                        MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);


                        // The material and coins are spent before the roll, so a failed attempt
                        // still costs them. Random.Range with int arguments excludes the upper
                        // bound, giving 0 to 99. The check ran < cer therefore succeeds on exactly
                        // cer of the 100 values, for example 0 to 14 for bronze's 15.
                        ran = Random.Range(0, 100);
                        if (ran < cer)
                        {
                            // LevelUp changes the item first, then DisplayInfoItem redraws this
                            // panel from the new level and stats.
                            LevelUp();
                            DisplayInfoItem();
                            upgradeeffect.SetActive(true);
                        }
                        else
                        {
                            // On failure only a warning is shown; the item's level and stats stay
                            // as they were.
                            MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                        }


                        // Redrawn after every attempt, so the counts reflect the spent unit and
                        // cer is set again for the current material and rarity.
                        DisplayNumbermaterial();
                        MenuController.mc.DisplayResources();

                        // The extra view is redrawn only when the item appears in the current
                        // character's itemSelectedChar list, while the full inventory list is
                        // redrawn in every case.
                        if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                        {
                            MenuController.mc.InventoryPanel.DisplayItemSelected();
                        }
                        MenuController.mc.InventoryPanel.DisplayAllItem();
                    }
                    else
                    {
                        // Shown when the stack reference is null, that stack is empty, or coins
                        // are below the price; nothing is spent.
                        MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                    }
                }
                else if (typeMaterial == 1)
                {
                    // Silver follows the bronze steps, except that the coin charge and quest
                    // report come before the empty-stack removal. Both still happen before the
                    // roll, so the outcome is the same.
                    if (itemsilver != null && itemsilver.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                    {
                        DataString.silver -= 1;
                        itemsilver.number -= 1;
                        DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                        MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                        // When the stack empties it is removed and the scan is rerun, as for
                        // bronze.
                        if (itemsilver.number == 0)
                        {
                            WaveController.items.Remove(itemsilver);
                            CheckMaterialOrGemItem();
                        }

                        ran = Random.Range(0, 100);
                        if (ran < cer)
                        {
                            LevelUp();
                            DisplayInfoItem();
                            upgradeeffect.SetActive(true);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                        }

                        DisplayNumbermaterial();
                        MenuController.mc.DisplayResources();

                        if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                        {
                            MenuController.mc.InventoryPanel.DisplayItemSelected();
                        }
                        MenuController.mc.InventoryPanel.DisplayAllItem();
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                    }
                }
                else if (typeMaterial == 2)
                {
                    // Gold is the 75% choice, and its steps match bronze.
                    if (itemgold != null && itemgold.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                    {
                        DataString.gold -= 1;
                        itemgold.number -= 1;
                        if (itemgold.number == 0)
                        {
                            WaveController.items.Remove(itemgold);
                            CheckMaterialOrGemItem();
                        }

                        DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                        MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                        ran = Random.Range(0, 100);
                        if (ran < cer)
                        {
                            LevelUp();
                            DisplayInfoItem();
                            upgradeeffect.SetActive(true);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                        }

                        DisplayNumbermaterial();
                        MenuController.mc.DisplayResources();

                        if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                        {
                            MenuController.mc.InventoryPanel.DisplayItemSelected();
                        }
                        MenuController.mc.InventoryPanel.DisplayAllItem();
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                    }
                }

            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.level == 3)
            {
                // The check uses the total over all gem stacks rather than the referenced stack
                // alone, because the gems may come from more than one stack.
                if (itemgem != null && DataString.gem >= 2 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                {
                    // Gems are taken one at a time so that an emptied stack can be removed
                    // mid-loop. With gem stacks of 1 and 5, the first pass empties the first stack
                    // and the rescan makes itemgem the second stack with a total of 5. The second
                    // pass then leaves 4.
                    for (int i = 0; i < 2; i++)
                    {
                        DataString.gem -= 1;
                        itemgem.number -= 1;
                        // The removal check runs inside the loop, so a stack is dropped as soon as
                        // it reaches zero and the next pass works on the rescanned itemgem.
                        if (itemgem.number == 0)
                        {
                            WaveController.items.Remove(itemgem);
                            CheckMaterialOrGemItem();
                        }
                    }

                    // Coins are charged at the level 3 entry of priceUpgrade, the same price
                    // DisplayInfoItem shows for this step.
                    DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                    MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                    // Rarity rises to 2 without a roll and the level stays 3, so the next attempt
                    // takes the rare 2 metal path at level 3.
                    MenuController.mc.InventoryPanel.itemselectforChange.rare = 2;
                    MenuController.mc.InventoryPanel.CheckItemEffect();
                    // Must follow the rarity change, because the sprite index is computed from the
                    // new rare value.
                    DisplayAgainSprite();
                    // Redraws with the new rarity. At rare 2 and level 3, the next-step label
                    // shows the next level instead of a rarity step.
                    DisplayInfoItem();
                    upgradeeffect.SetActive(true);
                    // With the gate passed, this switches the panel back to the metal displays and
                    // sets cer from the current typeMaterial.
                    DisplayNumbermaterial();
                    MenuController.mc.DisplayResources();
                    if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                    {
                        MenuController.mc.InventoryPanel.DisplayItemSelected();
                    }
                    MenuController.mc.InventoryPanel.DisplayAllItem();
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                }
            }
        }

        else if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 2)
        {
            // rare 2 spends metals at every level except 7, with the same steps as rare 1.
            if (MenuController.mc.InventoryPanel.itemselectforChange.level != 7)
            {
                if (typeMaterial == 0)
                {
                    if (itembronze != null && itembronze.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                    {
                        DataString.bronze -= 1;
                        itembronze.number -= 1;
                        if (itembronze.number == 0)
                        {
                            WaveController.items.Remove(itembronze);
                            CheckMaterialOrGemItem();
                        }

                        DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                        MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                        ran = Random.Range(0, 100);
                        if (ran < cer)
                        {
                            LevelUp();
                            DisplayInfoItem();
                            upgradeeffect.SetActive(true);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                        }

                        DisplayNumbermaterial();
                        MenuController.mc.DisplayResources();

                        if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                        {
                            MenuController.mc.InventoryPanel.DisplayItemSelected();
                        }
                        MenuController.mc.InventoryPanel.DisplayAllItem();
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                    }
                }
                else if (typeMaterial == 1)
                {
                    if (itemsilver != null && itemsilver.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                    {
                        DataString.silver -= 1;
                        itemsilver.number -= 1;
                        DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                        MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                        if (itemsilver.number == 0)
                        {
                            WaveController.items.Remove(itemsilver);
                            CheckMaterialOrGemItem();
                        }

                        ran = Random.Range(0, 100);
                        if (ran < cer)
                        {
                            LevelUp();
                            DisplayInfoItem();
                            upgradeeffect.SetActive(true);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                        }

                        DisplayNumbermaterial();
                        MenuController.mc.DisplayResources();

                        if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                        {
                            MenuController.mc.InventoryPanel.DisplayItemSelected();
                        }
                        MenuController.mc.InventoryPanel.DisplayAllItem();
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                    }
                }
                else if (typeMaterial == 2)
                {
                    if (itemgold != null && itemgold.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                    {
                        DataString.gold -= 1;
                        itemgold.number -= 1;
                        if (itemgold.number == 0)
                        {
                            WaveController.items.Remove(itemgold);
                            CheckMaterialOrGemItem();
                        }

                        DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                        MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                        ran = Random.Range(0, 100);
                        if (ran < cer)
                        {
                            LevelUp();
                            DisplayInfoItem();
                            upgradeeffect.SetActive(true);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                        }

                        DisplayNumbermaterial();
                        MenuController.mc.DisplayResources();

                        if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                        {
                            MenuController.mc.InventoryPanel.DisplayItemSelected();
                        }
                        MenuController.mc.InventoryPanel.DisplayAllItem();
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                    }
                }
            }
            else if (MenuController.mc.InventoryPanel.itemselectforChange.level == 7)
            {
                // Four gems are required, counted over all stacks as at the rare 1 gate.
                if (itemgem != null && DataString.gem >= 4 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                {
                    // Same one-at-a-time removal as the rare 1 gem loop.
                    for (int i = 0; i < 4; i++)
                    {
                        DataString.gem -= 1;
                        itemgem.number -= 1;
                        if (itemgem.number == 0)
                        {
                            WaveController.items.Remove(itemgem);
                            CheckMaterialOrGemItem();
                        }
                    }

                    DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                    MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                    // Rarity rises to 3 with the level still 7. From here on, both
                    // DisplayNumbermaterial and this method always take the metal path.
                    MenuController.mc.InventoryPanel.itemselectforChange.rare = 3;
                    MenuController.mc.InventoryPanel.CheckItemEffect();
                    DisplayAgainSprite();
                    // Redraws the labels, which now show the next level instead of a rarity step.
                    DisplayInfoItem();
                    upgradeeffect.SetActive(true);
                    DisplayNumbermaterial();
                    MenuController.mc.DisplayResources();
                    if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                    {
                        MenuController.mc.InventoryPanel.DisplayItemSelected();
                    }
                    MenuController.mc.InventoryPanel.DisplayAllItem();
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                }
            }
        }

        else if (MenuController.mc.InventoryPanel.itemselectforChange.rare == 3)
        {
            // rare 3 has no gem gate, so metals are spent at every level below the cap that
            // BtnUpgrade enforces.
            if (typeMaterial == 0)
            {
                if (itembronze != null && itembronze.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                {
                    DataString.bronze -= 1;
                    itembronze.number -= 1;
                    if (itembronze.number == 0)
                    {
                        WaveController.items.Remove(itembronze);
                        CheckMaterialOrGemItem();
                    }

                    DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                    MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                    ran = Random.Range(0, 100);
                    if (ran < cer)
                    {
                        LevelUp();
                        DisplayInfoItem();
                        upgradeeffect.SetActive(true);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                    }

                    DisplayNumbermaterial();
                    MenuController.mc.DisplayResources();

                    if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                    {
                        MenuController.mc.InventoryPanel.DisplayItemSelected();
                    }
                    MenuController.mc.InventoryPanel.DisplayAllItem();
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                }
            }
            else if (typeMaterial == 1)
            {
                if (itemsilver != null && itemsilver.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                {
                    DataString.silver -= 1;
                    itemsilver.number -= 1;
                    DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                    MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                    if (itemsilver.number == 0)
                    {
                        WaveController.items.Remove(itemsilver);
                        CheckMaterialOrGemItem();
                    }

                    ran = Random.Range(0, 100);
                    if (ran < cer)
                    {
                        LevelUp();
                        DisplayInfoItem();
                        upgradeeffect.SetActive(true);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                    }

                    DisplayNumbermaterial();
                    MenuController.mc.DisplayResources();

                    if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                    {
                        MenuController.mc.InventoryPanel.DisplayItemSelected();
                    }
                    MenuController.mc.InventoryPanel.DisplayAllItem();
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                }
            }
            else if (typeMaterial == 2)
            {
                if (itemgold != null && itemgold.number > 0 && DataString.coin >= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1])
                {
                    DataString.gold -= 1;
                    itemgold.number -= 1;
                    if (itemgold.number == 0)
                    {
                        WaveController.items.Remove(itemgold);
                        CheckMaterialOrGemItem();
                    }

                    DataString.coin -= MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1];
                    MenuController.mc.DoDailyQuest(2, MenuController.mc.InventoryPanel.itemselectforChange.priceUpgrade[MenuController.mc.InventoryPanel.itemselectforChange.level - 1]);
                    ran = Random.Range(0, 100);
                    if (ran < cer)
                    {
                        LevelUp();
                        DisplayInfoItem();
                        upgradeeffect.SetActive(true);
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "FAIL");
                    }

                    DisplayNumbermaterial();
                    MenuController.mc.DisplayResources();

                    if (WaveController.liecs[DataString.currentChar].itemSelectedChar.Contains(MenuController.mc.InventoryPanel.itemselectforChange))
                    {
                        MenuController.mc.InventoryPanel.DisplayItemSelected();
                    }
                    MenuController.mc.InventoryPanel.DisplayAllItem();
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
                }
            }
        }

    }

    /// <summary>
    /// Entry point for the upgrade button. Presses are ignored while the warning canvas is showing
    /// or the upgrade effect is active, so a new attempt cannot start while the previous result is
    /// still on screen. The level cap of 12 is checked here, and UpgradeFunc relies on this check
    /// being made before it is called.
    /// </summary>
    public void BtnUpgrade()
    {
        if (!MenuController.mc.warningCanvas.activeSelf && !upgradeeffect.activeSelf)
        {
            // The click sound plays only for accepted presses, not for presses blocked by the
            // warning or the effect.
            SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
            // Level 12 is the cap; below it, every accepted press attempts an upgrade.
            if (MenuController.mc.InventoryPanel.itemselectforChange.level < 12)
            {
                UpgradeFunc();
            }
            else
            {
                // At the cap no material or coins are spent.
                MenuController.mc.DisplayWarningText(transform.position, "MAX");
            }
        }


    }

    /// <summary>
    /// Called with the material index: 0 for bronze, 1 for silver or 2 for gold. The redraw moves
    /// the marker and sets cer, which the next UpgradeFunc reads. Unlike BtnUpgrade, it is not
    /// blocked by the warning canvas or the effect.
    /// </summary>
    public void BtnSelectMaterial(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        typeMaterial = i;
        // Needed right after the assignment, because cer is recomputed only on a redraw. Without
        // it, the next attempt would roll against the previously chosen material's rate.
        DisplayNumbermaterial();
    }
}
