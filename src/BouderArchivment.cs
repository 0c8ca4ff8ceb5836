/*
 * One achievement row. OnEnable redraws it from WaveController.archis[index] every time it is
 * shown, choosing between in-progress, claimable and done states. BtnGet pays the reward, marks
 * the entry done, switches the row to the done state itself, then has MenuController refresh
 * resources and the achievement warning.
 */
using UnityEngine;
using UnityEngine.UI;

public class BouderArchivment : MonoBehaviour {
    public Text nameText;
    public Text desText;
    public Text getText;
    public Text progressText;
    /// <summary>
    /// Must be set before the row is first enabled, because OnEnable reads archis at this position.
    /// </summary>
    public int index;
    public GameObject btnGet,doneObj;
    public GameObject bouderprogress;
    public Image fillprogress;
    public Image displayrewardImg;
    void OnEnable () {
        if (WaveController.archis[index].done == 0) {
            // Progress bar only for goals with a total above 1. For example, 3 of 10 shows "3/10"
            // and fills 0.3; the float cast stops integer division from giving 0.
            if (WaveController.archis[index].total > 1) {
                progressText.text = WaveController.archis[index].numbercurrent+ "/" + WaveController.archis[index].total;
                fillprogress.fillAmount = (float)WaveController.archis[index].numbercurrent /WaveController.archis[index].total;
                bouderprogress.SetActive(true);
            } else {
                bouderprogress.SetActive(false);
            }
           
            // The claim button appears once current reaches total, and the reward icon stays
            // visible in both cases.
            if (WaveController.archis[index].numbercurrent < WaveController.archis[index].total) {
                btnGet.SetActive(false);
                displayrewardImg.gameObject.SetActive(true);
            } else {
                btnGet.SetActive(true);
                displayrewardImg.gameObject.SetActive(true);
            }
            doneObj.SetActive(false);
        } else {
            btnGet.SetActive(false);
            displayrewardImg.gameObject.SetActive(false);
            bouderprogress.SetActive(false);
            doneObj.SetActive(true);
        }

    }
    public void BtnGet () {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // No claim while the warning canvas is up. A reward name other than diamond or coin pays
        // nothing but still marks the entry done.
        if (!MenuController.mc.warningCanvas.gameObject.activeSelf) {
            switch (WaveController.archis[index].namereward) {
                case "diamond":
                    DataString.diamond += WaveController.archis[index].numberget;
                    break;
                case "coin":
                    DataString.coin += WaveController.archis[index].numberget;
                    break;
            }
            WaveController.archis[index].done = 1;
            btnGet.SetActive(false);
            displayrewardImg.gameObject.SetActive(false);
            bouderprogress.SetActive(false);
            doneObj.SetActive(true);
            MenuController.mc.DisplayWarningText(transform.position, "+"+WaveController.archis[index].numberget+(WaveController.archis[index].namereward == "coin" ? " Coin" : " Diamond"));
            MenuController.mc.DisplayResources();
            MenuController.mc.CheckWarningArchivment();
        }
    }
}
