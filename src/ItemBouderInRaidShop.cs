/*
 * Drives one entry of the raid-point shop. On start it fills its labels from the shared entry at
 * allitemInShopRaid[indexlist].alliteminShops[index], chooses a sprite index and sets the image.
 * BtnShowConfirm records this entry on the shop panel and opens the purchase confirmation. BuyItem
 * checks raid points and free slots, deducts the price and calls Createitem, which turns the entry
 * into a new Item in the shared WaveController.items list. Start writes indexSprite back into the
 * shop data and Createitem copies it, so Start must run before a purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBouderInRaidShop : MonoBehaviour {

    public Text damageText;
    public Text hpText;
    public Text crithitText;
    public Text critrateText;
    public GameObject Table;
    public Image displayImg;
    /// <summary>
    /// index and indexlist together select the entry: indexlist picks the shop list and index picks
    /// the item within it. Every method reads the entry through both.
    /// </summary>
    public int index;
    public int indexlist;
    public Text infoText;
    public Text raidText;
    public Text nameText;
    /// <summary>
    /// Holds the Item built by the most recent purchase.
    /// </summary>
    private Item item;
    /// <summary>
    /// Working strings for the formatted crit ranges, used by the type 4-or-below and type 6
    /// branches.
    /// </summary>
    private string crithittemp;
    private string critratetemp;
    // Use this for initialization
    void Start() {
        // Which labels show depends on type. Type 4 or below shows damage and both crit ranges, 5
        // shows HP in place of damage, and 6 shows only the crit ranges. Any other type leaves the
        // labels as they were.
        if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].type <= 4) {
            crithittemp = critratetemp = string.Empty;
            // Ranges print as "low-high(%)" and an empty list prints "0%". For example, crithits
            // [5, 10] gives "5-10(%)".
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits.Count > 0) {
                crithittemp = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1] + "(%)";
            } else {
                crithittemp = "0%";
            }
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates.Count > 0) {
                critratetemp = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1] + "(%)";
            } else {
                critratetemp = "0%";
            }
            // Damage has no emptiness check, so damages must hold at least two values for these
            // types.
            damageText.text = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].damages[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].damages[1];
            crithitText.text = crithittemp;
            critrateText.text = critratetemp;
            damageText.gameObject.SetActive(true);
            hpText.gameObject.SetActive(false);
            crithitText.gameObject.SetActive(true);
            critrateText.gameObject.SetActive(true);
        } else if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].type == 5) {
            // HP is likewise read without a check, so hps needs two values for type 5.
            hpText.text = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].hps[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].hps[1];
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits.Count > 0) {
                crithitText.text = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1] + "(%)";
            } else {
                crithitText.text = "0%";
            }
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates.Count > 0) {
                critrateText.text = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1] + "(%)";
            } else {
                critrateText.text = "0%";
            }
            damageText.gameObject.SetActive(false);
            hpText.gameObject.SetActive(true);
            crithitText.gameObject.SetActive(true);
            critrateText.gameObject.SetActive(true);
        } else if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].type == 6) {

            crithittemp = critratetemp = string.Empty;
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits.Count > 0) {
                crithittemp = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1] + "(%)";
            } else {
                crithittemp = "0%";
            }
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates.Count > 0) {
                critratetemp = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[0] + "-" + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1] + "(%)";
            } else {
                critratetemp = "0%";
            }
            crithitText.text = crithittemp;
            critrateText.text = critratetemp;
            damageText.gameObject.SetActive(false);
            hpText.gameObject.SetActive(false);
            crithitText.gameObject.SetActive(true);
            critrateText.gameObject.SetActive(true);
        }

        // The sprite index comes from the rarity plus the first keyword found in the name label,
        // tested in the listed order. Rare 2 maps the keywords to 1, 4, 7 … 22, and rare 3 maps
        // them one higher (2, 5 … 23), so each keyword owns three adjacent sprite positions. Other
        // rarities, or a name with no keyword, keep the stored indexSprite.
        switch (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].rare) {
            case 2:
                if(nameText.text.Contains("Fronze")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 1;
                } else if (nameText.text.Contains("Fire")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 4;
                } else if (nameText.text.Contains("Fallen")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 7;
                } else if (nameText.text.Contains("Darkness")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 10;
                } else if (nameText.text.Contains("Undead")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 13;
                } else if (nameText.text.Contains("Ragnarok")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 16;
                } else if (nameText.text.Contains("Internal")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 19;
                } else if (nameText.text.Contains("Chaos")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 22;
                }
                break;
            case 3:
                if (nameText.text.Contains("Fronze")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 2;
                } else if (nameText.text.Contains("Fire")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 5;
                } else if (nameText.text.Contains("Fallen")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 8;
                } else if (nameText.text.Contains("Darkness")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 11;
                } else if (nameText.text.Contains("Undead")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 14;
                } else if (nameText.text.Contains("Ragnarok")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 17;
                } else if (nameText.text.Contains("Internal")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 20;
                } else if (nameText.text.Contains("Chaos")) {
                    WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite = 23;
                }
                break;
        }

        // Concatenating with string.Empty turns the numeric price into text.
        raidText.text = string.Empty + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].raidprice;
        // Runs after the switch so the image uses the updated indexSprite. itemSprites is indexed
        // first by type, then by sprite index.
        displayImg.sprite = WaveController.wc.itemSprites[WaveController.allitemInShopRaid[indexlist].alliteminShops[index].type].itemSprite[WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite];

    }

    /// <summary>
    /// Builds a level-1 Item from the entry and rolls its stats. It then appends the item to the
    /// inventory, refreshes the display, shows the new-item panel and credits quests and
    /// achievements.
    /// </summary>
    private void Createitem() {
        item = new Item();

        item.type = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].type;
        item.level = 1;
        item.rare = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].rare;
        item.indexSprite = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].indexSprite;

        // Integer Random.Range excludes its upper bound, so the sell price is 50 to 99.
        item.pricesell = UnityEngine.Random.Range(50, 100);
        // The name is taken from the label text, not from the shop data.
        item.name = nameText.text;


        // Every type first gets the weapon/armor upgrade prices. item.priceUpgrade must already
        // have at least as many positions as that list.
        for (int i = 0; i < WaveController.wc.priceUpgradeWeaponArmor.Count; i++) {
            item.priceUpgrade[i] = WaveController.wc.priceUpgradeWeaponArmor[i];
        }

        // For type 6, the same positions are overwritten with priceUpgradeNecklace values, counted
        // by the weapon/armor list's length.
        for (int i = 0; i < WaveController.wc.priceUpgradeWeaponArmor.Count; i++) {
            if (item.type == 6) {
                item.priceUpgrade[i] = WaveController.wc.priceUpgradeNecklace[i];
            }
        }

        if (item.type <= 4) {

            // Rolls between the midpoint of the range and its upper bound, with the bound
            // excluded. For example, damages [10, 20] gives a minimum of (10+20)/2 = 15 and a
            // result of 15 to 19. If both ends are equal, that value is returned.
            item.damage = UnityEngine.Random.Range((
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].damages[0]
                + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].damages[1]) / 2,
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].damages[1]);

            item.speed = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].speed;
            // Combo is fixed at 3 for these types instead of coming from the shop data.
            item.combo = 3;
            // When a crit list is empty, the roll is skipped and the stat keeps the value the new
            // Item starts with.
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits.Count > 0) {
                item.crithit = UnityEngine.Random.Range((
               WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[0]
               + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1]) / 2,
               WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1]);
            }
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates.Count > 0) {
                item.critrate = UnityEngine.Random.Range((
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[0]
                + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1]) / 2,
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1]);
            }
            if (item.rare == 3) {
                // Rare 3 items get a random effect from 1 to 6.
                item.effect = UnityEngine.Random.Range(1, 7);
            }


            // The new-item panel's labels are toggled to match the stats this type actually has.
            MenuController.mc.damagenewItemText.gameObject.SetActive(true);
            MenuController.mc.hpnewItemText.gameObject.SetActive(false);
            MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
            MenuController.mc.critratenewItemText.gameObject.SetActive(true);
        } else if (item.type == 5) {
            // HP uses the same midpoint-to-upper-bound roll as damage.
            item.HP = UnityEngine.Random.Range((
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].hps[0]
                + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].hps[1]) / 2,
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].hps[1]);
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits.Count > 0) {
                item.crithit = UnityEngine.Random.Range((
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[0]
                + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1]) / 2,
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1]);
            }
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates.Count > 0) {
                item.critrate = UnityEngine.Random.Range((
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[0]
                + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1]) / 2,
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1]);
            }

            MenuController.mc.damagenewItemText.gameObject.SetActive(false);
            MenuController.mc.hpnewItemText.gameObject.SetActive(true);
            MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
            MenuController.mc.critratenewItemText.gameObject.SetActive(true);
        } else if (item.type == 6) {
            // Type 6 copies speed and rolls only the crit stats; damage and HP are not rolled.
            item.speed = WaveController.allitemInShopRaid[indexlist].alliteminShops[index].speed;
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits.Count > 0) {
                item.crithit = UnityEngine.Random.Range((
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[0]
                + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1]) / 2,
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].crithits[1]);
            }
            if (WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates.Count > 0) {
                item.critrate = UnityEngine.Random.Range((
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[0]
                + WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1]) / 2,
                WaveController.allitemInShopRaid[indexlist].alliteminShops[index].critrates[1]);
            }

            MenuController.mc.damagenewItemText.gameObject.SetActive(false);
            MenuController.mc.hpnewItemText.gameObject.SetActive(false);
            MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
            MenuController.mc.critratenewItemText.gameObject.SetActive(true);
        }
        
        // The item joins the inventory list before the display and info-panel calls.
        WaveController.items.Add(item);
        MenuController.mc.DisplayResources();
        // Each stat is turned into text by concatenation. Stats this type never rolls are passed
        // at their unrolled values.
        MenuController.mc.DisplayInfoNewItem(string.Empty + item.name,
            string.Empty + item.damage, string.Empty + item.HP,
            string.Empty + item.crithit, string.Empty + item.critrate,
            displayImg.sprite);
        // Every purchase credits daily quest 1. Rare 3 adds quest 4 and achievement 5, rare 2 adds
        // quest 5 and achievement 10, and rare 1 adds only achievement 15.
        MenuController.mc.DoDailyQuest(1, 1);
        if (item.rare == 3) {
            MenuController.mc.DoDailyQuest(4, 1);
            MenuController.mc.DoArchivment(5, 1);
        } else if (item.rare == 2) {
            MenuController.mc.DoDailyQuest(5, 1);
            MenuController.mc.DoArchivment(10, 1);
        } else if (item.rare == 1) {
            MenuController.mc.DoArchivment(15, 1);
        }

    }

    /// <summary>
    /// Sets the shop flag and stores this entry as ShopRaidPanel.ibis before the confirmation panel
    /// opens, so the confirmation step can refer to this entry.
    /// </summary>
    public void BtnShowConfirm() {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.shop = 1;
        MenuController.mc.ShopRaidPanel.ibis = this;
        MenuController.mc.confirmbuyNewitem.SetActive(true);
    }

    public void BuyItem() {
        // Ignores the request while the warning canvas is showing.
        if (!MenuController.mc.warningCanvas.activeSelf) {
            if (DataString.raidpoint >= WaveController.allitemInShopRaid[indexlist].alliteminShops[index].raidprice) {
                // There must be a free slot: the item count must be below numberslotUnblock. With
                // 20 unlocked slots and 20 items, the purchase is refused.
                if (WaveController.items.Count < DataString.numberslotUnblock) {
                    // Points are deducted before the item is built. The check uses >=, so an exact
                    // balance succeeds and leaves zero.
                    DataString.raidpoint -= WaveController.allitemInShopRaid[indexlist].alliteminShops[index].raidprice;
                    Createitem();
                } else {
                    // Both warnings appear at the confirmation panel's position.
                    MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, "INVENTORY IS FULL");
                }
            } else {
                MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position, "NOT ENOUGH");
            }
        }
    }

    /// <summary>
    /// Unity calls these when the object's renderer enters or leaves any camera's view, so Table is
    /// active only while the entry is on screen.
    /// </summary>
    public void OnBecameVisible() {
        Table.SetActive(true);
    }

    public void OnBecameInvisible() {
        Table.SetActive(false);
    }


}
