// MainMenu: the daily gift, the achievements and the daily quests, each a panel that a menu
// button opens, with the cards their scripts fill.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    static partial class MainMenu
    {
        static void Daily(GameObject menu, MenuController mc)
        {
            // Order matters to any lookup by index: 0 is the coin sprite and 1 the diamond sprite.
            mc.resourcessp = new List<Sprite> { new Sprite("Coin"), new Sprite("Diamond") };

            // The chained assignment stores the panel on the MenuController and keeps a local for
            // the wiring below; the trailing false is the same argument the other hidden panels
            // get.
            DailyGiftPanel gift = mc.dailygiftPanel = Ui.Add<DailyGiftPanel>("DailyGift", null, false);
            // Panel adds the menu button and the Close button and returns the List ScrollRect,
            // which becomes sr; the next line puts the Grid for the cards inside it.
            gift.sr = Panel("DailyGiftButton", menu, gift.gameObject);
            gift.Grid = Ui.Obj("Grid", gift.sr.gameObject);
            // Starts empty; nothing in this method adds to it.
            gift.bdgs = new List<BouderDailyGift>();
            // The lambda builds one gift card with a null parent. Its Done and Lock parts are
            // stored as the labels' GameObjects, not as Text.
            gift.bdg = Ui.Prefab(() =>
            {
                BouderDailyGift card = Ui.Add<BouderDailyGift>("GiftCard", null);
                GameObject go = card.gameObject;
                card.nameText = Ui.Label("Day", go);
                card.rewardisplayImg = Ui.Add<Image>("Reward", go);
                card.numbergetText = Ui.Label("Number", go);
                card.doneObj = Ui.Label("Done", go, "DONE").gameObject;
                card.lockObj = Ui.Label("Lock", go, "LOCKED").gameObject;
                return card;
            });
            // The Get button belongs to the panel, not to each card, and passes the panel with the
            // name BtnGetReward.
            Ui.Button("Get", gift.gameObject, gift, "BtnGetReward");

            ArchivmentPanel archivment = mc.archivmentPanel = Ui.Add<ArchivmentPanel>("Achievements", null, false);
            archivment.sr = Panel("AchievementsButton", menu, archivment.gameObject);
            archivment.Grid = Ui.Obj("Grid", archivment.sr.gameObject);
            // Same pattern as the gift card: a parentless achievement card whose progress Fill and
            // Text sit inside the Progress object, and whose count label sits on the reward image.
            archivment.ba = Ui.Prefab(() =>
            {
                BouderArchivment card = Ui.Add<BouderArchivment>("AchievementCard", null);
                GameObject go = card.gameObject;
                card.nameText = Ui.Label("Name", go);
                card.desText = Ui.Label("Des", go);
                card.bouderprogress = Ui.Obj("Progress", go);
                card.fillprogress = Ui.Add<Image>("Fill", card.bouderprogress);
                card.progressText = Ui.Label("Text", card.bouderprogress);
                card.displayrewardImg = Ui.Add<Image>("Reward", go);
                card.getText = Ui.Label("Number", card.displayrewardImg.gameObject);
                card.btnGet = Ui.Button("Get", go, card, "BtnGet");
                card.doneObj = Ui.Label("Done", go, "DONE").gameObject;
                return card;
            });

            // The quests panel is kept only as this local. No MenuController field holds it, so
            // the list and the Get2Diamond button are its only links.
            GameObject quests = Ui.Obj("DailyQuests", null, false);
            GameObject list = Panel("DailyQuestsButton", menu, quests).gameObject;
            // Unlike gifts and achievements, the five quest cards are built directly into the
            // list. Each gets the index 0 to 4 that matches its name, Quest0 to Quest4.
            for (int i = 0; i < 5; i++)
            {
                BouderDailyQuest quest = Ui.Add<BouderDailyQuest>("Quest" + i, list);
                GameObject go = quest.gameObject;
                quest.index = i;
                quest.nameDailyQuest = Ui.Label("Name", go);
                quest.progressobj = Ui.Obj("Progress", go);
                quest.fill = Ui.Add<Image>("Fill", quest.progressobj);
                quest.progresstext = Ui.Label("Text", quest.progressobj);
                quest.rewardobj = Ui.Obj("Reward", go);
                quest.diamondrewardText = Ui.Label("Diamond", quest.rewardobj);
                quest.btnget = Ui.Button("Get", go, quest, "BtnGet");
                quest.doneobj = Ui.Label("Done", go, "DONE").gameObject;
            }
            // Created with no target and no method name, then set to not interactable straight
            // away.
            mc.btnget2Diamond = Ui.Button("Get2Diamond", quests, null, null).GetComponent<Button>();
            mc.btnget2Diamond.interactable = false;
        }

        // A hidden panel: the menu button that opens it, its Close button and its list.
        static ScrollRect Panel(string button, GameObject menu, GameObject panel)
        {
            // The menu button passes true to the panel's SetActive and Close passes false, so one
            // panel object is opened and closed through the same method name.
            Ui.Button(button, menu, panel, "SetActive", true);
            Ui.Button("Close", panel, panel, "SetActive", false);
            return Ui.Add<ScrollRect>("List", panel);
        }
    }
}
