/*
 * Drives one entry of an in-game shop list, reading its stats and prices from the shared table
 * WaveController.allitemInShop[indexlist].alliteminShops[index] and showing them in Unity UI
 * texts. Start formats the stat ranges by item type, picks a sprite index from the rarity and the
 * words in the shown name, writes that index back into the shared entry, and sets the lock state
 * from DataString.missionpass. BtnShowConfirm registers the entry with MenuController and opens
 * the confirm panel. BuyItem checks currency, lock and inventory room, deducts the price and calls
 * Createitem, which rolls a new Item from the entry's ranges and reports it to the inventory, info
 * panel, daily quests and achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ItemBouderInShop : MonoBehaviour {
	public Text damageText;
	public Text hpText;
	public Text crithitText;
	public Text critrateText;
	/// <summary>
	/// Turned on and off by OnBecameVisible and OnBecameInvisible as this object enters or leaves a
	/// camera's view.
	/// </summary>
	public GameObject Table;
	public Image displayImg;
	/// <summary>
	/// index and indexlist together pick the shop entry: indexlist selects the list in
	/// WaveController.allitemInShop and index selects the entry inside its alliteminShops.
	/// </summary>
	public int index;
	public int indexlist;
	public Text infoText;
	public Text coinText;
	public Text levelunlockText;
	public Text diamondText;
	public Text nameText;
	/// <summary>
	/// Active while the entry's levelunlock exceeds DataString.missionpass; BuyItem reads its state
	/// to refuse coin purchases.
	/// </summary>
	public GameObject lockObj;
	/// <summary>
	/// Shown only while the entry is locked, and hidden once the mission requirement is met.
	/// </summary>
	public GameObject btnbuybydiamond;
	/// <summary>
	/// Holds the last Item built by Createitem.
	/// </summary>
	private Item item;
	/// <summary>
	/// Scratch strings for the crit ranges built in Start.
	/// </summary>
	string crithittemp,critratetemp;
	 

	/// <summary>
	/// Reads nameText.text to choose the sprite, so the name must already be in that text when
	/// Start runs. Types above 6 match no branch and leave the stat texts as they were.
	/// </summary>
	void Start () {
		levelunlockText.text = "PASS MISSION "+WaveController.allitemInShop[indexlist].alliteminShops[index].levelunlock;
		//for upgrade damage
		if(WaveController.allitemInShop[indexlist].alliteminShops[index].type<=4){
				crithittemp = critratetemp = string.Empty;

			// A non-empty crithits list is read at [0] and [1], so it needs at least two values;
			// e.g. {10, 20} shows "10-20(%)", while an empty list shows "0%". critrates follows
			// the same rule.
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count>0){
				crithittemp = WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1]+"(%)";
			}
			else{
				crithittemp = "0%";
			}
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count>0){
				critratetemp = WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1]+"(%)";
			}
			else{
				critratetemp = "0%";
			}
			// Damage is shown as low-high from damages[0] and damages[1], with no percent suffix.
			damageText.text = 
				WaveController.allitemInShop[indexlist].alliteminShops[index].damages[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].damages[1];
			crithitText.text = crithittemp;
			critrateText.text = critratetemp;

			damageText.gameObject.SetActive(true);
			hpText.gameObject.SetActive(false);
			crithitText.gameObject.SetActive(true);
			critrateText.gameObject.SetActive(true);
		}
		// for upgrade hp
		else if(WaveController.allitemInShop[indexlist].alliteminShops[index].type==5){

			// Type 5 writes the HP range and the crit ranges straight into the texts and hides the
			// damage text.
			hpText.text =
				WaveController.allitemInShop[indexlist].alliteminShops[index].hps[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].hps[1];
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count>0){
				crithitText.text = WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1]+"(%)";
			}
			else{
				crithitText.text = "0%";
			}
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count>0){
				critrateText.text = WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1]+"(%)";
			}
			else{
				critrateText.text = "0%";
			}

			damageText.gameObject.SetActive(false);
			hpText.gameObject.SetActive(true);
			crithitText.gameObject.SetActive(true);
			critrateText.gameObject.SetActive(true);
		}
		else if(WaveController.allitemInShop[indexlist].alliteminShops[index].type==6){
			// Type 6 shows only the two crit ranges, hiding both the damage and HP texts.
			crithittemp = critratetemp = string.Empty;
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count>0){
				crithittemp = WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1]+"(%)";
			}
			else{
				crithittemp = "0%";
			}
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count>0){
				critratetemp = WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0]+"-"
					+WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1]+"(%)";
			}
			else{
				critratetemp = "0%";
			}

			crithitText.text = crithittemp;
			critrateText.text = critratetemp;
			damageText.gameObject.SetActive(false);
			hpText.gameObject.SetActive(false);
			crithitText.gameObject.SetActive(true);
			critrateText.gameObject.SetActive(true);
		}
		//up grade color
		switch(WaveController.allitemInShop[indexlist].alliteminShops[index].rare){
		// The sprite index is 3 × the name family's position plus rare − 1: Fronze, Fire, Fallen,
		// Darkness, Undead, Ragnarok, Internal and Chaos give bases 0, 3, ..., 21, and rare 1, 2,
		// 3 add 0, 1, 2; e.g. a name containing "Fire" at rare 2 gets 4. The first matching word
		// wins, and if no word matches or rare is outside 1 to 3, indexSprite keeps its earlier
		// value.
		case 1:
			if(nameText.text.Contains("Fronze")){
				// Written into the shared shop entry rather than a local, so Createitem later
				// copies this value into the bought item.
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 0;
			}
			else if(nameText.text.Contains("Fire")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 3;
			}
			else if(nameText.text.Contains("Fallen")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 6;
			}
			else if(nameText.text.Contains("Darkness")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 9;
			}
			else if(nameText.text.Contains("Undead")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 12;
			}
			else if(nameText.text.Contains("Ragnarok")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 15;
			}
			else if(nameText.text.Contains("Internal")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 18;
			}
			else if(nameText.text.Contains("Chaos")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 21;
			}
			break;
		case 2:
			if(nameText.text.Contains("Fronze")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 1;}
			else if(nameText.text.Contains("Fire")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 4;}
			else if(nameText.text.Contains("Fallen")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 7;}
			else if(nameText.text.Contains("Darkness")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 10;}
			else if(nameText.text.Contains("Undead")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 13;}
			else if(nameText.text.Contains("Ragnarok")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 16;}
			else if(nameText.text.Contains("Internal")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 19;}
			else if(nameText.text.Contains("Chaos")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 22;}
			break;
		case 3:
			if(nameText.text.Contains("Fronze")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 2;}
			else if(nameText.text.Contains("Fire")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 5;}
			else if(nameText.text.Contains("Fallen")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 8;}
			else if(nameText.text.Contains("Darkness")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 11;}
			else if(nameText.text.Contains("Undead")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 14;}
			else if(nameText.text.Contains("Ragnarok")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 17;}
			else if(nameText.text.Contains("Internal")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 20;}
			else if(nameText.text.Contains("Chaos")){
				WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite = 23;}
			break;
		}


		// Prices are turned into plain number text by concatenating them with an empty string.
		coinText.text = string.Empty+WaveController.allitemInShop[indexlist].alliteminShops[index].coinprice;
		diamondText.text = string.Empty+WaveController.allitemInShop[indexlist].alliteminShops[index].diamondprice;
		// An entry unlocks once levelunlock is at most DataString.missionpass; e.g. levelunlock 3
		// with missionpass 3 is unlocked, while missionpass 2 keeps it locked.
		if(WaveController.allitemInShop[indexlist].alliteminShops[index].levelunlock<=DataString.missionpass){
			lockObj.SetActive(false);
			btnbuybydiamond.SetActive(false);
		}

		else {
			lockObj.SetActive(true);
			btnbuybydiamond.SetActive(true);
		}
		// Must come after the switch, since it indexes the sprite set for the entry's type with
		// the indexSprite chosen above.
		displayImg.sprite = WaveController.wc.itemSprites[WaveController.allitemInShop[indexlist].alliteminShops[index].type].itemSprite[WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite];
	}
	/// <summary>
	/// Create item.
	/// </summary>
	void Createitem(){

		// Relies on Start having set the entry's indexSprite. A new object is made on each call,
		// so each purchase adds a distinct Item.
		item = new Item();
		item.type = WaveController.allitemInShop[indexlist].alliteminShops[index].type;
		item.level = 1;
		item.rare = WaveController.allitemInShop[indexlist].alliteminShops[index].rare;
		item.indexSprite = WaveController.allitemInShop[indexlist].alliteminShops[index].indexSprite;
		// The int overload of Random.Range excludes its upper bound, so the sell price is 50 to
		// 99.
		item.pricesell = UnityEngine.Random.Range(50,100);
		item.name =  nameText.text;
		// Loops over the weapon/armor price list's count even for type 6, so priceUpgradeNecklace
		// and item.priceUpgrade must each hold at least that many entries; priceUpgrade is written
		// by index.
		for(int i =0;i<WaveController.wc.priceUpgradeWeaponArmor.Count;i++){
			if(item.type!=6){
				item.priceUpgrade[i] = WaveController.wc.priceUpgradeWeaponArmor[i];
			}
			else{
				item.priceUpgrade[i] = WaveController.wc.priceUpgradeNecklace[i];
			}
		}


		
		if(item.type<=4){
			// Rolls damage between the low bound and the midpoint of the range rather than over
			// the full range; e.g. damages {10, 30} rolls from 10 toward 20.
			item.damage = 
				UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].damages[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].damages[0]
				+WaveController.allitemInShop[indexlist].alliteminShops[index].damages[1])/2);
			item.speed = WaveController.allitemInShop[indexlist].alliteminShops[index].speed;
			item.combo = 3;
			// Crit values use the same low-to-midpoint roll and are set only when their list is
			// non-empty.
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count>0){
				item.crithit = UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0]+
					WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1])/2);
			}
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count>0){
				item.critrate = UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0]+
					WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1])/2);
			}
			// Only rarity 3 items of these types get an effect, an int from 1 to 6.
			if(item.rare == 3){
				item.effect = UnityEngine.Random.Range(1,7);
			}
			// Switches the new-item panel's texts to match the stats this type carries.
			MenuController.mc.damagenewItemText.gameObject.SetActive(true);
			MenuController.mc.hpnewItemText.gameObject.SetActive(false);
			// for critrate critdamage.
			MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
			MenuController.mc.critratenewItemText.gameObject.SetActive(true);

		}
		else if(item.type==5){
			// HP uses the same low-to-midpoint roll as damage.
			item.HP = 
				UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].hps[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].hps[0]
					+WaveController.allitemInShop[indexlist].alliteminShops[index].hps[1])/2);
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count>0){
				item.crithit = UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0]+
					WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1])/2);
			}
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count>0){
				item.critrate = UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0]+
					WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1])/2);
			}
			MenuController.mc.damagenewItemText.gameObject.SetActive(false);
			MenuController.mc.hpnewItemText.gameObject.SetActive(true);
			// for critrate critdamage.
			MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
			MenuController.mc.critratenewItemText.gameObject.SetActive(true);
				
		}
			else if(item.type==6){
			// Type 6 copies speed but gets no damage or HP roll.
			item.speed = WaveController.allitemInShop[indexlist].alliteminShops[index].speed;
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits.Count>0){
				item.crithit = UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[0]+
					WaveController.allitemInShop[indexlist].alliteminShops[index].crithits[1])/2);
			}
			if(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates.Count>0){
				item.critrate = UnityEngine.Random.Range(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0],(WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[0]+
					WaveController.allitemInShop[indexlist].alliteminShops[index].critrates[1])/2);
			}
			MenuController.mc.damagenewItemText.gameObject.SetActive(false);
			MenuController.mc.hpnewItemText.gameObject.SetActive(false);
			// for critrate critdamage.
			MenuController.mc.crithitnewItemText.gameObject.SetActive(true);
			MenuController.mc.critratenewItemText.gameObject.SetActive(true);
		}
		// Added to the shared inventory list, whose count BuyItem compares with
		// DataString.numberslotUnblock.
		WaveController.items.Add(item);
		MenuController.mc.DisplayResources();
		//set informationnewitem
		MenuController.mc.DisplayInfoNewItem(string.Empty + item.name,
			string.Empty + item.damage, string.Empty + item.HP,string.Empty+item.crithit,string.Empty+item.critrate,
			 displayImg.sprite);

		//handle Do Daily Quest
		MenuController.mc.DoDailyQuest(1,1);
		//handle archivment
		if(item.rare == 3){
			// Rarity 3 and rarity 2 count toward separate daily quests and achievements, while
			// rarity 1 counts only toward an achievement; every purchase also counts toward daily
			// quest 1 just above.
			MenuController.mc.DoDailyQuest(4,1);
			MenuController.mc.DoArchivment(5,1);
		}
		else if(item.rare == 2){
			MenuController.mc.DoDailyQuest(5,1);
			MenuController.mc.DoArchivment(10,1);
		}
		else if(item.rare == 1){
			MenuController.mc.DoArchivment(15,1);
		}
	}
	/// <summary>
	/// Stores the payment choice i and this entry in MenuController, then opens the confirm panel;
	/// no purchase happens here.
	/// </summary>
	public void BtnShowConfirm(int i){
		SoundController.instance.PlaySound (SoundController.soundGame.buttonclick);
		MenuController.buybycoinordiamond = i;
		MenuController.shop = 0;
		MenuController.mc.ShopPanel.ibis = this;
		MenuController.mc.confirmbuyNewitem.SetActive(true);
	}

	/// <summary>
	/// Does nothing while the warning canvas is showing. i == 0 pays with coins and any other value
	/// pays with diamonds. Each path checks funds, then inventory room (items.Count below
	/// numberslotUnblock), and deducts the price before calling Createitem; e.g. with 500 coins,
	/// price 300, 9 items and 10 slots, coins drop to 200 and the inventory fills to 10.
	/// </summary>
	public void BuyItem(int i){

		if(!MenuController.mc.warningCanvas.activeSelf){
			if(i == 0){
			// Only the coin path checks the lock; the diamond path below does not.
			if(!lockObj.activeSelf){
					if (DataString.coin >= WaveController.allitemInShop [indexlist].alliteminShops [index].coinprice) {
						if (WaveController.items.Count < DataString.numberslotUnblock) {
							DataString.coin -= WaveController.allitemInShop [indexlist].alliteminShops [index].coinprice;
							// The coins spent, not a count of one, are passed to daily quest 2.
							MenuController.mc.DoDailyQuest(2, WaveController.allitemInShop [indexlist].alliteminShops [index].coinprice);
							Createitem ();
						} else {
							MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position,"INVENTORY IS FULL");
						}
					} else {
						MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position,"NOT ENOUGH");
					}
				
			}
			else{
			MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position,"YOU MUST PASS MISSION REQUIRE TO UNLOCK");	
			}
			}
			else{
				// Diamond purchases skip the daily quest 2 update that the coin path makes.
				if(DataString.diamond >= WaveController.allitemInShop[indexlist].alliteminShops[index].diamondprice){
					if(WaveController.items.Count<DataString.numberslotUnblock){
						DataString.diamond -= WaveController.allitemInShop[indexlist].alliteminShops[index].diamondprice;
						Createitem();
					}
					else {
						MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position,"INVENTORY IS FULL");
					}
				}
				else{
					MenuController.mc.DisplayWarningText(MenuController.mc.confirmbuyNewitem.transform.position,"NOT ENOUGH");
				}
			}
		}
	}//end buy item

	/// <summary>
	/// Unity calls these when a renderer on this object becomes visible or invisible to any camera,
	/// so Table is active only while the entry can be seen.
	/// </summary>
	public void OnBecameVisible(){
		Table.SetActive(true);
	}
	public void OnBecameInvisible(){
		Table.SetActive(false);
	}
}
