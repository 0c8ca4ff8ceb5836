/*
 * The shop window with tabs and a shared confirm dialog. ChangeTab shows one tab, highlights its
 * button, records the tab in type, closes the inventory and opens the panel. BouderIAP entries set
 * bouderIap before the dialog appears, and BtnConfirm reads type and that entry. Tab 0 swaps
 * diamonds for coins directly. Tabs 2 and 3 only check diamonds and inventory room, then hand over
 * to MenuController's CheckMaterialAndGemPanel without taking diamonds here.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IAPPanel : MonoBehaviour {
    public List<Sprite> highlightBtn;
    public List<Sprite> normalBtn;
    public List<GameObject> TabIAP;
    public List<Image> btnTab;
    public GameObject confirmPanel;
    public BouderIAP bouderIap;
    public int type;
    public GameObject WarningInventoryPanel;

    public Item itemtemp;
    Item itemnew;
    public int numberadd,numberaddtemp;
    public GameObject BtnBuy1, BtnBuy2;

    /// <summary>
    /// TabIAP, btnTab, highlightBtn and normalBtn are indexed together, so they need matching
    /// lengths. Only tabs 0 and 1 set MenuController.videocoinordiamond.
    /// </summary>
    public void ChangeTab (int i) {
        TabIAP[i].SetActive(true);
        if (i < 2) {
            MenuController.videocoinordiamond = i;
        }
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        type = i;
        btnTab[i].sprite = highlightBtn[i];
        for (int j = 0; j < TabIAP.Count; j++) {
            if (j != i) {
                TabIAP[j].SetActive(false);
                btnTab[j].sprite = normalBtn[j];
            }
        }
        MenuController.mc.BtnExitInventory();
        gameObject.SetActive(true);
        MenuController.mc.checkBtnVideoFree();
    }
    public void BtnShowInventory () {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.InventoryPanel.gameObject.SetActive(true);
        WarningInventoryPanel.SetActive(false);
        gameObject.SetActive(false);
        confirmPanel.SetActive(false);
    }
    /// <summary>
    /// Hides every tab and the panel, but leaves the confirm dialog and the tab highlights as they
    /// were.
    /// </summary>
    public void BtnExit () {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        for (int i = 0; i < TabIAP.Count; i++) {
            TabIAP[i].SetActive(false);
        }
        gameObject.SetActive(false);
    }
    public void BtnConfirm (int i) {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // Any argument other than 0 just closes the dialog. Tab 1 has no case here, so confirming
        // on it does nothing.
        if (i == 0) {
            if (!MenuController.mc.warningCanvas.gameObject.activeSelf) {
                switch (type) {
                    case 0:
                        if (DataString.diamond >= bouderIap.price) {
                            DataString.coin += bouderIap.numberrecive;
                            DataString.diamond -= bouderIap.price;
                            MenuController.mc.DisplayResources();
                            MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
                            confirmPanel.SetActive(false);
                        } else {
                            MenuController.mc.DisplayWarningText(confirmPanel.transform.position, DataString.NOTENOUGH);
                        }
                        break;
                    case 2:
                        if (DataString.diamond >= bouderIap.price) {
                            // Needs a free slot, meaning the item count is below
                            // numberslotUnblock. itemtempcalculate is cleared before the next
                            // panel opens.
                            if (WaveController.items.Count < DataString.numberslotUnblock) {
                                MenuController.itemtempcalculate = null;
                                confirmPanel.SetActive(false);
                                MenuController.mc.CheckMaterialAndGemPanel.SetActive(true);
                            } else {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.WARNINGSLOT);
                            }
                        } else {
                            MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGH);
                        }
                        break;
                    case 3:
                        if (DataString.diamond >= bouderIap.price) {
                            if (WaveController.items.Count < DataString.numberslotUnblock) {
                                MenuController.itemtempcalculate = null;
                                confirmPanel.SetActive(false);
                                MenuController.mc.CheckMaterialAndGemPanel.SetActive(true);
                            } else {
                                MenuController.mc.DisplayWarningText(transform.position, DataString.WARNINGSLOT);
                            }

                        } else {
                            MenuController.mc.DisplayWarningText(transform.position, DataString.NOTENOUGH);
                        }
                        break;
                }
            }
        } else {
            confirmPanel.SetActive(false);
        }
    }
}
