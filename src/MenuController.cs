/*
 * Runs the main menu: it shows the chosen hero, coin and diamond counts and badges for collectable
 * rewards, and moves the player from gameplay back onto the world map. Choices that must outlive a
 * scene change, such as the mode, the mission and the item waiting to be added, sit in static
 * fields, while mc points at the live instance once Awake has run. Start fills the panels a frame
 * later, resets the daily quests and gifts when their countdown has run out, and requests a
 * rewarded video when on a LAN connection. Update refreshes the counts and badges every frame and
 * processes the material and gem panel whenever it is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class MenuController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts reach the menu through it.
    /// </summary>
    public static MenuController mc;
    /// <summary>
    /// 1 for campaign (set by Start after a won mission), 2 for survival (set by BtnSurvival).
    /// </summary>
    public static int mode;
    public static int currentMission;
    public static int currentMissionRaid;
    public static int currentDungeonChallenger;
    /// <summary>
    /// 0 sends a purchase to ShopPanel with the coin-or-diamond choice; any other value sends it to
    /// ShopRaidPanel.
    /// </summary>
    public static int shop;
    public static int buybycoinordiamond;
    /// <summary>
    /// 0 pays the rewarded video's amount in coins; any other value pays it in diamonds.
    /// </summary>
    public static int videocoinordiamond;
    /// <summary>
    /// Type, sprite index and count of the item that CheckMaterialAndGem adds to
    /// WaveController.items.
    /// </summary>
    public static int typetemp, indexspritetemp, numberaddtemp;
    /// <summary>
    /// CheckMaterialAndGem searches only while this is null and keeps the found or created item
    /// here after the call.
    /// </summary>
    public static Item itemtempcalculate;
    /// <summary>
    /// 1 when the menu is entered from gameplay; Start opens the world map and sets it back to 0.
    /// </summary>
    public static int outfromgameplay;
    /// <summary>
    /// 1 makes Start move on to the next campaign mission.
    /// </summary>
    public static int nextmapforwin;

    public InventoryController InventoryPanel;
    public ShopPanel ShopPanel;
    public ShopRaidPanel ShopRaidPanel;
    public IAPPanel iapPanel;
    public MissionInfoPanel missioninfoPanel;
    public DailyGiftPanel dailygiftPanel;
    public ArchivmentPanel archivmentPanel;

    public Text coinText, diamondText;
    public GameObject warningCanvas;
    public Text warningText;
    public GameObject warningArchivment, warningDailyQuest, warningDailygift;
    public GameObject confirmbuyNewitem;
    public GameObject CheckMaterialAndGemPanel;
    public GameObject skillinfoPanel;
    public GameObject unlockbouderInInfoPanelSkill;
    public Text nameskillInInfoPanelSkill, skillInfoText, levelunlockInInfoPanelSkill;
    public Image avatarSkill;
    public GameObject newItemPanel;
    public Image newItemImg;
    public Text namenewItemText, damagenewItemText, hpnewItemText, crithitnewItemText, critratenewItemText;
    public GameObject loadingPanel;
    public GameObject warningNumberSlotInventory;
    public GameObject selectmissionEffect;
    public GameObject worldMap;
    public List<Image> tutImgs;
    public List<GameObject> charDisplays;
    public Text nameCharText;
    public Sprite missionunlockSp, missionminibossunlockSp, missionpassSp, misionminibosspassSp, bossSp;
    public List<Sprite> resourcessp;
    public Button btnget2Diamond;
    public Button btnVideoFree;
    public int currentMap;
    public AsyncOperation async;
    public RewardBasedVideoAd rewardBasedVideo;
    public string videoUnitId;
    public int winrate;
    /// <summary>
    /// The pending hide, kept so that a new warning restarts the 1-second timer instead of being
    /// hidden by an older one.
    /// </summary>
    Coroutine hideWarning;

    void Awake()
    {
        mc = this;
    }

    void Start()
    {
        DisplayInfoChar();
        if (outfromgameplay == 1)
        {
            worldMap.SetActive(true);
            if (nextmapforwin == 1)
            {
                mode = 1;
                // After a win the mission index advances by one before its campaign info is shown.
                currentMission++;
                missioninfoPanel.DisplayCampainMode();
            }
            outfromgameplay = 0;
        }
        // InitPanels yields once, so the shop, daily gift and achievement panels are filled a
        // frame later, after the objects started along with this scene have run Start.
        StartCoroutine(InitPanels());
        // Only a LAN connection requests an ad; otherwise rewardBasedVideo stays null and
        // checkBtnVideoFree keeps the video button disabled.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdRewarded += HandleAdRewarded;
            RequestRewardedVideo();
        }
    }

    IEnumerator InitPanels()
    {
        yield return null;
        ShopPanel.InitAll();
        ShopRaidPanel.InitAll();
        CheckDailyGift();
        dailygiftPanel.InitDailyGift();
        archivmentPanel.InitArchivment();
    }

    void CheckDailyGift()
    {
        // The daily reset runs only when a countdown was saved under TIMEDAILY and has run out. It
        // clears the key, draws new daily quests, zeroes their progress and the done count.
        if (PlayerPrefs.GetString(DataString.TIMEDAILY) != "" && DateTimeUtils.GetInstance().GetDurationSecond(DataString.TIMEDAILY) <= 0)
        {
            PlayerPrefs.SetString(DataString.TIMEDAILY, "");
            WaveController.wc.RandomDailyQuest();
            for (int i = 0; i < WaveController.dqtemps.Count; i++)
            {
                WaveController.dqtemps[i].current = WaveController.dqtemps[i].done = 0;
            }
            DataString.totaldailyquestdone = 0;
            // Past the last gift day the cycle starts over: with 7 gifts, day 8 goes back to day 1
            // and every gift is marked not taken.
            if (DataString.currentday > WaveController.dailygifts.Count)
            {
                DataString.currentday = 1;
                for (int i = 0; i < WaveController.dailygifts.Count; i++)
                {
                    WaveController.dailygifts[i].done = 0;
                }
            }
        }
        // 1 while the daily countdown has run out, which turns on the gift badge.
        DataString.cantakedailygift = DateTimeUtils.GetInstance().GetDurationSecond(DataString.TIMEDAILY) <= 0 ? 1 : 0;
        warningDailygift.SetActive(DataString.cantakedailygift == 1);
    }

    void Update()
    {
        if (CheckMaterialAndGemPanel.activeSelf)
        {
            // While the panel is open the IAP price is taken in diamonds and the item added;
            // CheckMaterialAndGem then hides the panel, so this branch runs once for each opening.
            DataString.diamond -= iapPanel.bouderIap.price;
            CheckMaterialAndGem(CheckMaterialAndGemPanel);
            DisplayWarningText(iapPanel.transform.position, DataString.SUCCESS);
        }
        DisplayResources();
        CheckWarningArchivment();
        CheckWarningDailyQuest();
    }

    public void BtnConfirmBuyNewItem(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        if (i == 0)
        {
            // The item count before the purchase; the dialog closes only if the list grew, so a
            // failed purchase leaves it open.
            int count = WaveController.items.Count;
            if (shop == 0)
            {
                ShopPanel.ibis.BuyItem(buybycoinordiamond);
            }
            else
            {
                ShopRaidPanel.ibis.BuyItem();
            }
            if (WaveController.items.Count > count)
            {
                confirmbuyNewitem.SetActive(false);
            }
        }
        else
        {
            confirmbuyNewitem.SetActive(false);
        }
    }

    public void BtnSurvival()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        mode = 2;
        missioninfoPanel.DisplaySurvivalMode();
    }

    public void DisplayResources()
    {
        // Concatenating with "" turns the number into text.
        coinText.text = "" + DataString.coin;
        diamondText.text = "" + DataString.diamond;
    }

    public void DisplayWarningText(Vector3 position, string text)
    {
        warningText.text = text;
        warningCanvas.transform.position = position;
        warningCanvas.SetActive(true);
        // Stops the previous hide so this warning gets its full second.
        if (hideWarning != null)
        {
            StopCoroutine(hideWarning);
        }
        hideWarning = StartCoroutine(HideWarning());
    }

    IEnumerator HideWarning()
    {
        yield return new WaitForSeconds(1f);
        warningCanvas.SetActive(false);
    }

    public void CheckWarningArchivment()
    {
        bool canget = false;
        for (int i = 0; i < WaveController.archis.Count; i++)
        {
            // The badge shows if any achievement has reached its total but has not been collected.
            if (WaveController.archis[i].done == 0 && WaveController.archis[i].numbercurrent >= WaveController.archis[i].total)
            {
                canget = true;
            }
        }
        warningArchivment.SetActive(canget);
    }

    public void CheckWarningDailyQuest()
    {
        bool canget = false;
        for (int i = 0; i < WaveController.dqtemps.Count; i++)
        {
            // A quest counts only once missionpass has reached its unlock level.
            if (WaveController.dqtemps[i].done == 0 && WaveController.dqtemps[i].levelunlock <= DataString.missionpass
                && WaveController.dqtemps[i].current >= WaveController.dqtemps[i].total)
            {
                canget = true;
            }
        }
        warningDailyQuest.SetActive(canget);
    }

    public void DoDailyQuest(int id, int amount)
    {
        for (int i = 0; i < WaveController.dqtemps.Count; i++)
        {
            if (WaveController.dqtemps[i].index == id && WaveController.dqtemps[i].done == 0)
            {
                // Progress is capped at the total, for every unfinished quest with this index.
                WaveController.dqtemps[i].current = Mathf.Min(WaveController.dqtemps[i].current + amount, WaveController.dqtemps[i].total);
            }
        }
    }

    public void DoArchivment(int id, int amount)
    {
        // Updates up to five consecutive entries starting at id, cut off at the list's end: id 10
        // updates 10 to 14; each is capped at its total.
        for (int i = id; i < id + 5 && i < WaveController.archis.Count; i++)
        {
            if (WaveController.archis[i].done == 0)
            {
                WaveController.archis[i].numbercurrent = Mathf.Min(WaveController.archis[i].numbercurrent + amount, WaveController.archis[i].total);
            }
        }
    }

    public void DisplayInfoNewItem(string name, string damage, string hp, string crithit, string critrate, Sprite sprite)
    {
        namenewItemText.text = name;
        damagenewItemText.text = damage;
        hpnewItemText.text = hp;
        crithitnewItemText.text = crithit;
        critratenewItemText.text = critrate;
        newItemImg.sprite = sprite;
        newItemPanel.SetActive(true);
    }

    public void DisplayInfoChar()
    {
        for (int i = 0; i < charDisplays.Count; i++)
        {
            // Only the current hero's display is active.
            charDisplays[i].SetActive(i == DataString.currentChar);
        }
        nameCharText.text = WaveController.charinfos[DataString.currentChar].name + " Lv." + WaveController.charinfos[DataString.currentChar].level;
        CheckEffectItem();
    }

    public void CheckEffectItem()
    {
        // The display's second child is shown when the hero's first selected item has a rarity of
        // 2 or more.
        charDisplays[DataString.currentChar].transform.GetChild(1).gameObject.SetActive(WaveController.liecs[DataString.currentChar].itemSelectedChar[0].rare >= 2);
    }

    public void BtnExitInventory()
    {
        InventoryPanel.gameObject.SetActive(false);
        DisplayInfoChar();
    }

    public void checkBtnVideoFree()
    {
        // Disabled while no ad object exists (no LAN at Start) or no video is loaded.
        btnVideoFree.interactable = rewardBasedVideo != null && rewardBasedVideo.IsLoaded();
    }

    public void BtnVideoFree()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        // rewardBasedVideo is set only in Start on a LAN connection; checkBtnVideoFree keeps this
        // button disabled while it is null.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
    }

    public void RequestRewardedVideo()
    {
        rewardBasedVideo.LoadAd(new AdRequest.Builder().Build(), videoUnitId);
    }

    public void HandleAdRewarded(object sender, Reward args)
    {
        if (videocoinordiamond == 0)
        {
            // The reward amount is truncated to a whole number.
            DataString.coin += (int)args.Amount;
        }
        else
        {
            DataString.diamond += (int)args.Amount;
        }
        // A shown video must be loaded again; the button state is refreshed after the new request.
        RequestRewardedVideo();
        checkBtnVideoFree();
    }

    public void CheckMaterialAndGem(GameObject panel)
    {
        // Looks for an existing stack with the same type and sprite index.
        for (int i = 0; i < WaveController.items.Count && itemtempcalculate == null; i++)
        {
            if (WaveController.items[i].type == typetemp && WaveController.items[i].indexSprite == indexspritetemp)
            {
                itemtempcalculate = WaveController.items[i];
            }
        }
        if (itemtempcalculate == null)
        {
            itemtempcalculate = new Item();
            itemtempcalculate.type = typetemp;
            itemtempcalculate.indexSprite = indexspritetemp;
            // Sell price: type 7 gives 10 + 5 × index (index 2 → 20), type 8 gives 15, every other
            // type 30.
            itemtempcalculate.pricesell = typetemp == 7 ? 10 + 5 * indexspritetemp : typetemp == 8 ? 15 : 30;
            WaveController.items.Add(itemtempcalculate);
        }
        // The count is added to the found or new stack; hiding the panel ends Update's branch.
        itemtempcalculate.number += numberaddtemp;
        panel.SetActive(false);
    }
}
