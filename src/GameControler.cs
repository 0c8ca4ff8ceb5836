/*
 * Runs one gameplay scene: Start spawns the chosen character prefab, applies its unlocked skill
 * buttons and the selected support passives, sets up the end-of-battle gift choices and starts a
 * timed spawner for support items. Each frame, Update syncs the health bar, shows the control set
 * for the active character type and checks for a level-up against the levels table. WinState and
 * LoseState act only when the static stateGame already holds Win or Lose. They pay out rewards,
 * open the gift or defeat panels and offer ad or diamond revivals. Gifts flow from CheckGiftStart
 * to WinState to SelectGift or BtnGift, which build Item records from the shop stat tables into
 * WaveController.items and pass material rewards to MenuController through its static fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

/// <summary>
/// Most lasting progress is held in static members of WaveController, DataString and
/// MenuController. This component only reads and mutates that progress, then moves to another scene
/// through Load, which delays activation by a fixed three seconds.
/// </summary>
public class GameControler : MonoBehaviour
{
    /// <summary>
    /// Static handle to the running controller, set partway through Start after UnlockSkill and
    /// PassiveKill have run. Code that reads GameControler._gc before that step does not get this
    /// instance.
    /// </summary>
    public static GameControler _gc;

    /// <summary>
    /// Static, so the value outlives a scene load. BeginState, PauseState, WinState and LoseState
    /// each act only when it already holds their matching state, and Update forwards the material
    /// panel to MenuController only while it is Win.
    /// </summary>
    public static StateGame stateGame;
    public int chkOutBtn;
    public GameObject player;
    /// <summary>
    /// healthBar is rewritten every frame from CharControl._char. QuestGamePlay later reads its
    /// value and maxValue for the "at least 80 percent health" conditions.
    /// </summary>
    public Slider healthBar, healthBoss;
    public GameObject bloodEf, healthSlider;
    public Text nameBoss;

    /// <summary>
    /// Panels switched by the end-of-battle flow: WinState shows defeatWin and panelGift, LoseState
    /// shows defeatLose, and the revival handlers hide defeatLose again. objDamond is hidden on a
    /// repeat mission clear, where no diamond reward is paid.
    /// </summary>
    public GameObject defeatWin, defeatLose, panelGift, panelPause, loadingPanel, objDamond;
    public GameObject raidPoint;
    /// <summary>
    /// Single pending scene load created by Load. DelayLoadScene sets its allowSceneActivation
    /// after three seconds, so a second Load call replaces the tracked operation.
    /// </summary>
    public AsyncOperation async;
    public Text txtGold, txtDiamond;
    //mode2Play--------------------
    public Text txtcurrentwaveMode2, txtbestwaveMode2;
    /// <summary>
    /// Mode 2 result widgets. WinState fills and shows them in mode 2 and hides them in modes 1 and
    /// 3, so a shared result panel only shows the fields for the mode played.
    /// </summary>
    public Text txtCoinMode2, txtDiamondMode2;
    public Image imgCoinMode2, imgDiamondMode2;


    /// <summary>
    /// txtLevelChar is set in Start and refreshed on each level-up. txtExp and imgLevelChar are
    /// refreshed every frame by UpLevel while the level is below 40.
    /// </summary>
    public Text txtExp, txtLevelChar;
    public Image imgLevelChar;
    public double totalExp, currentExp;
    public GameObject atCb;

    /// <summary>
    /// Each character type has its own set of attack, skill, shield, damage-buff and dash buttons.
    /// OnBtn switches on the set matching CharControl._char.typeChar. UnlockSkill enables
    /// individual buttons in the sets for the first three characters.
    /// </summary>
    public GameObject sp1, sp2, sp3, atCb_Char2, sp1_Char2, sp2_Char2, sp3_Char2, atCb_Char3, sp1_Char3, sp2_Char3, sp3_Char3;
    public GameObject spShield, spShield_char2, spShield_char3, spDame, spDame_char2, spDame_char3, spDash, spDash_Char2, spDash_Char3;

    public GameObject move;
    /// <summary>
    /// Passed as the progress amount to DoDailyQuest(3, ...) and DoArchivment(20, ...), on a win
    /// and on a loss alike.
    /// </summary>
    public int currentEnemy;
    /// <summary>
    /// Starts at 1. UnlockSkill overwrites it once per unlocked skill in the character's range, so
    /// it ends holding the value for the highest unlocked index: 2 to 4 for the first character, 5
    /// to 7 for the second, 8 to 10 for the third.
    /// </summary>
    public int chkUnlockSkill = 1;
    /// <summary>
    /// Float copies of exp and totalExp, so that imgLevelChar's fill is a floating-point ratio.
    /// </summary>
    private float expValue;
    private float totalExpValue;
    public float upDame;
    /// <summary>
    /// numberSpecialKill and numberDash are the counters QuestGamePlay compares against its
    /// thresholds of 5 and exactly 0.
    /// </summary>
    public int numberSpecialKill;
    public int numberDash;
    /// <summary>
    /// Gift state filled by CheckGiftStart. numberadd is the material amount (2 to 4) and typegift
    /// is the material category (7, 8 or 9). numbercantake is the free inventory slots counted at
    /// scene start, and numbertaken is how many picks SelectGift has made.
    /// </summary>
    private int randomgift, numberadd, randommaterial, typegift, numbercantake, numbertaken;
    /// <summary>
    /// Scratch item reused by both creation paths. Each path assigns a fresh Item before filling
    /// it, so every entry added to WaveController.items is its own object.
    /// </summary>
    private Item itemadd;
    /// <summary>
    /// Shown with the sprite of the quest reward when CreateItemWhenCompleteQuest runs.
    /// </summary>
    public Image giftQuest;
    /// <summary>
    /// Revivals already used this battle. It selects the diamond cost (3, 9 or 15) in LoseState and
    /// BtnRevival_Diamond, and once it reaches 3 no revival branch matches.
    /// </summary>
    public int resurrection;

    /// <summary>
    /// Incremented on each video revival. It is tracked apart from resurrection, which counts both
    /// kinds.
    /// </summary>
    public int chkVideo_Reviaval;
    public Button revivalDiamond, revivalVideo;
    public Text txtRevival;
    public GameObject char3_Revival;
    public Button btnOKTakeGift, btnReward;
    public Button btnPause;

    /// <summary>
    /// Gift buttons. Positions before the last one hold item rewards, and position 2 is treated as
    /// the material slot by CheckGiftStart, CreateMat and SelectGift. The loops here run to Count -
    /// 1 so they stop before the last button.
    /// </summary>
    public List<Button> btntakeGifts;
    public Text desTakeGiftText;
    public Text numberMatText;
    /// <summary>
    /// Stays 1 unless support skill 0 was selected, in which case PassiveKill sets it to 0.9.
    /// </summary>
    public float reductionTimeCd = 1;
    public Image tut4;

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial image only opens the first
    /// time this scene loads on a device. After that the stored 1 skips it.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.GetInt("tut4") == 0)
        {
            PlayerPrefs.SetInt("tut4", 1);
            tut4.gameObject.SetActive(true);
            // Freezing scaled time keeps the battle still behind the tutorial. BtnBackTut puts
            // timeScale back to 1 and hides the image.
            Time.timeScale = 0;
        }
    }

    /// <summary>
    /// First of three consecutive WaveController.activeSkills indexes for the chosen character. It
    /// is set to 2, 7, 12, 17 or 23 in Start and scanned as minSkill to minSkill + 2 by
    /// UnlockSkill.
    /// </summary>
    int minSkill;
    /// <summary>
    /// Exp required per level, read as levels[level - 1]. UpLevel reads it only while the level is
    /// below 40, so levels 1 to 39 need entries 0 to 38.
    /// </summary>
    public List<int> levels;
    /// <summary>
    /// Order matters here. The player must exist before CharAnimCtrl.ca.rid is linked to its
    /// Rigidbody2D, and minSkill must be set before UnlockSkill runs. The gift choices are rolled
    /// before the item-support coroutine starts.
    /// </summary>
    void Start()
    {
        SoundManager._sound.PlayBgMusic1();
       
        
        // currentChar picks the prefab and the skill range. Values 3 and 4 reuse the SilverThunder
        // prefab with different ranges. Any value outside 0 to 4 leaves player and minSkill with
        // their earlier values.
        if (DataString.currentChar == 0)
        {
            player = Instantiate(Resources.Load<GameObject>("Prefab/DragonFist"));
            minSkill = 2;
        }
        if (DataString.currentChar == 1)
        {
            player = Instantiate(Resources.Load<GameObject>("Prefab/SilverThunder"));
            minSkill = 7;
        }
        if (DataString.currentChar == 2)
        {
            player = Instantiate(Resources.Load<GameObject>("Prefab/LadyOfDeath"));
            minSkill = 12;
        }   
        if(DataString.currentChar == 3)
        {
            player = Instantiate(Resources.Load<GameObject>("Prefab/SilverThunder"));
            minSkill = 17;
        }
        if(DataString.currentChar == 4)
        {
            player = Instantiate(Resources.Load<GameObject>("Prefab/SilverThunder"));
            minSkill = 23;
        }
        
        
        // Places the spawned character at this controller's x and y with z fixed at -6.
        player.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, -6f);
        // Links the shared animation controller to the new character's body. The revival handlers
        // later set gravityScale on this same Rigidbody2D.
        CharAnimCtrl.ca.rid = player.GetComponent<Rigidbody2D>();
        // Enables the skill buttons whose unlock level the character has already reached, using
        // the minSkill chosen above.
        UnlockSkill();
        // Applies and then clears the support skills picked before the battle, so they affect this
        // run only.
        PassiveKill();

        chkOutBtn = 1;
        txtLevelChar.text = "LV: " + WaveController.charinfos[DataString.currentChar].level;
        // From this point, other code can reach this instance through GameControler._gc.
        _gc = this;

        
        // Rolls the gift choices now and counts free inventory slots once. Later reward logic
        // works from that early count.
        CheckGiftStart();
        
        // Copies the mission's support item ids and per-id counts into the parallel local lists.
        // ItemSupports shrinks these lists as it spends them, and the mission data stays
        // unchanged.
        for (int i = 0;i< WaveController.missions[MenuController.currentMission].itemsupport.Count;i++)
        {
            numberItem.Add(WaveController.missions[MenuController.currentMission].numbereachitem[i]);
            nameItemSp.Add(WaveController.missions[MenuController.currentMission].itemsupport[i]);
        }

        // Starts the support item spawner. It reschedules itself indefinitely, one drop per wait.
        StartCoroutine(ItemSupports());

        // Unity reports ReachableViaLocalAreaNetwork for Wi-Fi or cable, so a rewarded video is
        // requested only on those connections. On other networks rewardBasedVideo may stay unset,
        // which is why WinState and LoseState check it for null.
        if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            MenuController.mc.rewardBasedVideo = RewardBasedVideoAd.Instance;
            MenuController.mc.RequestRewardedVideo();
        }
    }

    /// <summary>
    /// Scans the character's three skill slots and, for each one whose levelunlock is at or below
    /// the character's level, records chkUnlockSkill. If that skill's cooldown image is full, the
    /// method also makes its button tappable. Start calls it, and UpLevel calls it again after each
    /// level-up.
    /// </summary>
    public void UnlockSkill() {       
        // Example: minSkill 2 scans activeSkills 2, 3 and 4. With unlock levels 1, 3 and 8 and a
        // level 5 character, the loop handles 2 and 3, so chkUnlockSkill ends at 3 and the damage
        // and shield buttons can open.
        for (int i = minSkill; i < minSkill + 3; i++)
        {
            if (WaveController.activeSkills[i].levelunlock <= WaveController.charinfos[DataString.currentChar].level )
            {
                // Only ranges starting at 2, 7 and 12 have cases. For minSkill 17 or 23 the level
                // check still runs but no button changes.
                switch(minSkill)
                {
                    case 2:
                        if (i == 2)
                        {
                            chkUnlockSkill = 2;
                            // The button only opens when its fill image is at 1. A skill whose
                            // fill is below 1 is left untouched by this pass.
                            if (CharAnimCtrl.ca.buffDame.fillAmount == 1)
                            {
                                // Turning raycastTarget on lets child 0 receive taps. Child 1 is
                                // hidden at the same time.
                                spDame.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                spDame.transform.GetChild(1).gameObject.SetActive(false);
                            }
                        }

                        if (i == 3)
                        {
                            chkUnlockSkill = 3;
                            if (CharAnimCtrl.ca.buffShield.fillAmount == 1)
                            {
                                spShield.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                spShield.transform.GetChild(1).gameObject.SetActive(false);
                            }
                        }

                        if (i == 4)
                        {
                            chkUnlockSkill = 4;
                            if (CharAnimCtrl.ca.isSkill1.fillAmount == 1)
                            {
                                sp1.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                sp1.transform.GetChild(1).gameObject.SetActive(false);
                            }
                        }
                        break;
                    // The second character's slots map in a different order from the first's: 7 is
                    // the damage buff, 8 is skill 3 and 9 is the shield.
                    case 7:
                        if (i == 7)
                        {
                            chkUnlockSkill = 5;
                            if (CharAnimCtrl.ca.buffDame_Char2.fillAmount == 1f)
                            {
                                spDame_char2.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                spDame_char2.transform.GetChild(1).gameObject.SetActive(false);
                            }
                        }

                        if (i == 8)
                        {
                            chkUnlockSkill = 6;
                            if (CharAnimCtrl.ca.isSkill3_Char2.fillAmount == 1f)
                            {
                                sp3_Char2.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                sp3_Char2.transform.GetChild(1).gameObject.SetActive(false);
                            }
                        }

                        if (i == 9)
                        {
                            chkUnlockSkill = 7;
                            if (CharAnimCtrl.ca.buffShield_Char2.fillAmount == 1f)
                            {
                                spShield_char2.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                spShield_char2.transform.GetChild(1).gameObject.SetActive(false);
                                
                            }
                        }
                       
                        break;
                    // The third character follows the same order as the second: 12 is the damage
                    // buff, 13 is skill 3 and 14 is the shield.
                    case 12:
                        if (i == 12)
                        {
                            chkUnlockSkill = 8;
                            if (CharAnimCtrl.ca.buffDame_Char3.fillAmount == 1f)
                            {
                                spDame_char3.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                spDame_char3.transform.GetChild(1).gameObject.SetActive(false);
                                
                            }
                        }

                        if (i == 13)
                        {
                            chkUnlockSkill = 9;
                            if (CharAnimCtrl.ca.isSkill3_Char3.fillAmount == 1f)
                            {
                                sp3_Char3.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                sp3_Char3.transform.GetChild(1).gameObject.SetActive(false);
                                
                            }
                        }

                        if (i == 14)
                        {
                            chkUnlockSkill = 10;
                            if (CharAnimCtrl.ca.buffShield_Char3.fillAmount == 1f)
                            {
                                spShield_char3.transform.GetChild(0).GetComponent<Image>().raycastTarget = true;
                                spShield_char3.transform.GetChild(1).gameObject.SetActive(false);
                                
                            }
                        }         
                        break;
                }                                              
            }
        }        
    }

    /// <summary>
    /// Runs every frame from Update. It refreshes the exp label and bar and, once exp reaches the
    /// requirement, raises the level by one. On a level-up it also bumps level achievements, plays
    /// the level-up effect, grows damage and HP, refills health and resets exp.
    /// </summary>
    public void UpLevel()
    {
        // Levels stop at 40. At level 40 this method does nothing, so the exp text and bar keep
        // their last values.
        if (WaveController.charinfos[DataString.currentChar].level < 40)
        {
            // The requirement comes from levels[level - 1], so a character at level 1 reads
            // levels[0]. Rewriting totalExp each frame keeps it in step with the current level.
            WaveController.charinfos[DataString.currentChar].totalExp = levels[WaveController.charinfos[DataString.currentChar].level - 1];
            expValue = (float)WaveController.charinfos[DataString.currentChar].exp;
            totalExpValue = (float)WaveController.charinfos[DataString.currentChar].totalExp;
            txtExp.text = "" + WaveController.charinfos[DataString.currentChar].exp + "/" + WaveController.charinfos[DataString.currentChar].totalExp;
            // Example: exp 45 with totalExp 100 shows "45/100" and a fill of 0.45.
            imgLevelChar.fillAmount = expValue / totalExpValue;

            // At most one level is gained per frame, because exp is set to 0 below. The next frame
            // then compares against the new level's requirement.
            if (WaveController.charinfos[DataString.currentChar].exp >= WaveController.charinfos[DataString.currentChar].totalExp)
            {
                WaveController.charinfos[DataString.currentChar].level += 1;

                SoundManager._sound.PlayLevelUp();

                // Each level milestone (10, 20, 30, 40, 50) advances archis 0 to 4 by one, but
                // only while that entry is not done and still below its total. The level 50 check
                // sits under the level 40 cap above.
                if (WaveController.charinfos[DataString.currentChar].level == 10 && WaveController.archis[0].numbercurrent < WaveController.archis[0].total && WaveController.archis[0].done == 0)
                {
                    WaveController.archis[0].numbercurrent += 1;
                }
                if (WaveController.charinfos[DataString.currentChar].level == 20 && WaveController.archis[1].numbercurrent < WaveController.archis[1].total && WaveController.archis[1].done == 0)
                {
                    WaveController.archis[1].numbercurrent += 1;
                }
                if (WaveController.charinfos[DataString.currentChar].level == 30 && WaveController.archis[2].numbercurrent < WaveController.archis[2].total && WaveController.archis[2].done == 0)
                {
                    WaveController.archis[2].numbercurrent += 1;
                }
                if (WaveController.charinfos[DataString.currentChar].level == 40 && WaveController.archis[3].numbercurrent < WaveController.archis[3].total && WaveController.archis[3].done == 0)
                {
                    WaveController.archis[3].numbercurrent += 1;
                }
                if (WaveController.charinfos[DataString.currentChar].level == 50 && WaveController.archis[4].numbercurrent < WaveController.archis[4].total && WaveController.archis[4].done == 0)
                {
                    WaveController.archis[4].numbercurrent += 1;
                }

                // The level-up effect lives on a different component per character type. Types 1
                // and 3 only switch it on.
                if (CharControl._char.typeChar == 1)
                {
                    Char1._chr1.levelUp.SetActive(true);
                }
                if (CharControl._char.typeChar == 2)
                {
                    if (CharAnimCtrl.ca.chkFace == false)
                    {
                        // For the second character type, the effect is placed before it is shown.
                        // The x offset is -0.2 when chkFace is false and -1.7 when it is true, and
                        // y is the character's world y minus 1, written as a local position.
                        Char2._chr2.levelUp.transform.localPosition = new Vector3(-0.2f, Char2._chr2.transform.position.y - 1f, 0);
                        Char2._chr2.levelUp.SetActive(true);
                    }
                    if (CharAnimCtrl.ca.chkFace == true)
                    {
                        Char2._chr2.levelUp.transform.localPosition = new Vector3(-1.7f, Char2._chr2.transform.position.y - 1f, 0);
                        Char2._chr2.levelUp.SetActive(true);
                    }
                }
                if (CharControl._char.typeChar == 3)
                {
                    Char3._chr3.levelUp.SetActive(true);
                }
                // Adds 8 percent of the current damage: damage / 100 * 8, so 200 becomes 216.
                WaveController.charinfos[DataString.currentChar].damage += (WaveController.charinfos[DataString.currentChar].damage / 100) * 8;
                // Effective damage is base damage plus 80 percent of the damage on equipped slot
                // 0. Example: base 216 with item damage 50 gives 216 + 40 = 256.
                CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100);
                // Adds 15 percent of base HP, so 1000 becomes 1150.
                WaveController.charinfos[DataString.currentChar].hp += (WaveController.charinfos[DataString.currentChar].hp / 100) * 15;
                CharControl._char.totalHealth = (float)(WaveController.charinfos[DataString.currentChar].hp + WaveController.liecs[DataString.currentChar].itemSelectedChar[1].HP * 50 / 100);
                // Current health is set equal to the new total (base HP plus half the HP on
                // equipped slot 1), so a level-up also fully heals.
                CharControl._char.currentHealth = (float)(WaveController.charinfos[DataString.currentChar].hp + WaveController.liecs[DataString.currentChar].itemSelectedChar[1].HP * 50 / 100);
                txtLevelChar.text = "LV: " + WaveController.charinfos[DataString.currentChar].level;
                // Exp restarts at 0 after a level-up, so any surplus is dropped. For example, 130
                // exp against a requirement of 100 leaves 0, not 30.
                WaveController.charinfos[DataString.currentChar].exp = 0;
                // Re-runs the unlock scan so that a skill whose levelunlock equals the new level
                // opens immediately.
                UnlockSkill();
            }
        }
    }

    /// <summary>
    /// Material reward panel. CreateMat activates it, and while the game is won and it stays
    /// active, Update passes it to MenuController.mc.CheckMaterialAndGem every frame.
    /// </summary>
    public GameObject CheckMaterialAndGem;
    /// <summary>
    /// Mode 3 gift rolls for item buttons 0 and 1. CheckGiftStart writes them and CreateItemNormal
    /// reads them back by the same button index, so both methods assume two item slots.
    /// </summary>
    private int[] randomrare = new int[2];
    private string[]nameitem = new string[2];
    private string[]typeitem = new string[2];
    private int randomrareitem,rareitemquest;
    private string typeitemquest, nameitemquest;
    /// <summary>
    /// Shop table row chosen by the name and rarity branches. It is a field, so when no branch
    /// matches, the row from the previous item is used.
    /// </summary>
    private int index;

    /// <summary>
    /// Per-frame upkeep: forward the material panel while won, sync health and controls when a
    /// character exists, then check for a level-up.
    /// </summary>
    void Update()
    {
        // The forward happens only while stateGame is Win, so an active panel does nothing on
        // other states.
        if (stateGame == StateGame.Win && CheckMaterialAndGem.activeSelf==true)
        {
            MenuController.mc.CheckMaterialAndGem(CheckMaterialAndGem);
        }
        
        // Guards the health and control updates until CharControl._char exists.
        if (CharControl._char != null)
        {
            // maxValue is set before value because a Slider clamps value to its range. Reversing
            // the order could clamp the new health to the old maximum.
            healthBar.maxValue = CharControl._char.totalHealth;
            healthBar.value = CharControl._char.currentHealth;           
            OnBtn();
        }

        // Runs even when _char is null. UpLevel only touches the character inside its level-up
        // branch.
        UpLevel();       
    }

    /// <summary>
    /// Closes the first-run tutorial opened in Awake and restores normal time.
    /// </summary>
    public void BtnBackTut()
    {
        Time.timeScale = 1;
        tut4.gameObject.SetActive(false);
    }
    /// <summary>
    /// Called every frame from Update. Each branch checks whether that type's attack button is
    /// inactive, so a set is switched on once and then left alone unless something hides it again.
    /// </summary>
    public void OnBtn()
    {
        if (CharControl._char.typeChar == 1 && atCb.gameObject.activeSelf == false)
        {
            atCb.SetActive(true);
            sp1.SetActive(true);
            sp2.SetActive(true);
            sp3.SetActive(true);
            spDash.SetActive(true);
            spShield.SetActive(true);
            spDame.SetActive(true);
            move.SetActive(true);
        }

        if (CharControl._char.typeChar == 2 && atCb_Char2.gameObject.activeSelf == false)
        {
            atCb_Char2.SetActive(true);
            sp1_Char2.SetActive(true);
            sp2_Char2.SetActive(true);
            sp3_Char2.SetActive(true);
            spDash_Char2.SetActive(true);
            spShield_char2.SetActive(true);
            spDame_char2.SetActive(true);
            move.SetActive(true);
        }

        if (CharControl._char.typeChar == 3 && atCb_Char3.gameObject.activeSelf == false)
        {
            atCb_Char3.SetActive(true);
            sp1_Char3.SetActive(true);
            sp2_Char3.SetActive(true);
            sp3_Char3.SetActive(true);
            spDash_Char3.SetActive(true);
            spShield_char3.SetActive(true);
            spDame_char3.SetActive(true);
            move.SetActive(true);
        }
    }

    /// <summary>
    /// Confirms the gift panel. In modes 1 and 3 it grants whatever the player did not pick by
    /// hand, plus any quest reward. In other modes it returns to the main menu and grants the
    /// material. The panel closes in every case.
    /// </summary>
    public void BtnGift()
    {
        SoundManager._sound.PlayButtonClick();
        if (MenuController.mode == 1 || MenuController.mode == 3)
        {

            // With three or more free slots WinState disables picking, so every shown item and the
            // material are granted here. With fewer slots the picks were already made through
            // SelectGift, and this block is skipped.
            if (numbercantake >= 3)
            {
                // Stops before the last button. Only active buttons are granted, which in mode 1
                // are exactly the positions that have a mission entry, so nameitem[i] exists for
                // each call.
                for (int i = 0;i< btntakeGifts.Count-1;i++)
                {
                    if (btntakeGifts[i].gameObject.activeSelf == true)
                    {
                        CreateItemNormal(i);
                    }
                }
                CreateMat();
            }
            // chkGiftQuest is set by QuestGamePlay during WinState, so the quest reward depends on
            // the condition rolled and met at the moment of victory.
            if (chkGiftQuest == 1)
            {
                CreateItemWhenCompleteQuest();
            }

        }
        else
        {
            // Load only holds the scene for three seconds, so CreateMat still runs this frame and
            // fills MenuController's statics before the main menu activates.
            Load("MainMenu");
            MenuController.outfromgameplay = 1;
            MenuController.nextmapforwin = 0;
            CreateMat();
        }

        panelGift.SetActive(false);
    }

    /// <summary>
    /// Builds one random item for a completed gameplay quest and shows its sprite. Rarity is 1 or 2
    /// and the name pool depends on the mission index. Stats are rolled from the upper half of the
    /// matching shop row, and the item is added to the inventory only if a slot is free.
    /// </summary>
    public void CreateItemWhenCompleteQuest()
    {
        // Random.Range with int arguments excludes the maximum, so this roll is 0 to 99.
        randomrareitem = Random.Range(0, 100);
        typeitemquest = DataString.TYPEITEM[Random.Range(0, DataString.TYPEITEM.Length)];

        // Each mission band uses a window of L - 6 names from DataString.NAMEITEM (L is its
        // length), moved two places later per band: 0 to L-7 below mission 20, 2 to L-5 for 20 to
        // 39, 4 to L-3 for 40 to 59, and 6 to L-1 from 60. The trailing space separates name and
        // type in the sprite path.
        if (MenuController.currentMission < 20)
        {
            nameitemquest = DataString.NAMEITEM[Random.Range(0, (DataString.NAMEITEM.Length) - 6)] + " ";
        }
        else if (MenuController.currentMission >= 20 && MenuController.currentMission < 40)
        {
            nameitemquest = DataString.NAMEITEM[Random.Range(2, (DataString.NAMEITEM.Length) - 4)] + " ";
        }
        else if (MenuController.currentMission >= 40 && MenuController.currentMission < 60)
        {
            nameitemquest = DataString.NAMEITEM[Random.Range(4, (DataString.NAMEITEM.Length) - 2)] + " ";
        }
        else if (MenuController.currentMission >= 60)
        {
            nameitemquest = DataString.NAMEITEM[Random.Range(6, (DataString.NAMEITEM.Length))] + " ";
        }

        // Rolls 0 to 80 give rarity 1 (81 of 100 outcomes) and 81 to 99 give rarity 2.
        if (randomrareitem <= 80)
        {
            rareitemquest = 1;
        }
        else if (randomrareitem > 80)
        {
            rareitemquest = 2;
        }

        itemadd = new Item();
        itemadd.rare = rareitemquest;
        giftQuest.gameObject.SetActive(true);
        // Builds the resource path from folder, name, type and rarity. For example, type "Sword",
        // name "Fire " and rarity 2 load "Item/Sword/Fire Sword2".
        giftQuest.sprite = Resources.Load<Sprite>("Item/" + typeitemquest + "/" + nameitemquest + typeitemquest + rareitemquest);


        // Row layout in the shop tables: each name family takes three rows, in the order Fronze,
        // Fire, Fallen, Darkness, Undead, Ragnarok, Internal, Chaos. Rarity 1 uses the first row
        // of the family and rarity 2 the second. The first matching Contains wins.
        if (typeitemquest == "Necklace")
        {
            itemadd.type = 6;
            if (nameitemquest.Contains("Fronze"))
            {
                if (itemadd.rare == 1)
                {
                    index = 0;
                }
                else
                {
                    index = 1;
                }
            }
            else if (nameitemquest.Contains("Fire"))
            {
                if (itemadd.rare == 1)
                {
                    index = 3;
                }
                else
                {
                    index = 4;
                }
            }
            else if (nameitemquest.Contains("Fallen"))
            {
                if (itemadd.rare == 1)
                {
                    index = 6;
                }
                else
                {
                    index = 7;
                }
            }
            else if (nameitemquest.Contains("Darkness"))
            {
                if (itemadd.rare == 1)
                {
                    index = 9;
                }
                else
                {
                    index = 10;
                }
            }
            else if (nameitemquest.Contains("Undead"))
            {
                if (itemadd.rare == 1)
                {
                    index = 12;
                }
                else
                {
                    index = 13;
                }
            }
            else if (nameitemquest.Contains("Ragnarok"))
            {
                if (itemadd.rare == 1)
                {
                    index = 15;
                }
                else
                {
                    index = 16;
                }
            }
            else if (nameitemquest.Contains("Internal"))
            {
                if (itemadd.rare == 1)
                {
                    index = 18;
                }
                else
                {
                    index = 19;
                }
            }
            else if (nameitemquest.Contains("Chaos"))
            {
                if (itemadd.rare == 1)
                {
                    index = 21;
                }
                else
                {
                    index = 22;
                }
            }
        }
        else if (typeitemquest == "Armor")
        {
            // Armor uses the same 0 to 23 row layout but reads table 1 (allitemInShop[1]) below,
            // and necklaces read table 2.
            itemadd.type = 5;
            if (nameitemquest.Contains("Fronze"))
            {
                if (itemadd.rare == 1)
                {
                    index = 0;
                }
                else
                {
                    index = 1;
                }
            }
            else if (nameitemquest.Contains("Fire"))
            {
                if (itemadd.rare == 1)
                {
                    index = 3;
                }
                else
                {
                    index = 4;
                }
            }
            else if (nameitemquest.Contains("Fallen"))
            {
                if (itemadd.rare == 1)
                {
                    index = 6;
                }
                else
                {
                    index = 7;
                }
            }
            else if (nameitemquest.Contains("Darkness"))
            {
                if (itemadd.rare == 1)
                {
                    index = 9;
                }
                else
                {
                    index = 10;
                }
            }
            else if (nameitemquest.Contains("Undead"))
            {
                if (itemadd.rare == 1)
                {
                    index = 12;
                }
                else
                {
                    index = 13;
                }
            }
            else if (nameitemquest.Contains("Ragnarok"))
            {
                if (itemadd.rare == 1)
                {
                    index = 15;
                }
                else
                {
                    index = 16;
                }
            }
            else if (nameitemquest.Contains("Internal"))
            {
                if (itemadd.rare == 1)
                {
                    index = 18;
                }
                else
                {
                    index = 19;
                }
            }
            else if (nameitemquest.Contains("Chaos"))
            {
                if (itemadd.rare == 1)
                {
                    index = 21;
                }
                else
                {
                    index = 22;
                }
            }
        }
        else if (typeitemquest == "Fist")
        {
            // Weapons share table 0 in blocks of 24: Fist 0, Spear 24, Sword 48, Hammer 72, DB 96.
            // The row is block + 3 × family + (rarity - 1). Example: Hammer, Undead, rarity 2
            // gives 72 + 12 + 1 = 85.
            itemadd.type = 0;
            if (nameitemquest.Contains("Fronze"))
            {
                if (itemadd.rare == 1)
                {
                    index = 0;
                }
                else
                {
                    index = 1;
                }
            }
            else if (nameitemquest.Contains("Fire"))
            {
                if (itemadd.rare == 1)
                {
                    index = 3;
                }
                else
                {
                    index = 4;
                }
            }
            else if (nameitemquest.Contains("Fallen"))
            {
                if (itemadd.rare == 1)
                {
                    index = 6;
                }
                else
                {
                    index = 7;
                }
            }
            else if (nameitemquest.Contains("Darkness"))
            {
                if (itemadd.rare == 1)
                {
                    index = 9;
                }
                else
                {
                    index = 10;
                }
            }
            else if (nameitemquest.Contains("Undead"))
            {
                if (itemadd.rare == 1)
                {
                    index = 12;
                }
                else
                {
                    index = 13;
                }
            }
            else if (nameitemquest.Contains("Ragnarok"))
            {
                if (itemadd.rare == 1)
                {
                    index = 15;
                }
                else
                {
                    index = 16;
                }
            }
            else if (nameitemquest.Contains("Internal"))
            {
                if (itemadd.rare == 1)
                {
                    index = 18;
                }
                else
                {
                    index = 19;
                }
            }
            else if (nameitemquest.Contains("Chaos"))
            {
                if (itemadd.rare == 1)
                {
                    index = 21;
                }
                else
                {
                    index = 22;
                }
            }
        }
        else if (typeitemquest == "Spear")
        {
            // Spear block starts at row 24 of the weapon table.
            itemadd.type = 1;
            if (nameitemquest.Contains("Fronze"))
            {
                if (itemadd.rare == 1)
                {
                    index = 24;
                }
                else
                {
                    index = 25;
                }
            }
            else if (nameitemquest.Contains("Fire"))
            {
                if (itemadd.rare == 1)
                {
                    index = 27;
                }
                else
                {
                    index = 28;
                }
            }
            else if (nameitemquest.Contains("Fallen"))
            {
                if (itemadd.rare == 1)
                {
                    index = 30;
                }
                else
                {
                    index = 31;
                }
            }
            else if (nameitemquest.Contains("Darkness"))
            {
                if (itemadd.rare == 1)
                {
                    index = 33;
                }
                else
                {
                    index = 34;
                }
            }
            else if (nameitemquest.Contains("Undead"))
            {
                if (itemadd.rare == 1)
                {
                    index = 36;
                }
                else
                {
                    index = 37;
                }
            }
            else if (nameitemquest.Contains("Ragnarok"))
            {
                if (itemadd.rare == 1)
                {
                    index = 39;
                }
                else
                {
                    index = 40;
                }
            }
            else if (nameitemquest.Contains("Internal"))
            {
                if (itemadd.rare == 1)
                {
                    index = 42;
                }
                else
                {
                    index = 43;
                }
            }
            else if (nameitemquest.Contains("Chaos"))
            {
                if (itemadd.rare == 1)
                {
                    index = 45;
                }
                else
                {
                    index = 46;
                }
            }
        }
        else if (typeitemquest == "Sword")
        {
            // Sword block starts at row 48 of the weapon table.
            itemadd.type = 2;
            if (nameitemquest.Contains("Fronze"))
            {
                if (itemadd.rare == 1)
                {
                    index = 48;
                }
                else
                {
                    index = 49;
                }
            }
            else if (nameitemquest.Contains("Fire"))
            {
                if (itemadd.rare == 1)
                {
                    index = 51;
                }
                else
                {
                    index = 52;
                }
            }
            else if (nameitemquest.Contains("Fallen"))
            {
                if (itemadd.rare == 1)
                {
                    index = 54;
                }
                else
                {
                    index = 55;
                }
            }
            else if (nameitemquest.Contains("Darkness"))
            {
                if (itemadd.rare == 1)
                {
                    index = 57;
                }
                else
                {
                    index = 58;
                }
            }
            else if (nameitemquest.Contains("Undead"))
            {
                if (itemadd.rare == 1)
                {
                    index = 60;
                }
                else
                {
                    index = 61;
                }
            }
            else if (nameitemquest.Contains("Ragnarok"))
            {
                if (itemadd.rare == 1)
                {
                    index = 63;
                }
                else
                {
                    index = 64;
                }
            }
            else if (nameitemquest.Contains("Internal"))
            {
                if (itemadd.rare == 1)
                {
                    index = 66;
                }
                else
                {
                    index = 67;
                }
            }
            else if (nameitemquest.Contains("Chaos"))
            {
                if (itemadd.rare == 1)
                {
                    index = 69;
                }
                else
                {
                    index = 70;
                }
            }
        }
        else if (typeitemquest == "Hammer")
        {
            // Hammer block starts at row 72 of the weapon table.
            itemadd.type = 3;
            if (nameitemquest.Contains("Fronze"))
            {
                if (itemadd.rare == 1)
                {
                    index = 72;
                }
                else
                {
                    index = 73;
                }
            }
            else if (nameitemquest.Contains("Fire"))
            {
                if (itemadd.rare == 1)
                {
                    index = 75;
                }
                else
                {
                    index = 76;
                }
            }
            else if (nameitemquest.Contains("Fallen"))
            {
                if (itemadd.rare == 1)
                {
                    index = 78;
                }
                else
                {
                    index = 79;
                }
            }
            else if (nameitemquest.Contains("Darkness"))
            {
                if (itemadd.rare == 1)
                {
                    index = 81;
                }
                else
                {
                    index = 82;
                }
            }
            else if (nameitemquest.Contains("Undead"))
            {
                if (itemadd.rare == 1)
                {
                    index = 84;
                }
                else
                {
                    index = 85;
                }
            }
            else if (nameitemquest.Contains("Ragnarok"))
            {
                if (itemadd.rare == 1)
                {
                    index = 87;
                }
                else
                {
                    index = 88;
                }
            }
            else if (nameitemquest.Contains("Internal"))
            {
                if (itemadd.rare == 1)
                {
                    index = 90;
                }
                else
                {
                    index = 91;
                }
            }
            else if (nameitemquest.Contains("Chaos"))
            {
                if (itemadd.rare == 1)
                {
                    index = 93;
                }
                else
                {
                    index = 94;
                }
            }
        }
        else if (typeitemquest == "DB")
        {
            // DB block starts at row 96 of the weapon table.
            itemadd.type = 4;
            if (nameitemquest.Contains("Fronze"))
            {
                if (itemadd.rare == 1)
                {
                    index = 96;
                }
                else
                {
                    index = 97;
                }
            }
            else if (nameitemquest.Contains("Fire"))
            {
                if (itemadd.rare == 1)
                {
                    index = 99;
                }
                else
                {
                    index = 100;
                }
            }
            else if (nameitemquest.Contains("Fallen"))
            {
                if (itemadd.rare == 1)
                {
                    index = 102;
                }
                else
                {
                    index = 103;
                }
            }
            else if (nameitemquest.Contains("Darkness"))
            {
                if (itemadd.rare == 1)
                {
                    index = 105;
                }
                else
                {
                    index = 106;
                }
            }
            else if (nameitemquest.Contains("Undead"))
            {
                if (itemadd.rare == 1)
                {
                    index = 108;
                }
                else
                {
                    index = 109;
                }
            }
            else if (nameitemquest.Contains("Ragnarok"))
            {
                if (itemadd.rare == 1)
                {
                    index = 111;
                }
                else
                {
                    index = 112;
                }
            }
            else if (nameitemquest.Contains("Internal"))
            {
                if (itemadd.rare == 1)
                {
                    index = 114;
                }
                else
                {
                    index = 115;
                }
            }
            else if (nameitemquest.Contains("Chaos"))
            {
                if (itemadd.rare == 1)
                {
                    index = 117;
                }
                else
                {
                    index = 118;
                }
            }
        }
        // The stored name keeps the space from the name roll, for example "Fire Sword". The sprite
        // search below appends the rarity to match sprite names such as "Fire Sword2".
        itemadd.name = nameitemquest + typeitemquest;

        // Scans the whole sprite list of the item's type. The last matching position is kept, and
        // if nothing matches, indexSprite stays at its default.
        for (int i = 0;i< WaveController.wc.itemSprites[itemadd.type].itemSprite.Count;i++)
        {
            if(WaveController.wc.itemSprites[itemadd.type].itemSprite[i].name == itemadd.name + itemadd.rare)
            {
                itemadd.indexSprite = i;
            }
        }
        
         
        itemadd.level = 1;
        // Sell price for quest items is 50 to 99, since the int overload excludes 100.
        itemadd.pricesell = Random.Range(50, 100);
        // The loop length comes from the weapon and armor price list, and necklaces copy from the
        // necklace list at the same positions. So that list, and Item's priceUpgrade storage, must
        // hold at least as many entries.
        for(int i = 0;i< WaveController.wc.priceUpgradeWeaponArmor.Count;i++)
        {
            if (itemadd.type != 6)
            {
                itemadd.priceUpgrade[i] = WaveController.wc.priceUpgradeWeaponArmor[i];
            }
            else
            {
                itemadd.priceUpgrade[i] = WaveController.wc.priceUpgradeNecklace[i];
            }
        }

        // Quest items roll from the midpoint of the shop range up to its top. Example: damages 10
        // and 30 give a roll starting at 20. If the values are ints, the top is excluded.
        if (itemadd.type <= 4)
        {
            itemadd.damage = Random.Range(((WaveController.allitemInShop[0].alliteminShops[index].damages[0] + WaveController.allitemInShop[0].alliteminShops[index].damages[1]) / 2), WaveController.allitemInShop[0].alliteminShops[index].damages[1]);
            itemadd.speed = WaveController.allitemInShop[0].alliteminShops[index].speed;
            // The crit rolls read entries 0 and 1, so a non-empty crithits or critrates list is
            // expected to have both.
            if (WaveController.allitemInShop[0].alliteminShops[index].crithits.Count > 0)
            {
                itemadd.crithit = Random.Range(((WaveController.allitemInShop[0].alliteminShops[index].crithits[0] + WaveController.allitemInShop[0].alliteminShops[index].crithits[1]) / 2), WaveController.allitemInShop[0].alliteminShops[index].crithits[1]);
            }
            if (WaveController.allitemInShop[0].alliteminShops[index].critrates.Count > 0)
            {
                itemadd.critrate = Random.Range(((WaveController.allitemInShop[0].alliteminShops[index].critrates[0] + WaveController.allitemInShop[0].alliteminShops[index].critrates[1]) / 2), WaveController.allitemInShop[0].alliteminShops[index].critrates[1]);
            }
            // Every weapon-type item, types 0 to 4, gets combo 3.
            itemadd.combo = 3;
        }
        else if (itemadd.type == 5)
        {
            // Armor rolls HP, and optionally crit values, from table 1 at the same row.
            itemadd.HP = Random.Range(((WaveController.allitemInShop[1].alliteminShops[index].hps[0] + WaveController.allitemInShop[1].alliteminShops[index].hps[1]) / 2), WaveController.allitemInShop[1].alliteminShops[index].hps[1]);
            if (WaveController.allitemInShop[1].alliteminShops[index].crithits.Count > 0)
            {
                itemadd.crithit = Random.Range(((WaveController.allitemInShop[1].alliteminShops[index].crithits[0] + WaveController.allitemInShop[1].alliteminShops[index].crithits[1]) / 2), WaveController.allitemInShop[1].alliteminShops[index].crithits[1]);
            }
            if (WaveController.allitemInShop[1].alliteminShops[index].critrates.Count > 0)
            {
                itemadd.critrate = Random.Range(((WaveController.allitemInShop[1].alliteminShops[index].critrates[0] + WaveController.allitemInShop[1].alliteminShops[index].critrates[1]) / 2), WaveController.allitemInShop[1].alliteminShops[index].critrates[1]);
            }
        }
        else if (itemadd.type == 6)
        {

            // Necklaces take speed from table 2 and only roll crit values. They get no damage or
            // HP.
            itemadd.speed = WaveController.allitemInShop[2].alliteminShops[index].speed;
            if (WaveController.allitemInShop[2].alliteminShops[index].crithits.Count > 0)
            {
                itemadd.crithit = Random.Range(((WaveController.allitemInShop[2].alliteminShops[index].crithits[0] + WaveController.allitemInShop[2].alliteminShops[index].crithits[1])/2), WaveController.allitemInShop[2].alliteminShops[index].crithits[1]);
            }
            if (WaveController.allitemInShop[2].alliteminShops[index].critrates.Count > 0)
            {
                itemadd.critrate = Random.Range(((WaveController.allitemInShop[2].alliteminShops[index].critrates[0] + WaveController.allitemInShop[2].alliteminShops[index].critrates[1]) / 2), WaveController.allitemInShop[2].alliteminShops[index].critrates[1]);
            }
        }
        // When the inventory has no free slot, the item is built and shown but not stored, and no
        // quest or achievement progress is made.
        if (WaveController.items.Count < DataString.numberslotUnblock)
        { 
        WaveController.items.Add(itemadd);
        // Every stored item advances daily quest 1. Rarity 2 also advances daily quest 5 and
        // achievement 10, while rarity 1 advances achievement 15.
        MenuController.mc.DoDailyQuest(1, 1);
            if(itemadd.rare == 2)
            {
                MenuController.mc.DoDailyQuest(5, 1);
                MenuController.mc.DoArchivment(10, 1);
            }
            else if(itemadd.rare == 1)
            {
                MenuController.mc.DoArchivment(15, 1);
            }
        }
        
    }

    /// <summary>
    /// Builds the item behind gift button i. In mode 1 the item comes from the mission's fixed
    /// reward list with its per-category rarity and lower-half stat rolls. In mode 3 it comes from
    /// the random type, name and rarity that CheckGiftStart rolled, with upper-half rolls and a
    /// higher sell price. Other modes build nothing.
    /// </summary>
    private void CreateItemNormal(int i)
    {
        // Mode 1 reads mission.nameitem[i]. The callers only pass i for active buttons, and
        // CheckGiftStart keeps those within the list's length.
        if (MenuController.mode == 1)
        {
            // A fresh Item per call keeps each granted item independent of the last one.
            itemadd = new Item();

            // An empty name skips the type and row selection below, but the rest of the method
            // still runs with the item's default type and the last row index.
            if (!string.IsNullOrEmpty(WaveController.missions[MenuController.currentMission].nameitem[i]))
            {
                // The type keyword is searched in the order Necklace, Armor, Fist, Spear, Sword,
                // Hammer, DB, and the first hit wins.
                if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Necklace"))
                {
                    itemadd.type = 6;
                    // Rarity comes from the mission's jewelry, armor or weapon setting by
                    // category. Rarity 1 takes the family's first row and any other value the
                    // second, using the same layout as the quest rewards.
                    itemadd.rare = WaveController.missions[MenuController.currentMission].rarejewelry;
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fronze"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 0;
                        }
                        else
                        {
                            index = 1;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fire"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 3;
                        }
                        else
                        {
                            index = 4;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fallen"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 6;
                        }
                        else
                        {
                            index = 7;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Darkness"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 9;
                        }
                        else
                        {
                            index = 10;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Undead"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 12;
                        }
                        else
                        {
                            index = 13;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Ragnarok"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 15;
                        }
                        else
                        {
                            index = 16;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Internal"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 18;
                        }
                        else
                        {
                            index = 19;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Chaos"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarejewelry == 1)
                        {
                            index = 21;
                        }
                        else
                        {
                            index = 22;
                        }
                    }
                }
                else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Armor"))
                {
                    itemadd.type = 5;
                    itemadd.rare = WaveController.missions[MenuController.currentMission].rarearmor;
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fronze"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 0;
                        }
                        else
                        {
                            index = 1;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fire"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 3;
                        }
                        else
                        {
                            index = 4;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fallen"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 6;
                        }
                        else
                        {
                            index = 7;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Darkness"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 9;
                        }
                        else
                        {
                            index = 10;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Undead"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 12;
                        }
                        else
                        {
                            index = 13;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Ragnarok"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 15;
                        }
                        else
                        {
                            index = 16;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Internal"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 18;
                        }
                        else
                        {
                            index = 19;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Chaos"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rarearmor == 1)
                        {
                            index = 21;
                        }
                        else
                        {
                            index = 22;
                        }
                    }
                }
                else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fist"))
                {
                    itemadd.type = 0;
                    itemadd.rare = WaveController.missions[MenuController.currentMission].rareweapon;
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fronze"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 0;
                        }
                        else
                        {
                            index = 1;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fire"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 3;
                        }
                        else
                        {
                            index = 4;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fallen"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 6;
                        }
                        else
                        {
                            index = 7;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Darkness"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 9;
                        }
                        else
                        {
                            index = 10;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Undead"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 12;
                        }
                        else
                        {
                            index = 13;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Ragnarok"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 15;
                        }
                        else
                        {
                            index = 16;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Internal"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 18;
                        }
                        else
                        {
                            index = 19;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Chaos"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 21;
                        }
                        else
                        {
                            index = 22;
                        }
                    }
                }
                else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Spear"))
                {
                    itemadd.type = 1;
                    itemadd.rare = WaveController.missions[MenuController.currentMission].rareweapon;
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fronze"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 24;
                        }
                        else
                        {
                            index = 25;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fire"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 27;
                        }
                        else
                        {
                            index = 28;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fallen"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 30;
                        }
                        else
                        {
                            index = 31;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Darkness"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 33;
                        }
                        else
                        {
                            index = 34;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Undead"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 36;
                        }
                        else
                        {
                            index = 37;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Ragnarok"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 39;
                        }
                        else
                        {
                            index = 40;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Internal"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 42;
                        }
                        else
                        {
                            index = 43;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Chaos"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 45;
                        }
                        else
                        {
                            index = 46;
                        }
                    }
                }
                else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Sword"))
                {
                    itemadd.type = 2;
                    itemadd.rare = WaveController.missions[MenuController.currentMission].rareweapon;
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fronze"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 48;
                        }
                        else
                        {
                            index = 49;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fire"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 51;
                        }
                        else
                        {
                            index = 52;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fallen"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 54;
                        }
                        else
                        {
                            index = 55;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Darkness"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 57;
                        }
                        else
                        {
                            index = 58;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Undead"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 60;
                        }
                        else
                        {
                            index = 61;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Ragnarok"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 63;
                        }
                        else
                        {
                            index = 64;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Internal"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 66;
                        }
                        else
                        {
                            index = 67;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Chaos"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 69;
                        }
                        else
                        {
                            index = 70;
                        }
                    }
                }
                else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Hammer"))
                {
                    itemadd.type = 3;
                    itemadd.rare = WaveController.missions[MenuController.currentMission].rareweapon;
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fronze"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 72;
                        }
                        else
                        {
                            index = 73;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fire"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 75;
                        }
                        else
                        {
                            index = 76;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fallen"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 78;
                        }
                        else
                        {
                            index = 79;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Darkness"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 81;
                        }
                        else
                        {
                            index = 82;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Undead"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 84;
                        }
                        else
                        {
                            index = 85;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Ragnarok"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 87;
                        }
                        else
                        {
                            index = 88;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Internal"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 90;
                        }
                        else
                        {
                            index = 91;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Chaos"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 93;
                        }
                        else
                        {
                            index = 94;
                        }
                    }
                }
                else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("DB"))
                {
                    itemadd.type = 4;
                    itemadd.rare = WaveController.missions[MenuController.currentMission].rareweapon;
                    if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fronze"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 96;
                        }
                        else
                        {
                            index = 97;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fire"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 99;
                        }
                        else
                        {
                            index = 100;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fallen"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 102;
                        }
                        else
                        {
                            index = 103;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Darkness"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 105;
                        }
                        else
                        {
                            index = 106;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Undead"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 108;
                        }
                        else
                        {
                            index = 109;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Ragnarok"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 111;
                        }
                        else
                        {
                            index = 112;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Internal"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 114;
                        }
                        else
                        {
                            index = 115;
                        }
                    }
                    else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Chaos"))
                    {
                        if (WaveController.missions[MenuController.currentMission].rareweapon == 1)
                        {
                            index = 117;
                        }
                        else
                        {
                            index = 118;
                        }
                    }
                }
            }


            // The sprite is matched on the mission name plus that category's rarity. For example,
            // "Fire Sword" with rareweapon 1 matches a sprite named "Fire Sword1".
            for (int j = 0; j < WaveController.wc.itemSprites[itemadd.type].itemSprite.Count; j++)
            {
                if (itemadd.type <= 4 && WaveController.wc.itemSprites[itemadd.type].itemSprite[j].name == WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon)
                {
                    itemadd.indexSprite = j;
                }
                else if (itemadd.type == 5 && WaveController.wc.itemSprites[itemadd.type].itemSprite[j].name == WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rarearmor)
                {
                    itemadd.indexSprite = j;
                }
                else if (itemadd.type == 6 && WaveController.wc.itemSprites[itemadd.type].itemSprite[j].name == WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rarejewelry)
                {
                    itemadd.indexSprite = j;
                }
            }
            itemadd.level = 1;
            // Mission names already contain the type keyword, so the name is stored as given,
            // unlike the quest and mode 3 paths, which join name and type.
            itemadd.name = WaveController.missions[MenuController.currentMission].nameitem[i];
            // Mode 1 sell price is 50 to 99.
            itemadd.pricesell = Random.Range(50, 100);
            for (int j = 0; j < WaveController.wc.priceUpgradeWeaponArmor.Count; j++)
            {
                if (itemadd.type != 6)
                {
                    itemadd.priceUpgrade[j] = WaveController.wc.priceUpgradeWeaponArmor[j];
                }
                else
                {
                    itemadd.priceUpgrade[j] = WaveController.wc.priceUpgradeNecklace[j];
                }
            }
            // Mode 1 rolls from the bottom of the shop range up to its midpoint. Example: damages
            // 10 and 30 give 10 up to 20, the lower half that quest and mode 3 items do not reach.
            if (itemadd.type <= 4)
            {
                itemadd.damage = Random.Range(WaveController.allitemInShop[0].alliteminShops[index].damages[0], (WaveController.allitemInShop[0].alliteminShops[index].damages[0] + WaveController.allitemInShop[0].alliteminShops[index].damages[1]) / 2);
                itemadd.speed = WaveController.allitemInShop[0].alliteminShops[index].speed;
                if (WaveController.allitemInShop[0].alliteminShops[index].crithits.Count > 0)
                {
                    itemadd.crithit = Random.Range(WaveController.allitemInShop[0].alliteminShops[index].crithits[0], (WaveController.allitemInShop[0].alliteminShops[index].crithits[0] + WaveController.allitemInShop[0].alliteminShops[index].crithits[1]) / 2);
                }
                if (WaveController.allitemInShop[0].alliteminShops[index].critrates.Count > 0)
                {
                    itemadd.critrate = Random.Range(WaveController.allitemInShop[0].alliteminShops[index].critrates[0], (WaveController.allitemInShop[0].alliteminShops[index].critrates[0] + WaveController.allitemInShop[0].alliteminShops[index].critrates[1]) / 2);
                }
                itemadd.combo = 3;
            }
            else if (itemadd.type == 5)
            {
                itemadd.HP = Random.Range(WaveController.allitemInShop[1].alliteminShops[index].hps[0], (WaveController.allitemInShop[1].alliteminShops[index].hps[0] + WaveController.allitemInShop[1].alliteminShops[index].hps[1]) / 2);
                if (WaveController.allitemInShop[1].alliteminShops[index].crithits.Count > 0)
                {
                    itemadd.crithit = Random.Range(WaveController.allitemInShop[1].alliteminShops[index].crithits[0], (WaveController.allitemInShop[1].alliteminShops[index].crithits[0] + WaveController.allitemInShop[1].alliteminShops[index].crithits[1]) / 2);
                }
                if (WaveController.allitemInShop[1].alliteminShops[index].critrates.Count > 0)
                {
                    itemadd.critrate = Random.Range(WaveController.allitemInShop[1].alliteminShops[index].critrates[0], (WaveController.allitemInShop[1].alliteminShops[index].critrates[0] + WaveController.allitemInShop[1].alliteminShops[index].critrates[1]) / 2);
                }
            }
            else if (itemadd.type == 6)
            {
                itemadd.speed = WaveController.allitemInShop[2].alliteminShops[index].speed;
                if (WaveController.allitemInShop[2].alliteminShops[index].crithits.Count > 0)
                {
                    itemadd.crithit = Random.Range(WaveController.allitemInShop[2].alliteminShops[index].crithits[0], (WaveController.allitemInShop[2].alliteminShops[index].crithits[0] + WaveController.allitemInShop[2].alliteminShops[index].crithits[1]) / 2);
                }
                if (WaveController.allitemInShop[2].alliteminShops[index].critrates.Count > 0)
                {
                    itemadd.critrate = Random.Range(WaveController.allitemInShop[2].alliteminShops[index].critrates[0], (WaveController.allitemInShop[2].alliteminShops[index].critrates[0] + WaveController.allitemInShop[2].alliteminShops[index].critrates[1]) / 2);
                }
            }
            // The item is stored only when a slot is free. Daily quest 1 counts each stored item,
            // rarity 2 also counts toward daily quest 5 and achievement 10, and rarity 1 counts
            // toward achievement 15.
            if(WaveController.items.Count < DataString.numberslotUnblock)
            {
                WaveController.items.Add(itemadd);
                MenuController.mc.DoDailyQuest(1, 1);
                if (itemadd.rare == 2)
                {
                    MenuController.mc.DoDailyQuest(5, 1);
                    MenuController.mc.DoArchivment(10, 1);
                }
                if(itemadd.rare == 1)
                {
                    MenuController.mc.DoArchivment(15, 1);
                }
            }
            
        }
        else if (MenuController.mode == 3)
        {
            // Mode 3 builds the item from the rolls CheckGiftStart stored for this button, so
            // those arrays must be filled before any gift is granted.
            itemadd = new Item();
            // Mode 3 rarity is 2 or 3, one tier above quest items. So rarity 2 takes the family's
            // second row and any other value the third.
            itemadd.rare = randomrare[i];
            // Same table layout, shifted by one row. Example: Sword, Darkness, rarity 3 gives 48 +
            // 9 + 2 = 59.
            if (typeitem[i] == "Necklace")
            {
                itemadd.type = 6;
                if (nameitem[i].Contains("Fronze"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 1;
                    }
                    else
                    {
                        index = 2;
                    }
                }
                else if (nameitem[i].Contains("Fire"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 4;
                    }
                    else
                    {
                        index = 5;
                    }
                }
                else if (nameitem[i].Contains("Fallen"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 7;
                    }
                    else
                    {
                        index = 8;
                    }
                }
                else if (nameitem[i].Contains("Darkness"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 10;
                    }
                    else
                    {
                        index = 11;
                    }
                }
                else if (nameitem[i].Contains("Undead"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 13;
                    }
                    else
                    {
                        index = 14;
                    }
                }
                else if (nameitem[i].Contains("Ragnarok"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 16;
                    }
                    else
                    {
                        index = 17;
                    }
                }
                else if (nameitem[i].Contains("Internal"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 19;
                    }
                    else
                    {
                        index = 20;
                    }
                }
                else if (nameitem[i].Contains("Chaos"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 22;
                    }
                    else
                    {
                        index = 23;
                    }
                }
            }
            else if (typeitem[i] == "Armor")
            {
                itemadd.type = 5;
                if (nameitem[i].Contains("Fronze"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 1;
                    }
                    else
                    {
                        index = 2;
                    }
                }
                else if (nameitem[i].Contains("Fire"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 4;
                    }
                    else
                    {
                        index = 5;
                    }
                }
                else if (nameitem[i].Contains("Fallen"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 7;
                    }
                    else
                    {
                        index = 8;
                    }
                }
                else if (nameitem[i].Contains("Darkness"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 10;
                    }
                    else
                    {
                        index = 11;
                    }
                }
                else if (nameitem[i].Contains("Undead"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 13;
                    }
                    else
                    {
                        index = 14;
                    }
                }
                else if (nameitem[i].Contains("Ragnarok"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 16;
                    }
                    else
                    {
                        index = 17;
                    }
                }
                else if (nameitem[i].Contains("Internal"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 19;
                    }
                    else
                    {
                        index = 20;
                    }
                }
                else if (nameitem[i].Contains("Chaos"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 22;
                    }
                    else
                    {
                        index = 23;
                    }
                }
            }
            else if (typeitem[i] == "Fist")
            {
                itemadd.type = 0;
                if (nameitem[i].Contains("Fronze"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 1;
                    }
                    else
                    {
                        index = 2;
                    }
                }
                else if (nameitem[i].Contains("Fire"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 4;
                    }
                    else
                    {
                        index = 5;
                    }
                }
                else if (nameitem[i].Contains("Fallen"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 7;
                    }
                    else
                    {
                        index = 8;
                    }
                }
                else if (nameitem[i].Contains("Darkness"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 10;
                    }
                    else
                    {
                        index = 11;
                    }
                }
                else if (nameitem[i].Contains("Undead"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 13;
                    }
                    else
                    {
                        index = 14;
                    }
                }
                else if (nameitem[i].Contains("Ragnarok"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 16;
                    }
                    else
                    {
                        index = 17;
                    }
                }
                else if (nameitem[i].Contains("Internal"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 19;
                    }
                    else
                    {
                        index = 20;
                    }
                }
                else if (nameitem[i].Contains("Chaos"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 22;
                    }
                    else
                    {
                        index = 23;
                    }
                }
            }
            else if (typeitem[i] == "Spear")
            {
                itemadd.type = 1;
                if (nameitem[i].Contains("Fronze"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 25;
                    }
                    else
                    {
                        index = 26;
                    }
                }
                else if (nameitem[i].Contains("Fire"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 28;
                    }
                    else
                    {
                        index = 29;
                    }
                }
                else if (nameitem[i].Contains("Fallen"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 31;
                    }
                    else
                    {
                        index = 32;
                    }
                }
                else if (nameitem[i].Contains("Darkness"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 34;
                    }
                    else
                    {
                        index = 35;
                    }
                }
                else if (nameitem[i].Contains("Undead"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 37;
                    }
                    else
                    {
                        index = 38;
                    }
                }
                else if (nameitem[i].Contains("Ragnarok"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 40;
                    }
                    else
                    {
                        index = 41;
                    }
                }
                else if (nameitem[i].Contains("Internal"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 43;
                    }
                    else
                    {
                        index = 44;
                    }
                }
                else if (nameitem[i].Contains("Chaos"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 46;
                    }
                    else
                    {
                        index = 47;
                    }
                }
            }
            else if (typeitem[i] == "Sword")
            {
                itemadd.type = 2;
                if (nameitem[i].Contains("Fronze"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 49;
                    }
                    else
                    {
                        index = 50;
                    }
                }
                else if (nameitem[i].Contains("Fire"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 52;
                    }
                    else
                    {
                        index = 53;
                    }
                }
                else if (nameitem[i].Contains("Fallen"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 55;
                    }
                    else
                    {
                        index = 56;
                    }
                }
                else if (nameitem[i].Contains("Darkness"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 58;
                    }
                    else
                    {
                        index = 59;
                    }
                }
                else if (nameitem[i].Contains("Undead"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 61;
                    }
                    else
                    {
                        index = 62;
                    }
                }
                else if (nameitem[i].Contains("Ragnarok"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 64;
                    }
                    else
                    {
                        index = 65;
                    }
                }
                else if (nameitem[i].Contains("Internal"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 67;
                    }
                    else
                    {
                        index = 68;
                    }
                }
                else if (nameitem[i].Contains("Chaos"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 70;
                    }
                    else
                    {
                        index = 71;
                    }
                }
            }
            else if (typeitem[i] == "Hammer")
            {
                itemadd.type = 3;
                if (nameitem[i].Contains("Fronze"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 73;
                    }
                    else
                    {
                        index = 74;
                    }
                }
                else if (nameitem[i].Contains("Fire"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 76;
                    }
                    else
                    {
                        index = 77;
                    }
                }
                else if (nameitem[i].Contains("Fallen"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 79;
                    }
                    else
                    {
                        index = 80;
                    }
                }
                else if (nameitem[i].Contains("Darkness"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 82;
                    }
                    else
                    {
                        index = 83;
                    }
                }
                else if (nameitem[i].Contains("Undead"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 85;
                    }
                    else
                    {
                        index = 86;
                    }
                }
                else if (nameitem[i].Contains("Ragnarok"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 88;
                    }
                    else
                    {
                        index = 89;
                    }
                }
                else if (nameitem[i].Contains("Internal"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 91;
                    }
                    else
                    {
                        index = 92;
                    }
                }
                else if (nameitem[i].Contains("Chaos"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 94;
                    }
                    else
                    {
                        index = 95;
                    }
                }
            }
            else if (typeitem[i] == "DB")
            {
                itemadd.type = 4;
                if (nameitem[i].Contains("Fronze"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 97;
                    }
                    else
                    {
                        index = 98;
                    }
                }
                else if (nameitem[i].Contains("Fire"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 100;
                    }
                    else
                    {
                        index = 101;
                    }
                }
                else if (nameitem[i].Contains("Fallen"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 103;
                    }
                    else
                    {
                        index = 104;
                    }
                }
                else if (nameitem[i].Contains("Darkness"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 106;
                    }
                    else
                    {
                        index = 107;
                    }
                }
                else if (nameitem[i].Contains("Undead"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 109;
                    }
                    else
                    {
                        index = 110;
                    }
                }
                else if (nameitem[i].Contains("Ragnarok"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 112;
                    }
                    else
                    {
                        index = 113;
                    }
                }
                else if (nameitem[i].Contains("Internal"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 115;
                    }
                    else
                    {
                        index = 116;
                    }
                }
                else if (nameitem[i].Contains("Chaos"))
                {
                    if (itemadd.rare == 2)
                    {
                        index = 118;
                    }
                    else
                    {
                        index = 119;
                    }
                }
            }

            // Joins the rolled name, which ends in a space, with its type to form names like
            // "Chaos Hammer". The sprite search then adds the rarity.
            itemadd.name = nameitem[i] + typeitem[i];
            for (int j = 0; j < WaveController.wc.itemSprites[itemadd.type].itemSprite.Count; j++)
            {
                if (WaveController.wc.itemSprites[itemadd.type].itemSprite[j].name == itemadd.name + itemadd.rare)
                {
                    itemadd.indexSprite = j;
                }
            }
            itemadd.level = 1;
            // Mode 3 items sell for 100 to 499.
            itemadd.pricesell = Random.Range(100, 500);
            for (int j = 0; j < WaveController.wc.priceUpgradeWeaponArmor.Count; j++)
            {
                if (itemadd.type != 6)
                {
                    itemadd.priceUpgrade[j] = WaveController.wc.priceUpgradeWeaponArmor[j];
                }
                else
                {
                    itemadd.priceUpgrade[j] = WaveController.wc.priceUpgradeNecklace[j];
                }
            }
            // Mode 3 uses the upper-half rolls, from the midpoint to the top of each shop range,
            // like quest items.
            if (itemadd.type <= 4)
            {
                itemadd.damage = Random.Range(((WaveController.allitemInShop[0].alliteminShops[index].damages[0] + WaveController.allitemInShop[0].alliteminShops[index].damages[1]) / 2), WaveController.allitemInShop[0].alliteminShops[index].damages[1]);
                itemadd.speed = WaveController.allitemInShop[0].alliteminShops[index].speed;
                if (WaveController.allitemInShop[0].alliteminShops[index].crithits.Count > 0)
                {
                    itemadd.crithit = Random.Range(((WaveController.allitemInShop[0].alliteminShops[index].crithits[0] + WaveController.allitemInShop[0].alliteminShops[index].crithits[1]) / 2), WaveController.allitemInShop[0].alliteminShops[index].crithits[1]);
                }
                if (WaveController.allitemInShop[0].alliteminShops[index].critrates.Count > 0)
                {
                    itemadd.critrate = Random.Range(((WaveController.allitemInShop[0].alliteminShops[index].critrates[0] + WaveController.allitemInShop[0].alliteminShops[index].critrates[1]) / 2), WaveController.allitemInShop[0].alliteminShops[index].critrates[1]);
                }
                itemadd.combo = 3;
            }
            else if (itemadd.type == 5)
            {
                itemadd.HP = Random.Range(((WaveController.allitemInShop[1].alliteminShops[index].hps[0] + WaveController.allitemInShop[1].alliteminShops[index].hps[1]) / 2), WaveController.allitemInShop[1].alliteminShops[index].hps[1]);
                if (WaveController.allitemInShop[1].alliteminShops[index].crithits.Count > 0)
                {
                    itemadd.crithit = Random.Range(((WaveController.allitemInShop[1].alliteminShops[index].crithits[0] + WaveController.allitemInShop[1].alliteminShops[index].crithits[1]) / 2), WaveController.allitemInShop[1].alliteminShops[index].crithits[1]);
                }
                if (WaveController.allitemInShop[1].alliteminShops[index].critrates.Count > 0)
                {
                    itemadd.critrate = Random.Range(((WaveController.allitemInShop[1].alliteminShops[index].critrates[0] + WaveController.allitemInShop[1].alliteminShops[index].critrates[1]) / 2), WaveController.allitemInShop[1].alliteminShops[index].critrates[1]);
                }
            }
            else if (itemadd.type == 6)
            {
                itemadd.speed = WaveController.allitemInShop[2].alliteminShops[index].speed;
                if (WaveController.allitemInShop[2].alliteminShops[index].crithits.Count > 0)
                {
                    itemadd.crithit = Random.Range(((WaveController.allitemInShop[2].alliteminShops[index].crithits[0] + WaveController.allitemInShop[2].alliteminShops[index].crithits[1]) / 2), WaveController.allitemInShop[2].alliteminShops[index].crithits[1]);
                }
                if (WaveController.allitemInShop[2].alliteminShops[index].critrates.Count > 0)
                {
                    itemadd.critrate = Random.Range(((WaveController.allitemInShop[2].alliteminShops[index].critrates[0] + WaveController.allitemInShop[2].alliteminShops[index].critrates[1]) / 2), WaveController.allitemInShop[2].alliteminShops[index].critrates[1]);
                }
            }
            // With a free slot the item is stored. Rarity 2 counts toward daily quest 5 and
            // achievement 10, and rarity 3 counts toward daily quest 4 and achievement 5.
            if(WaveController.items.Count < DataString.numberslotUnblock)
            {
                WaveController.items.Add(itemadd);
                MenuController.mc.DoDailyQuest(1, 1);
                if (itemadd.rare == 2)
                {
                    MenuController.mc.DoDailyQuest(5, 1);
                    MenuController.mc.DoArchivment(10, 1);
                }
                else if (itemadd.rare == 3)
                {
                    MenuController.mc.DoDailyQuest(4, 1);
                    MenuController.mc.DoArchivment(5, 1);
                }
            }    
        }
    }


    /// <summary>
    /// Hands the material reward to MenuController through static fields, then opens the material
    /// panel that Update forwards while the game is won.
    /// </summary>
    private void CreateMat()
    {
        // Clearing itemtempcalculate and setting typetemp and numberaddtemp marks the pending
        // reward as a material of category typegift and amount numberadd, not an item.
        MenuController.itemtempcalculate = null;
        MenuController.typetemp = typegift;
        MenuController.numberaddtemp = numberadd;
        // For category 7 the rolled material is recovered by comparing button 2's sprite with
        // sprites 0, 1 and 2 of that category. This keeps indexspritetemp in step with what
        // CheckGiftStart displayed.
        if (typegift == 7)
        {
            if (btntakeGifts[2].image.sprite == WaveController.wc.itemSprites[typegift].itemSprite[0])
            {
                MenuController.indexspritetemp = 0;
            }
            if (btntakeGifts[2].image.sprite == WaveController.wc.itemSprites[typegift].itemSprite[1])
            {
                MenuController.indexspritetemp = 1;
            }
            if (btntakeGifts[2].image.sprite == WaveController.wc.itemSprites[typegift].itemSprite[2])
            {
                MenuController.indexspritetemp = 2;
            }
        }
        else if (typegift == 8)
        {
            // Categories 8 and 9 only ever show sprite 0, so their index is fixed.
            MenuController.indexspritetemp = 0;
        }
        else if (typegift == 9)
        {
            MenuController.indexspritetemp = 0;
        }
        // Activating the panel is what lets Update start passing it to
        // MenuController.mc.CheckMaterialAndGem.
        CheckMaterialAndGem.SetActive(true);
    }

    /// <summary>
    /// Runs once from Start. It rolls the material amount, counts free slots and, per mode, sets
    /// the gift button sprites, the mode 3 item rolls and the material category shown on button 2.
    /// </summary>
    private void CheckGiftStart()
    {
        // Material amount is 2 to 4, because the int overload excludes 5.
        numberadd = Random.Range(2, 5);
        numbertaken = 0;
        // Free slots at scene start. A full or overfull inventory gives zero or less, which
        // WinState treats as "inventory full".
        numbercantake = DataString.numberslotUnblock - WaveController.items.Count;
        numberMatText.text = "+" + numberadd;
        // Mode 1: one button per mission reward name, then a material on button 2.
        if (MenuController.mode == 1)
        {
            for (int i = 0; i < btntakeGifts.Count - 1; i++)
            {
                // Buttons beyond the mission's name list are hidden. This is what keeps later
                // nameitem[i] reads in bounds.
                if (i < WaveController.missions[MenuController.currentMission].nameitem.Count)
                {
                    if (!string.IsNullOrEmpty(WaveController.missions[MenuController.currentMission].nameitem[i]))
                    {
                        if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Necklace"))
                        {
                            // Each branch loads from the folder matching the keyword in the name,
                            // with the category rarity appended. For example, "Fire Sword" with
                            // rareweapon 2 loads "Item/Sword/Fire Sword2".
                            btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/Necklace/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rarejewelry);
                        }
                        else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Fist"))
                        {
                            btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/Fist/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                        }
                        else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Spear"))
                        {
                            btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/Spear/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                        }
                        else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Armor"))
                        {
                            btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/Armor/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rarearmor);
                        }
                        else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Hammer"))
                        {
                            btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/Hammer/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                        }
                        else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("DB"))
                        {
                            btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/DB/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                        }
                        else if (WaveController.missions[MenuController.currentMission].nameitem[i].Contains("Sword"))
                        {
                            btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/Sword/" + WaveController.missions[MenuController.currentMission].nameitem[i] + WaveController.missions[MenuController.currentMission].rareweapon);
                        }
                    }
                    // Shown even when the name is empty, in which case the button keeps its
                    // previous sprite.
                    btntakeGifts[i].gameObject.SetActive(true);
                }
                else
                {
                    btntakeGifts[i].gameObject.SetActive(false);
                }
            }
            // Random.Range(0, 2) returns 0 or 1, so category 7 and category 8 are equally likely.
            randomgift = Random.Range(0, 2);
            if (randomgift == 0)
            {
                typegift = 7;
                // Roll 0 to 99: below 60 shows sprite 0 (60 percent), 60 to 89 shows sprite 1 (30
                // percent), and 90 to 99 shows sprite 2 (10 percent).
                randommaterial = Random.Range(0, 100);
                if (randommaterial < 60)
                {
                    btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[0];
                }
                else if (randommaterial >= 60 && randommaterial < 90)
                {
                    btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[1];
                }
                else if (randommaterial >= 90 && randommaterial < 100)
                {
                    btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[2];
                }
            }
            else
            {
                // Category 8 always shows its first sprite, which CreateMat assumes when it sets
                // index 0.
                typegift = 8;
                btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[0];
            }
        }
        else if (MenuController.mode == 3)
        {
            // Mode 3 rolls a random rarity, type and name for each item button.
            for (int i = 0; i < btntakeGifts.Count - 1; i++)
            {
                // Rolls 0 to 80 give rarity 2 (81 percent) and 81 to 99 give rarity 3.
                randomrare[i] = Random.Range(0, 100);
                if (randomrare[i] <= 80)
                {
                    randomrare[i] = 2;
                }
                else
                {
                    randomrare[i] = 3;
                }
                typeitem[i] = DataString.TYPEITEM[Random.Range(0, DataString.TYPEITEM.Length)];
                // Only raid missions 9, 29, 49 and 69 pick a name window, with the same shifting
                // windows as the quest reward. For any other raid value the name keeps its
                // previous content.
                if (MenuController.currentMissionRaid == 9)
                {
                    nameitem[i] = DataString.NAMEITEM[Random.Range(0, (DataString.NAMEITEM.Length) - 6)] + " ";
                }
                else if (MenuController.currentMissionRaid == 29)
                {
                    nameitem[i] = DataString.NAMEITEM[Random.Range(2, (DataString.NAMEITEM.Length) - 4)] + " ";
                }
                else if (MenuController.currentMissionRaid == 49)
                {
                    nameitem[i] = DataString.NAMEITEM[Random.Range(4, (DataString.NAMEITEM.Length) - 2)] + " ";
                }
                else if (MenuController.currentMissionRaid == 69)
                {
                    nameitem[i] = DataString.NAMEITEM[Random.Range(6, (DataString.NAMEITEM.Length))] + " ";
                }
                // Path example: type "Armor", name "Undead " and rarity 3 load "Item/Armor/Undead
                // Armor3".
                btntakeGifts[i].image.sprite = Resources.Load<Sprite>("Item/" + typeitem[i] + "/" + nameitem[i] + typeitem[i] + randomrare[i]);
                btntakeGifts[i].gameObject.SetActive(true);
                

            }
            // Mode 3 always offers category 9, sprite 0, as the material.
            typegift = 9;
            btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[0];
        }
        else if (MenuController.mode == 2)
        {
            // Mode 2 offers no items. Only the material on button 2 remains, rolled with the same
            // 60/30/10 split as mode 1's category 7.
            for (int i = 0; i < btntakeGifts.Count - 1; i++)
            {
                btntakeGifts[i].gameObject.SetActive(false);
            }
            typegift = 7;
            randommaterial = Random.Range(0, 100);
            if (randommaterial < 60)
            {
                btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[0];
            }
            else if (randommaterial >= 60 && randommaterial < 90)
            {
                btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[1];
            }
            else if (randommaterial >= 90 && randommaterial < 100)
            {
                btntakeGifts[2].image.sprite = WaveController.wc.itemSprites[typegift].itemSprite[2];
            }
        }
    }

    /// <summary>
    /// Button handler used when fewer than three slots are free. Each tap grants the item or
    /// material behind button i, marks the button as taken and unlocks the OK button once the quota
    /// is reached.
    /// </summary>
    public void SelectGift(int i)
    {
        // Taps beyond numbercantake are ignored, so the player cannot claim more items than there
        // were free slots at scene start.
        if (numbertaken < numbercantake)
        {
            // Position 2 is the material slot. Every other position builds an item through
            // CreateItemNormal.
            if (i != 2)
            {
                CreateItemNormal(i);
            }
            else
            {
                CreateMat();
            }
            numbertaken += 1;
            // Shows child 0 on the chosen button and stops it from receiving taps, so the same
            // gift cannot be taken twice.
            btntakeGifts[i].transform.GetChild(0).gameObject.SetActive(true);
            btntakeGifts[i].GetComponent<Image>().raycastTarget = false;
            Debug.Log("----------hahahaha");
            // OK stays disabled until exactly numbercantake picks have been made, which forces the
            // player to fill every free slot.
            if (numbertaken == numbercantake)
            {
                btnOKTakeGift.interactable = true;
            }
        }

    }


    /// <summary>
    /// Shared ad roll: values 0 to 30 out of 0 to 99 show an interstitial, about 31 percent.
    /// </summary>
    int adRoll;
    /// <summary>
    /// Support passive values. PassiveKill sets them from the pre-battle selection, and each keeps
    /// its default of 1, or false, when its skill was not picked.
    /// </summary>
    public bool chkantiDame=false,chkAddHpPssive=false;
    public float addDamePassive = 1, addHpPssive = 1, addHpStart = 1, antiDame = 1, addDameSkillPassive = 1;

    /// <summary>
    /// Applies each support skill chosen before the battle: it marks the skill as no longer bought,
    /// sets the matching field here and spawns a pooled effect near the origin. The selection list
    /// is then emptied.
    /// </summary>
    public void PassiveKill()
    {
        for (int i = 0;i<WaveController.skillsupportselected.Count;i++)
        {           
            // Resets buy to 0 for every selected id, so each selected support skill applies to one
            // battle only.
            WaveController.skillsupports[WaveController.skillsupportselected[i]].buy = 0;
            if (WaveController.skillsupportselected[i] == 0)
            {
                
                // Support 0 sets reductionTimeCd to 0.9.
                reductionTimeCd = 0.9f;
                GameObject temxp = ObjectPooler.sharedInstance.GetPooledObject("SkillSp1",null);
                // With int arguments, Random.Range(-1, 1) gives x of -1 or 0, while the float
                // overload gives y anywhere from 0.6 to 2.
                temxp.transform.position = new Vector3(Random.Range(-1, 1), Random.Range(0.6f, 2f), 0);
                temxp.SetActive(true);

            }
            if (WaveController.skillsupportselected[i] == 1)
            {
                
                // Support 1 sets addDamePassive to 1.22.
                addDamePassive = 1.22f;
                GameObject temxp = ObjectPooler.sharedInstance.GetPooledObject("SkillSp2", null);
                temxp.transform.position = new Vector3(Random.Range(-1, 1), Random.Range(0.6f, 2f), 0);
                temxp.SetActive(true);
            }
            if (WaveController.skillsupportselected[i] == 2)
            {
                // Support 2 raises the flag and sets addHpPssive to 0.1.
                chkAddHpPssive = true;
                addHpPssive = 0.1f;
                GameObject temxp = ObjectPooler.sharedInstance.GetPooledObject("SkillSp3", null);
                temxp.transform.position = new Vector3(Random.Range(-1, 1), Random.Range(0.6f, 2f), 0);
                temxp.SetActive(true);
            }
            if (WaveController.skillsupportselected[i] == 3)
            {
                
                // Support 3 sets addHpStart to 1.03.
                addHpStart = 1.03f;
                GameObject temxp = ObjectPooler.sharedInstance.GetPooledObject("SkillSp4", null);
                temxp.transform.position = new Vector3(Random.Range(-1, 1), Random.Range(0.6f, 2f), 0);
                temxp.SetActive(true);
            }
            if (WaveController.skillsupportselected[i] == 4)
            {
                // Support 4 raises the flag and sets antiDame to 0.25.
                chkantiDame = true;
                antiDame = 0.25f;
                GameObject temxp = ObjectPooler.sharedInstance.GetPooledObject("SkillSp5", null);
                temxp.transform.position = new Vector3(Random.Range(-1, 1), Random.Range(0.6f, 2f), 0);
                temxp.SetActive(true);
            }
            if (WaveController.skillsupportselected[i] == 5)
            {                
                // Support 5 sets addDameSkillPassive to 1.2.
                addDameSkillPassive = 1.2f;
                GameObject temxp = ObjectPooler.sharedInstance.GetPooledObject("SkillSp6", null);
                temxp.transform.position = new Vector3(Random.Range(-1, 1), Random.Range(0.6f, 2f), 0);
                temxp.SetActive(true);
            }
        }

        // Cleared after use, so reloading this scene without a new selection applies no support
        // skills.
        WaveController.skillsupportselected.Clear();
    }

    /// <summary>
    /// Set to 1 when the rolled gameplay condition is met. BtnGift then grants the quest item.
    /// </summary>
    int chkGiftQuest=0;
    /// <summary>
    /// Picks one of nine conditions at random and checks it once against the battle's counters.
    /// Only that single condition decides whether the quest reward is given.
    /// </summary>
    public void QuestGamePlay()
    {
        // The int overload returns 0 to 8, so each of the nine cases has equal odds.
        switch(Random.Range(0, 9))
        {
            case 0:
                if (numberSpecialKill >= 5 && numberDash >= 5)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 1:
                // healthBar.maxValue / 100 * 80 is 80 percent of full health. With max 500, the
                // value must be at least 400.
                if (numberSpecialKill >= 5 && healthBar.value >= healthBar.maxValue / 100 * 80)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 2:
                if (numberSpecialKill == 0 && numberDash >= 5)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 3:
                if (numberSpecialKill == 0 && healthBar.value >= healthBar.maxValue / 100 * 80)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 4:
                if (numberDash >= 5 && healthBar.value >= healthBar.maxValue / 100 * 80)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 5:
                int numQuest = 200;
                // Cases 5 to 8 need MutilKill._mtk.numEn to equal 200, 300, 400 or 500 exactly.
                // Any other count fails even when higher.
                if (MutilKill._mtk.numEn == numQuest && numberSpecialKill >= 5)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 6:
                numQuest = 300;
                if (MutilKill._mtk.numEn == numQuest && numberSpecialKill == 0)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 7:
                numQuest = 400;
                if (MutilKill._mtk.numEn == numQuest && numberDash>= 5)
                {
                    chkGiftQuest = 1;
                }
                break;
            case 8:
                numQuest = 500;
                if (MutilKill._mtk.numEn == numQuest && healthBar.value >= healthBar.maxValue / 100 * 80)
                {
                    chkGiftQuest = 1;
                }
                break;
        }
    }


    /// <summary>
    /// Drops one support item every 10 to 24 seconds, chosen at random among the ids still left,
    /// and spends one from that id's count. An id is removed once its count reaches zero.
    /// </summary>
    IEnumerator ItemSupports()
    {
        // WaitForSeconds uses scaled time, so drops pause while timeScale is 0 during the tutorial
        // or a pause.
        yield return new WaitForSeconds(Random.Range(10, 25));
        // With no ids left the coroutine only waits and restarts, spawning nothing.
        if (nameItemSp.Count > 0)
        {
            // One random position serves both parallel lists, so nameItemSp[ran] and
            // numberItem[ran] always refer to the same support item.
            ran = Random.Range(0, nameItemSp.Count);
            if (nameItemSp[ran] == 0)
            {
                // Ids 0 to 5 map to pool tags ItemSp1 to ItemSp6. A drop lands at integer x from
                // -10 to 9, because the int overload excludes 10, and at height 2.
                GameObject temitem = ObjectPooler.sharedInstance.GetPooledObject("ItemSp1", null);
                temitem.transform.position = new Vector3(Random.Range(-10, 10), 2, 0);
                temitem.SetActive(true);
            }
            if (nameItemSp[ran] == 1)
            {
                GameObject temxem = ObjectPooler.sharedInstance.GetPooledObject("ItemSp2", null);
                temxem.transform.position = new Vector3(Random.Range(-10, 10), 2, 0);
                temxem.SetActive(true);
            }
            if (nameItemSp[ran] == 2)
            {
                GameObject temxem = ObjectPooler.sharedInstance.GetPooledObject("ItemSp3", null);
                temxem.transform.position = new Vector3(Random.Range(-10, 10), 2, 0);
                temxem.SetActive(true);

            }
            if (nameItemSp[ran] == 3)
            {
                GameObject temxem = ObjectPooler.sharedInstance.GetPooledObject("ItemSp4", null);
                temxem.transform.position = new Vector3(Random.Range(-10, 10), 2, 0);
                temxem.SetActive(true);
            }
            if (nameItemSp[ran] == 4)
            {
                GameObject temxem = ObjectPooler.sharedInstance.GetPooledObject("ItemSp5", null);
                temxem.transform.position = new Vector3(Random.Range(-10, 10), 2, 0);
                temxem.SetActive(true);

            }
            if (nameItemSp[ran] == 5)
            {
                GameObject temxem = ObjectPooler.sharedInstance.GetPooledObject("ItemSp6", null);
                temxem.transform.position = new Vector3(Random.Range(-10, 10), 2, 0);
                temxem.SetActive(true);
            }

            // Example: a count of 2 spawns twice and then removes the id from both lists together,
            // keeping them aligned.
            numberItem[ran] -= 1;
            if (numberItem[ran] == 0)
            {
                numberItem.RemoveAt(ran);
                nameItemSp.RemoveAt(ran);
            }
        }
        
        // Starting a new instance instead of looping keeps the drops going for as long as this
        // component runs coroutines.
        StartCoroutine(ItemSupports());
    }
    public List<int> numberItem = new List<int>();
    public List<int> nameItemSp = new List<int>();
    int ran;
    /// <summary>
    /// Pays out a victory. It records quest progress, rolls the gameplay quest, opens the result
    /// and gift panels for the current mode and adds coins, diamonds or raid points to DataString.
    /// </summary>
    public void WinState()
    {
        if (stateGame == StateGame.Win)
        {
            // currentEnemy is added to daily quest 3 and achievement 20, the same pair LoseState
            // updates.
            MenuController.mc.DoDailyQuest(3, currentEnemy);
            MenuController.mc.DoArchivment(20, currentEnemy);
            // Rolled before the gift panel opens, so chkGiftQuest is settled by the time BtnGift
            // reads it.
            QuestGamePlay();
            if (MenuController.mode == 1 || MenuController.mode == 3)
            {
                MenuController.mc.winrate += 1;
                defeatWin.SetActive(true);

                // The double-coin button is only enabled when a rewarded video is already loaded.
                if (MenuController.mc.rewardBasedVideo != null)
                {
                    if (MenuController.mc.rewardBasedVideo.IsLoaded())
                    {
                        btnReward.interactable = true;
                    }
                    else
                    {
                        btnReward.interactable = false;
                    }
                }

                // About 31 percent of wins in modes 1 and 3 also show a full-screen ad.
                adRoll = Random.Range(0, 100);
                if (adRoll <= 30)
                {
                    AdsController.Instance.ShowFull();
                }



                // Three or more free slots grants everything automatically, so buttons stop
                // receiving taps and OK is enabled at once.
                if (numbercantake >= 3)
                {
                    desTakeGiftText.text = "YOUR REWARD";
                    for (int i = 0; i < btntakeGifts.Count; i++)
                    {
                        btntakeGifts[i].image.raycastTarget = false;
                    }
                    btnOKTakeGift.interactable = true;
                }
                else if (numbercantake > 0)
                {
                    // One or two free slots asks the player to pick that many. OK stays disabled
                    // until SelectGift reaches the quota.
                    desTakeGiftText.text = "SELECT " + numbercantake + " ITEM YOU GET";
                    btnOKTakeGift.interactable = false;
                    for (int i = 0; i < btntakeGifts.Count; i++)
                    {
                        btntakeGifts[i].image.raycastTarget = true;
                    }
                }
                else
                {
                    // Zero or fewer free slots allows no picks. OK is enabled so the player can
                    // leave, and BtnGift grants no items in this case.
                    btnOKTakeGift.interactable = true;
                    desTakeGiftText.text = "YOUR INVENTORY IS FULL";
                    for (int i = 0; i < btntakeGifts.Count; i++)
                    {
                        btntakeGifts[i].image.raycastTarget = false;
                    }
                }
            }
            else if (MenuController.mode == 2)
            {
                // Mode 2 shows only the material reward, and OK is enabled right away.
                desTakeGiftText.text = "YOUR REWARD";
                btnOKTakeGift.interactable = true;
            }
            // Mode 1 always pays the mission's coin reward. Diamonds and the pass counter are paid
            // only on the first clear.
            if (MenuController.mode == 1)
            {
                txtbestwaveMode2.gameObject.SetActive(false);
                txtcurrentwaveMode2.gameObject.SetActive(false);
                imgCoinMode2.gameObject.SetActive(false);
                imgDiamondMode2.gameObject.SetActive(false);
                panelGift.SetActive(true);
                DataString.coin += WaveController.missions[MenuController.currentMission].coinreward;
                txtGold.text = "+" + WaveController.missions[MenuController.currentMission].coinreward;
                // first = 0 means the mission has not been cleared. Setting it to 1 stops the
                // diamond reward from repeating.
                if (WaveController.missions[MenuController.currentMission].first == 0)
                {
                    WaveController.missions[MenuController.currentMission].first = 1;
                    DataString.diamond += WaveController.missions[MenuController.currentMission].diamondreward;
                    txtDiamond.text = "+" + WaveController.missions[MenuController.currentMission].diamondreward;
                    DataString.missionpass += 1;

                }
                else if (WaveController.missions[MenuController.currentMission].first != 0)
                {
                    objDamond.SetActive(false);
                }
                // Unlocks the next mission. The check below 59 keeps currentMission + 1 at 59 or
                // less, so mission 59 unlocks nothing.
                if (MenuController.currentMission < 59)
                {
                    if (WaveController.missions[MenuController.currentMission + 1].unlock == 0)
                    {
                        WaveController.missions[MenuController.currentMission + 1].unlock = 1;
                    }
                }

            }
            else if (MenuController.mode == 3)
            {
                // Mode 3 victories hide the mode 2 widgets and add one raid point.
                txtbestwaveMode2.gameObject.SetActive(false);
                txtcurrentwaveMode2.gameObject.SetActive(false);
                imgCoinMode2.gameObject.SetActive(false);
                imgDiamondMode2.gameObject.SetActive(false);
                raidPoint.SetActive(true);
                DataString.raidpoint += 1;
                panelGift.SetActive(true);
            }
            else if (MenuController.mode == 2)
            {
                // Mode 2 pays 100 coins per wave. Example: wave 12 gives 1200 coins.
                txtcurrentwaveMode2.text = "Current wave: " + SpawnEnemyCtrl.sec.totalwave;
                txtbestwaveMode2.text = "Best wave: " + DataString.bestwave;
                DataString.coin += 100 * SpawnEnemyCtrl.sec.totalwave;
                txtCoinMode2.text = "" + 100 * SpawnEnemyCtrl.sec.totalwave;
                txtDiamondMode2.text = "" + SpawnEnemyCtrl.sec.totalwave;
                // Diamonds equal to the wave count are paid only when the run beats the stored
                // best, and the diamond icon is shown only then. Example: best 10 and wave 12 give
                // 12 diamonds and set the best to 12.
                if (DataString.bestwave < SpawnEnemyCtrl.sec.totalwave)
                {
                    DataString.diamond += SpawnEnemyCtrl.sec.totalwave;
                    DataString.bestwave = SpawnEnemyCtrl.sec.totalwave;
                    txtbestwaveMode2.text = "Best wave: " + DataString.bestwave;
                    imgDiamondMode2.gameObject.SetActive(true);
                }
                txtbestwaveMode2.gameObject.SetActive(true);
                txtcurrentwaveMode2.gameObject.SetActive(true);
                imgCoinMode2.gameObject.SetActive(true);
                panelGift.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handles a defeat: plays the loss music, enables whichever revivals the player qualifies for,
    /// shows the defeat panel and still records quest progress.
    /// </summary>
    public void LoseState()
    {
        if (stateGame == StateGame.Lose)
        {
            SoundManager._sound.PlayEndBgMusic();
            SoundManager._sound.PlayLoseMusic();

            // A video revival is offered only for the first three revivals and only when an ad is
            // loaded. Otherwise the button keeps its last state.
            if (MenuController.mc.rewardBasedVideo != null && resurrection <= 2)
            {
                if (MenuController.mc.rewardBasedVideo.IsLoaded())
                {
                    revivalVideo.interactable = true;
                }
                else
                {
                    revivalVideo.interactable = false;
                }
            }
            // The diamond cost climbs with each revival: 3, then 9, then 15. A button is only
            // enabled when the player holds enough diamonds.
            if (resurrection == 0 && DataString.diamond >= 3)
            {
                revivalDiamond.interactable = true;
                txtRevival.text = "-" + 3;
                txtRevival.gameObject.SetActive(true);
            }
            if (resurrection == 1 && DataString.diamond >= 9)
            {
                revivalDiamond.interactable = true;
                txtRevival.text = "-" + 9;
                txtRevival.gameObject.SetActive(true);

            }
            if (resurrection == 2 && DataString.diamond >= 15)
            {
                revivalDiamond.interactable = true;
                txtRevival.text = "-" + 15;
                txtRevival.gameObject.SetActive(true);

            }
            defeatLose.SetActive(true);
            // A loss counts currentEnemy toward the same daily quest and achievement as a win.
            MenuController.mc.DoDailyQuest(3, currentEnemy);
            MenuController.mc.DoArchivment(20, currentEnemy);

        }
    }
    int r;

    /// <summary>
    /// Doubles the mission coin reward for watching a rewarded video and disables itself after one
    /// use.
    /// </summary>
    public void BtnReward()
    {
        if (MenuController.mc.rewardBasedVideo.IsLoaded())
        {
            // The second coin payment and the "x2" label are applied before the ad is shown, so
            // they do not depend on how the video ends.
            DataString.coin += WaveController.missions[MenuController.currentMission].coinreward;
            txtGold.text = "+" + WaveController.missions[MenuController.currentMission].coinreward + "x2";
            MenuController.mc.rewardBasedVideo.Show();
            btnReward.interactable = false;
        }
    }

    /// <summary>
    /// Starts an async load of the named scene behind the loading panel and holds activation until
    /// DelayLoadScene releases it three seconds later.
    /// </summary>
    public void Load(string sence)
    {
        loadingPanel.SetActive(true);
        async = SceneManager.LoadSceneAsync(sence);
        // With allowSceneActivation false, Unity finishes loading but keeps the current scene
        // running until the flag is set.
        async.allowSceneActivation = false;
        StartCoroutine(DelayLoadScene());
    }


    /// <summary>
    /// Pauses the battle: it sets the state first so PauseState actually stops time, then shows the
    /// pause panel and a banner, with about a 31 percent chance of an interstitial.
    /// </summary>
    public void BtnPause()
    {
        SoundManager._sound.PlayButtonClick();
        stateGame = StateGame.Pause;
        PauseState();
        panelPause.SetActive(true);

        AdsController.Instance.ShowBanner();
        adRoll = Random.Range(0, 100);
        if (adRoll <= 30)
        {
            AdsController.Instance.ShowFull();
        }
    }

    /// <summary>
    /// Sets Begin before calling BeginState so time resumes, then hides the pause panel and the
    /// banner.
    /// </summary>
    public void BtnResume()
    {
        SoundManager._sound.PlayButtonClick();
        stateGame = StateGame.Begin;
        BeginState();
        panelPause.SetActive(false);
        AdsController.Instance.HideBanner();
    }

    /// <summary>
    /// timeScale is reset before Load because DelayLoadScene waits in scaled time. From a pause,
    /// timeScale 0 would stop that wait from finishing and the new scene would never activate.
    /// </summary>
    public void BtnRestart()
    {
        SoundManager._sound.PlayButtonClick();
        Time.timeScale = 1;
        Load("GamePlay");
        AdsController.Instance.HideBanner();
    }

    /// <summary>
    /// Same time reset as restart. The MenuController flags tell the main menu that the player came
    /// back from gameplay without advancing to the next map.
    /// </summary>
    public void BtnHome()
    {
        SoundManager._sound.PlayButtonClick();
        Time.timeScale = 1;
        Load("MainMenu");
        MenuController.outfromgameplay = 1;
        MenuController.nextmapforwin = 0;
        AdsController.Instance.HideBanner();
    }

    /// <summary>
    /// After a win in modes 1 or 3, nextmapforwin = 1 asks the main menu to move on to the next
    /// map. Mode 2 only marks the return from gameplay.
    /// </summary>
    public void Next()
    {
        SoundManager._sound.PlayButtonClick();
        Time.timeScale = 1;
        Load("MainMenu");
        if (MenuController.mode == 1 || MenuController.mode == 3)
        {
            MenuController.nextmapforwin = 1;
        }
        MenuController.outfromgameplay = 1;
        AdsController.Instance.HideBanner();
    }

    /// <summary>
    /// Spends diamonds for the next revival tier and restores the character at 40 percent health.
    /// Each tier block clears revivalDiamond.interactable first, so the blocks that follow,
    /// checking the now-incremented resurrection, fail in the same call and only one tier is bought
    /// per tap.
    /// </summary>
    public void BtnRevival_Diamond()
    {
        // Tier one needs no earlier revival, at least 3 diamonds and a button that LoseState
        // enabled.
        if (resurrection == 0 && DataString.diamond >= 3 && revivalDiamond.interactable)
        {
            revivalDiamond.interactable = false;
            txtRevival.gameObject.SetActive(false);
            DataString.diamond -= 3;
            resurrection += 1;
            Debug.Log("truoc: " +CharControl._char.totalHealth);
            // Example: totalHealth 500 revives at 200.
            CharControl._char.currentHealth = CharControl._char.totalHealth * 40 / 100;
            Debug.Log("ramau: " + CharControl._char.currentHealth);
            // Each character type is reset by hand: play its idle clip, re-enable the collider,
            // set gravityScale to 10, set atk to 1 and run to true, clear the combo, special,
            // attack, buff and dash flags, and hide that type's attack and skill hit objects.
            if (CharControl._char.typeChar == 1)
            {
                Char1._chr1.allAnim.Play("IdleChar1");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char1._chr1.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char1._chr1.boxSkill2.SetActive(false);
                Char1._chr1.eventAttack.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            if (CharControl._char.typeChar == 2)
            {
                Char2._chr2.allAnim.Play("IdleChar2");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char2._chr2.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char2._chr2.eventAttack.SetActive(false);
                Char2._chr2.eventAttack2.SetActive(false);
                Char2._chr2.eventAttack3.SetActive(false);
                Char2._chr2.eventAttack4.SetActive(false);
                Char2._chr2.boxSkill2.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            if (CharControl._char.typeChar == 3)
            {
                Char3._chr3.allAnim.Play("IdleChar3");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char3._chr3.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char3._chr3.eventAttack.SetActive(false);
                Char3._chr3.boxSkill1.SetActive(false);
                Char3._chr3.boxSkill2.SetActive(false);
                Char3._chr3.boxSkill3.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            // Closing the defeat panel and re-enabling pause returns the player to the fight.
            defeatLose.SetActive(false);
            btnPause.interactable = true;
            SoundManager._sound.PlayBgMusic1();
        }
        // Tier two costs 9 diamonds and only opens after one revival, of either kind.
        if (resurrection == 1 && DataString.diamond >= 9 && revivalDiamond.interactable)
        {
            revivalDiamond.interactable = false;
            txtRevival.gameObject.SetActive(false);
            DataString.diamond -= 9;
            resurrection += 1;
            CharControl._char.currentHealth = CharControl._char.totalHealth * 40 / 100;
            if (CharControl._char.typeChar == 1)
            {

                Char1._chr1.allAnim.Play("IdleChar1");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char1._chr1.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char1._chr1.boxSkill2.SetActive(false);
                Char1._chr1.eventAttack.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            if (CharControl._char.typeChar == 2)
            {
                Char2._chr2.allAnim.Play("IdleChar2");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char2._chr2.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char2._chr2.eventAttack.SetActive(false);
                Char2._chr2.eventAttack2.SetActive(false);
                Char2._chr2.eventAttack3.SetActive(false);
                Char2._chr2.eventAttack4.SetActive(false);
                Char2._chr2.boxSkill2.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            if (CharControl._char.typeChar == 3)
            {
                Char3._chr3.allAnim.Play("IdleChar3");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char3._chr3.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char3._chr3.eventAttack.SetActive(false);
                Char3._chr3.boxSkill1.SetActive(false);
                Char3._chr3.boxSkill2.SetActive(false);
                Char3._chr3.boxSkill3.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            defeatLose.SetActive(false);
            btnPause.interactable = true;
            SoundManager._sound.PlayBgMusic1();
        }
        // The third revival also disables the video button, since a fourth revival has no branch.
        if (resurrection == 2 && DataString.diamond >= 15 && revivalDiamond.interactable)
        {
            revivalDiamond.interactable = false;
            revivalVideo.interactable = false;
            txtRevival.gameObject.SetActive(false);
            DataString.diamond -= 15;
            resurrection += 1;
            CharControl._char.currentHealth = CharControl._char.totalHealth * 40 / 100;
            if (CharControl._char.typeChar == 1)
            {
                Char1._chr1.allAnim.Play("IdleChar1");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char1._chr1.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char1._chr1.boxSkill2.SetActive(false);
                Char1._chr1.eventAttack.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            if (CharControl._char.typeChar == 2)
            {
                Char2._chr2.allAnim.Play("IdleChar2");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char2._chr2.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char2._chr2.eventAttack.SetActive(false);
                Char2._chr2.eventAttack2.SetActive(false);
                Char2._chr2.eventAttack3.SetActive(false);
                Char2._chr2.eventAttack4.SetActive(false);
                Char2._chr2.boxSkill2.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            if (CharControl._char.typeChar == 3)
            {
                Char3._chr3.allAnim.Play("IdleChar3");
                CharControl._char.boxCharacter.enabled = true;
                CharAnimCtrl.ca.rid.gravityScale = 10f;
                Char3._chr3.atk = 1;
                CharControl._char.run = true;
                CharControl._char.combo1 = false;
                CharControl._char.combo2 = false;
                CharControl._char.combo3 = false;
                CharControl._char.combo4 = false;
                CharControl._char.combo5 = false;
                CharControl._char.combo6 = false;
                Char3._chr3.eventAttack.SetActive(false);
                Char3._chr3.boxSkill1.SetActive(false);
                Char3._chr3.boxSkill2.SetActive(false);
                Char3._chr3.boxSkill3.SetActive(false);
                CharAnimCtrl.ca.clickDash = false;
                CharControl._char.chkSpecial1 = false;
                CharControl._char.chkSpecial2 = false;
                CharControl._char.chkSpecial3 = false;
                CharControl._char.chkattac = false;
                CharControl._char.chkBuffShield = false;
                CharControl._char.chkBuffDame = false;
            }
            defeatLose.SetActive(false);
            btnPause.interactable = true;
            SoundManager._sound.PlayBgMusic1();
        }
    }
    /// <summary>
    /// Revives through a rewarded video at 30 percent health and shares the resurrection count with
    /// diamond revivals. Clearing revivalVideo.interactable at the start of each tier stops the
    /// next tier's block from chaining in the same call.
    /// </summary>
    public void BtnRevival_Video()
    {
        // Nothing happens unless an ad is loaded. The revival is applied first and the video is
        // shown afterwards.
        if (MenuController.mc.rewardBasedVideo.IsLoaded())
        {
            if (resurrection == 0 && revivalVideo.interactable)
            {
                revivalVideo.interactable = false;
                chkVideo_Reviaval += 1;
                resurrection += 1;
                // Video revivals restore less than diamond ones: with totalHealth 500 this gives
                // 150, against 200 for diamonds.
                CharControl._char.currentHealth = CharControl._char.totalHealth * 30 / 100;
                if (CharControl._char.typeChar == 1)
                {
                    Char1._chr1.allAnim.Play("IdleChar1");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char1._chr1.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char1._chr1.boxSkill2.SetActive(false);
                    Char1._chr1.eventAttack.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                if (CharControl._char.typeChar == 2)
                {
                    Char2._chr2.allAnim.Play("IdleChar2");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char2._chr2.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char2._chr2.eventAttack.SetActive(false);
                    Char2._chr2.eventAttack2.SetActive(false);
                    Char2._chr2.eventAttack3.SetActive(false);
                    Char2._chr2.eventAttack4.SetActive(false);
                    Char2._chr2.boxSkill2.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                if (CharControl._char.typeChar == 3)
                {
                    Char3._chr3.allAnim.Play("IdleChar3");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char3._chr3.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char3._chr3.eventAttack.SetActive(false);
                    Char3._chr3.boxSkill1.SetActive(false);
                    Char3._chr3.boxSkill2.SetActive(false);
                    Char3._chr3.boxSkill3.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                defeatLose.SetActive(false);
                btnPause.interactable = true;
                SoundManager._sound.PlayBgMusic1();
            }
            if (resurrection == 1 && revivalVideo.interactable)
            {
                revivalVideo.interactable = false;
                chkVideo_Reviaval += 1;
                resurrection += 1;
                CharControl._char.currentHealth = CharControl._char.totalHealth * 30 / 100;
                if (CharControl._char.typeChar == 1)
                {
                    Char1._chr1.allAnim.Play("IdleChar1");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char1._chr1.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char1._chr1.boxSkill2.SetActive(false);
                    Char1._chr1.eventAttack.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                if (CharControl._char.typeChar == 2)
                {
                    Char2._chr2.allAnim.Play("IdleChar2");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char2._chr2.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char2._chr2.eventAttack.SetActive(false);
                    Char2._chr2.eventAttack2.SetActive(false);
                    Char2._chr2.eventAttack3.SetActive(false);
                    Char2._chr2.eventAttack4.SetActive(false);
                    Char2._chr2.boxSkill2.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                if (CharControl._char.typeChar == 3)
                {
                    Char3._chr3.allAnim.Play("IdleChar3");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char3._chr3.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char3._chr3.eventAttack.SetActive(false);
                    Char3._chr3.boxSkill1.SetActive(false);
                    Char3._chr3.boxSkill2.SetActive(false);
                    Char3._chr3.boxSkill3.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                defeatLose.SetActive(false);
                btnPause.interactable = true;
                SoundManager._sound.PlayBgMusic1();
            }
            // The last allowed revival disables both buttons, because resurrection then reaches 3
            // and no tier matches again.
            if (resurrection == 2 && revivalVideo.interactable)
            {
                chkVideo_Reviaval += 1;
                revivalDiamond.interactable = false;
                revivalVideo.interactable = false;
                resurrection += 1;
                CharControl._char.currentHealth = CharControl._char.totalHealth * 30 / 100;
                if (CharControl._char.typeChar == 1)
                {
                    Char1._chr1.allAnim.Play("IdleChar1");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char1._chr1.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char1._chr1.boxSkill2.SetActive(false);
                    Char1._chr1.eventAttack.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                if (CharControl._char.typeChar == 2)
                {
                    Char2._chr2.allAnim.Play("IdleChar2");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char2._chr2.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char2._chr2.eventAttack.SetActive(false);
                    Char2._chr2.eventAttack2.SetActive(false);
                    Char2._chr2.eventAttack3.SetActive(false);
                    Char2._chr2.eventAttack4.SetActive(false);
                    Char2._chr2.boxSkill2.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                if (CharControl._char.typeChar == 3)
                {
                    Char3._chr3.allAnim.Play("IdleChar3");
                    CharControl._char.boxCharacter.enabled = true;
                    CharAnimCtrl.ca.rid.gravityScale = 10f;
                    Char3._chr3.atk = 1;
                    CharControl._char.run = true;
                    CharControl._char.combo1 = false;
                    CharControl._char.combo2 = false;
                    CharControl._char.combo3 = false;
                    CharControl._char.combo4 = false;
                    CharControl._char.combo5 = false;
                    CharControl._char.combo6 = false;
                    Char3._chr3.eventAttack.SetActive(false);
                    Char3._chr3.boxSkill1.SetActive(false);
                    Char3._chr3.boxSkill2.SetActive(false);
                    Char3._chr3.boxSkill3.SetActive(false);
                    CharAnimCtrl.ca.clickDash = false;
                    CharControl._char.chkSpecial1 = false;
                    CharControl._char.chkSpecial2 = false;
                    CharControl._char.chkSpecial3 = false;
                    CharControl._char.chkattac = false;
                    CharControl._char.chkBuffShield = false;
                    CharControl._char.chkBuffDame = false;
                }
                defeatLose.SetActive(false);
                btnPause.interactable = true;
                SoundManager._sound.PlayBgMusic1();
            }
            // Shown after the revival has been applied, so the outcome of the video does not
            // affect it.
            MenuController.mc.rewardBasedVideo.Show();
        }
    }

    /// <summary>
    /// Restores normal time only when stateGame is already Begin. BtnResume sets that state before
    /// calling this.
    /// </summary>
    public void BeginState()
    {
        if (stateGame == StateGame.Begin)
        {
            Time.timeScale = 1;
        }
    }

    /// <summary>
    /// Freezes scaled time only when stateGame is already Pause. This also stops ItemSupports and
    /// any WaitForSeconds, including the scene-load delay.
    /// </summary>
    public void PauseState()
    {
        if (stateGame == StateGame.Pause)
        {
            Time.timeScale = 0;
        }
    }




    /// <summary>
    /// Holds the loaded scene for three seconds of scaled time before activating it, which is why
    /// every caller of Load sets timeScale to 1 first.
    /// </summary>
    IEnumerator DelayLoadScene()
    {
        yield return new WaitForSeconds(3);
        async.allowSceneActivation = true;
    }
}
