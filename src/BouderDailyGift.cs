/*
 * Sets a daily gift cell's look from where its 0-based index sits against the 1-based
 * DataString.currentday. For example, with currentday 3, cells 0 and 1 show done and locked, cell
 * 2 is the current day and cells 3 on stay locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class BouderDailyGift : MonoBehaviour {
    public Text numbergetText,nameText;
    public GameObject doneObj;
    public GameObject lockObj;
    public Image rewardisplayImg;
    public int index;
    public void OnEnable () {
        if (index < DataString.currentday-1) {
            doneObj.SetActive(true);
            lockObj.SetActive(true);
        } else if (index == DataString.currentday - 1) {
            // The current day is open only if its gift is not yet taken and cantakedailygift is 1.
            // Otherwise it stays locked, with the done mark only once taken.
            if (WaveController.dailygifts[index].done == 0) {
                if (DataString.cantakedailygift == 1) {
                    doneObj.SetActive(false);
                    lockObj.SetActive(false);
                } else {
                    doneObj.SetActive(false);
                    lockObj.SetActive(true);
                }
            } else {
                doneObj.SetActive(true);
                lockObj.SetActive(true);
            }

        } else {
            doneObj.SetActive(false);
            lockObj.SetActive(true);
        }
    }

}
