/*
 * Runs a shop screen made of tabs: a character tab that shows the browsed character's stats,
 * skills, special ability and unlock buttons, a weapon tab split into five sub-lists, and further
 * tabs whose scroll views are reset on entry. InitAll builds the item cards once, one
 * ItemBouderInShop per entry of WaveController.allitemInShop lists 0 to 2, each parented into a
 * GridShop grid. Display switches tabs. ClickChar, SelectChar and Unlock act on the shared
 * currentChar, and DisplayInfoChar redraws from it and sets minindex. ClickSkill reads minindex,
 * so it only shows the right skill after DisplayInfoChar has run for the same character.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class ShopPanel : MonoBehaviour
{
	/// <summary>
	/// Weapon sub-tab buttons, indexed by sub-tab number minus one, so sub-tab 1 is TabWeapon[0].
	/// </summary>
	public List<Image> TabWeapon;
	public List<Sprite> weaponhighlightBtn, weaponnormalBtn;
	public List<Sprite> highlightBtn, normalBtn;
	
	public List<GameObject> TabShop;
	public GameObject selectcharObj;
	public List<GameObject> levelbouders;
	/// <summary>
	/// Index in WaveController.activeSkills of the browsed character's first skill slot, set by
	/// DisplayInfoChar in steps of five; for character 2 it is 10, so skill slot 3 reads
	/// activeSkills[13].
	/// </summary>
	private int minindex;
	/// <summary>
	/// Character being browsed in the panel, which may differ from DataString.currentChar, the one
	/// actually selected.
	/// </summary>
	int currentChar;
	public List<GameObject>chars;
	int currentskill;
	public List<Image> skillImgs;
	public List<Text> lvTextskills;
	public List<GameObject> lockskills;
	public Image specialabiImg;
	public Text infoText;
	public Text damageText, hpText, crithitText, critrateText;
	public Text coinunlockText;
	public Text diamondunlockText;
	public Text lockCharText;
	public Text nameCharText;
	public Image btnSelect;
	public GameObject btnUnlockDiamond;
	public GameObject btnUnlockCoin;
	public GameObject lockcharBouder;

	/// <summary>
	/// Index 1 to 5 hold the weapon groups, 6 armor and 7 jewelry; index 0 is not used by this
	/// class.
	/// </summary>
	public List<RectTransform> GridShop;
	/// <summary>
	/// Index 0 scrolls the character tab, 1 to 5 are the weapon sub-lists, and 6 to 8 are reset
	/// when any other tab opens.
	/// </summary>
	public List<ScrollRect> srs;

	public List<Image> btnTab;

	public List<GameObject>charbouders;

	public ItemBouderInShop ibis;
	/// <summary>
	/// Scratch reference reused by each Init loop for the card just created.
	/// </summary>
	ItemBouderInShop _ibis;
	int currenttabweapon;
	
	/// <summary>
	/// Shows tab i and highlights its button while hiding and un-highlighting every other tab;
	/// btnTab, highlightBtn and normalBtn must be at least as long as TabShop.
	/// </summary>
	public void Display(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		TabShop[i].SetActive(true);
		btnTab[i].sprite = highlightBtn[i];
		for (int a=0;a<TabShop.Count;a++) {
			if (a != i) {
				TabShop[a].SetActive(false);
				btnTab[a].sprite = normalBtn[a];
			}
		}
		gameObject.SetActive(true);
		if (i == 0) {
			// Browsing restarts at the saved character, so the select button starts with the
			// already-selected sprite.
			currentChar = DataString.currentChar;
			btnSelect.sprite = WaveController.wc.selectedSp;;
			DisplayInfoChar();
			srs[0].horizontalNormalizedPosition = 0;
		}else if (i == 1) {
			// The weapon tab always opens on sub-tab 1.
			currenttabweapon = 1;
			ChangeTabWeapon(1);
		} else {
			srs[6].horizontalNormalizedPosition = 0;
			srs[7].horizontalNormalizedPosition = 0;
			srs[8].horizontalNormalizedPosition = 0;
		}
	}
	/// <summary>
	/// Takes i from 1 to 5, pairing srs[i] with TabWeapon[i - 1]; for i = 3 it shows srs[3],
	/// highlights TabWeapon[2] and hides srs 1, 2, 4 and 5.
	/// </summary>
	public void ChangeTabWeapon(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		currenttabweapon = i;
		srs[i].gameObject.SetActive(true);
		TabWeapon[i - 1].sprite = weaponhighlightBtn[i - 1];
		for (int a = 1;a < 6;a++) {
			if (a != i) {
				srs[a].gameObject.SetActive(false);
				TabWeapon[a - 1].sprite = weaponnormalBtn[a - 1];
			}
		}
		srs[i].horizontalNormalizedPosition = 0;
	}
	/// <summary>
	/// Maps slot i to activeSkills[minindex + i] and fills the shared skill info panel on
	/// MenuController.
	/// </summary>
	public void ClickSkill(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		MenuController.mc.nameskillInInfoPanelSkill.text = WaveController.activeSkills[minindex+i].name;
		MenuController.mc.avatarSkill.sprite = skillImgs[i].sprite;
		MenuController.mc.skillInfoText.text = WaveController.activeSkills[minindex+i].des;
		// The lock overlay appears when the skill needs a higher level than the browsed character
		// has, for example levelunlock 5 against level 3.
		if (WaveController.activeSkills[minindex + i].levelunlock > WaveController.charinfos[currentChar].level) {
			MenuController.mc.levelunlockInInfoPanelSkill.text = "Level unlock:" + WaveController.activeSkills[minindex+i].levelunlock;
			MenuController.mc.unlockbouderInInfoPanelSkill.SetActive(true);
		} else {
			MenuController.mc.unlockbouderInInfoPanelSkill.SetActive(false);
		}
		MenuController.mc.skillinfoPanel.SetActive(true);
	}
	public void ClickSpecial()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		MenuController.mc.nameskillInInfoPanelSkill.text = "Speacial Ability";
		MenuController.mc.avatarSkill.sprite = specialabiImg.sprite;
		// Text is indexed by the browsed character, and the lock overlay is always hidden here.
		MenuController.mc.skillInfoText.text = DataString.SPECIALABI[currentChar];
		MenuController.mc.unlockbouderInInfoPanelSkill.SetActive(false);
		MenuController.mc.skillinfoPanel.SetActive(true);
	}
	public void CloseSkillInfo()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		MenuController.mc.skillinfoPanel.SetActive(false);
	}
	/// <summary>
	/// Routes each weapon card by a substring of its name, with the first match winning in the
	/// order Fist, Spear, Sword, Hammer, DB. A name matching none keeps no grid parent.
	/// </summary>
	void InitWeapon()
	{
		for (int i = 0; i < WaveController.allitemInShop[0].alliteminShops.Count; i++) {
			_ibis = Instantiate(ibis);
			// The index and list number tell the card which shop entry it stands for.
			_ibis.index = i;
			_ibis.indexlist = 0;
			_ibis.nameText.text = WaveController.allitemInShop[0].alliteminShops[i].name;
			if (_ibis.nameText.text.Contains("Fist")) {
				_ibis.transform.parent = GridShop[1].transform;
			}else if (_ibis.nameText.text.Contains("Spear")) {
				_ibis.transform.parent = GridShop[2].transform;
			}else if (_ibis.nameText.text.Contains("Sword")) {
				_ibis.transform.parent = GridShop[3].transform;
			}else if (_ibis.nameText.text.Contains("Hammer")) {
				_ibis.transform.parent = GridShop[4].transform;
			}else if (_ibis.nameText.text.Contains("DB")) {
				_ibis.transform.parent = GridShop[5].transform;
			}
			// Assigning transform.parent keeps the world scale, so the local scale is set back to
			// 1 after reparenting.
			_ibis.transform.localScale = new Vector2(1, 1) ;
			// Cards whose names contain these words are still created and parented, but they start
			// inactive.
			if (_ibis.nameText.text.Contains("Hammer") || _ibis.nameText.text.Contains("DB") || _ibis.nameText.text.Contains("Chaos")|| _ibis.nameText.text.Contains("Internal")) {
				_ibis.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Puts every armor card in GridShop[6] and hides any whose name contains Chaos or Internal.
	/// </summary>
	void InitArmor()
	{
		for (int i = 0;i < WaveController.allitemInShop[1].alliteminShops.Count;i++) {
			_ibis = Instantiate(ibis);
			_ibis.index = i;
			_ibis.indexlist = 1;
			_ibis.nameText.text = WaveController.allitemInShop[1].alliteminShops[i].name;
			_ibis.transform.parent = GridShop[6].transform;
			_ibis.transform.localScale = new Vector2(1,1);
			if (_ibis.nameText.text.Contains("Chaos") || _ibis.nameText.text.Contains("Internal")) {
				_ibis.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Puts every jewelry card in GridShop[7] and hides any whose name contains Chaos or Internal.
	/// </summary>
	void InitJewelry()
	{
		for (int i=0;i<WaveController.allitemInShop[2].alliteminShops.Count;i++) {
			_ibis = Instantiate(ibis);
			_ibis.index = i;
			_ibis.indexlist = 2;
			_ibis.nameText.text = WaveController.allitemInShop[2].alliteminShops[i].name;
			_ibis.transform.parent = GridShop[7].transform;
			_ibis.transform.localScale = new Vector2(1, 1);
			if (_ibis.nameText.text.Contains("Chaos") || _ibis.nameText.text.Contains("Internal")) {
				_ibis.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Nothing clears the grids first, so each further call adds another full set of cards.
	/// </summary>
	public void InitAll()
	{
		InitJewelry();
		InitArmor();
		InitWeapon();
	}
	/// <summary>
	/// Redraws the character tab for currentChar. Characters 0 to 4 give minindex 5 × currentChar;
	/// any other value leaves minindex as it was.
	/// </summary>
	public void DisplayInfoChar()
	{
		switch (currentChar) {
			case 0:
				minindex = 0;
				break;
			case 1:
				minindex = 5;
				break;
			case 2:
				minindex = 10;
				break;
			case 3:
				minindex = 15;
				break;
			case 4:
				minindex = 20;
				break;
		}
		infoText.text = WaveController.charinfos[currentChar].des;
		coinunlockText.text = "" + WaveController.charinfos[currentChar].coinprice ;
		diamondunlockText.text = "" + WaveController.charinfos[currentChar].diamondprice;
		lockCharText.text = "PASS MISSION " + WaveController.charinfos[currentChar].levelunlock;
		damageText.text = "" + (int)WaveController.charinfos[currentChar].damage;
		hpText.text = "" +(int)WaveController.charinfos[currentChar].hp;
		crithitText.text = "" + (int)WaveController.charinfos[currentChar].crithit  + "%";
		critrateText.text = "" + (int)WaveController.charinfos[currentChar].critrate  + "%";
		// The loop count comes from skillImgs, so lvTextskills, lockskills, levelbouders and the
		// character's sprite list must be at least as long.
		for (int i = 0; i < skillImgs.Count; i++) {
			skillImgs[i].sprite = WaveController.wc.activeSkillSps[currentChar].itemSprite[i];
			lvTextskills[i].text = "Lv." + WaveController.activeSkills[minindex+i].level;
			if (WaveController.activeSkills[minindex+i].levelunlock <= WaveController.charinfos[currentChar].level) {
				lockskills[i].SetActive(false);
				levelbouders[i].SetActive(true);
			} else {
				lockskills[i].SetActive(true);
				levelbouders[i].SetActive(false);
			}
		}

		// Shows only the browsed character, scales its frame to 1.2, moves the selection marker
		// into that frame and sets the other frames back to 1.
		chars[currentChar].SetActive(true);
		charbouders[currentChar].transform.localScale = new Vector3(1.2f,1.2f,1);
		selectcharObj.transform.parent = charbouders[currentChar].transform;
		selectcharObj.transform.localPosition = Vector3.zero;
		for (int i=0;i<chars.Count;i++) {
			if (i!=currentChar) {
				charbouders[i].transform.localScale = new Vector3(1,1,1);
				chars[i].SetActive(false);
			}
		}
		// An unlock value of 1 means owned: only the select button shows and the name carries the
		// level.
		if (WaveController.charinfos[currentChar].unlock == 1) {
			btnSelect.gameObject.SetActive(true);
			btnUnlockCoin.SetActive(false);
			btnUnlockDiamond.SetActive(false);
			lockcharBouder.SetActive(false);
			nameCharText.text = WaveController.charinfos[currentChar].name+" Lv."+WaveController.charinfos[currentChar].level;
		} else if (WaveController.charinfos[currentChar].unlock == 0) {
			btnSelect.gameObject.SetActive(false);
			// If the mission requirement is met, only the coin button shows. Otherwise the coin
			// button, the diamond button and the lock overlay all show.
			if (WaveController.charinfos[currentChar].levelunlock <= DataString.missionpass) {
				btnUnlockCoin.SetActive(true);
				btnUnlockDiamond.SetActive(false);
				lockcharBouder.SetActive(false);
			} else {
				btnUnlockCoin.SetActive(true);
				btnUnlockDiamond.SetActive(true);
				lockcharBouder.SetActive(true);
			}
			nameCharText.text = WaveController.charinfos[currentChar].name+ " Not Owner" ;
		}else if (WaveController.charinfos[currentChar].unlock == -1) {
			btnUnlockCoin.SetActive(false);
			btnUnlockDiamond.SetActive(false);
			btnSelect.gameObject.SetActive(false);
			lockcharBouder.SetActive(false);
			infoText.text = "Coming soon";
			nameCharText.text = WaveController.charinfos[currentChar].name+ " Comming Soon";
		}
		specialabiImg.sprite = WaveController.wc.specialSps[currentChar];
	}
	/// <summary>
	/// Picks the selected or unselected sprite by comparing with the saved character, then redraws.
	/// </summary>
	public void ClickChar(int i)
	{
		currentChar = i;
		if (currentChar == DataString.currentChar) {
			btnSelect.sprite = WaveController.wc.selectedSp;;
		} else {
			btnSelect.sprite = WaveController.wc.selectSp;;

		}
		DisplayInfoChar();
	}
	/// <summary>
	/// Saves the browsed character as the active one and refreshes MenuController's own character
	/// display.
	/// </summary>
	public void SelectChar()
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		DataString.currentChar = currentChar;
		btnSelect.sprite = WaveController.wc.selectedSp;
		MenuController.mc.DisplayInfoChar();
	}
	/// <summary>
	/// A value of 0 buys with coins and needs the mission requirement; any other value buys with
	/// diamonds with no mission check. Taps are ignored while the warning canvas is visible.
	/// </summary>
	public void Unlock(int i)
	{
		if (!MenuController.mc.warningCanvas.activeSelf) {
			if (i == 0) {
				if (WaveController.charinfos[currentChar].levelunlock <= DataString.missionpass) {
					if (DataString.coin >= WaveController.charinfos[currentChar].coinprice) {
						DataString.coin -= WaveController.charinfos[currentChar].coinprice;
						// A coin purchase also reports the amount spent to daily quest 2.
						MenuController.mc.DoDailyQuest(2, WaveController.charinfos[currentChar].coinprice);
						// The buttons are toggled here directly instead of calling DisplayInfoChar
						// again.
						WaveController.charinfos[currentChar].unlock = 1;
						btnUnlockCoin.SetActive(false);
						lockcharBouder.SetActive(false);
						btnSelect.gameObject.SetActive(true);
						btnSelect.sprite = WaveController.wc.selectSp;
						MenuController.mc.DisplayWarningText(transform.position, "SUCCESS");
						
					} else {
						MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
					}
				} else {
					MenuController.mc.DisplayWarningText(transform.position, "YOU MUST PASS MISSION REQUIRE TO UNLOCK");
				}
			} else {
				if (DataString.diamond >= WaveController.charinfos[currentChar].diamondprice) {
					DataString.diamond -= WaveController.charinfos[currentChar].diamondprice;
					WaveController.charinfos[currentChar].unlock = 1;
					btnUnlockCoin.SetActive(false);
					btnUnlockDiamond.SetActive(false);
					lockcharBouder.SetActive(false);
					btnSelect.gameObject.SetActive(true);
					btnSelect.sprite = WaveController.wc.selectSp;
					MenuController.mc.DisplayWarningText(transform.position, "SUCCESS");
				} else {
					MenuController.mc.DisplayWarningText(transform.position, "NOT ENOUGH");
				}
			}
		}
	}
}
