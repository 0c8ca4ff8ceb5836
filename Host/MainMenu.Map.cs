// MainMenu: the world map with its 80 mission nodes, the mission info panel and what starting a
// mission shows (the loading panel, the full-inventory warning), and the tutorial images.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class MainMenu
    {
        // The list indices of the raids the code knows (MapControl: 9, 29, 49), on nodes 10, 30, 50.
        static readonly int[] Raids = { 9, 29, 49 };

        static void Map(GameObject menu, MenuController mc)
        {
            // The map is stored in mc.worldMap. Its MapButton and Close pass true and false to
            // SetActive, as Panel does, but no List is added.
            GameObject map = mc.worldMap = Ui.Obj("Map", null, false);
            Ui.Button("MapButton", menu, map, "SetActive", true);
            Ui.Button("Close", map, map, "SetActive", false);
            Ui.Button("Survival", map, mc, "BtnSurvival");
            // Five node sprites are stored on the MenuController, covering unlocked and passed
            // missions, mini-bosses and the boss. Nothing in this method assigns them to nodes.
            mc.missionunlockSp = new Sprite("MissionUnlock");
            mc.missionpassSp = new Sprite("MissionPass");
            mc.missionminibossunlockSp = new Sprite("MiniBossUnlock");
            mc.misionminibosspassSp = new Sprite("MiniBossPass");
            mc.bossSp = new Sprite("Boss");
            // The SELECTED label is created once for the whole map and stored as its GameObject.
            mc.selectmissionEffect = Ui.Label("Selected", map, "SELECTED").gameObject;
            // The 80 nodes are named 1 to 80 from i + 1, so list index 9 is node 10.
            for (int i = 0; i < 80; i++)
            {
                // Uses the same late-target pattern as the bag slots: SelectMode runs on the
                // MissionNode that is added after the button.
                MissionNode node = Ui.Button("" + (i + 1), map, null, "SelectMode").AddComponent<MissionNode>();
                node.GetComponent<Button>().target = node;
                node.myImg = node.GetComponent<Image>();
                node.namemissionText = Ui.Label("Name", node.gameObject);
                node.lockmissionObj = Ui.Label("Lock", node.gameObject, "LOCKED").gameObject;
                // Only indices listed in Raids, 9, 29 and 49, get past this check. The Raid button
                // passes the node's list index to SelectRaidMode, so node 30 passes 29.
                if (!Raids.Contains(i)) continue;
                node.Raid = Ui.Button("Raid", node.gameObject, node, "SelectRaidMode", i);
                Ui.Label("Text", node.Raid, "RAID");
            }
            MissionInfo(mc);
            // Tutorial runs once per name in order, so tutImgs[0] is the inventory tutorial, [1]
            // the mission one and [2] the upgrade one.
            mc.tutImgs = new[] { "InventoryTutorial", "MissionTutorial", "UpgradeTutorial" }.Select(Tutorial).ToList();
        }

        static void MissionInfo(MenuController mc)
        {
            MissionInfoPanel info = mc.missioninfoPanel = Ui.Add<MissionInfoPanel>("MissionInfo", null, false);
            GameObject panel = info.gameObject;
            Ui.Button("Close", panel, info, "BtnClosePanel");
            info.charDisplays = Models(Ui.Obj("Chars", panel));
            info.missioninfoText = Ui.Label("Info", panel);
            info.mapnameText = Ui.Label("Map", panel);
            // Three reward images, Reward0 to Reward2, held in rewards at indices 0 to 2.
            info.rewards = Enumerable.Range(0, 3).Select(i => Ui.Add<Image>("Reward" + i, panel)).ToList();
            info.rewardCoinText = Ui.Label("RewardCoin", panel);
            info.rewardDiamondText = Ui.Label("RewardDiamond", panel);
            info.rewardLuckyBoxText = Ui.Label("LuckyBox", panel);
            info.materialandscrollsp = new Sprite("MaterialAndScroll");
            info.gemsp = new Sprite("Gem");
            info.item1hidesp = new Sprite("HiddenItem1");
            info.item2hidesp = new Sprite("HiddenItem2");
            GameObject items = Ui.Obj("Items", panel);
            // The same kinds in the same order as Equipped, so listItemSelectDisplays[i] and
            // lvTextitem[i] refer to the same item kind.
            info.listItemSelectDisplays = new[] { "Weapon", "Armor", "Necklace" }.Select(k => Ui.Add<Image>(k, items)).ToList();
            info.lvTextitem = info.listItemSelectDisplays.Select(item => Ui.Label("Level", item.gameObject)).ToList();
            info.bouderpassiveskill = Ui.Obj("SkillSupports", panel);
            info.listSkillSupportSelectedDisplays = Enumerable.Range(0, 3).Select(i => Ui.Add<Image>("SkillSupport" + i, info.bouderpassiveskill)).ToList();
            info.bouderselectdifficult = Ui.Obj("Difficulty", panel, false);
            // The difficulty buttons pass 0, 1 and 2 to SelectDifficult. Their container is
            // created with false, and the Selected marker sits inside it.
            info.difficultObjs = Enumerable.Range(0, 3).Select(i => Ui.Button("Level" + i, info.bouderselectdifficult, info, "SelectDifficult", i)).ToList();
            info.selectdifficultObj = Ui.Obj("Selected", info.bouderselectdifficult);
            // Created with no argument and with false.
            info.btnRaid = Ui.Button("RaidShop", panel, info, "BtnShowShopRaid", null, false);
            Ui.Button("Play", panel, info, "BtnPlay");

            // The loading panel and the slot warning sit at the root, not under the info panel,
            // and are stored on the MenuController.
            mc.loadingPanel = Ui.Obj("Loading", null, false);
            Ui.Label("Text", mc.loadingPanel, "LOADING...");
            GameObject warning = mc.warningNumberSlotInventory = Ui.Obj("SlotWarning", null, false);
            Ui.Label("Text", warning, "YOUR INVENTORY IS ALMOST FULL");
            // PlayAnyway passes 0 and OpenInventory passes 1 to the info panel's method, not to
            // the MenuController that holds the warning.
            Ui.Button("PlayAnyway", warning, info, "BtnWarningSlotInventory", 0);
            Ui.Button("OpenInventory", warning, info, "BtnWarningSlotInventory", 1);
        }

        // A tutorial image: its text, then (child 1) a part the code hides, and its close button.
        static Image Tutorial(string name)
        {
            Image tut = Ui.Add<Image>(name, null, false);
            // The text comes from the name: InventoryTutorial becomes INVENTORY TUTORIAL.
            Ui.Label("Text", tut.gameObject, name.Replace("Tutorial", " TUTORIAL").ToUpper());
            Ui.Obj("Hand", tut.gameObject);
            // The close button's SetFalseTut gets the tutorial's object as myparent and becomes
            // the button's target. The new-item OK button follows the same pattern.
            SetFalseTut close = Ui.Button("Close", tut.gameObject, null, "ClickTut").AddComponent<SetFalseTut>();
            close.myparent = tut.gameObject;
            close.GetComponent<Button>().target = close;
            return tut;
        }
    }
}
