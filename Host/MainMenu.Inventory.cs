// MainMenu: the inventory (bag slots and pages, equipped icons, the character and its stats,
// info, equip, sell and unlock panels), the upgrade and add-effect panels, the active skills tab,
// the tutorials, and the skill-support cards in the shop's fifth tab.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class MainMenu
    {
        /// <summary>
        /// Six pages of eight give 48 slots. Bag puts slot i on page i / 8, so slot 19 lands on
        /// page 2 and slot 47 on page 5.
        /// </summary>
        const int Pages = 6, SlotsPerPage = 8;
        /// <summary>
        /// The order sets the index each equipped button passes to ClickItemSelected: 0 weapon, 1
        /// armor, 2 necklace.
        /// </summary>
        static readonly string[] Equipped = { "Weapon", "Armor", "Necklace" };

        static void Inventory(GameObject menu, MenuController mc)
        {
            // Stored on the MenuController and kept as a local; the Close button below calls
            // BtnExitInventory on the MenuController, not on this panel.
            InventoryController ic = mc.InventoryPanel = Ui.Add<InventoryController>("Inventory", null, false);
            GameObject panel = ic.gameObject;
            Ui.Button("InventoryButton", menu, panel, "SetActive", true);
            Ui.Button("Close", panel, mc, "BtnExitInventory");
            // Index i of this array is the number ChangeTab receives. allBtn, btnhilightSp and
            // btnnormalSp are built in the same order, so index 1 pairs the Skills tab image with
            // SkillsTabOn and SkillsTabOff.
            string[] tabNames = { "Bag", "Skills" };
            GameObject tabs = Ui.Obj("Tabs", panel);
            ic.allBtn = tabNames.Select((t, i) => Ui.Button(t + "Tab", tabs, ic, "ChangeTab", i).GetComponent<Image>()).ToList();
            ic.btnhilightSp = tabNames.Select(t => new Sprite(t + "TabOn")).ToList();
            ic.btnnormalSp = tabNames.Select(t => new Sprite(t + "TabOff")).ToList();

            ic.nameCharText = Ui.Label("Name", panel);
            ic.charDisplays = Models(Ui.Obj("Chars", panel));
            // NextHero passes 0 and PrevHero passes 1 to the same BtnChangeChar method.
            Ui.Button("NextHero", panel, ic, "BtnChangeChar", 0);
            Ui.Button("PrevHero", panel, ic, "BtnChangeChar", 1);
            Ui.Button("Shop", panel, ic, "BtnShowShop");
            GameObject stats = Ui.Obj("Stats", panel);
            ic.damageText = Ui.Label("Damage", stats);
            ic.hpText = Ui.Label("Hp", stats);
            ic.crithitText = Ui.Label("CritHit", stats);
            ic.critrateText = Ui.Label("CritRate", stats);
            GameObject equipped = Ui.Obj("Equipped", panel);
            // Each equipped button passes its position in Equipped. levelitemselectedTexts is
            // derived from this list, so each Level label shares the index of the image it sits
            // on.
            ic.itemselectedImgs = Equipped.Select((e, i) => Ui.Button(e, equipped, ic, "ClickItemSelected", i, false).GetComponent<Image>()).ToList();
            ic.levelitemselectedTexts = ic.itemselectedImgs.Select(img => Ui.Label("Level", img.gameObject)).ToList();
            ic.selectObjItemSelected = Ui.Obj("Mark", equipped, false);

            // Bag runs first because it creates ic.inventoryPanel and then uses it as the parent
            // of its pages and buttons; the later panels hang off ic.gameObject instead.
            Bag(ic);
            Popups(ic);
            ic.upgradeItemPanel = UpgradePanel(ic);
            ic.addeffectItemPanel = AddEffectPanel(ic);
            ic.specialAndActiveSkillPanel = SkillsPanel(panel);
            // SkillSupports reads mc.ShopPanel.srs[8], so Shop must already have filled
            // mc.ShopPanel with at least nine lists before this call.
            SkillSupports(mc.ShopPanel);
        }

        // The bag: pages of slots (a lock on each, an icon with its level or count), the page
        // buttons, the selection frame, and the buttons that act on the selected item.
        static void Bag(InventoryController ic)
        {
            ic.inventoryPanel = Ui.Obj("Bag", ic.gameObject);
            // Page0 to Page5 are created with false as the last argument, the same argument the
            // hidden panels get.
            ic.pageItem = Enumerable.Range(0, Pages).Select(p => Ui.Obj("Page" + p, ic.inventoryPanel, false)).ToList();
            ic.inventorySlots = new List<InventorySlot>();
            // Slots are added in order, so inventorySlots[i] is slot i and each page holds eight
            // consecutive slots.
            for (int i = 0; i < Pages * SlotsPerPage; i++)
            {
                // The button gets a null target because the InventorySlot component exists only
                // after AddComponent. The next line points the button at the new slot.
                InventorySlot slot = Ui.Button("Slot" + i, ic.pageItem[i / SlotsPerPage], null, "SelectSlot").AddComponent<InventorySlot>();
                slot.GetComponent<Button>().target = slot;
                // The icon is created with false, and the count label is its child, so the two
                // share one parent object.
                slot.itemImg = Ui.Add<Image>("Icon", slot.gameObject, false);
                slot.numberText = Ui.Label("Number", slot.itemImg.gameObject);
                slot.lockObj = Ui.Label("Lock", slot.gameObject, "LOCKED").gameObject;
                ic.inventorySlots.Add(slot);
            }
            ic.selectObj = Ui.Obj("Mark", ic.inventoryPanel, false);
            // Prev passes 1 and Next passes 0 to BtnChangePage.
            Ui.Button("Prev", ic.inventoryPanel, ic, "BtnChangePage", 1);
            Ui.Button("Next", ic.inventoryPanel, ic, "BtnChangePage", 0);
            ic.pageText = Ui.Label("Page", ic.inventoryPanel);
            ic.BouderBtn = Ui.Obj("Actions", ic.inventoryPanel);
            // Each action passes 0. The same methods receive 1 from the Close and No buttons in
            // Popups and from the upgrade and add-effect panels' Close buttons.
            Ui.Button("Info", ic.BouderBtn, ic, "BtnShowInfoItem", 0);
            Ui.Button("Equip", ic.BouderBtn, ic, "BtnShowConfirmSelectItem", 0);
            Ui.Button("Sell", ic.BouderBtn, ic, "BtnShowPanelSell", 0);
            Ui.Button("Upgrade", ic.BouderBtn, ic, "BtnShowUpgradePanel", 0);
            Ui.Button("AddEffect", ic.BouderBtn, ic, "BtnShowAddEffectPanel", 0);
        }

        // The item info, equip confirmation, sell and unlock panels.
        static void Popups(InventoryController ic)
        {
            GameObject panel = ic.gameObject;
            // The info panel's contents go into the Box image, whose object becomes the parent of
            // the icon and every text line.
            ic.infoItemPanel = Ui.Obj("ItemInfo", panel, false);
            ic.bouderiteminfo = Ui.Add<Image>("Box", ic.infoItemPanel);
            GameObject box = ic.bouderiteminfo.gameObject;
            ic.iteminfoImg = Ui.Add<Image>("Icon", box);
            ic.nameiteminfoText = Ui.Label("Name", box);
            ic.damageiteminfoText = Ui.Label("Damage", box);
            ic.hpiteminfoText = Ui.Label("Hp", box);
            ic.crithititeminfoText = Ui.Label("CritHit", box);
            ic.critrateiteminfoText = Ui.Label("CritRate", box);
            ic.descriptioniteminfoText = Ui.Label("Description", box);
            Ui.Button("Close", ic.infoItemPanel, ic, "BtnShowInfoItem", 1);

            ic.selectconfirmPanel = Ui.Obj("EquipConfirm", panel, false);
            ic.descriptionText = Ui.Label("Text", ic.selectconfirmPanel);
            // Current and New each get an Icon image that is not stored; it can be reached only
            // through its stored parent object.
            ic.displayitemselectedImg = Ui.Obj("Current", ic.selectconfirmPanel);
            Ui.Add<Image>("Icon", ic.displayitemselectedImg);
            ic.displayitemneedselectImg = Ui.Obj("New", ic.selectconfirmPanel);
            Ui.Add<Image>("Icon", ic.displayitemneedselectImg);
            Ui.Button("Yes", ic.selectconfirmPanel, ic, "BtnConfirmSelectItem");
            Ui.Button("No", ic.selectconfirmPanel, ic, "BtnShowConfirmSelectItem", 1);

            ic.sellconfirmPanel = Ui.Obj("SellConfirm", panel, false);
            ic.needsellImg = Ui.Add<Image>("Icon", ic.sellconfirmPanel);
            ic.coinreciveText = Ui.Label("Coins", ic.sellconfirmPanel);
            // The amount slider has its own object, created with false. The slider is wired to
            // DragSlide on the controller, and the count label sits beside it.
            ic.sliderBouder = Ui.Obj("Amount", ic.sellconfirmPanel, false);
            ic.slider = Ui.Slider("Slider", ic.sliderBouder, ic, "DragSlide");
            ic.numberneedsellText = Ui.Label("Number", ic.sliderBouder);
            Ui.Button("Yes", ic.sellconfirmPanel, ic, "BtnSellItem");
            Ui.Button("No", ic.sellconfirmPanel, ic, "BtnShowPanelSell", 1);

            ic.unlockconfirmPanel = Ui.Obj("UnlockConfirm", panel, false);
            Ui.Label("Text", ic.unlockconfirmPanel, DataString.CONFIRMUNLOCKSLOT);
            // Yes passes 0 and No passes 1 to the same BtnConfirmUnlock method.
            Ui.Button("Yes", ic.unlockconfirmPanel, ic, "BtnConfirmUnlock", 0);
            Ui.Button("No", ic.unlockconfirmPanel, ic, "BtnConfirmUnlock", 1);
        }

        // Item stat labels in the order the panels index them: damage, HP, crit hit, crit rate.
        static List<Text> StatLabels(GameObject parent)
        {
            // UpgradePanel (infos) and AddEffectPanel (detailTexts) both take their lists from
            // here, so index 2 is crit hit in both.
            return new[] { "Damage", "Hp", "CritHit", "CritRate" }.Select(s => Ui.Label(s, parent)).ToList();
        }

        // An effect that plays its Animator and goes off by itself (DestroyUnit).
        static GameObject Fx(GameObject parent)
        {
            DestroyUnit fx = Ui.Add<DestroyUnit>("Fx", parent, false);
            // The Animator is added here and stored in fx.anim. The effect object is created with
            // false and returned for the panel to keep.
            fx.anim = fx.gameObject.AddComponent<Animator>();
            return fx.gameObject;
        }

        /// <summary>
        /// Builds the upgrade panel under the inventory with false. It holds the item icon, name,
        /// current and next level, the four stat labels, the material picks, the rate and price
        /// labels, and one effect.
        /// </summary>
        static UpgradeItemPanel UpgradePanel(InventoryController ic)
        {
            UpgradeItemPanel up = Ui.Add<UpgradeItemPanel>("UpgradePanel", ic.gameObject, false);
            GameObject go = up.gameObject;
            up.itemImg = Ui.Add<Image>("Icon", go);
            up.nameitemText = Ui.Label("Name", go);
            up.levelitemText = Ui.Label("Level", go);
            up.levelnextText = Ui.Label("Next", go);
            up.infos = StatLabels(Ui.Obj("Stats", go));
            GameObject mats = Ui.Obj("Materials", go);
            // Bronze, Silver and Gold pass 0, 1 and 2 to BtnSelectMaterial. Gem is made with
            // Ui.Obj, not as a button, and only shows its count.
            up.bronzeDisplay = Ui.Button("Bronze", mats, up, "BtnSelectMaterial", 0);
            up.silverDisplay = Ui.Button("Silver", mats, up, "BtnSelectMaterial", 1);
            up.goldDisplay = Ui.Button("Gold", mats, up, "BtnSelectMaterial", 2);
            up.gemDisplay = Ui.Obj("Gem", mats);
            up.bronzeText = Ui.Label("Count", up.bronzeDisplay);
            up.silverText = Ui.Label("Count", up.silverDisplay);
            up.goldText = Ui.Label("Count", up.goldDisplay);
            up.gemText = Ui.Label("Count", up.gemDisplay);
            up.selectMatObj = Ui.Obj("Mark", mats);
            up.currentcerText = Ui.Label("Rate", go);
            // The Upgrade button itself is not stored; only its Price label is.
            up.priceUpgradeText = Ui.Label("Price", Ui.Button("Upgrade", go, up, "BtnUpgrade"));
            // Close calls the InventoryController, not the panel, with 1. This pairs with the
            // Upgrade action button in Bag, which passes 0.
            Ui.Button("Close", go, ic, "BtnShowUpgradePanel", 1);
            up.upgradeeffect = Fx(go);
            return up;
        }

        static AddEffectItemPanel AddEffectPanel(InventoryController ic)
        {
            // Same layout as the upgrade panel, but with effect, scroll and coin labels in place
            // of materials. Its Close also goes to the controller with 1.
            AddEffectItemPanel ae = Ui.Add<AddEffectItemPanel>("EffectPanel", ic.gameObject, false);
            GameObject go = ae.gameObject;
            ae.displayitemImg = Ui.Add<Image>("Icon", go);
            ae.nameitemText = Ui.Label("Name", go);
            ae.levelitemText = Ui.Label("Level", go);
            ae.detailTexts = StatLabels(Ui.Obj("Stats", go));
            ae.currenteffectinfoText = Ui.Label("Effect", go);
            ae.scrollText = Ui.Label("Scrolls", go);
            ae.coinText = Ui.Label("Coins", go);
            Ui.Button("Add", go, ae, "BtnAddEffect");
            Ui.Button("Close", go, ic, "BtnShowAddEffectPanel", 1);
            ae.addeffect = Fx(go);
            return ae;
        }

        // The skills tab: five active-skill cards of the current character, its special ability,
        // the selected skill's name, info and upgrade price.
        static SpecialAndActiveSkillPanel SkillsPanel(GameObject panel)
        {
            SpecialAndActiveSkillPanel sk = Ui.Add<SpecialAndActiveSkillPanel>("SkillsPanel", panel, false);
            GameObject go = sk.gameObject;
            sk.asbs = new List<ActiveSkillBouder>();
            // Five cards, Skill0 to Skill4, added to asbs in that order. Each card's displayImg is
            // the button's own Image, not a child.
            for (int i = 0; i < 5; i++)
            {
                // Uses the same late-target pattern as the bag slots, so Select runs on the
                // ActiveSkillBouder.
                ActiveSkillBouder card = Ui.Button("Skill" + i, go, null, "Select").AddComponent<ActiveSkillBouder>();
                card.GetComponent<Button>().target = card;
                card.displayImg = card.GetComponent<Image>();
                card.levelText = Ui.Label("Level", card.gameObject);
                sk.asbs.Add(card);
            }
            // Only the Image of the special-ability button is kept. The button calls
            // ClickSpecialAbility on the panel itself.
            sk.specialabiDisplay = Ui.Button("Special", go, sk, "ClickSpecialAbility").GetComponent<Image>();
            sk.selectObj = Ui.Obj("Mark", go);
            sk.nameSkillText = Ui.Label("Name", go);
            sk.infoText = Ui.Label("Info", go);
            sk.btnUpgrade = Ui.Button("Upgrade", go, sk, "Upgrade");
            sk.priceText = Ui.Label("Price", sk.btnUpgrade);
            sk.levelupeffect = Fx(go);
            return sk;
        }

        // The six skill-support cards, in the shop's fifth tab (SkillSupportList/Grid).
        static void SkillSupports(ShopPanel shop)
        {
            // srs[8] is the SkillSupportList. Shop adds CharList at 0, the five weapon lists at 1
            // to 5, armor at 6, necklace at 7 and skill supports at 8. GetChild(0) takes the first
            // child under that list, where Grid() puts its Grid object.
            GameObject grid = shop.srs[8].transform.GetChild(0).gameObject;
            // Six cards with indices 0 to 5. For the Select button only its Image is kept, and
            // that button is created with false.
            for (int i = 0; i < 6; i++)
            {
                SkillSupportBouder card = Ui.Add<SkillSupportBouder>("Support" + i, grid);
                GameObject go = card.gameObject;
                card.index = i;
                card.nameText = Ui.Label("Name", go);
                card.infoSkillText = Ui.Label("Info", go);
                card.btnBuy = Ui.Button("Buy", go, card, "Buy");
                card.priceText = Ui.Label("Price", card.btnBuy);
                card.btnSelect = Ui.Button("Select", go, card, "Select", null, false).GetComponent<Image>();
                card.lockImg = Ui.Obj("Lock", go);
                card.unlockText = Ui.Label("Text", card.lockImg);
            }
        }
    }
}
