/*
 * Handles a click on one inventory cell. An unlocked cell holding an item becomes the current
 * selection, and a locked cell just past the unlock boundary opens the unlock confirmation.
 * Nothing happens while the effect or upgrade panel is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventorySlot : MonoBehaviour {

    public Text numberText;
    public Image itemImg;
    public int haveitem;
    public int index;
    public GameObject lockObj;

    public void SelectSlot() {
        if (!lockObj.activeSelf && haveitem == 1) {
            if (!MenuController.mc.InventoryPanel.addeffectItemPanel.gameObject.activeSelf
                && !MenuController.mc.InventoryPanel.upgradeItemPanel.gameObject.activeSelf) {
                MenuController.mc.InventoryPanel.selectObjItemSelected.SetActive(false);
                MenuController.mc.InventoryPanel.currentSlot = index;
                MenuController.mc.InventoryPanel.selectObj.transform.position = this.gameObject.transform.position;
                // Parenting the marker to the slot makes it follow the cell. itemselectforChange
                // reads WaveController.items at this slot's index, so index must match the item's
                // list position.
                MenuController.mc.InventoryPanel.selectObj.transform.parent = this.gameObject.transform;
                MenuController.mc.InventoryPanel.selectObj.SetActive(true);
                MenuController.mc.InventoryPanel.itemselectforChange = WaveController.items[index];

            }
        } else if (lockObj.activeSelf && !MenuController.mc.InventoryPanel.addeffectItemPanel.gameObject.activeSelf
                    && !MenuController.mc.InventoryPanel.upgradeItemPanel.gameObject.activeSelf
                    && index >= DataString.numberslotUnblock && index < DataString.numberslotUnblock + 4) {
            // Only the next four locked slots offer unlocking. With numberslotUnblock at 20,
            // indices 20 to 23 qualify, and 24 and above do nothing.
            MenuController.mc.InventoryPanel.unlockconfirmPanel.SetActive(true);

        }
    }
}
