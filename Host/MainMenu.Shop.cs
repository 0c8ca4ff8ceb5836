// MainMenu: the shop, the raid shop and the packs, with the buy confirmation and the new-item
// popup they share.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class MainMenu
    {
        /// <summary>
        /// Index i is the number Display receives and the TabShop page it picks. The SkillSupports
        /// page at index 4 is the one the inventory code fills, and the raid shop uses only entries
        /// 1 to 3.
        /// </summary>
        static readonly string[] ShopTabs = { "Characters", "Weapons", "Armors", "Necklaces", "SkillSupports" };
        /// <summary>
        /// Both shops create their five weapon lists in this order.
        /// </summary>
        static readonly string[] WeaponKinds = { "Fist", "Spear", "Sword", "Hammer", "DB" };

        static void Shop(GameObject menu, MenuController mc)
        {
            ShopPanel shop = mc.ShopPanel = Ui.Add<ShopPanel>("Shop", null, false);
            GameObject panel = shop.gameObject;
            // The menu button passes 0, so the shop opens on the Characters tab.
            Ui.Button("ShopButton", menu, shop, "Display", 0);
            Ui.Button("Close", panel, panel, "SetActive", false);
            GameObject tabs = Ui.Obj("Tabs", panel);
            shop.btnTab = ShopTabs.Select((t, i) => Ui.Button(t + "Tab", tabs, shop, "Display", i).GetComponent<Image>()).ToList();
            shop.highlightBtn = ShopTabs.Select(t => new Sprite(t + "TabOn")).ToList();
            shop.normalBtn = ShopTabs.Select(t => new Sprite(t + "TabOff")).ToList();
            shop.TabShop = ShopTabs.Select(t => Ui.Obj(t, panel, false)).ToList();
            shop.srs = new List<ScrollRect>();
            // GridShop starts with a null at index 0 so it lines up with srs. srs[0] is the
            // character list, which has no Grid, so the weapon grids land at 1 to 5, armor at 6
            // and necklace at 7. SkillSupportList passes null grids, so GridShop stops at 7 while
            // srs reaches 8.
            shop.GridShop = new List<RectTransform> { null };

            GameObject chars = shop.TabShop[0];
            ScrollRect charList = Ui.Add<ScrollRect>("CharList", chars);
            shop.srs.Add(charList);
            // One card per entry of Heroes, each passing its index to ClickChar. The selection
            // mark starts under card 0.
            shop.charbouders = Heroes.Select((h, i) => Ui.Button("Card" + i, charList.gameObject, shop, "ClickChar", i)).ToList();
            shop.selectcharObj = Ui.Obj("SelectMark", shop.charbouders[0]);
            GameObject models = Ui.Obj("Models", chars);
            // One model object per hero name, in Heroes order, so chars[i] pairs with card i.
            shop.chars = Heroes.Select(h => Ui.Obj(h, models, false)).ToList();
            shop.nameCharText = Ui.Label("Name", chars);
            shop.infoText = Ui.Label("Info", chars);
            shop.damageText = Ui.Label("Damage", chars);
            shop.hpText = Ui.Label("Hp", chars);
            shop.crithitText = Ui.Label("CritHit", chars);
            shop.critrateText = Ui.Label("CritRate", chars);
            GameObject skills = Ui.Obj("Skills", chars);
            shop.skillImgs = new List<Image>();
            shop.levelbouders = new List<GameObject>();
            shop.lvTextskills = new List<Text>();
            shop.lockskills = new List<GameObject>();
            // The four skill lists are filled together, so index i in each refers to skill i.
            for (int i = 0; i < 5; i++)
            {
                GameObject skill = Ui.Button("Skill" + i, skills, shop, "ClickSkill", i);
                shop.skillImgs.Add(skill.GetComponent<Image>());
                shop.levelbouders.Add(Ui.Obj("Level", skill));
                shop.lvTextskills.Add(Ui.Label("Text", shop.levelbouders[i]));
                shop.lockskills.Add(Ui.Label("Lock", skill, "LOCKED", false).gameObject);
            }
            shop.specialabiImg = Ui.Button("Special", skills, shop, "ClickSpecial").GetComponent<Image>();
            shop.btnSelect = Ui.Button("Select", chars, shop, "SelectChar").GetComponent<Image>();
            // UnlockCoin passes 0 and UnlockDiamond passes 1 to the same Unlock method, and each
            // gets its own Price label.
            shop.btnUnlockCoin = Ui.Button("UnlockCoin", chars, shop, "Unlock", 0);
            shop.coinunlockText = Ui.Label("Price", shop.btnUnlockCoin);
            shop.btnUnlockDiamond = Ui.Button("UnlockDiamond", chars, shop, "Unlock", 1);
            shop.diamondunlockText = Ui.Label("Price", shop.btnUnlockDiamond);
            shop.lockcharBouder = Ui.Obj("Lock", chars, false);
            shop.lockCharText = Ui.Label("Text", shop.lockcharBouder);

            // The skill info panel sits at the root with its parts stored on the MenuController.
            // Its Close calls CloseSkillInfo on the shop.
            mc.skillinfoPanel = Ui.Obj("SkillInfo", null, false);
            mc.nameskillInInfoPanelSkill = Ui.Label("Name", mc.skillinfoPanel);
            mc.avatarSkill = Ui.Add<Image>("Avatar", mc.skillinfoPanel);
            mc.skillInfoText = Ui.Label("Info", mc.skillinfoPanel);
            mc.unlockbouderInInfoPanelSkill = Ui.Obj("Unlock", mc.skillinfoPanel, false);
            mc.levelunlockInInfoPanelSkill = Ui.Label("Text", mc.unlockbouderInInfoPanelSkill);
            Ui.Button("Close", mc.skillinfoPanel, shop, "CloseSkillInfo");

            GameObject weapons = shop.TabShop[1];
            GameObject weaponTabs = Ui.Obj("Tabs", weapons);
            // ChangeTabWeapon gets i + 1 here, 1 to 5, which are the weapon lists' indices in srs
            // and GridShop. The raid shop passes i instead because it has no character list at 0.
            shop.TabWeapon = WeaponKinds.Select((k, i) => Ui.Button(k + "Tab", weaponTabs, shop, "ChangeTabWeapon", i + 1).GetComponent<Image>()).ToList();
            shop.weaponhighlightBtn = WeaponKinds.Select(k => new Sprite(k + "TabOn")).ToList();
            shop.weaponnormalBtn = WeaponKinds.Select(k => new Sprite(k + "TabOff")).ToList();
            // The weapon lists are created with false. The armor and necklace lists keep the
            // default true, since each sits on its own tab page.
            foreach (string kind in WeaponKinds) Grid(kind + "List", weapons, shop.srs, shop.GridShop, false);
            Grid("ArmorList", shop.TabShop[2], shop.srs, shop.GridShop);
            Grid("NecklaceList", shop.TabShop[3], shop.srs, shop.GridShop);
            Grid("SkillSupportList", shop.TabShop[4], shop.srs, null);
            // ShopCard is passed as the factory for the shop's item card, stored in ibis.
            shop.ibis = Ui.Prefab(ShopCard);

            mc.confirmbuyNewitem = Ui.Obj("ConfirmBuy", null, false);
            Ui.Label("Text", mc.confirmbuyNewitem, "BUY THIS ITEM?");
            // Yes passes 0 and No passes 1 to the MenuController's BtnConfirmBuyNewItem.
            Ui.Button("Yes", mc.confirmbuyNewitem, mc, "BtnConfirmBuyNewItem", 0);
            Ui.Button("No", mc.confirmbuyNewitem, mc, "BtnConfirmBuyNewItem", 1);
            mc.newItemPanel = Ui.Obj("NewItem", null, false);
            mc.namenewItemText = Ui.Label("Name", mc.newItemPanel);
            mc.newItemImg = Ui.Add<Image>("Icon", mc.newItemPanel);
            mc.damagenewItemText = Ui.Label("Damage", mc.newItemPanel);
            mc.hpnewItemText = Ui.Label("Hp", mc.newItemPanel);
            mc.crithitnewItemText = Ui.Label("CritHit", mc.newItemPanel);
            mc.critratenewItemText = Ui.Label("CritRate", mc.newItemPanel);
            // OK uses SetFalseTut with the new-item panel as myparent, the same close pattern as
            // the tutorials.
            SetFalseTut ok = Ui.Button("OK", mc.newItemPanel, null, "ClickTut").AddComponent<SetFalseTut>();
            ok.myparent = mc.newItemPanel;
            ok.GetComponent<Button>().target = ok;
        }

        // A list page: its ScrollRect, and the Grid that the cards go into. The weapon kinds'
        // lists are shown one at a time by their tabs.
        static void Grid(string name, GameObject page, List<ScrollRect> scrolls, List<RectTransform> grids, bool active = true)
        {
            // active is passed straight through and defaults to true.
            ScrollRect scroll = Ui.Add<ScrollRect>(name, page, active);
            scrolls.Add(scroll);
            // The cast throws at runtime if the Grid's transform is not a RectTransform.
            RectTransform grid = (RectTransform)Ui.Obj("Grid", scroll.gameObject).transform;
            // grids may be null: SkillSupportList adds a scroll but no grid entry.
            grids?.Add(grid);
        }

        /// <summary>
        /// Builds one parentless card. BuyCoin passes 0 and BuyDiamond passes 1 to BtnShowConfirm,
        /// and of the two only the diamond button is stored.
        /// </summary>
        static ItemBouderInShop ShopCard()
        {
            ItemBouderInShop card = Ui.Add<ItemBouderInShop>("ItemCard", null);
            GameObject go = card.gameObject;
            card.nameText = Ui.Label("Name", go);
            card.displayImg = Ui.Add<Image>("Icon", go);
            card.Table = Ui.Obj("Stats", go);
            card.damageText = Ui.Label("Damage", card.Table);
            card.hpText = Ui.Label("Hp", card.Table);
            card.crithitText = Ui.Label("CritHit", card.Table);
            card.critrateText = Ui.Label("CritRate", card.Table);
            card.coinText = Ui.Label("Price", Ui.Button("BuyCoin", go, card, "BtnShowConfirm", 0));
            card.btnbuybydiamond = Ui.Button("BuyDiamond", go, card, "BtnShowConfirm", 1);
            card.diamondText = Ui.Label("Price", card.btnbuybydiamond);
            card.lockObj = Ui.Obj("Lock", go);
            card.levelunlockText = Ui.Label("Text", card.lockObj);
            return card;
        }

        static void RaidShop(GameObject menu, MenuController mc)
        {
            ShopRaidPanel shop = mc.ShopRaidPanel = Ui.Add<ShopRaidPanel>("RaidShop", null, false);
            GameObject panel = shop.gameObject;
            // The menu button passes 0, which here opens the Weapons tab.
            Ui.Button("RaidShopButton", menu, shop, "Display", 0);
            Ui.Button("Close", panel, panel, "SetActive", false);
            shop.raidpointText = Ui.Label("RaidPoint", panel);
            // Skip(1).Take(3) gives Weapons, Armors and Necklaces. Raid Display index 0 is
            // therefore Weapons, unlike the main shop, where 0 is Characters.
            string[] tabNames = ShopTabs.Skip(1).Take(3).ToArray();
            GameObject tabs = Ui.Obj("Tabs", panel);
            shop.btnTab = tabNames.Select((t, i) => Ui.Button(t + "Tab", tabs, shop, "Display", i).GetComponent<Image>()).ToList();
            shop.highlightBtn = tabNames.Select(t => new Sprite(t + "TabOn")).ToList();
            shop.normalBtn = tabNames.Select(t => new Sprite(t + "TabOff")).ToList();
            shop.TabShop = tabNames.Select(t => Ui.Obj(t, panel, false)).ToList();
            shop.srs = new List<ScrollRect>();
            // There is no leading null here: srs and GridShopRaid both hold the weapon lists at 0
            // to 4, armor at 5 and necklace at 6.
            shop.GridShopRaid = new List<RectTransform>();
            GameObject weaponTabs = Ui.Obj("Tabs", shop.TabShop[0]);
            // Passes i, 0 to 4, matching the weapon lists' indices in this shop's srs.
            shop.TabWeapon = WeaponKinds.Select((k, i) => Ui.Button(k + "Tab", weaponTabs, shop, "ChangeTabWeapon", i).GetComponent<Image>()).ToList();
            shop.weaponhighlightBtn = WeaponKinds.Select(k => new Sprite(k + "TabOn")).ToList();
            shop.weaponnormalBtn = WeaponKinds.Select(k => new Sprite(k + "TabOff")).ToList();
            foreach (string kind in WeaponKinds) Grid(kind + "List", shop.TabShop[0], shop.srs, shop.GridShopRaid, false);
            Grid("ArmorList", shop.TabShop[1], shop.srs, shop.GridShopRaid);
            Grid("NecklaceList", shop.TabShop[2], shop.srs, shop.GridShopRaid);
            // A raid card has a single Buy button with no argument, and its Price label is stored
            // as raidText.
            shop.ibis = Ui.Prefab(() =>
            {
                ItemBouderInRaidShop card = Ui.Add<ItemBouderInRaidShop>("RaidCard", null);
                GameObject go = card.gameObject;
                card.nameText = Ui.Label("Name", go);
                card.displayImg = Ui.Add<Image>("Icon", go);
                card.Table = Ui.Obj("Stats", go);
                card.damageText = Ui.Label("Damage", card.Table);
                card.hpText = Ui.Label("Hp", card.Table);
                card.crithitText = Ui.Label("CritHit", card.Table);
                card.critrateText = Ui.Label("CritRate", card.Table);
                card.raidText = Ui.Label("Price", Ui.Button("Buy", go, card, "BtnShowConfirm"));
                return card;
            });
        }

        static void Packs(GameObject menu, MenuController mc)
        {
            IAPPanel iap = mc.iapPanel = Ui.Add<IAPPanel>("Packs", null, false);
            GameObject panel = iap.gameObject;
            // The menu button passes 0, so the packs open on the Coins tab. The tabs below pass 0
            // to 3.
            Ui.Button("PacksButton", menu, iap, "ChangeTab", 0);
            Ui.Button("Close", panel, iap, "BtnExit");
            string[] tabNames = { "Coins", "Diamonds", "Materials", "ScrollsAndGems" };
            GameObject tabs = Ui.Obj("Tabs", panel);
            iap.btnTab = tabNames.Select((t, i) => Ui.Button(t + "Tab", tabs, iap, "ChangeTab", i).GetComponent<Image>()).ToList();
            iap.highlightBtn = tabNames.Select(t => new Sprite(t + "TabOn")).ToList();
            iap.normalBtn = tabNames.Select(t => new Sprite(t + "TabOff")).ToList();
            iap.TabIAP = tabNames.Select(t => Ui.Obj(t, panel, false)).ToList();
            // Each pack: what it gives, its price (diamonds; dollars on the diamonds tab) and its type.
            Pack(iap.TabIAP[0], "Coins1000", 1000, 10, 0);
            Pack(iap.TabIAP[0], "Coins5000", 5000, 45, 0);
            Pack(iap.TabIAP[1], "Diamonds50", 50, 1, 0);
            Pack(iap.TabIAP[1], "Diamonds300", 300, 5, 0);
            // Each material pack gives 5. Each pack's last argument becomes its type field: 0, 1
            // and 2 on this tab and 8 and 9 on the last one.
            Pack(iap.TabIAP[2], "Bronze", 5, 5, 0);
            Pack(iap.TabIAP[2], "Silver", 5, 10, 1);
            Pack(iap.TabIAP[2], "Gold", 5, 20, 2);
            Pack(iap.TabIAP[3], "Scrolls", 5, 10, 8);
            Pack(iap.TabIAP[3], "Gems", 5, 15, 9);
            mc.btnVideoFree = Ui.Button("VideoFree", panel, mc, "BtnVideoFree").GetComponent<Button>();
            iap.confirmPanel = Ui.Obj("Confirm", panel, false);
            Ui.Label("Text", iap.confirmPanel, "BUY THIS PACK?");
            // Buy passes 0 and Cancel passes 1 to BtnConfirm. BuyWithMoney is created with no
            // target and no method.
            iap.BtnBuy1 = Ui.Button("Buy", iap.confirmPanel, iap, "BtnConfirm", 0);
            iap.BtnBuy2 = Ui.Button("BuyWithMoney", iap.confirmPanel, null, null);
            Ui.Button("Cancel", iap.confirmPanel, iap, "BtnConfirm", 1);
            // The full-inventory warning sits inside the packs panel, and its button calls
            // BtnShowInventory on the IAPPanel.
            iap.WarningInventoryPanel = Ui.Obj("InventoryFull", panel, false);
            Ui.Button("OpenInventory", iap.WarningInventoryPanel, iap, "BtnShowInventory");
            // Created at the root, with no children or buttons in this method.
            mc.CheckMaterialAndGemPanel = Ui.Obj("CheckMaterialAndGem", null, false);
        }

        /// <summary>
        /// Builds one pack button on its tab and stores what the pack gives, its price and its type
        /// on the BouderIAP. The two labels are children of the pack's own object.
        /// </summary>
        static void Pack(GameObject tab, string name, int number, int price, int type)
        {
            // Uses the same late-target pattern as the bag slots, so BtnBuy runs on this
            // BouderIAP.
            BouderIAP pack = Ui.Button(name, tab, null, "BtnBuy").AddComponent<BouderIAP>();
            pack.GetComponent<Button>().target = pack;
            pack.numberrecive = number;
            pack.price = price;
            pack.type = type;
            pack.numberText = Ui.Label("Number", pack.gameObject);
            pack.priceText = Ui.Label("Price", pack.gameObject);
        }
    }
}
