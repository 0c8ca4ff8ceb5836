/*
 * Builds and keeps the game's shared data in static lists. On the first Awake it seeds PlayerPrefs
 * defaults for a new profile. It also parses XML text assets under Resources/XML into lists of
 * characters, achievements, enemies, missions with their waves, daily gifts, support skills,
 * active skills and daily quests. On the first Start, LoadData overwrites those XML defaults with
 * progress saved as JSON in PlayerPrefs, and then the three shop catalogs are read. SaveData
 * writes counters back, and SaveJson serializes the progress lists with LitJson; the static begin
 * and loaddata flags hold each stage to once per run, because static lists outlive every instance.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System.Xml;

public class WaveController : MonoBehaviour {

	public List<Story> storys;
	/// <summary>
	/// Static so the list survives scene reloads; it is filled from XML in Awake, patched by
	/// LoadSkillSupportList and saved under SKILLSUPPORTLIST.
	/// </summary>
	public static List<SkillSupport> skillsupports = new List<SkillSupport>();
	private int randq;
	/// <summary>
	/// The five daily quests currently offered. InitDailyQuest seeds it with the first five from
	/// the XML, RandomDailyQuest redraws it, LoadDailyQuest overwrites it from the save, and
	/// SaveJson stores it under DAILYQUEST.
	/// </summary>
	public static List<DailyQuest> dqtemps = new List<DailyQuest>();
	public List<ItemSprite> itemSprites;
	public List<ItemSprite> activeSkillSps;
	public List<Sprite> specialSps;
	public List<Sprite> itemsupportSps;
	public List<Sprite> skillSps;
	public static List<Mission> missions = new List<Mission>();
	public static List<EnemyInfo> enemys= new List<EnemyInfo>();
	public static List<Item> items = new List<Item>();
	/// <summary>
	/// Five entries with three Item slots each, built in Awake. LoadItemEachChar fills the slots in
	/// place, and SaveJson stores entry i under KEY_ITEMSELECTEDCHAR followed by i.
	/// </summary>
	public static List<ListItemEachChar> liecs = new List<ListItemEachChar>();
	/// <summary>
	/// Persisted as one '@'-joined string by SaveData and split back into ints by LoadData;
	/// skillsupportselected is handled the same way.
	/// </summary>
	public static List<int> itemsupportselected = new List<int>();
	public static List<int> skillsupportselected = new List<int>();
	public static List<Archivment> archis = new List<Archivment>();
	public static List<DailyGift> dailygifts = new List<DailyGift>();
	public static List<CharInfo> charinfos = new List<CharInfo>();
	public static List<ActiveSKill> activeSkills = new List<ActiveSKill>();
	/// <summary>
	/// Upgrade price tables set in the Inspector. Each loaded item copies one table into its
	/// priceUpgrade: type 6 uses priceUpgradeNecklace, all other types use this one. Both loops run
	/// to this list's Count, so the necklace table must be at least as long.
	/// </summary>
	public List<int> priceUpgradeWeaponArmor;
	public List<int> priceUpgradeNecklace;
	public List<int> priceUpgardeActiveSkill;
	public Sprite selectedSp;
	public Sprite selectSp;
	/// <summary>
	/// Reassigned on every Awake, so it refers to the most recently woken instance, while the
	/// static lists stay shared.
	/// </summary>
	public static WaveController wc;
	/// <summary>
	/// Full pool of daily quests from the XML; RandomDailyQuest draws from the entries whose
	/// levelunlock is reached.
	/// </summary>
	private static List<DailyQuest> dailyquests = new List<DailyQuest>();
	/// <summary>
	/// Set to 1 once Awake has built the static lists, so a later instance does not append
	/// duplicates.
	/// </summary>
	public static int begin = 0;
	/// <summary>
	/// Set to 1 after the first Start has run LoadData and read the shop catalogs.
	/// </summary>
	public static int loaddata = 0;
	float energyAdd;
	/// <summary>
	/// Three catalogs: index 0 is filled by InitWeapon, 1 by InitArmor and 2 by InitJewelry. The
	/// Raid variant receives only the entries whose rare value is not 1.
	/// </summary>
	public static List<AllItemInShop> allitemInShop = new List<AllItemInShop>();
	public static List<AllItemInShop> allitemInShopRaid = new List<AllItemInShop>();

	private string strAllItem;
	private string strAllItemselected;
	private string strAllCharInfo;
	private string strAllArchivment;
	private string strAllMission;
	private string strAllDailygift;
	private string strAllItemSupportList;
	private string strItemSupportSelected;
	private string strAllSkillSupportList;
	private string strSkillSupportSelected;
	private string strAllActiveSkill;
	private string strDailyQuest;

	/// <summary>
	/// Scratch pool for RandomDailyQuest; it is cleared at the start of every draw.
	/// </summary>
	private List<DailyQuest> dqbegintemps = new List<DailyQuest>();
	private List<Item> itemteps = new List<Item>();
	/// <summary>
	/// Builds five stack items of 10 and saves them as the item list JSON: types 7 with sprites 0–2
	/// priced 10, 15 and 20, then type 8 priced 15 and type 9 priced 30.
	/// </summary>
	private void InitMaterial()
	{
		for(int i=0; i<5; i++){
			Item item = new Item();
			if(i<3){
				item.type = 7;
				item.indexSprite = i;
				item.number = 10;
				if(i==0){
					item.pricesell = 10;
				}
				if(i==1){
					item.pricesell = 15;
				}
				if(i==2){
					item.pricesell = 20;
				}
			}
			else if(i==3){
				item.type = 8;
				item.indexSprite = 0;
				item.number = 10;
				item.pricesell = 15;
			}
			else if(i==4){
				item.type = 9;
				item.indexSprite = 0;
				item.number = 10;
				item.pricesell = 30;
			}
			itemteps.Add(item);
		}
		// Writes under KEY_ITEM, the same key that LoadData reads and SaveJson overwrites.
		PlayerPrefs.SetString(DataString.KEY_ITEM,JsonMapper.ToJson(itemteps));
	}
	/// <summary>
	/// Seeds a default profile only when no USERNAME key exists: 300 coins, 8 unlocked slots, day
	/// 1, and one of each material.
	/// </summary>
	void Awake()
	{
		wc = this;
		if(!PlayerPrefs.HasKey(DataString.USERNAME))
		{
			PlayerPrefs.SetString(DataString.USERNAME,"Hero");
			PlayerPrefs.SetInt(DataString.CURRENTCHAR,0);
			PlayerPrefs.SetInt(DataString.NUMBERSLOTUNLOCK,8);
			PlayerPrefs.SetInt(DataString.CURRENTCHAR,0);
			PlayerPrefs.SetInt(DataString.MISSIONPASS,0);
			PlayerPrefs.SetInt(DataString.CURRENTDAY,1);
			PlayerPrefs.SetInt(DataString.COIN,300);
			PlayerPrefs.SetInt(DataString.DIAMOND,0);
			PlayerPrefs.SetInt(DataString.BRONZE,1);
			PlayerPrefs.SetInt(DataString.SILVER,1);
			PlayerPrefs.SetInt(DataString.GOLD,1);
			PlayerPrefs.SetInt(DataString.GEM,1);
			PlayerPrefs.SetInt(DataString.SCROLL,1);
		}
		// The presence of tut4 alone decides whether all four tutorial flags are reset to 0.
		if(!PlayerPrefs.HasKey("tut4")){
			PlayerPrefs.SetInt("tut4",0);
			PlayerPrefs.SetInt("tut3",0);
			PlayerPrefs.SetInt("tut2",0);
			PlayerPrefs.SetInt("tut1",0);
		}
		if(!PlayerPrefs.HasKey("story")){
			PlayerPrefs.SetInt("story",0);
		}
		// The static lists are not cleared anywhere here, so this guard is what stops a reloaded
		// scene from appending the XML data a second time.
		if(begin==0)
		{
		
			// Builds five equipment holders with three empty Items each; LoadItemEachChar later
			// indexes these slots by position.
			for(int i=0; i<5; i++){
				liecs.Add(new ListItemEachChar());
				for(int j=0; j<3; j++){
					liecs[i].itemSelectedChar.Add(new Item());
				}
			}
			// Creates the three category catalogs before InitWeapon, InitArmor and InitJewelry
			// index them by 0, 1 and 2.
			for(int i=0; i<3; i++){
				AllItemInShop itemInShop = new AllItemInShop();
				AllItemInShop itemInShopRaid = new AllItemInShop();
				allitemInShopRaid.Add(itemInShopRaid);
				allitemInShop.Add(itemInShop);
			}
			// The XML defaults must exist before Start runs LoadData, because the Load methods
			// patch these lists by position rather than adding to them; Unity runs Awake before
			// Start.
			InitCharInfo();
			InitArchivment();
			InitInfoEnemy();
			InitMission();
			InitDailyGift();
			InitSkillSupport();
			InitAllActiveSkill();
			InitDailyQuest();
			begin = 1;
		}
	}

	public void InitDailyQuest()
	{	
		XmlDocument xmlDoc = new XmlDocument();  
		// With no resolver, external DTDs or entities referenced by the document are not fetched
		// during parsing.
		xmlDoc.XmlResolver = null;
		// The asset must exist under Resources/XML; otherwise Resources.Load yields null and
		// reading .text throws.
		TextAsset textAsset = (TextAsset) Resources.Load("XML/DailyQuest");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("DAILYQUEST/DailyQuest");
		DailyQuest temp;
		foreach (XmlElement item  in nodelist)  
		{  
			temp = new DailyQuest();
			// These attributes are required: GetAttribute returns an empty string for a missing
			// one, and int.Parse throws on it.
			temp.total = int.Parse(item.GetAttribute("total"));
			temp.index = int.Parse(item.InnerText);
			temp.diamondreward = int.Parse(item.GetAttribute("diamondreward"));
			temp.levelunlock = int.Parse(item.GetAttribute("levelunlock"));
			temp.des = item.GetAttribute("des");
			// The first five quests in file order become the initial offer; every quest goes into
			// the full pool.
			if(dqtemps.Count<5){
				dqtemps.Add(temp);
			}
			dailyquests.Add(temp);
		} 
	}

	/// <summary>
	/// Depends on the three catalog entries made in Awake. Start calls it once, after LoadData.
	/// </summary>
	public void InitAllItemInShop()
	{
		InitWeapon();
		InitArmor();
		InitJewelry();
	}

	/// <summary>
	/// Every attribute is optional and skipped when empty. Each min value is added before its max,
	/// so a list holds [min, max] when both are present and a single value when one is missing.
	/// </summary>
	void InitWeapon()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/WeaponInShop");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("ITEMINSHOP/Item");
		ItemInShop temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new ItemInShop();
			temp.name = item.InnerText;
			if(!string.IsNullOrEmpty(item.GetAttribute("damagemin"))){
				temp.damages.Add(int.Parse(item.GetAttribute("damagemin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("damagemax"))){
				temp.damages.Add(int.Parse(item.GetAttribute("damagemax")));
			}

			if(!string.IsNullOrEmpty(item.GetAttribute("crithitsmin"))){
				temp.crithits.Add(int.Parse(item.GetAttribute("crithitsmin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("crithitsmax"))){
				temp.crithits.Add(int.Parse(item.GetAttribute("crithitsmax")));
			}

			if(!string.IsNullOrEmpty(item.GetAttribute("critratesmin"))){
				temp.critrates.Add(int.Parse(item.GetAttribute("critratesmin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("critratesmax"))){
				temp.critrates.Add(int.Parse(item.GetAttribute("critratesmax")));
			}
			
			if(!string.IsNullOrEmpty(item.GetAttribute("speed"))){
				temp.speed = int.Parse(item.GetAttribute("speed"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("coinprice"))){
				temp.coinprice = int.Parse(item.GetAttribute("coinprice"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("diamondprice"))){
				temp.diamondprice = int.Parse(item.GetAttribute("diamondprice"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("raidpoint"))){
				// The XML attribute is raidpoint, but the value is stored in raidprice.
				temp.raidprice = int.Parse(item.GetAttribute("raidpoint"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("rare"))){
				temp.rare = int.Parse(item.GetAttribute("rare"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("type"))){
				temp.type = int.Parse(item.GetAttribute("type"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("levelunlock"))){
				temp.levelunlock = int.Parse(item.GetAttribute("levelunlock"));
			}

			allitemInShop[0].alliteminShops.Add(temp);
			// Items with rare 1 stay out of the raid catalog. For example, a weapon with rare 2
			// lands in both lists, while one with rare 1 lands only in allitemInShop[0].
			if(temp.rare!=1){
				allitemInShopRaid[0].alliteminShops.Add(temp);
			}
		} 
	}

	/// <summary>
	/// Parsed like weapons, but armor reads hp ranges instead of damage and has no speed.
	/// </summary>
	void InitArmor()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/ArmorInShop");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("ITEMINSHOP/Item");
		ItemInShop temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new ItemInShop();
			temp.name = item.InnerText;
			
			if(!string.IsNullOrEmpty(item.GetAttribute("crithitsmin"))){
				temp.crithits.Add(int.Parse(item.GetAttribute("crithitsmin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("crithitsmax"))){
				temp.crithits.Add(int.Parse(item.GetAttribute("crithitsmax")));
			}
			
			if(!string.IsNullOrEmpty(item.GetAttribute("critratesmin"))){
				temp.critrates.Add(int.Parse(item.GetAttribute("critratesmin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("critratesmax"))){
				temp.critrates.Add(int.Parse(item.GetAttribute("critratesmax")));
			}
			
			if(!string.IsNullOrEmpty(item.GetAttribute("hpsmin"))){
				temp.hps.Add(int.Parse(item.GetAttribute("hpsmin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("hpsmax"))){
				temp.hps.Add(int.Parse(item.GetAttribute("hpsmax")));
			}

			if(!string.IsNullOrEmpty(item.GetAttribute("coinprice"))){
				temp.coinprice = int.Parse(item.GetAttribute("coinprice"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("diamondprice"))){
				temp.diamondprice = int.Parse(item.GetAttribute("diamondprice"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("raidpoint"))){
				temp.raidprice = int.Parse(item.GetAttribute("raidpoint"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("rare"))){
				temp.rare = int.Parse(item.GetAttribute("rare"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("type"))){
				temp.type = int.Parse(item.GetAttribute("type"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("levelunlock"))){
				temp.levelunlock = int.Parse(item.GetAttribute("levelunlock"));
			}
			
			allitemInShop[1].alliteminShops.Add(temp);
			if(temp.rare!=1){
				allitemInShopRaid[1].alliteminShops.Add(temp);
			}
		} 
	}

	/// <summary>
	/// Parsed like weapons, but jewelry has no damage or hp ranges; it keeps speed.
	/// </summary>
	void InitJewelry()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/JewelryInShop");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("ITEMINSHOP/Item");
		ItemInShop temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new ItemInShop();
			temp.name = item.InnerText;
			
			if(!string.IsNullOrEmpty(item.GetAttribute("crithitsmin"))){
				temp.crithits.Add(int.Parse(item.GetAttribute("crithitsmin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("crithitsmax"))){
				temp.crithits.Add(int.Parse(item.GetAttribute("crithitsmax")));
			}
			
			if(!string.IsNullOrEmpty(item.GetAttribute("critratesmin"))){
				temp.critrates.Add(int.Parse(item.GetAttribute("critratesmin")));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("critratesmax"))){
				temp.critrates.Add(int.Parse(item.GetAttribute("critratesmax")));
			}

			if(!string.IsNullOrEmpty(item.GetAttribute("speed"))){
				temp.speed = int.Parse(item.GetAttribute("speed"));
			}

			if(!string.IsNullOrEmpty(item.GetAttribute("coinprice"))){
				temp.coinprice = int.Parse(item.GetAttribute("coinprice"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("diamondprice"))){
				temp.diamondprice = int.Parse(item.GetAttribute("diamondprice"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("raidpoint"))){
				temp.raidprice = int.Parse(item.GetAttribute("raidpoint"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("rare"))){
				temp.rare = int.Parse(item.GetAttribute("rare"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("type"))){
				temp.type = int.Parse(item.GetAttribute("type"));
			}
			if(!string.IsNullOrEmpty(item.GetAttribute("levelunlock"))){
				temp.levelunlock = int.Parse(item.GetAttribute("levelunlock"));
			}


			allitemInShop[2].alliteminShops.Add(temp);
			if(temp.rare!=1){
				allitemInShopRaid[2].alliteminShops.Add(temp);
			}
		} 
	}

	/// <summary>
	/// First filters the pool to quests whose levelunlock is at or below DataString.missionpass,
	/// then draws five without replacement. The pool must hold at least five quests at that point.
	/// </summary>
	public void RandomDailyQuest(){
		dqbegintemps.Clear();
		dqtemps.Clear();
		for(int i=0; i<dailyquests.Count; i++){
			if(dailyquests[i].levelunlock<=DataString.missionpass){
				dqbegintemps.Add(dailyquests[i]);
			}
		}
		for(int i=0; i<5; i++){
			// The int overload of Random.Range excludes the upper bound. With seven eligible
			// quests the draws range over 0–6, then 0–5, and so on, and removing each pick keeps
			// the five distinct.
			randq = Random.Range(0,dqbegintemps.Count);
			dqtemps.Add(dqbegintemps[randq]);
			dqbegintemps.RemoveAt(randq);
		}
	}
	/// <summary>
	/// The first Start restores saved progress over the XML defaults and then reads the shop
	/// catalogs. Every Start refreshes the menu, which requires MenuController.mc to be set.
	/// </summary>
	public void Start()
	{
		if(loaddata==0)
		{
			LoadData();
			InitAllItemInShop();
			loaddata = 1;
		}
		MenuController.mc.DisplayResources();
		MenuController.mc.CheckWarningArchivment();
		MenuController.mc.CheckWarningDailyQuest();
		// A stored day of 0 means no day was ever saved, so the in-memory values fall back to day
		// 1 and 8 slots.
		if(DataString.currentday==0){
			DataString.currentday = 1;
			DataString.numberslotUnblock = 8;
		}
	}

	/// <summary>
	/// Reads every mission with its rewards, support items, miniboss, reward item names and waves,
	/// and rolls a rarity tier for each equipment kind.
	/// </summary>
	public void InitMission()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/Mission");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("MISSION/Mission");  
		Mission temp;
		foreach (XmlElement item  in nodelist)  
		{  
			temp = new Mission();
			temp.index = int.Parse(item.GetAttribute("index"));
			temp.coinreward = int.Parse(item.GetAttribute("coinreward"));
			temp.diamondreward = int.Parse(item.GetAttribute("diamondreward"));
			temp.first = int.Parse(item.GetAttribute("first"));
			// Only missions with index up to 60 read their unlock attribute; later ones are marked
			// -1.
			if(temp.index<=60){
				temp.unlock = int.Parse(item.GetAttribute("unlock"));
			}
			else{
				temp.unlock = -1;
			}
			// Format is indexes#counts, each '@'-separated. For example, "2@5@#3@1@" gives
			// itemsupport [2,5] and numbereachitem [3,1], with the empty trailing pieces skipped.
			// Both halves need the same number of entries.
			if(!string.IsNullOrEmpty(item.GetAttribute("itemsupport"))){
				string[] temps = item.GetAttribute("itemsupport").Split('#');
				if(temps.Length>1){
					string[] tempindex = temps[0].Split('@');
					string[] temnumber = temps[1].Split('@');
					for(int j=0; j<tempindex.Length; j++){
						if(!string.IsNullOrEmpty(tempindex[j])){
							temp.itemsupport.Add(int.Parse(tempindex[j]));
							temp.numbereachitem.Add(int.Parse(temnumber[j]));
						}
					}
				}
			}
			
			// Expects "unit@level"; with no '@' present, both miniboss fields keep their defaults.
			string[] temp1 = item.GetAttribute("miniboss").Split('@');
			string[] temp3 = item.GetAttribute("itemname").Split('@');
			if(temp1.Length>1){
				if(!string.IsNullOrEmpty(temp1[0])){
					temp.miniboss = int.Parse(temp1[0]);
				}
				if(!string.IsNullOrEmpty(temp1[1])){
					temp.levelminiboss = int.Parse(temp1[1]);
				}
			}
			for(int j=0; j<temp3.Length; j++){
				if(!string.IsNullOrEmpty(temp3[j])){
					temp.nameitem.Add(temp3[j]);
				}
			}
			// Each Wave child element becomes one Wave in mission order.
			foreach (XmlElement item2  in item.SelectNodes("Wave"))  
			{
				Wave temp2 = new Wave();
				string[] temp1Unit = item2.GetAttribute("nameunit").Split('@');
				string[] temp2Unit = item2.GetAttribute("numberunit").Split('@');
				string[] temp3Unit = item2.GetAttribute("levelunit").Split('@');
			
				// Each '@' segment is one unit's list of levels split on '#'. For example, "1#2@3"
				// gives levelUnit [[1,2],[3]].
				for(int k=0; k<temp3Unit.Length; k++){
					LevelUnit levelUnittemp = new LevelUnit();
					string[] temp4 = temp3Unit[k].Split('#');
					for(int j=0; j<temp4.Length; j++){
						if(!string.IsNullOrEmpty(temp4[j])){
							levelUnittemp.leveleachUnit.Add(int.Parse(temp4[j]));
						}
					}
					temp2.levelUnit.Add(levelUnittemp);
				}
				
				// Indexes numberunit by the nameunit position, so numberunit must have at least as
				// many segments. totalkill is the sum of the counts; for example, "3@5" gives 8.
				for(int k=0; k<temp1Unit.Length; k++){
					if(!string.IsNullOrEmpty(temp1Unit[k])){
						temp2.nameUnit.Add(int.Parse(temp1Unit[k]));
					}
					if(!string.IsNullOrEmpty(temp2Unit[k])){
						temp2.numberUnit.Add(int.Parse(temp2Unit[k]));
						temp2.totalkill += int.Parse(temp2Unit[k]);
					}
				}


				
				temp.waves.Add(temp2);
			}
			// Integer Random.Range(0,100) gives 0–99. Values 0–70 map to tier 1 (71 in 100) and
			// values 71–99 map to tier 2. The roll is repeated on every run and is not restored by
			// LoadMission.
			temp.rareweapon = Random.Range(0,100);
			temp.rarearmor = Random.Range(0,100);
			temp.rarejewelry = Random.Range(0,100);
			if(temp.rareweapon<=70){
				temp.rareweapon = 1;
			}
			else{
				temp.rareweapon = 2;
			}
			if(temp.rarearmor<=70){
				temp.rarearmor = 1;
			}
			else{
				temp.rarearmor = 2;
			}
			if(temp.rarejewelry<=70){
				temp.rarejewelry = 1;
			}
			else{
				temp.rarejewelry = 2;
			}
			missions.Add(temp);
		} 
		
	}

	/// <summary>
	/// Starting catalog of support skills; LoadSkillSupportList later restores levelunlock and buy
	/// by position.
	/// </summary>
	public void InitSkillSupport()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/SkillSupport");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("SKILLSUPPORT/Skillsupport");
		SkillSupport temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new SkillSupport();
			temp.name = item.InnerText;
			temp.levelunlock = int.Parse(item.GetAttribute("levelunlock"));
			temp.price = int.Parse(item.GetAttribute("price"));
			temp.des = item.GetAttribute("des");
			temp.buy = int.Parse(item.GetAttribute("buy"));
			skillsupports.Add(temp);

		} 
	}

	
	/// <summary>
	/// Enemy stats are read only from XML and are never saved.
	/// </summary>
	public void InitInfoEnemy()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/EnemyInfo");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("ENEMYINFO/Enemy");
		EnemyInfo temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new EnemyInfo();
			temp.name = item.InnerText;
			temp.damage = int.Parse(item.GetAttribute("Damage"));
			temp.type = int.Parse(item.GetAttribute("Type"));
			temp.HP = int.Parse(item.GetAttribute("HP"));
			temp.level = int.Parse(item.GetAttribute("Level"));
			// exp is parsed as float here; CharInfo below uses double for the same kind of value.
			temp.exp = float.Parse(item.GetAttribute("exp"));
			enemys.Add(temp);
		} 
	}

	/// <summary>
	/// Default character stats. LoadCharInfo later overwrites every field by position from the
	/// save.
	/// </summary>
	public void InitCharInfo()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/CharInfo");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("CHARINFO/Charinfo");
		CharInfo temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new CharInfo();
			temp.name = item.InnerText;
			temp.damage = double.Parse(item.GetAttribute("damage"));
			temp.hp = double.Parse(item.GetAttribute("hp"));
			temp.crithit = double.Parse(item.GetAttribute("crithit"));
			temp.critrate = double.Parse(item.GetAttribute("critrate"));
			temp.speed = double.Parse(item.GetAttribute("speed"));
			temp.coinprice = int.Parse(item.GetAttribute("coinprice"));
			temp.diamondprice = int.Parse(item.GetAttribute("diamondprice"));
			temp.levelunlock = int.Parse(item.GetAttribute("levelunlock"));
			temp.unlock = int.Parse(item.GetAttribute("unlock"));
			temp.exp = double.Parse(item.GetAttribute("exp"));
			temp.totalExp = double.Parse(item.GetAttribute("totalexp"));
			temp.level = int.Parse(item.GetAttribute("level"));
			temp.des = item.GetAttribute("des");
			charinfos.Add(temp);
			
		} 
	}

	public void InitAllActiveSkill()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/ActiveSkill");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("ACTIVESKILL/ActiveSkill");
		ActiveSKill temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new ActiveSKill();
			temp.level = int.Parse(item.GetAttribute("level"));
			temp.levelunlock = int.Parse(item.GetAttribute("levelunlock"));
			temp.des = item.GetAttribute("des");
			temp.name = item.InnerText;
			activeSkills.Add(temp);
			
		} 
	}

	/// <summary>
	/// Starting achievements with done reset to 0. LoadArchivment replaces them by position,
	/// numbercurrent included, when a save exists.
	/// </summary>
	public void InitArchivment()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/Achievment");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("ACHIEVMENT/Achievment");
		Archivment temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new Archivment();
			temp.name = item.GetAttribute("name");
			temp.namereward = item.GetAttribute("namereward");
			temp.numberget = int.Parse(item.GetAttribute("numberget"));
			temp.total = int.Parse(item.GetAttribute("total"));
			temp.des = item.GetAttribute("des");
			temp.numbercurrent = int.Parse(item.GetAttribute("current"));
			temp.done = 0;
			archis.Add(temp);
		} 
	}

	/// <summary>
	/// Starting daily gift rewards with done set to 0; LoadDailygift restores done, reward name and
	/// amount by position.
	/// </summary>
	public void InitDailyGift()
	{
		XmlDocument xmlDoc = new XmlDocument();  
		xmlDoc.XmlResolver = null;
		TextAsset textAsset = (TextAsset) Resources.Load("XML/DailyGift");  
		xmlDoc.LoadXml(textAsset.text);  
		XmlNodeList nodelist = xmlDoc.SelectNodes("DAILYGIFT/DailyGift");
		DailyGift temp;
		foreach (XmlElement item  in nodelist)  
		{ 
			temp = new DailyGift();
			temp.namereward = item.GetAttribute("namereward");
			temp.numberreward = int.Parse(item.GetAttribute("numberreward"));
			temp.done = 0;

			dailygifts.Add(temp);
		} 
	}

	
	/// <summary>
	/// Writes the counters to PlayerPrefs first, then the joined selections, then the lists through
	/// SaveJson, and finally records the current time under TOTALTIMEWHENOUT.
	/// </summary>
	public void SaveData()
	{
		PlayerPrefs.SetInt(DataString.COIN,DataString.coin);
		PlayerPrefs.SetInt(DataString.DIAMOND,DataString.diamond);
		PlayerPrefs.SetInt(DataString.ENERGY,DataString.energy);

		PlayerPrefs.SetInt(DataString.BRONZE,DataString.bronze);
		PlayerPrefs.SetInt(DataString.SILVER,DataString.silver);
		PlayerPrefs.SetInt(DataString.GOLD,DataString.gold);
		PlayerPrefs.SetInt(DataString.SCROLL,DataString.scroll);
		PlayerPrefs.SetInt(DataString.MISSIONPASS,DataString.missionpass);
		PlayerPrefs.SetInt(DataString.CURRENTCHAR,DataString.currentChar);
		PlayerPrefs.SetInt(DataString.NUMBERSLOTUNLOCK,DataString.numberslotUnblock);
		PlayerPrefs.SetInt(DataString.BESTWAVE,DataString.bestwave);
		PlayerPrefs.SetInt(DataString.MUSIC,DataString.music);
		PlayerPrefs.SetInt(DataString.SOUND,DataString.sound);
		PlayerPrefs.SetInt(DataString.CURRENTDAY,DataString.currentday);
		PlayerPrefs.SetInt(DataString.RAIDPOINT,DataString.raidpoint);
		PlayerPrefs.SetInt(DataString.TOTALDAILYQUESTDONE,DataString.totaldailyquestdone);
		// Starts from null so that += yields plain concatenation. For example, [4,9] becomes
		// "4@9@", and LoadData drops the empty piece after the trailing '@'.
		strItemSupportSelected = null;
		for(int i=0; i<itemsupportselected.Count; i++){
			strItemSupportSelected += itemsupportselected[i]+"@";
		}
		strSkillSupportSelected = null;
		for(int i=0; i<skillsupportselected.Count; i++){
			strSkillSupportSelected += skillsupportselected[i]+"@";
		}
		PlayerPrefs.SetString(DataString.ITEMSUPPORTSELECTED, strItemSupportSelected);
		PlayerPrefs.SetString(DataString.SKILLSUPPORTSELECTED, strSkillSupportSelected);
		// SaveJson ends with PlayerPrefs.Save, so the values set above are flushed with it.
		SaveJson();
		DateTimeUtils.GetInstance().PutDateTime(System.DateTime.Now.AddMinutes(0.0),DataString.TOTALTIMEWHENOUT);
	}

	/// <summary>
	/// Restores only unlock and first, entry i onto mission i. The saved array must not be longer
	/// than the list built from XML.
	/// </summary>
	public void LoadMission(List<Mission> _missioninfo)
	{
		strAllMission = GetAllMission ();
		if (!string.IsNullOrEmpty (strAllMission)) {
			var n = SimpleJSON.JSON.Parse (strAllMission);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {
					_missioninfo [i].unlock = int.Parse ((string)n [i] ["unlock"]);
					_missioninfo [i].first = int.Parse ((string)n [i] ["first"]);
				}

			}
		}
	}

	/// <summary>
	/// Replaces every saved field, including the texts, by position. The JSON keys must match the
	/// member names that JsonMapper wrote in SaveJson.
	/// </summary>
	public void LoadArchivment(List<Archivment> _archivmentinfo)
	{
		strAllArchivment = GetAllArchivment ();
		if (!string.IsNullOrEmpty (strAllArchivment)) {
			var n = SimpleJSON.JSON.Parse (strAllArchivment);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {
					_archivmentinfo [i].done = int.Parse ((string)n [i] ["done"]);
					_archivmentinfo [i].total = int.Parse ((string)n [i] ["total"]);
					_archivmentinfo [i].numberget = int.Parse ((string)n [i] ["numberget"]);
					_archivmentinfo [i].namereward = (string)n [i] ["namereward"];
					_archivmentinfo [i].numbercurrent = (int)n [i] ["numbercurrent"];
					_archivmentinfo [i].des = (string)n [i] ["des"];
					_archivmentinfo [i].name = (string)n [i] ["name"];
				}
			}
		}
	}

	/// <summary>
	/// Restores done, reward name and amount by position over the XML defaults.
	/// </summary>
	public void LoadDailygift(List<DailyGift> _dailygift)
	{
		strAllDailygift = GetAllDailygift ();
		if (!string.IsNullOrEmpty (strAllDailygift)) {
			var n = SimpleJSON.JSON.Parse (strAllDailygift);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {
					_dailygift [i].done = int.Parse ((string)n [i] ["done"]);
					_dailygift[i].namereward =  (string)n [i] ["namereward"];
					_dailygift[i].numberreward =  int.Parse((string)n [i] ["numberreward"]);
				}

			}
		}
	}
	/// <summary>
	/// Restores every stat by position. Saved unlock is honoured only for the first three
	/// characters; the rest are forced to -1.
	/// </summary>
	public void LoadCharInfo(List<CharInfo> _charinfo)
	{
		strAllCharInfo = GetCharInfo ();
		if (!string.IsNullOrEmpty (strAllCharInfo)) {
			var n = SimpleJSON.JSON.Parse (strAllCharInfo);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {
					_charinfo [i].level = int.Parse ((string)n [i] ["level"]);
					_charinfo [i].speed = double.Parse ((string)n [i] ["speed"]);
					_charinfo [i].levelunlock = int.Parse ((string)n [i] ["levelunlock"]);
					_charinfo [i].critrate = double.Parse ((string)n [i] ["critrate"]);
					_charinfo [i].crithit = double.Parse ((string)n [i] ["crithit"]);
					_charinfo [i].damage = double.Parse ((string)n [i] ["damage"]);
					_charinfo [i].coinprice = int.Parse ((string)n [i] ["coinprice"]);
					_charinfo [i].diamondprice = int.Parse ((string)n [i] ["diamondprice"]);
					_charinfo [i].hp = double.Parse ((string)n [i] ["hp"]);
					_charinfo [i].exp = double.Parse ((string)n [i] ["exp"]);
					_charinfo [i].totalExp = double.Parse ((string)n [i] ["totalExp"]);
					_charinfo [i].name = (string)n [i] ["name"];
					if(i<=2){
						_charinfo [i].unlock = int.Parse((string)n [i] ["unlock"]);
					}
					else{
						_charinfo [i].unlock = -1;
					}
				}

			}
		}
	}

	/// <summary>
	/// Restores only levelunlock and buy; name, price and des stay as read from XML.
	/// </summary>
	public void LoadSkillSupportList(List<SkillSupport> _skillsupport)
	{
		strAllSkillSupportList = GetAllSkillSupportList ();
		if (!string.IsNullOrEmpty (strAllSkillSupportList)) {
			var n = SimpleJSON.JSON.Parse (strAllSkillSupportList);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {			
					_skillsupport [i].levelunlock = int.Parse ((string)n [i] ["levelunlock"]);
					_skillsupport [i].buy = int.Parse ((string)n [i] ["buy"]);
				}

			}
		}


	}

	/// <summary>
	/// Restores level and levelunlock by position; name and des come from XML.
	/// </summary>
	public void LoadActiveSkill(List<ActiveSKill> _activeskill)
	{
		strAllActiveSkill = GetAllActiveSkill ();
		if (!string.IsNullOrEmpty (strAllActiveSkill)) {
			var n = SimpleJSON.JSON.Parse (strAllActiveSkill);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {			
					_activeskill [i].level = int.Parse ((string)n [i] ["level"]);
					_activeskill [i].levelunlock = int.Parse ((string)n [i] ["levelunlock"]);
				}

			}
		}
	}

	/// <summary>
	/// Reads the DAILYQUEST key directly, without a fallback text. It replaces slot i with a fresh
	/// DailyQuest, so the target list must already hold as many entries as the saved array.
	/// </summary>
	public void LoadDailyQuest(List<DailyQuest> _dailyquests)
	{
		strDailyQuest = PlayerPrefs.GetString(DataString.DAILYQUEST);
		if (!string.IsNullOrEmpty (strDailyQuest)) {
			var n = SimpleJSON.JSON.Parse (strDailyQuest);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {										
					_dailyquests [i] = new DailyQuest ();
					_dailyquests [i].current = int.Parse ((string)n [i] ["current"]);
					_dailyquests [i].index = int.Parse ((string)n [i] ["index"]);
					_dailyquests [i].done = int.Parse ((string)n [i] ["done"]);
					_dailyquests [i].total = int.Parse ((string)n [i] ["total"]);
					_dailyquests[i].levelunlock = int.Parse((string)n [i] ["levelunlock"]);
					_dailyquests[i].des = (string)n[i] ["des"];
					_dailyquests [i].diamondreward = int.Parse ((string)n [i] ["diamondreward"]);
				}

			}
		}
	}


	/// <summary>
	/// Rebuilds the inventory from KEY_ITEM by appending to items, then restores each holder's
	/// slots, patches the XML-built lists, and reads the scalar counters and the selections. It
	/// runs once, from the first Start.
	/// </summary>
	public void LoadData()
	{
		strAllItem = GetAllItem ();
		if (!string.IsNullOrEmpty (strAllItem)) {
			var n = SimpleJSON.JSON.Parse (strAllItem);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {
					Item item = new Item ();
					item.type = int.Parse ((string)n [i] ["type"]);
					item.indexSprite = int.Parse ((string)n [i] ["indexSprite"]);
					item.HP = double.Parse ((string)n [i] ["HP"]);
					item.level = int.Parse ((string)n [i] ["level"]);
					item.pricesell = int.Parse ((string)n [i] ["pricesell"]);
					item.speed = int.Parse ((string)n [i] ["speed"]);
					item.combo = int.Parse ((string)n [i] ["combo"]);
					item.critrate = double.Parse ((string)n [i] ["critrate"]);
					item.crithit = double.Parse ((string)n [i] ["crithit"]);
					item.damage = double.Parse ((string)n [i] ["damage"]);
					item.effect = int.Parse ((string)n [i] ["effect"]);
					item.number = int.Parse ((string)n [i] ["number"]);
					item.rare = int.Parse ((string)n [i] ["rare"]);
					item.name = (string)n [i] ["name"];
					// Each item's priceUpgrade must already have a slot for every index of the
					// weapon/armor table; type 6 takes the necklace prices instead.
					for(int j=0; j<priceUpgradeWeaponArmor.Count; j++){
						if(item.type!=6){
							item.priceUpgrade[j] = priceUpgradeWeaponArmor[j];
						}
						else{
							item.priceUpgrade[j] = priceUpgradeNecklace[j];
						}
					}
					items.Add (item);
				}
			}
		}
		// Holder i reads the key KEY_ITEMSELECTEDCHAR + i; SaveJson writes under the same key.
		for (int i = 0; i < liecs.Count; i++) {
			LoadItemEachChar (DataString.KEY_ITEMSELECTEDCHAR + i, i);
		}
		// Each call overwrites the defaults built in Awake, so the order among these calls does
		// not matter, but all of them must follow Awake.
		LoadCharInfo (charinfos);
		LoadMission (missions);
		LoadArchivment (archis);
		LoadDailygift (dailygifts);
		LoadSkillSupportList (skillsupports);
		LoadActiveSkill (activeSkills);
		LoadDailyQuest (dqtemps);
		// GetInt returns 0 for keys never saved, so music, sound and energy start at 0 on a fresh
		// profile.
		DataString.music = PlayerPrefs.GetInt(DataString.MUSIC);
		DataString.sound = PlayerPrefs.GetInt(DataString.SOUND);
		DataString.coin = PlayerPrefs.GetInt(DataString.COIN);
		DataString.diamond = PlayerPrefs.GetInt(DataString.DIAMOND);
		DataString.energy = PlayerPrefs.GetInt(DataString.ENERGY);
		DataString.bronze = PlayerPrefs.GetInt(DataString.BRONZE);
		DataString.silver = PlayerPrefs.GetInt(DataString.SILVER);
		DataString.gold = PlayerPrefs.GetInt(DataString.GOLD);
		DataString.scroll = PlayerPrefs.GetInt(DataString.SCROLL);
		DataString.gem = PlayerPrefs.GetInt(DataString.GEM);
		DataString.numberslotUnblock = PlayerPrefs.GetInt(DataString.NUMBERSLOTUNLOCK);
		DataString.missionpass = PlayerPrefs.GetInt(DataString.MISSIONPASS);
		DataString.currentChar = PlayerPrefs.GetInt(DataString.CURRENTCHAR);
		DataString.currentday = PlayerPrefs.GetInt(DataString.CURRENTDAY);
		DataString.bestwave = PlayerPrefs.GetInt(DataString.BESTWAVE);
		DataString.raidpoint = PlayerPrefs.GetInt(DataString.RAIDPOINT);
		DataString.totaldailyquestdone = PlayerPrefs.GetInt(DataString.TOTALDAILYQUESTDONE);


		// Empty pieces are skipped, which absorbs the trailing '@' and an empty stored value.
		string[] tempitem = PlayerPrefs.GetString(DataString.ITEMSUPPORTSELECTED).Split('@');
		for(int i=0; i<tempitem.Length; i++){
			if(!string.IsNullOrEmpty(tempitem[i])){
				itemsupportselected.Add(int.Parse(tempitem[i]));
			}
		}
		string[] tempitem1 = PlayerPrefs.GetString(DataString.SKILLSUPPORTSELECTED).Split('@');
		for(int i=0; i<tempitem1.Length; i++){
			if(!string.IsNullOrEmpty (tempitem1 [i])) {
				skillsupportselected.Add(int.Parse(tempitem1[i]));
			}
		}
	}
	/// <summary>
	/// Serializes each progress list with LitJson under its key, one key per equipment holder, and
	/// then flushes PlayerPrefs to disk.
	/// </summary>
	void SaveJson()
	{
		PlayerPrefs.SetString(DataString.KEY_ITEM,null);
		PlayerPrefs.SetString (DataString.KEY_ITEM, JsonMapper.ToJson (items));
		PlayerPrefs.SetString(DataString.CHARINFO,null);
		PlayerPrefs.SetString (DataString.CHARINFO, JsonMapper.ToJson (charinfos));
		PlayerPrefs.SetString(DataString.MISSIONINFO,null);
		PlayerPrefs.SetString (DataString.MISSIONINFO, JsonMapper.ToJson (missions));
		PlayerPrefs.SetString(DataString.ARCHIVMENTINFO,null);
		PlayerPrefs.SetString (DataString.ARCHIVMENTINFO, JsonMapper.ToJson (archis));
		PlayerPrefs.SetString(DataString.DAILYGIFTINFO,null);
		PlayerPrefs.SetString (DataString.DAILYGIFTINFO, JsonMapper.ToJson (dailygifts));
		PlayerPrefs.SetString(DataString.SKILLSUPPORTLIST,null);
		PlayerPrefs.SetString (DataString.SKILLSUPPORTLIST, JsonMapper.ToJson (skillsupports));
		PlayerPrefs.SetString(DataString.ACTIVESKILL,null);
		PlayerPrefs.SetString (DataString.ACTIVESKILL, JsonMapper.ToJson (activeSkills));
		PlayerPrefs.SetString(DataString.DAILYQUEST,null);
		PlayerPrefs.SetString (DataString.DAILYQUEST, JsonMapper.ToJson (dqtemps));
		for(int i=0; i<liecs.Count; i++){
			PlayerPrefs.SetString(DataString.KEY_ITEMSELECTEDCHAR+i,null);
			PlayerPrefs.SetString (DataString.KEY_ITEMSELECTEDCHAR+i, JsonMapper.ToJson (liecs[i].itemSelectedChar));
		}

		PlayerPrefs.Save ();
	}
	/// <summary>
	/// When the key is absent, the given fallback text is returned instead of an empty string, so
	/// the caller's empty check passes and the text goes to the parser.
	/// </summary>
	string GetAllItem ()
	{
		return PlayerPrefs.GetString (DataString.KEY_ITEM, "null éo có thằng nào");
	}

	string GetAllArchivment()
	{
		return PlayerPrefs.GetString (DataString.ARCHIVMENTINFO, "null éo có thằng nào");
	}

	string GetAllMission()
	{
		return PlayerPrefs.GetString (DataString.MISSIONINFO, "null éo có thằng nào");
	}

	string GetAllDailygift()
	{
		return PlayerPrefs.GetString (DataString.DAILYGIFTINFO, "null éo có thằng nào");
	}

	string GetCharInfo ()
	{
		return PlayerPrefs.GetString (DataString.CHARINFO,"null éo có thằng nào");
	}

	/// <summary>
	/// The key is passed in so that one getter serves every equipment holder.
	/// </summary>
	string GetAllItemSelected(string key)
	{
		return PlayerPrefs.GetString (key, "null éo có thằng nào");
	}
	string GetAllItemSupportList()
	{
		return PlayerPrefs.GetString (DataString.ITEMSUPPORTLIST,"null eo co thang nao");
	}
	string GetAllSkillSupportList()
	{
		return PlayerPrefs.GetString (DataString.SKILLSUPPORTLIST,"null eo co thang nao");
	}
	string GetAllActiveSkill()
	{
		return PlayerPrefs.GetString (DataString.ACTIVESKILL,"null eo co thang nao");
	}
	/// <summary>
	/// Writes saved item fields into holder j's existing slots by position. The saved array must
	/// not exceed the three slots made in Awake, and prices are re-applied from the Inspector
	/// tables exactly as in LoadData.
	/// </summary>
	void LoadItemEachChar(string key, int j)
	{
		strAllItemselected = GetAllItemSelected (key);
		if (!string.IsNullOrEmpty (strAllItemselected)) {
			var n = SimpleJSON.JSON.Parse (strAllItemselected);
			if (n != null) {
				
				for (int i = 0; i < n.Count; i++) {
					liecs [j].itemSelectedChar [i].type = int.Parse ((string)n [i] ["type"]);
					liecs [j].itemSelectedChar [i].indexSprite = int.Parse ((string)n [i] ["indexSprite"]);
					liecs [j].itemSelectedChar [i].HP = double.Parse ((string)n [i] ["HP"]);
					liecs [j].itemSelectedChar [i].level = int.Parse ((string)n [i] ["level"]);
					liecs [j].itemSelectedChar [i].pricesell = int.Parse ((string)n [i] ["pricesell"]);
					liecs [j].itemSelectedChar [i].speed = int.Parse ((string)n [i] ["speed"]);
					liecs [j].itemSelectedChar [i].combo = int.Parse ((string)n [i] ["combo"]);
					liecs [j].itemSelectedChar [i].critrate = double.Parse ((string)n [i] ["critrate"]);
					liecs [j].itemSelectedChar [i].crithit = double.Parse ((string)n [i] ["crithit"]);
					liecs [j].itemSelectedChar [i].damage = double.Parse ((string)n [i] ["damage"]);
					liecs [j].itemSelectedChar [i].effect = int.Parse ((string)n [i] ["effect"]);
					liecs [j].itemSelectedChar [i].number = int.Parse ((string)n [i] ["number"]);
					liecs [j].itemSelectedChar [i].rare = int.Parse ((string)n [i] ["rare"]);
					liecs [j].itemSelectedChar [i].name = (string)n [i] ["name"];
					for(int k=0; k<priceUpgradeWeaponArmor.Count; k++){
						if(liecs[j].itemSelectedChar[i].type!=6){
							liecs[j].itemSelectedChar[i].priceUpgrade[k] = priceUpgradeWeaponArmor[k];
						}
						else{
							liecs[j].itemSelectedChar[i].priceUpgrade[k] = priceUpgradeNecklace[k];
						}
					}
				}

			}
		}
	}

	/// <summary>
	/// True once any item list has been written under KEY_ITEM, whether by SaveJson or by
	/// InitMaterial.
	/// </summary>
	bool CheckItemKey()
	{
		return PlayerPrefs.HasKey (DataString.KEY_ITEM);
	}
}
