/*
 * Builds the daily gift grid and pays the current day's gift. InitDailyGift clones one
 * BouderDailyGift per entry in WaveController.dailygifts and adds them to bdgs in the same order,
 * so bdgs[k] and dailygifts[k] are the same day. BtnGetReward uses DataString.currentday - 1 to
 * index both, pays the reward, advances the day and stores the next claim time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
public class DailyGiftPanel : MonoBehaviour {
    public List<BouderDailyGift> bdgs;
    public BouderDailyGift bdg;
    public ScrollRect sr;
    public GameObject Grid;
    BouderDailyGift _bdg;
    void OnEnable () {
        // Scrolls near the current day: days 1 to 10 at the top, 11 to 20 in the middle and 21 to
        // 28 at the bottom. Days 10 and 20 take the first branch that fits, and a day above 28
        // leaves the position unchanged.
        if(DataString.currentday >= 1 && DataString.currentday <=10) {
            sr.verticalNormalizedPosition = 1;
        } else if (DataString.currentday >= 10 && DataString.currentday <= 20) {
            sr.verticalNormalizedPosition = .5f;
        } else if (DataString.currentday >= 20 && DataString.currentday <= 28) {
            sr.verticalNormalizedPosition = 0;
        }
        
    }
    public void InitDailyGift () {
        for (int i = 0; i < WaveController.dailygifts.Count; i++) {
            _bdg = Instantiate(bdg);
            _bdg.index = i;
            _bdg.nameText.text = "DAY " + (i + 1);
            _bdg.numbergetText.text = "" +WaveController.dailygifts[i].numberreward;
            _bdg.transform.parent = Grid.transform;
            _bdg.transform.localScale = new Vector2(1, 1);
            switch (WaveController.dailygifts[i].namereward) {
                case "coin":
                    _bdg.rewardisplayImg.sprite = MenuController.mc.resourcessp[0];
                    break;
                case "diamond":
                    _bdg.rewardisplayImg.sprite = MenuController.mc.resourcessp[1];
                    break;
            }
            bdgs.Add(_bdg);
        }
    }
    public void BtnGetReward () {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (!MenuController.mc.warningCanvas.gameObject.activeSelf) {
            // A gift is paid only when that day is not yet done and cantakedailygift is 1;
            // otherwise NOGIFT is shown.
            if (WaveController.dailygifts[DataString.currentday - 1].done == 0 && DataString.cantakedailygift == 1) {
                switch (WaveController.dailygifts[DataString.currentday - 1].namereward) {
                    case "diamond":
                        DataString.diamond += WaveController.dailygifts[DataString.currentday - 1].numberreward;
                        break;
                    case "coin":
                        DataString.coin += WaveController.dailygifts[DataString.currentday - 1].numberreward;
                        break;
                }
                WaveController.dailygifts[DataString.currentday - 1].done = 1;
                bdgs[DataString.currentday - 1].lockObj.SetActive(true);
                bdgs[DataString.currentday - 1].doneObj.SetActive(true);
                // currentday moves on straight away and a time one day ahead is saved under
                // TIMEDAILY. cantakedailygift drops to 0, so the next day stays locked until it is
                // set to 1 again.
                DataString.currentday++;
                DateTimeUtils.GetInstance().PutDateTime(DateTime.Now.AddMinutes(1440), DataString.TIMEDAILY);
                MenuController.mc.DisplayResources();
                MenuController.mc.DisplayWarningText(transform.position, DataString.SUCCESS);
                DataString.cantakedailygift = 0;
                MenuController.mc.warningDailygift.SetActive(false);
            } else {
                MenuController.mc.DisplayWarningText(transform.position, DataString.NOGIFT);
            }
        }
    }
}
