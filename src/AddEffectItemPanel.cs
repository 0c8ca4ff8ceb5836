/*
 * Shows the inventory item picked for change and lets the player spend coins and scrolls to give
 * it a random effect. Display first calls CheckScrollItem, which totals the scrolls held. It then
 * calls DisplayCurrentEffectInfo, which sets the scroll cost, and finally fills the picture, name,
 * level and stat lines. BtnAddEffect depends on that order, since it reads the scroll stack and
 * the cost in tempscroll that those two calls leave behind. It then takes coins and scrolls,
 * assigns the effect and refreshes the inventory and this panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AddEffectItemPanel : MonoBehaviour {
    public List<Text> detailTexts;
    public Text nameitemText, levelitemText;
    public Image displayitemImg;
    public Text scrollText, currenteffectinfoText;
    public Text coinText;
    public Item scroll;
    public GameObject addeffect;
    /// <summary>
    /// Scrolls one effect roll costs, set by DisplayCurrentEffectInfo: 2 for items up to level 7, 1
    /// above that.
    /// </summary>
    int tempscroll;

    public void Display() {
        displayitemImg.sprite = WaveController.wc.itemSprites[MenuController.mc.InventoryPanel.itemselectforChange.type].itemSprite[MenuController.mc.InventoryPanel.itemselectforChange.indexSprite];
        CheckScrollItem();
        DisplayCurrentEffectInfo();
        levelitemText.text ="Lv." +  MenuController.mc.InventoryPanel.itemselectforChange.level;
        nameitemText.text = "" + MenuController.mc.InventoryPanel.itemselectforChange.name;
        // Types 0 to 4 show damage, type 5 shows HP in its place, and type 6 shows only the two
        // crit lines. Any other type leaves the stat lines as they were. detailTexts needs at
        // least four entries.
        if (MenuController.mc.InventoryPanel.itemselectforChange.type <= 4) {
            detailTexts[0].gameObject.SetActive(true);
            detailTexts[1].gameObject.SetActive(false);
            detailTexts[2].gameObject.SetActive(true);
            detailTexts[3].gameObject.SetActive(true);
            detailTexts[0].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.damage;
            detailTexts[2].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + "%";
            detailTexts[3].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + "%";
        } else if (MenuController.mc.InventoryPanel.itemselectforChange.type == 5) {
            detailTexts[0].gameObject.SetActive(false);
            detailTexts[1].gameObject.SetActive(true);
            detailTexts[2].gameObject.SetActive(true);
            detailTexts[3].gameObject.SetActive(true);
            detailTexts[1].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.HP;
            detailTexts[2].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + "%";
            detailTexts[3].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + "%";
        } else if (MenuController.mc.InventoryPanel.itemselectforChange.type == 6) {
            detailTexts[0].gameObject.SetActive(false);
            detailTexts[1].gameObject.SetActive(false);
            detailTexts[2].gameObject.SetActive(true);
            detailTexts[3].gameObject.SetActive(true);
            detailTexts[2].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.crithit + "%";
            detailTexts[3].text = "" + (int)MenuController.mc.InventoryPanel.itemselectforChange.critrate + "%";
        }
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Rebuilds DataString.scroll as the sum of number over every type 8 item and keeps the first
    /// stack with a positive count in scroll. With no such stack, scroll stays null and
    /// BtnAddEffect refuses.
    /// </summary>
    void CheckScrollItem () {
        scroll = null;
        DataString.scroll = 0;
        for (int i =0;i< WaveController.items.Count;i++) {
            if (WaveController.items[i].type == 8) {
                DataString.scroll += WaveController.items[i].number;
                if (WaveController.items[i].number > 0 && scroll == null) {
                    scroll = WaveController.items[i];
                }
            }
        }
    }
    public void BtnAddEffect () {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // A scroll stack must exist, the total must cover the cost and the player must have at
        // least 500 coins; otherwise "NOT ENOUGH" is shown.
        if (scroll != null && DataString.scroll >= tempscroll && DataString.coin >= 500) {
            // Nothing happens while the warning canvas or the result popup is open, so a second
            // tap before closing cannot spend again.
            if (!MenuController.mc.warningCanvas.activeSelf && !addeffect.activeSelf) {
                DataString.coin -= 500;
                MenuController.mc.DoDailyQuest(2, 500);
                MenuController.mc.DisplayResources();
                // The integer overload of Random.Range excludes its upper bound, so the effect is
                // 1 to 6, matching EFFECTNAME indices 0 to 5 in DisplayCurrentEffectInfo.
                MenuController.mc.InventoryPanel.itemselectforChange.effect = Random.Range(1, 7);
                // When a stack reaches 0 mid-loop, it is removed and CheckScrollItem picks the
                // next stack and recounts the total. A cost of 2 can therefore come from two
                // stacks of one each.
                for (int i = 0; i < tempscroll; i++) {
                    DataString.scroll -= 1;
                    scroll.number -= 1;
                    if (scroll.number == 0) {
                        WaveController.items.Remove(scroll);
                        print(WaveController.items.Count);
                        CheckScrollItem();
                    }
                }
                MenuController.mc.InventoryPanel.DisplayAllItem();
                DisplayCurrentEffectInfo();
                addeffect.SetActive(true);
            }
        } else {
            MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
        }
    }
    /// <summary>
    /// Effect 0 or below reads "NONE", and effect n reads EFFECTNAME[n-1]. This also sets
    /// tempscroll, so it must run before BtnAddEffect checks the cost.
    /// </summary>
    public void DisplayCurrentEffectInfo() {
        if (MenuController.mc.InventoryPanel.itemselectforChange.effect >= 1) {
            currenteffectinfoText.text = DataString.EFFECTNAME[MenuController.mc.InventoryPanel.itemselectforChange.effect - 1];
        } else {
            currenteffectinfoText.text = "NONE";
        }
        if (MenuController.mc.InventoryPanel.itemselectforChange.level <= 7) {
            scrollText.text ="2/" +  DataString.scroll;
            tempscroll = 2;
        } else {
            scrollText.text = "1/" + DataString.scroll;
            tempscroll = 1;
        }
        coinText.text = "500/" + DataString.coin;
    }
}
