/*
 * Builds and switches the raid shop. InitAll creates one ItemBouderInRaidShop per entry of
 * WaveController.allitemInShopRaid lists 0 to 2 inside GridShopRaid grids. Display switches the
 * top tabs and shows the raid point balance, and ChangeTabWeapon switches five weapon sub-lists.
 * Here weapon sub-tabs are numbered from 0, so srs[k] and TabWeapon[k] pair up directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class ShopRaidPanel : MonoBehaviour
{
	public List<Image> TabWeapon;
	public List<Sprite> weaponhighlightBtn, weaponnormalBtn;
	public List<Sprite> highlightBtn, normalBtn;

	public List<GameObject>TabShop;
	/// <summary>
	/// Index 0 to 4 are the weapon sub-lists; 5 and 6 are reset when a tab other than the first
	/// opens.
	/// </summary>
	public List<ScrollRect> srs;
	
	public List<Image> btnTab;
	
	public ItemBouderInRaidShop ibis;
	ItemBouderInRaidShop _ibis;
	/// <summary>
	/// Index 0 to 4 hold the weapon groups, 5 armor and 6 jewelry.
	/// </summary>
	public List<RectTransform> GridShopRaid;

	public Text raidpointText;
	int currenttabweapon;
	
	/// <summary>
	/// Routes by name substring with the first match winning (Fist, Spear, Sword, Hammer, DB) and
	/// hides Hammer, DB, Chaos and Internal cards after creating them.
	/// </summary>
	void InitWeaponRaid()
	{
		for (int i = 0;i < WaveController.allitemInShopRaid[0].alliteminShops.Count;i++) {
			_ibis = Instantiate(ibis);
			_ibis.index = i;
			_ibis.indexlist = 0;
			_ibis.nameText.text = WaveController.allitemInShopRaid[0].alliteminShops[i].name;
			if (_ibis.nameText.text.Contains("Fist")) {
				_ibis.transform.parent = GridShopRaid[0].transform;
			} else if (_ibis.nameText.text.Contains("Spear")) {
				_ibis.transform.parent = GridShopRaid[1].transform;
			} else if (_ibis.nameText.text.Contains("Sword")) {
				_ibis.transform.parent = GridShopRaid[2].transform;
			} else if (_ibis.nameText.text.Contains("Hammer")) {
				_ibis.transform.parent = GridShopRaid[3].transform;
			} else if (_ibis.nameText.text.Contains("DB")) {
				_ibis.transform.parent = GridShopRaid[4].transform;
			}
			// The parent assignment keeps the world scale, so the local scale is set back to 1.
			_ibis.transform.localScale = new Vector2(1,1);
			if (_ibis.nameText.text.Contains("Hammer") || _ibis.nameText.text.Contains("DB") || _ibis.nameText.text.Contains("Chaos") || _ibis.nameText.text.Contains("Internal")) {
				_ibis.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Puts every armor card in GridShopRaid[5] and hides any whose name contains Chaos or
	/// Internal.
	/// </summary>
	void InitArmorRaid()
	{
		for (int i = 0;i < WaveController.allitemInShopRaid[1].alliteminShops.Count;i++) {
			_ibis = Instantiate(ibis);
			_ibis.index = i;
			_ibis.indexlist = 1;
			_ibis.nameText.text = WaveController.allitemInShopRaid[1].alliteminShops[i].name;
			_ibis.transform.parent = GridShopRaid[5].transform;
			_ibis.transform.localScale = new Vector2(1,1);
			if (_ibis.nameText.text.Contains("Chaos") || _ibis.nameText.text.Contains("Internal")) {
				_ibis.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Puts every jewelry card in GridShopRaid[6] and hides any whose name contains Chaos or
	/// Internal.
	/// </summary>
	void InitJewelryRaid()
	{
		for (int i = 0;i < WaveController.allitemInShopRaid[2].alliteminShops.Count;i++) {
			_ibis = Instantiate(ibis);
			_ibis.index = i;
			_ibis.indexlist = 2;
			_ibis.nameText.text = WaveController.allitemInShopRaid[2].alliteminShops[i].name;
			_ibis.transform.parent = GridShopRaid[6].transform;
			_ibis.transform.localScale = new Vector2(1,1);
			if (_ibis.nameText.text.Contains("Chaos") || _ibis.nameText.text.Contains("Internal")) {
				_ibis.gameObject.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Nothing is cleared first, so a second call duplicates every card.
	/// </summary>
	public void InitAll()
	{
		InitJewelryRaid();
		InitArmorRaid();
		InitWeaponRaid();
	}
	/// <summary>
	/// Shows tab i and hides the rest, resets the scroll view at the same index, and opens weapon
	/// sub-tab 0 when i is 0.
	/// </summary>
	public void Display(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		TabShop[i].SetActive(true);
		btnTab[i].sprite = highlightBtn[i];
		for (int a = 0;a < TabShop.Count;a++) {
			if (a != i) {
				TabShop[a].SetActive(false);
				btnTab[a].sprite = normalBtn[a];
			}
		}
		gameObject.SetActive(true);
		srs[i].horizontalNormalizedPosition = 0;
		if (i == 0) {
			currenttabweapon = 0;
			ChangeTabWeapon(currenttabweapon);
		} else {
			srs[5].horizontalNormalizedPosition = 0;
			srs[6].horizontalNormalizedPosition = 0;
		}
		// The raid point balance is re-read each time a tab is shown.
		raidpointText.text = "" + DataString.raidpoint;
	}
	/// <summary>
	/// Takes i from 0 to 4; for i = 2 it shows srs[2], highlights TabWeapon[2] and hides the other
	/// four sub-lists.
	/// </summary>
	public void ChangeTabWeapon(int i)
	{
		SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
		currenttabweapon = i;
		srs[i].gameObject.SetActive(true);
		TabWeapon[i].sprite = weaponhighlightBtn[i];
		for (int a = 0;a < 5;a++) {
			if (a != i) {
				srs[a].gameObject.SetActive(false);
				TabWeapon[a].sprite = weaponnormalBtn[a];
			}
		}
		srs[i].horizontalNormalizedPosition = 0;
	}
}
