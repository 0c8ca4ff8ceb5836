/*
 * Drives one support-skill card: Start fills its text from WaveController.skillsupports[index] and
 * picks the locked, buy or select state. Buy spends coins, and Select toggles the card in the
 * shared skillsupportselected list, which holds at most three entries. index must be set before
 * Start runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class SkillSupportBouder : MonoBehaviour
{
	public Text infoSkillText;
	public Text unlockText;
	public Text nameText;
	public Text priceText;
	public GameObject lockImg;
	public GameObject btnBuy;
	public Image btnSelect;

	/// <summary>
	/// Position of this card's entry in WaveController.skillsupports, also stored in
	/// skillsupportselected.
	/// </summary>
	public int index;

	public void Buy()
	{
		if (!MenuController.mc.warningCanvas.activeSelf) {
			SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
			// The lock image set up in Start serves as the mission check here.
			if (lockImg.activeSelf) {
				MenuController.mc.DisplayWarningText(transform.position, "YOU MUST PASS MISSION REQUIRE TO UNLOCK");
			} else {
				// With 500 coins and a price of 300, 200 remain, buy becomes 1 and the buy button
				// is swapped for an unselected select button.
				if (DataString.coin >= WaveController.skillsupports[index].price) {
					DataString.coin -= WaveController.skillsupports[index].price;
					MenuController.mc.DisplayResources();
					WaveController.skillsupports[index].buy = 1;
					btnBuy.SetActive(false);
					btnSelect.sprite = WaveController.wc.selectSp;
					btnSelect.gameObject.SetActive(true);
					MenuController.mc.DisplayWarningText(transform.position , "SUCCESS");
				} else {
					MenuController.mc.DisplayWarningText(transform.position , "NOT ENOUGH");
				}
			}
		}
	}
	/// <summary>
	/// Removing an entry is always allowed, while adding one is refused once three are already in
	/// the list.
	/// </summary>
	public void Select()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		if (!WaveController.skillsupportselected.Contains(index)) {
			if (WaveController.skillsupportselected.Count < 3) {
				WaveController.skillsupportselected.Add(index);
				btnSelect.sprite = WaveController.wc.selectedSp;
			} else {
				MenuController.mc.DisplayWarningText(transform.position, "YOU ONLY CAN SELECT 3 SKILL");
			}
		} else {
			WaveController.skillsupportselected.Remove(index);
			btnSelect.sprite = WaveController.wc.selectSp;
		}
	}
	public void Start()
	{
		unlockText.text = "PASS MISSION " + WaveController.skillsupports[index].levelunlock;
		infoSkillText.text = WaveController.skillsupports[index].des;
		nameText.text = WaveController.skillsupports[index].name;
		priceText.text = "" + WaveController.skillsupports[index].price;
		// A card whose mission is not yet passed shows the buy button with the lock overlay.
		// Otherwise the selected state is checked before the bought flag.
		if (WaveController.skillsupports[index].levelunlock <= DataString.missionpass) {
			lockImg.SetActive(false);
			if (WaveController.skillsupportselected.Contains(index)) {
				btnBuy.SetActive(false);
				btnSelect.sprite = WaveController.wc.selectedSp;
				btnSelect.gameObject.SetActive(true);
			} else {
				if (WaveController.skillsupports[index].buy == 0) {
					btnBuy.SetActive(true);
					btnSelect.gameObject.SetActive(false);
				} else {
					btnBuy.SetActive(false);
					btnSelect.sprite = WaveController.wc.selectSp;
					btnSelect.gameObject.SetActive(true); ;
				}
			}
		} else {
			btnBuy.SetActive(true);
			btnSelect.gameObject.SetActive(false);
			lockImg.SetActive(true);
		}
	}
}
