/*
 * Fills one mission-info panel for four play modes (dungeon challenge, survival, raid and
 * campaign) from static WaveController, MenuController and DataString state, then activates it.
 * Each Display method sets up the reward icons and texts for its mode. Each then calls the shared
 * DisplayItemSelected helper, and all except the dungeon view also call
 * DisplaySkillSupportSelected. OnEnable shows only the current character's display and a one-time
 * tutorial hint. BtnPlay and BtnWarningSlotInventory start loading scene 1 with activation held
 * back, and DelayLoadScene releases it after two seconds. The other buttons hand control to the
 * shop or inventory panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MissionInfoPanel : MonoBehaviour
{
    /// <summary>
    /// Level labels paired by index with listItemSelectDisplays: slot 0 for item types up to 4,
    /// slot 1 for type 5, slot 2 for type 6.
    /// </summary>
    public List<Text> lvTextitem;
    /// <summary>
    /// SelectDifficult uses its button index to pick both an entry here and the matching marker in
    /// difficultObjs.
    /// </summary>
    public int[] listdungeon = new int[3];
    public Sprite materialandscrollsp;
    public Sprite gemsp;
    public Sprite item1hidesp;
    public Sprite item2hidesp;
    public GameObject btnRaid;
    public GameObject bouderpassiveskill;
    public GameObject bouderselectdifficult;
    public GameObject selectdifficultObj;
    /// <summary>
    /// Reward slots; index 2 is addressed directly as the material or gem slot, so at least three
    /// entries are needed.
    /// </summary>
    public List<Image> rewards;
    public List<GameObject> charDisplays;
    public List<GameObject> difficultObjs;
    public Text missioninfoText;
    public Text mapnameText;
    /// <summary>
    /// Sum of every wave's totalkill for the shown mission; raid and campaign reset it to 0 first
    /// so repeated displays don't accumulate.
    /// </summary>
    int totalkill = 0;
    public List<Image> listItemSelectDisplays;
    public List<Image> listItemSupportSelectedDisplays;
    public List<Image> listSkillSupportSelectedDisplays;
    public Text rewardCoinText;
    public Text rewardDiamondText;
    public Text rewardLuckyBoxText;
	 /// <summary>
	 /// Runs only when the panel goes from inactive to active, so a Display call on an already open
	 /// panel does not repeat this setup.
	 /// </summary>
	 void OnEnable()
	{
        // Hides every character display except the current one, which is switched on after the
        // rarity check.
        for(int i = 0; i < charDisplays.Count;i++)
        {
            if(i != DataString.currentChar)
                charDisplays[i].SetActive(false);
        }
        // Child 1 of the character display appears only when the first selected item has rare 2 or
        // more; itemSelectedChar must have at least one entry.
        if(WaveController.liecs[DataString.currentChar].itemSelectedChar[0].rare>=2)
            charDisplays[DataString.currentChar].transform.GetChild(1).gameObject.SetActive(true);
        else
            charDisplays[DataString.currentChar].transform.GetChild(1).gameObject.SetActive(false);
        charDisplays[DataString.currentChar].SetActive(true);
        // The tut2 preference is set to 1 here, so the tutorial image appears only the first time
        // until PlayerPrefs are cleared.
        if(PlayerPrefs.GetInt("tut2")==0)
        {
            MenuController.mc.tutImgs[1].gameObject.SetActive(true);
            MenuController.mc.tutImgs[1].transform.GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt("tut2",1);
        }
    }
    public void DisplayDungeonChallenger()
    {
        // Moves the marker back to the first option but leaves currentDungeonChallenger unchanged,
        // so it keeps whatever SelectDifficult last stored.
        selectdifficultObj.transform.position = difficultObjs[0].transform.position;
        btnRaid.SetActive(false);
        // Hides all slots but the last, then reuses slot 2 for the material icon; with exactly
        // three slots the last one is slot 2.
        for (int i = 0; i < rewards.Count - 1; i++)
        {
            rewards[i].gameObject.SetActive(false);
        }
        rewards[2].sprite = materialandscrollsp;
        rewards[2].gameObject.SetActive(true);
        DisplayItemSelected();
        bouderpassiveskill.SetActive(false);
        bouderselectdifficult.SetActive(true);
        rewardCoinText.gameObject.SetActive(false);
        rewardLuckyBoxText.gameObject.SetActive(false);
        rewardDiamondText.gameObject.SetActive(false);
        missioninfoText.text = "Kill All Enemy and take Materials";
        gameObject.SetActive(true);
    }
    public void DisplaySurvivalMode()
    {
        btnRaid.SetActive(false);
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].gameObject.SetActive(false);
        }
        // Shows the best wave instead of a kill count; coin and diamond labels are blanked but
        // stay active, so only the lucky box "+1" is visible.
        missioninfoText.text = "Best:" + DataString.bestwave;
        rewardCoinText.text = string.Empty;
        rewardDiamondText.text = string.Empty;
        rewardLuckyBoxText.text = "+1";
        rewardCoinText.gameObject.SetActive(true);
        rewardLuckyBoxText.gameObject.SetActive(true);
        rewardDiamondText.gameObject.SetActive(true);
        DisplayItemSelected();
        DisplaySkillSupportSelected();
        bouderpassiveskill.SetActive(true);
        bouderselectdifficult.SetActive(false);
        gameObject.SetActive(true);
    }
    public void DisplayRaidMode()
    {
        btnRaid.SetActive(true);
        totalkill = 0;
        // Raid shows placeholder icons for the two item slots and the gem icon in slot 2.
        rewards[0].sprite = item1hidesp;
        rewards[1].sprite = item2hidesp;
        rewards[2].sprite = gemsp;
        for (int i = 0; i < rewards.Count; i++)
        {
            rewards[i].gameObject.SetActive(true);
        }
        // Adds up each wave's kill quota; for example, waves of 10, 15 and 20 give 45.
        for (int i = 0; i < WaveController.missions[MenuController.currentMissionRaid].waves.Count; i++)
        {
            totalkill += WaveController.missions[MenuController.currentMissionRaid].waves[i].totalkill;
        }
        missioninfoText.text = string.Empty + totalkill + "\nKill Boss" ;
        rewardCoinText.text = string.Empty + WaveController.missions[MenuController.currentMissionRaid].coinreward;
        rewardDiamondText.text = string.Empty + WaveController.missions[MenuController.currentMissionRaid].diamondreward;
        rewardLuckyBoxText.text = "+1";
        // first == 0 also shows the diamond reward; any other value hides only the diamond label.
        if (WaveController.missions[MenuController.currentMissionRaid].first == 0)
        {
            rewardCoinText.gameObject.SetActive(true);
            rewardDiamondText.gameObject.SetActive(true);
            rewardLuckyBoxText.gameObject.SetActive(true);
        }
        else
        {
            rewardCoinText.gameObject.SetActive(true);
            rewardLuckyBoxText.gameObject.SetActive(true);
            rewardDiamondText.gameObject.SetActive(false);
        }
        DisplayItemSelected();
        DisplaySkillSupportSelected();
        bouderpassiveskill.SetActive(true);
        bouderselectdifficult.SetActive(false);
        gameObject.SetActive(true);
    }
    public void DisplayCampainMode()
    {
        btnRaid.SetActive(false);
        totalkill = 0;
        // Slots 0 to Count-2 show item rewards. A slot with a nameitem entry is activated, but its
        // sprite is reloaded only when the name contains a known category word. Otherwise the slot
        // keeps its previous sprite.
        for (int i = 0; i < rewards.Count - 1; i++)
        {
            if (i < WaveController.missions[MenuController.currentMission].nameitem.Count)
            {
                if (!string.IsNullOrEmpty(WaveController.missions[MenuController.currentMission].nameitem[i]))
                {
                    // The first matching word in this order picks the folder. The file name
                    // appends the rarity for that category: rarejewelry for Necklace, rarearmor
                    // for Armor, rareweapon otherwise. For example, "Sword2" with rareweapon 3
                    // loads Item/Sword/Sword23.
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Necklace"))
                        rewards[i].sprite = Resources.Load<Sprite>("Item/Necklace/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rarejewelry);
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fist"))
                        rewards[i].sprite = Resources.Load<Sprite>("Item/Fist/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Spear"))
                        rewards[i].sprite = Resources.Load<Sprite>("Item/Spear/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Armor"))
                        rewards[i].sprite = Resources.Load<Sprite>("Item/Armor/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rarearmor);
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Hammer"))
                        rewards[i].sprite = Resources.Load<Sprite>("Item/Hammer/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("DB"))
                        rewards[i].sprite = Resources.Load<Sprite>("Item/DB/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Sword"))
                        rewards[i].sprite = Resources.Load<Sprite>("Item/Sword/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                }
                    // Reached even for a null or empty name, so such a slot shows whatever sprite
                    // it already had.
                    rewards[i].gameObject.SetActive(true);
            } else
                rewards[i].gameObject.SetActive(false);
        }
        // Slot 2 ends as the material icon whatever the loop set.
        rewards[2].sprite = materialandscrollsp;
        rewards[2].gameObject.SetActive(true);
        for (int i = 0; i < WaveController.missions[MenuController.currentMission].waves.Count; i++)
        {
            totalkill += WaveController.missions[MenuController.currentMission].waves[i].totalkill;
        }
        // Indices 19, 39, 59 and 79 (every twentieth mission) are boss stages and get a "Kill
        // Boss" prefix; MissionNode checks the same set.
        if (MenuController.currentMission != 19 && MenuController.currentMission != 39 && MenuController.currentMission != 59 && MenuController.currentMission != 79){
            missioninfoText.text = string.Empty + totalkill;
        }
        else
        {
            missioninfoText.text = ("Kill Boss \n") + totalkill;
        }
        rewardCoinText.text = string.Empty + WaveController.missions[MenuController.currentMission].coinreward;
        rewardDiamondText.text = string.Empty + WaveController.missions[MenuController.currentMission].diamondreward;
        rewardLuckyBoxText.text = "+1";
        if (WaveController.missions[MenuController.currentMission].first == 0)
        {
            rewardCoinText.gameObject.SetActive(true);
            rewardDiamondText.gameObject.SetActive(true);
            rewardLuckyBoxText.gameObject.SetActive(true);
        }
        else
        {
            rewardCoinText.gameObject.SetActive(true);
            rewardLuckyBoxText.gameObject.SetActive(true);
            rewardDiamondText.gameObject.SetActive(false);
        }
        // Integer division by ten gives the map, for example mission 27 gives map 2; NAMEMAP must
        // have an entry for it.
        MenuController.mc.currentMap = MenuController.currentMission / 10;
        mapnameText.text = DataString.NAMEMAP[MenuController.mc.currentMap];
        DisplayItemSelected();
        DisplaySkillSupportSelected();
        bouderpassiveskill.SetActive(true);
        bouderselectdifficult.SetActive(false);
        gameObject.SetActive(true);
    }
    /// <summary>
    /// Fills skill icons in selection order and hides the spare slots; two selected skills with
    /// four slots show slots 0–1 and hide 2–3.
    /// </summary>
    void DisplaySkillSupportSelected()
    {
        for (int i = 0; i < listSkillSupportSelectedDisplays.Count; i++)
        {
            if (i < WaveController.skillsupportselected.Count)
            {
                listSkillSupportSelectedDisplays[i].sprite = WaveController.wc.skillSps[WaveController.skillsupportselected[i]];
                listSkillSupportSelectedDisplays[i].gameObject.SetActive(true);
            }
            else
                listSkillSupportSelectedDisplays[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Hides all three slots, then walks the character's selected items. When several items share a
    /// slot the last one wins, and type -1 or types above 6 show nothing.
    /// </summary>
    void DisplayItemSelected()
    {
        listItemSelectDisplays[0].gameObject.SetActive(false);
        listItemSelectDisplays[1].gameObject.SetActive(false);
        listItemSelectDisplays[2].gameObject.SetActive(false);
        for (int i = 0; i < WaveController.liecs[DataString.currentChar].itemSelectedChar.Count; i++)
        {
            if (WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type <= 4 && WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type != -1)
            {
                // type picks the sprite set in itemSprites and indexSprite the sprite within it.
                listItemSelectDisplays[0].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
                lvTextitem[0].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
                listItemSelectDisplays[0].gameObject.SetActive(true);
            }
            else if (WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type == 5)
            {
                listItemSelectDisplays[1].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
                lvTextitem[1].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
                listItemSelectDisplays[1].gameObject.SetActive(true);

            }
            else if (WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type == 6)
            {
                listItemSelectDisplays[2].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
                lvTextitem[2].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
                listItemSelectDisplays[2].gameObject.SetActive(true);
            }
        }
    }
    public void BtnClosePanel()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        gameObject.SetActive(false);
    }
    public void BtnPlay()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // Play needs at least three free slots (unlocked slots minus stored items), for example 10
        // unlocked and 7 stored; otherwise the inventory warning opens.
        if (DataString.numberslotUnblock - WaveController.items.Count >= 3)
        {
            // An active loading panel means a load is already under way, so a second tap does
            // nothing.
            if (!MenuController.mc.loadingPanel.activeSelf)
            {
                MenuController.mc.loadingPanel.SetActive(true);
                MenuController.mc.async = SceneManager.LoadSceneAsync(1);
                MenuController.mc.async.allowSceneActivation = false;
                // Mode 1, set by MissionNode.SelectMode for campaign missions, credits the
                // firsttime daily quest by 1.
                if (MenuController.mode == 1)
                {
                    MenuController.mc.DoDailyQuest(IDQuest.firsttime, 1);
                }
                StartCoroutine(DelayLoadScene());
                // Detaches the menu's reward handler from the rewarded video, but only when one is
                // loaded.
                if(MenuController.mc.rewardBasedVideo!=null && MenuController.mc.rewardBasedVideo.IsLoaded())
                {
                    MenuController.mc.rewardBasedVideo.OnAdRewarded -= MenuController.mc.HandleAdRewarded;
                }
            }
        }
        else
            MenuController.mc.warningNumberSlotInventory.SetActive(true);
    }
    /// <summary>
    /// i == 0 starts the same load as BtnPlay despite too few free slots; any other value swaps
    /// this panel for the inventory. Either way the warning closes.
    /// </summary>
    public void BtnWarningSlotInventory(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (i == 0)
        {
            if (!MenuController.mc.loadingPanel.activeSelf)
            {
                MenuController.mc.loadingPanel.SetActive(true);
                MenuController.mc.async = SceneManager.LoadSceneAsync(1);
                MenuController.mc.async.allowSceneActivation = false;
                if (MenuController.mode == 1)
                {
                    MenuController.mc.DoDailyQuest(IDQuest.firsttime, 1);
                }
                StartCoroutine(DelayLoadScene());
                if (MenuController.mc.rewardBasedVideo != null && MenuController.mc.rewardBasedVideo.IsLoaded())
                {
                    MenuController.mc.rewardBasedVideo.OnAdRewarded -= MenuController.mc.HandleAdRewarded;
                }
            }
        }
        else
        {
            gameObject.SetActive(false);
            MenuController.mc.InventoryPanel.gameObject.SetActive(true);
        }
        MenuController.mc.warningNumberSlotInventory.SetActive(false);
    }
    /// <summary>
    /// Runs as this panel's coroutine, and deactivating the panel's GameObject would stop it and
    /// leave the loaded scene unactivated.
    /// </summary>
    IEnumerator DelayLoadScene()
    {
        yield return new WaitForSeconds(2f);
        MenuController.mc.async.allowSceneActivation = true;
    }
    public void BtnShowShop(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.ShopPanel.Display(i);
        gameObject.SetActive(false);
    }
    public void BtnShowInventory()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.InventoryPanel.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }
    public void BtnShowShopRaid()
    {
        MenuController.mc.ShopRaidPanel.Display(0);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Stores the dungeon id for option i and moves the marker onto it; i must be valid in both
    /// listdungeon and difficultObjs.
    /// </summary>
    public void SelectDifficult(int i)
    {
        MenuController.currentDungeonChallenger = listdungeon[i];
        selectdifficultObj.transform.position = difficultObjs[i].transform.position;
    }
}
