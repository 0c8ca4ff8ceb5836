/*
 * A shop entry. BtnBuy opens IAPPanel's shared confirm dialog, points it at this entry and shows
 * BtnBuy1 or BtnBuy2 according to the panel's current tab. On tabs 2 and 3 it also leaves item
 * type, sprite index and amount in MenuController's static temp fields for the purchase that
 * follows. Start labels the amount and price, adding "$" only on tab 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class BouderIAP : MonoBehaviour {
    public Text numberText, priceText;
    public int numberrecive, price, type;

    public void BtnBuy() {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.iapPanel.confirmPanel.SetActive(true);
        MenuController.mc.iapPanel.bouderIap = this;
        switch (MenuController.mc.iapPanel.type) {
            case 0:
                MenuController.mc.iapPanel.BtnBuy1.SetActive(true);
                MenuController.mc.iapPanel.BtnBuy2.SetActive(false);
                break;
            case 1:
                MenuController.mc.iapPanel.BtnBuy1.SetActive(false);
                MenuController.mc.iapPanel.BtnBuy2.SetActive(true);
                break;
            case 2:
                MenuController.mc.iapPanel.BtnBuy1.SetActive(true);
                MenuController.mc.iapPanel.BtnBuy2.SetActive(false);
                MenuController.typetemp = 7;
                // On tab 2, every purchase is item type 7 and this entry's type picks the sprite.
                // On tab 3, the entry's type is the item type and the sprite index is 0.
                MenuController.indexspritetemp = type;
                MenuController.numberaddtemp = numberrecive;
                break;
            case 3:
                MenuController.mc.iapPanel.BtnBuy1.SetActive(true);
                MenuController.mc.iapPanel.BtnBuy2.SetActive(false);
                MenuController.typetemp = type;
                MenuController.indexspritetemp = 0;
                MenuController.numberaddtemp = numberrecive;
                break;
        }
    }
    void Start () {
        numberText.text = "+" + numberrecive;
        if (MenuController.mc.iapPanel.type != 1) {
            priceText.text = "" + price;
        } else {
            priceText.text = "$" + price;
        }
    }
}
