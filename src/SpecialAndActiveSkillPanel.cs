/*
 * Panel for the selected character's five active skills and its special ability. On enable,
 * SetIndexForChil maps each of asbs[0..4] to activeSkills index 5 × character + slot, makes slot 0
 * current and draws every card. DisplayInfo then shows the current skill's name, text and upgrade
 * price. Upgrade spends coins to raise the current skill one level at a time, up to level 3.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SpecialAndActiveSkillPanel : MonoBehaviour
{
	public Text nameSkillText;
	public Text infoText;
	public Text priceText;
	/// <summary>
	/// Skill card that is shown and upgraded; each enable resets it to asbs[0].
	/// </summary>
	public ActiveSkillBouder asbcurrent;

	public List<ActiveSkillBouder> asbs;

	public Image specialabiDisplay;
	public GameObject selectObj;
	public GameObject btnUpgrade;
	public GameObject levelupeffect;

	void OnEnable()
	{
		SetIndexForChil();
		DisplayInfo();
	}
	/// <summary>
	/// For character 3 the five cards get indices 15 to 19. Any other character value leaves the
	/// old indices in place.
	/// </summary>
	public void SetIndexForChil()
	{
		switch (DataString.currentChar) {
			case 0:
				asbs[0].index = 0;
				asbs[1].index = 1;
				asbs[2].index = 2;
				asbs[3].index = 3;
				asbs[4].index = 4;
				break;
			case 1:
				asbs[0].index = 5;
				asbs[1].index = 6;
				asbs[2].index = 7;
				asbs[3].index = 8;
				asbs[4].index = 9;
				break;
			case 2:
				asbs[0].index = 10;
				asbs[1].index = 11;
				asbs[2].index = 12;
				asbs[3].index = 13;
				asbs[4].index = 14;
				break;
			case 3:
				asbs[0].index = 15;
				asbs[1].index = 16;
				asbs[2].index = 17;
				asbs[3].index = 18;
				asbs[4].index = 19;
				break;
			case 4:
				asbs[0].index = 20;
				asbs[1].index = 21;
				asbs[2].index = 22;
				asbs[3].index = 23;
				asbs[4].index = 24;
				break;
		}
		asbcurrent = asbs[0];
		selectObj.transform.position = asbs[0].transform.position;
		for (int i = 0; i < asbs.Count; i++) {
			asbs[i].Display();
			// The card sprite is taken by slot from the character's sprite list, independent of
			// the index set above.
			asbs[i].displayImg.sprite = WaveController.wc.activeSkillSps[DataString.currentChar].itemSprite[i];
		}
		specialabiDisplay.sprite = WaveController.wc.specialSps[DataString.currentChar];
	}
	public void DisplayInfo()
	{
		nameSkillText.text = WaveController.activeSkills[asbcurrent.index].name;
		infoText.text = WaveController.activeSkills[asbcurrent.index].des;
		selectObj.transform.position = asbcurrent.transform.position;
		DisplayPriceAgain();
	}
	public void DisplayPriceAgain()
	{
		// The price table is indexed by level minus one, so a level 1 skill reads entry 0.
		priceText.text = ""+ WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level - 1];
		// The upgrade button is hidden at level 3 or above, or while the skill needs more
		// character level than the character has; it is reached through MenuController's reference
		// to this panel.
		if (WaveController.activeSkills[asbcurrent.index].level >= 3 || WaveController.activeSkills[asbcurrent.index].levelunlock > WaveController.charinfos[DataString.currentChar].level) {
			MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.btnUpgrade.SetActive(false);
		} else {
			MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.btnUpgrade.SetActive(true);
		}
	}
	public void ClickSpecialAbility()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		// Only the marker and text change; asbcurrent stays on the last skill, and the special
		// ability has no upgrade.
		selectObj.transform.position = specialabiDisplay.transform.position;
		infoText.text = DataString.SPECIALABI[DataString.currentChar];
		btnUpgrade.SetActive(false);
	}


	/// <summary>
	/// At level 1 with price entry 0 equal to 100 and 250 coins, 150 coins remain, the level
	/// becomes 2 and the price text moves to entry 1. Nothing happens at level 3 or while the
	/// warning canvas is visible.
	/// </summary>
	public void Upgrade()
	{
		if (!MenuController.mc.warningCanvas.activeSelf) {
			SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
			if (WaveController.activeSkills[asbcurrent.index].level < 3) {
				if (DataString.coin >= WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level-1]) {
					DataString.coin -= WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level - 1];
					MenuController.mc.DoDailyQuest(2, WaveController.wc.priceUpgardeActiveSkill[WaveController.activeSkills[asbcurrent.index].level - 1]);
					
					WaveController.activeSkills[asbcurrent.index].level++;
					DisplayPriceAgain();
					asbcurrent.Display();
					// The level-up effect is placed on the selection marker, which sits on the
					// upgraded card.
					levelupeffect.transform.position = selectObj.transform.position;
					levelupeffect.SetActive(true);
					MenuController.mc.DisplayWarningText(transform.position , "SUCCESS");
				} else {
					MenuController.mc.DisplayWarningText(transform.position , "NOT ENOUGH");
				}
			}
		}
	}
}
