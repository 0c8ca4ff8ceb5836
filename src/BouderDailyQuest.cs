/*
 * One daily quest row backed by WaveController.dqtemps[index]. OnEnable chooses among hidden,
 * locked, in-progress, claimable and done, and Start fills the quest text and reward once. BtnGet
 * pays the diamond reward, marks the quest done, refreshes the MenuController warning and counts
 * claimed quests.
 */
using UnityEngine;
using UnityEngine.UI;

public class BouderDailyQuest : MonoBehaviour {
    public Text nameDailyQuest;
    public Text diamondrewardText;
    public Text progresstext;
    public int index;
    public Image fill;
    public GameObject btnget;
    public GameObject doneobj;
    public GameObject rewardobj;
    public GameObject progressobj;
    public void OnEnable() {
        // Rows with no quest behind them hide themselves, so a fixed set of rows can serve a
        // shorter list.
        if (index >= WaveController.dqtemps.Count) {
            gameObject.SetActive(false);
            return;
        }
        // The float cast keeps the ratio fractional; for example, 2 of 5 fills 0.4.
        fill.fillAmount = (float)WaveController.dqtemps[index].current / WaveController.dqtemps[index].total;
        progresstext.text = WaveController.dqtemps[index].current + "/" + WaveController.dqtemps[index].total;
        // Quests whose levelunlock is above missionpass show no button, done mark, reward or
        // progress.
        if (WaveController.dqtemps[index].levelunlock > DataString.missionpass) {
            btnget.SetActive(false);
            doneobj.SetActive(false);
            rewardobj.SetActive(false);
            progressobj.SetActive(false);
        } else {
            if (WaveController.dqtemps[index].done == 0) {
                doneobj.SetActive(false);
                progressobj.SetActive(true);
                if (WaveController.dqtemps[index].current >= WaveController.dqtemps[index].total) {
                    btnget.SetActive(true);
                    rewardobj.SetActive(false);
                } else {
                    btnget.SetActive(false);
                    rewardobj.SetActive(true);
                }
            } else {
                progressobj.SetActive(false);
                btnget.SetActive(false);
                rewardobj.SetActive(false);
                doneobj.SetActive(true);
            }
        }
    }
    public void Start() {
        nameDailyQuest.text = WaveController.dqtemps[index].des;
        diamondrewardText.text = "+" + WaveController.dqtemps[index].diamondreward;
    }
    /// <summary>
    /// Pays without rechecking progress or done. The button is only shown by OnEnable when current
    /// has reached total and done is 0.
    /// </summary>
    public void BtnGet() {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        DataString.diamond += WaveController.dqtemps[index].diamondreward;
        MenuController.mc.DisplayResources();
        MenuController.mc.DisplayWarningText(transform.position, "+" + WaveController.dqtemps[index].diamondreward + " Diamond");
        WaveController.dqtemps[index].done = 1;
        progressobj.SetActive(false);
        MenuController.mc.CheckWarningDailyQuest();
        btnget.SetActive(false);
        doneobj.SetActive(true);
        DataString.totaldailyquestdone++;
        // Once five or more quests have been claimed in total, MenuController's btnget2Diamond can
        // be pressed.
        if (DataString.totaldailyquestdone >=5) {
            MenuController.mc.btnget2Diamond.interactable = true;
        }
    }
}
