/*
 * Runs the inventory screen. It draws the unlocked slots from the shared WaveController.items list
 * and shows the current character's three equipped items and summed stats. It handles the buttons
 * to page, switch character, equip, sell and unlock slots, and to open the upgrade, add-effect,
 * info and shop panels. Slot i shows items[i], so each removal calls RemoveAt and then
 * DisplayAllItem to shift the later pictures down one slot. currentSlot and itemselectforChange
 * carry the selection between calls, most show actions are refused while the upgrade or add-effect
 * panel is open, and OnDisable closes both panels.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryController : MonoBehaviour
{
    /// <summary>
    /// Tab buttons, read by index together with btnhilightSp and btnnormalSp, so the three lists
    /// must line up: entry 0 is the inventory tab and entry 1 the skill tab.
    /// </summary>
    public List<Image> allBtn;
    public List<Sprite> btnhilightSp;
    public List<Sprite> btnnormalSp;

    //info
    public Image iteminfoImg;
    /// <summary>
    /// Frame around the info panel's stats; BtnShowInfoItem moves it to x -117 when stat rows are
    /// shown and to x 0 when only a description is shown.
    /// </summary>
    public Image bouderiteminfo;
    public Text damageiteminfoText;
    public Text hpiteminfoText;
    public Text crithititeminfoText;
    public Text critrateiteminfoText;
    public Text descriptioniteminfoText;
    public Text nameiteminfoText;

    /// <summary>
    /// Level labels for the three equipped pictures, in the same order as itemselectedImgs: 0 for
    /// types 0–4, 1 for type 5, 2 for type 6.
    /// </summary>
    public List<Text> levelitemselectedTexts;

    //Bouder Btn
    public GameObject BouderBtn;

    //panel
    public GameObject infoItemPanel;
    /// <summary>
    /// Stat labels for the current character; DisplayDetail fills them with base stats plus a share
    /// of each equipped item's stats.
    /// </summary>
    public Text damageText;
    public Text hpText;
    public Text crithitText;
    public Text critrateText;
    public Text nameCharText;
    /// <summary>
    /// Shows the 1-based page number, so page index 0 reads "1/6".
    /// </summary>
    public Text pageText;
    public SpecialAndActiveSkillPanel specialAndActiveSkillPanel;
    public GameObject inventoryPanel;
    /// <summary>
    /// Item that the upgrade, add-effect and info buttons act on; it can be an inventory item or an
    /// equipped item picked through ClickItemSelected, and null means nothing is selected.
    /// </summary>
    public Item itemselectforChange;
    /// <summary>
    /// One display object per character, indexed by DataString.currentChar; its count also sets the
    /// wrap-around range of BtnChangeChar.
    /// </summary>
    public List<GameObject> charDisplays;
    public Text descriptionText;

    //slot unlock
    public int numberSlotUnlock;
    /// <summary>
    /// Slot views; slot i shows WaveController.items[i], and only the first
    /// DataString.numberslotUnblock slots are filled or unlocked.
    /// </summary>
    public List<InventorySlot> inventorySlots;

    //check current item effect
    public List<GameObject> pageItem;
    /// <summary>
    /// Pictures of the three equipped items; DisplayItemSelected leaves a picture hidden when its
    /// place is empty, and BtnShowConfirmSelectItem reads that active state to tell whether
    /// equipping would replace an item.
    /// </summary>
    public List<Image> itemselectedImgs;
    public GameObject displayitemselectedImg;
    public GameObject displayitemneedselectImg;
    //índice para slot hiện tại
    public int currentSlot;
    /// <summary>
    /// Cursor for inventory slots; selectObjItemSelected is the separate cursor for equipped items,
    /// and the two are never shown together by ClickItemSelected.
    /// </summary>
    public GameObject selectObj;
    public GameObject selectObjItemSelected;

    public GameObject unlockconfirmPanel;
    public GameObject sellconfirmPanel;
    public GameObject selectconfirmPanel;

    //upg
    public UpgradeItemPanel upgradeItemPanel;

    //effect
    public AddEffectItemPanel addeffectItemPanel;

    //current page
    int currentPage;

    //Display sell confirm panel
    public Image needsellImg;
    public GameObject sliderBouder;
    public Text coinreciveText;
    public Text numberneedsellText;
    /// <summary>
    /// Payout and count for the open sell panel; BtnShowPanelSell sets them, the slider handlers
    /// update them, and BtnSellItem spends them.
    /// </summary>
    int coinrecive;
    int numberneedsell;
    public Slider slider;
    
    /// <summary>
    /// Recomputes the count to sell and the payout from the slider, e.g. slider at 3 with pricesell
    /// 20 gives 60 coins; currentSlot must still point at the stackable item that BtnShowPanelSell
    /// opened.
    /// </summary>
    public void DragSlide()
    {
        numberneedsell = (int)slider.value;
        numberneedsellText.text = "" + numberneedsell;
        coinrecive = numberneedsell * WaveController.items[currentSlot].pricesell;
        coinreciveText.text = "" + coinrecive;
    }

    /// <summary>
    /// Same calculation as DragSlide, so the count and payout shown match the slider's final value.
    /// </summary>
    public void EnDrag()
    {
        numberneedsell = (int)slider.value;
        numberneedsellText.text = "" + numberneedsell;
        coinrecive = numberneedsell * WaveController.items[currentSlot].pricesell;
        coinreciveText.text = "" + coinrecive;
    }

    /// <summary>
    /// Rebuilds the whole screen each time it is enabled, so leaving and coming back always starts
    /// on slot 0, page 0 and the inventory tab.
    /// </summary>
    private void OnEnable()
    {
        //display slot
        for (int i = 0; i < inventorySlots.Count; i++)
        {
            // Each slot is told its own list position before anything else reads it.
            inventorySlots[i].index = i;
            // Slots below the unlocked count lose their lock overlay; e.g. with 8 unlocked, slots
            // 0–7 open and 8 onward show the lock.
            if (i < DataString.numberslotUnblock)
            {
                //unblock slot
                
                inventorySlots[i].lockObj.SetActive(false);
            }
            else
            {
                inventorySlots[i].lockObj.SetActive(true);
            }
        }
        currentSlot = 0;
		currentPage = 0;

        // The slot cursor is shown only when at least one item exists, and it is parented to slot
        // 0 so it moves with that slot.
        if (WaveController.items.Count > 0)
        {
            selectObj.SetActive(true);
        }
        else
        {
            selectObj.SetActive(false);
        }
        selectObj.transform.position = inventorySlots[0].transform.position;
        selectObj.transform.parent = inventorySlots[0].transform;
        
        // Draws the page first, then the items, the equipped pictures, the character and its
        // stats, the rare effect and the tab highlight; DisplayDetail and CheckItemEffect read the
        // equipped items that DisplayItemSelected also shows.
        DisplayPage();
        DisplayAllItem();
        DisplayItemSelected();
        DisplayChar();
        DisplayDetail();
        CheckItemEffect();
        CheckHighLightBtn(0);

        //current info
        if (inventorySlots[0].haveitem == 1)
        {
            itemselectforChange = WaveController.items[0];
        }
        else itemselectforChange = null;
        selectObjItemSelected.SetActive(false);


        inventoryPanel.SetActive(true);
        BouderBtn.SetActive(true);
        nameCharText.gameObject.SetActive(true);
        specialAndActiveSkillPanel.gameObject.SetActive(false);
        // PlayerPrefs.GetInt returns 0 for a missing key, so this tutorial picture appears on the
        // first opening only and the stored 1 suppresses it afterwards.
        if (PlayerPrefs.GetInt("tut1") == 0)
        {
            MenuController.mc.tutImgs[0].gameObject.SetActive(true);
            MenuController.mc.tutImgs[0].transform.GetChild(1).gameObject.SetActive(false);
            PlayerPrefs.SetInt("tut1", 1);
        }
    }

    /// <summary>
    /// Gives button i its highlight sprite and every other button its normal sprite from the list
    /// entry of the same index.
    /// </summary>
    void CheckHighLightBtn(int i)
    {
		allBtn[i].sprite = btnhilightSp[i];
		for(int a = 0; a < allBtn.Count; a++)
		{
			if(a != i)
			{
				allBtn[a].sprite = btnnormalSp[a];
			}
		}
    }

    /// <summary>
    /// Button 0 shows the inventory panel and any other value shows the skill panel; the two panels
    /// are never active together.
    /// </summary>
    public void ChangeTab(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if (i == 0)
        {
            //inventory
            CheckHighLightBtn(0);
            inventoryPanel.SetActive(true);
            specialAndActiveSkillPanel.gameObject.SetActive(false);
        }
        else
        {
            //skill
            CheckHighLightBtn(1);
            inventoryPanel.SetActive(false);
            specialAndActiveSkillPanel.gameObject.SetActive(true);
        }
    }


    /// <summary>
    /// Moves one page with wrap-around: 0 goes forward and anything else back, so with 6 pages,
    /// next from index 5 goes to 0 and previous from 0 goes to 5; it is ignored while the upgrade
    /// or add-effect panel is open.
    /// </summary>
    public void BtnChangePage(int i)
    {
        if(!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
        {
            SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

            if (i == 0)
            {
                //next page
                if (currentPage < pageItem.Count - 1)
                {
                    currentPage++;
                }
                else currentPage = 0;
            }
            else
            {
                //previous page
                if (currentPage > 0)
                {
                    currentPage--;
                }
                else currentPage = pageItem.Count - 1;
            }
            DisplayPage();
        }
        
    }

    /// <summary>
    /// Activates the page at currentPage and deactivates all the others.
    /// </summary>
    void DisplayPage()
    {
        pageItem[currentPage].SetActive(true);
        pageText.text = (currentPage + 1) + "/6";

        for(int i = 0;i< pageItem.Count;i++)
        {
            if (i != currentPage)
            {
                pageItem[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills each unlocked slot i from items[i] and empties unlocked slots past the end of the
    /// list; because the list has no gaps, items shown after a removal shift down one slot.
    /// </summary>
    public void DisplayAllItem()
    {
        for (int i = 0; i < DataString.numberslotUnblock; i++)
        {
            if (i < WaveController.items.Count)
            {
                inventorySlots[i].haveitem = 1;
                // The sprite is found by item type and then by indexSprite within that type's
                // sprite set.
                inventorySlots[i].itemImg.sprite = WaveController.wc.itemSprites[WaveController.items[i].type].itemSprite[WaveController.items[i].indexSprite];

                // Types below 7 are equipment and show their level; types 7 and up stack and show
                // their count instead.
                if (WaveController.items[i].type < 7)
                {
                    inventorySlots[i].numberText.text = "Lv." + WaveController.items[i].level;

                }
                else
                {
                    inventorySlots[i].numberText.text = "" + WaveController.items[i].number;
                }

                //show
                inventorySlots[i].itemImg.gameObject.SetActive(true);

            }
            else
            {
                //no item

                inventorySlots[i].haveitem = 0;
                // haveitem 0 marks the slot empty for the sell, equip and selection checks.
                inventorySlots[i].itemImg.gameObject.SetActive(false);
                inventorySlots[i].itemImg.sprite = null;
            }
        }
    }

    /// <summary>
    /// Opens the next four slots, bounded by the number of slot views, and charges 29 diamonds;
    /// e.g. 8 unlocked becomes 12. The diamond check is done by BtnConfirmUnlock before calling
    /// this method.
    /// </summary>
    void UnlockSlot()
    {
        for(int i = DataString.numberslotUnblock; i < DataString.numberslotUnblock + 4; i++)
        {
            if(i < inventorySlots.Count)
            {
                inventorySlots[i].lockObj.SetActive(false);
            }
        }
        DataString.numberslotUnblock += 4;

        DataString.diamond -= 29;
        MenuController.mc.DisplayWarningText(transform.position, "SUCCESS");
        MenuController.mc.DisplayResources();

    }

    /// <summary>
    /// Selects equipped item index (0 weapon, 1 type 5, 2 type 6): the inventory cursor hides,
    /// currentSlot becomes -1 so selling and equipping are refused, and the equipped item becomes
    /// the upgrade and info target.
    /// </summary>
    public void ClickItemSelected(int index)
    {
        currentSlot = -1;
        selectObj.SetActive(false);
        selectObjItemSelected.transform.position = itemselectedImgs[index].transform.position;
        selectObjItemSelected.SetActive(true);
        itemselectforChange = WaveController.liecs[DataString.currentChar].itemSelectedChar[index];
    }

    /// <summary>
    /// Refreshes the menu's item-effect state and shows the current character display's second
    /// child only when its equipped weapon has rare 2 or higher.
    /// </summary>
    public void CheckItemEffect()
    {
        MenuController.mc.CheckEffectItem();
        if(WaveController.liecs[DataString.currentChar].itemSelectedChar[0].rare >= 2)
        {
            charDisplays[DataString.currentChar].transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            charDisplays[DataString.currentChar].transform.GetChild(1).gameObject.SetActive(false);
        }     

    }


    /// <summary>
    /// With i 0, opens the upgrade panel when no other panel is open and the target is equipment
    /// below level 12, so level 12 is the cap and gets "MAX". Any other i closes the panel and
    /// brings back the buttons and name it hid.
    /// </summary>
    public void BtnShowUpgradePanel(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if(i == 0)
        {
            //show
            if(!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
            {
                if (itemselectforChange!=null)
                {
                    //check
                    if (itemselectforChange.type < 7)
                    {
                        if (itemselectforChange.level < 12)
                        {
                            upgradeItemPanel.Display();
                            BouderBtn.SetActive(false);
                            nameCharText.gameObject.SetActive(false);
                            //tut
                            if (PlayerPrefs.GetInt("tut3") == 0)
                            {
                                MenuController.mc.tutImgs[2].gameObject.SetActive(true);
                                MenuController.mc.tutImgs[2].transform.GetChild(1).gameObject.SetActive(false);
                                PlayerPrefs.SetInt("tut3", 1);
                            }
                        }
                        else
                        {

                            MenuController.mc.DisplayWarningText(transform.position, "MAX");
                        }
                    }
                    else
                    {

                        MenuController.mc.DisplayWarningText(transform.position, "CAN NOT UPGRADE THIS ITEM");
                    }
                }
                else
                {

                    MenuController.mc.DisplayWarningText(transform.position, "SELECT ONE");
                }         
            }
        }
        else
        {
            //hide
            BouderBtn.SetActive(true);
            nameCharText.gameObject.SetActive(true);
            upgradeItemPanel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With i 0, opens the add-effect panel only for types 0–4; types 5, 6 and stackables get a
    /// warning, and any other i closes the panel.
    /// </summary>
    public void BtnShowAddEffectPanel(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if(i == 0)
        {
            //show            
            if(!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
            {
                if (itemselectforChange != null)
                {
                    if(itemselectforChange.type <= 4)
                    {
                        BouderBtn.SetActive(false);
                        addeffectItemPanel.Display();
                        nameCharText.gameObject.SetActive(false);
                    }
                    else
                    {

                        MenuController.mc.DisplayWarningText(transform.position, "CAN NOT ADD EFFECT THIS ITEM");
                    }
                }
                else
                {

                    MenuController.mc.DisplayWarningText(transform.position, "SELECT ONE");
                }


            }
        }
        else
        {
            //hide
            BouderBtn.SetActive(true);
            nameCharText.gameObject.SetActive(true);
            addeffectItemPanel.gameObject.SetActive(false);
        }
    }

    //sell
    public void BtnSellItem()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        //sell
        //currentslot: slot hien tai
        if (WaveController.items[currentSlot].type < 7)
        {
            //reset data
            inventorySlots[currentSlot].haveitem = 0;
            inventorySlots[currentSlot].itemImg.sprite = null;
            inventorySlots[currentSlot].itemImg.gameObject.SetActive(false);
           
            //delete
            WaveController.items.RemoveAt(currentSlot);

        }
        else
        {
            //material,scroll,gem
            //do dai cua mang so voi so luong can ban, nhan
            if (WaveController.items[currentSlot].number >= numberneedsell)
            {
                // The stack stays in its slot while units remain; e.g. 10 owned and 4 sold leaves
                // 6.
                WaveController.items[currentSlot].number -= numberneedsell;
                //check
                if (WaveController.items[currentSlot].number == 0)
                {
                    //reset data
                    inventorySlots[currentSlot].haveitem = 0;
                    inventorySlots[currentSlot].itemImg.sprite = null;
                    inventorySlots[currentSlot].itemImg.gameObject.SetActive(false);

                    //delete
                    WaveController.items.RemoveAt(currentSlot);
                    
                }

            }
        }    

        // Redraws after the list change and moves the cursor back to slot 0, because the old index
        // may now hold a different item or none.
        sellconfirmPanel.SetActive(false);
        DisplayAllItem();

        currentSlot = 0;
        selectObj.transform.position = inventorySlots[currentSlot].transform.position;
        selectObj.transform.parent = inventorySlots[currentSlot].transform;


        //get coin
        DataString.coin += coinrecive;
        MenuController.mc.DisplayResources();

        //current info
        if (inventorySlots[currentSlot].haveitem == 1)
        {
            itemselectforChange = WaveController.items[currentSlot];
        }
        else itemselectforChange = null;

    }

    /// <summary>
    /// Hides all three equipped pictures, then shows one per equipped entry by type: 0–4 in picture
    /// 0, 5 in picture 1, 6 in picture 2. Entries of type -1 or other types leave their picture
    /// hidden.
    /// </summary>
    public void DisplayItemSelected()
    {
        itemselectedImgs[0].gameObject.SetActive(false);
        itemselectedImgs[1].gameObject.SetActive(false);
        itemselectedImgs[2].gameObject.SetActive(false);
        
        //current char
        for(int i = 0;i< WaveController.liecs[DataString.currentChar].itemSelectedChar.Count;i++)
        {
            if(WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type <= 4 && WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type != -1)
            {
                itemselectedImgs[0].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
                levelitemselectedTexts[0].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
                itemselectedImgs[0].gameObject.SetActive(true);
            }
            else if(WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type == 5 && WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type != -1)
            {
                itemselectedImgs[1].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
                levelitemselectedTexts[1].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
                itemselectedImgs[1].gameObject.SetActive(true);
            }
            else if(WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type == 6 && WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type != -1)
            {
                itemselectedImgs[2].sprite = WaveController.wc.itemSprites[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].type].itemSprite[WaveController.liecs[DataString.currentChar].itemSelectedChar[i].indexSprite];
                levelitemselectedTexts[2].text = "Lv." + WaveController.liecs[DataString.currentChar].itemSelectedChar[i].level;
                itemselectedImgs[2].gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// With i 0, opens the equip confirmation for the slot item after a chain of checks, each with
    /// its own warning. The slot must be an inventory slot, no upgrade or add-effect panel may be
    /// open, the list must be non-empty, the item must be equipment, and the slot must be filled.
    /// </summary>
    public void BtnShowConfirmSelectItem(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if(i == 0)
        {
            //show
            if(currentSlot != -1)
            {
                if(!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
                {
                    if(WaveController.items.Count > 0)
                    {
                        if (inventorySlots[currentSlot].haveitem == 0 || WaveController.items[currentSlot].type < 7)
                        {
                            //check have item
                            if (inventorySlots[currentSlot].haveitem == 1)
                            {
                                // A weapon can only be equipped when its type equals the current
                                // character index; e.g. character 2 can equip type 2 only.
                                if (WaveController.items[currentSlot].type <= 4 && DataString.currentChar == WaveController.items[currentSlot].type)
                                {
                                    //check char have item
                                    if(itemselectedImgs[0].gameObject.activeSelf)
                                    {
                                        descriptionText.text = "DO YOU WANT TO CHANGE EQUIPMENT. CURRENT EQUIPMENT WILL BE DESTROY AND REPLACE BY NEW EQUIPMENT?";
                                        displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = itemselectedImgs[0].sprite;
                                        displayitemneedselectImg.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        descriptionText.text = "DO YOU WANT TO EQUIP THIS EQUIPMENT?";
                                        displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
                                        displayitemneedselectImg.gameObject.SetActive(false);
                                    }
                                    
                                    selectconfirmPanel.SetActive(true);
                                }

                                else if(WaveController.items[currentSlot].type <= 4 && DataString.currentChar != WaveController.items[currentSlot].type)
                                {
                                    MenuController.mc.DisplayWarningText(transform.position, "THE CHARACTER CAN NOT EQUIP THIS EQUIPMENT");
                                }

                                else if(WaveController.items[currentSlot].type == 5)
                                {
                                    //check char have item
                                    if (itemselectedImgs[1].gameObject.activeSelf)
                                    {
                                        descriptionText.text = "DO YOU WANT TO CHANGE EQUIPMENT. CURRENT EQUIPMENT WILL BE DESTROY AND REPLACE BY NEW EQUIPMENT?";
                                        displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = itemselectedImgs[1].sprite;
                                        displayitemneedselectImg.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        descriptionText.text = "DO YOU WANT TO EQUIP THIS EQUIPMENT?";
                                        displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
                                        displayitemneedselectImg.gameObject.SetActive(false);
                                    }
                                    selectconfirmPanel.SetActive(true);
                                }    
                                else if(WaveController.items[MenuController.mc.InventoryPanel.currentSlot].type == 6)
                                {
                                    //check char have item
                                    if (itemselectedImgs[2].gameObject.activeSelf)
                                    {
                                        descriptionText.text = "DO YOU WANT TO CHANGE EQUIPMENT. CURRENT EQUIPMENT WILL BE DESTROY AND REPLACE BY NEW EQUIPMENT?";
                                        displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = itemselectedImgs[2].sprite;
                                        displayitemneedselectImg.gameObject.SetActive(true);
                                    }
                                    else
                                    {
                                        descriptionText.text = "DO YOU WANT TO EQUIP THIS EQUIPMENT?";
                                        displayitemselectedImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
                                        displayitemneedselectImg.gameObject.SetActive(false);
                                    }
                                    selectconfirmPanel.SetActive(true);
                                }
                                // Runs after each filled-slot branch, including the mismatch
                                // warning, but the confirmation panel only opens in the branches
                                // that call selectconfirmPanel.SetActive(true).
                                displayitemneedselectImg.transform.GetChild(0).GetComponent<Image>().sprite = inventorySlots[currentSlot].itemImg.sprite;
                                displayitemselectedImg.gameObject.SetActive(true);
                            }
                            else
                            {
                                MenuController.mc.DisplayWarningText(transform.position, "SELECT ONE");
                            }
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, "CAN NOT EQUIP THIS ITEM");
                        }
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "SELECT ONE");
                    }               
                }
                else
                {
                    // Shown when the upgrade or add-effect panel is open.
                    MenuController.mc.DisplayWarningText(transform.position, "DON'T HAVE ITEM");
                }
            }

        }
        else
        {
            //hide
            selectconfirmPanel.SetActive(false);
        }
    }
  
    /// <summary>
    /// Equips the item at currentSlot: types 5 and 6 go to equipped places 1 and 2 and all other
    /// types to place 0. The previous entry is overwritten, not returned to the inventory, and the
    /// item is then removed from the list.
    /// </summary>
    public void BtnConfirmSelectItem()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        //1. data
        switch (WaveController.items[currentSlot].type)
        {
            case 5:
                WaveController.liecs[DataString.currentChar].itemSelectedChar[1] = WaveController.items[currentSlot];
                break;
            case 6:
                WaveController.liecs[DataString.currentChar].itemSelectedChar[2] = WaveController.items[currentSlot];
                break;         
            default:
                WaveController.liecs[DataString.currentChar].itemSelectedChar[0] = WaveController.items[currentSlot];
                break;
        }

        //reset
        inventorySlots[currentSlot].haveitem = 0;
        inventorySlots[currentSlot].itemImg.sprite = null;
        inventorySlots[currentSlot].itemImg.gameObject.SetActive(false);
        selectconfirmPanel.SetActive(false);

        WaveController.items.RemoveAt(currentSlot);

        // Stats and effect are recomputed after the equipped entry changes, and the slots are
        // redrawn after RemoveAt, so each shows the updated data.
        DisplayDetail();

        DisplayAllItem();
        DisplayItemSelected();

        //check
        CheckItemEffect();


        // The selection resets to slot 0 because the old index now holds the next item or none.
        currentSlot = 0;
        selectObj.transform.position = inventorySlots[currentSlot].transform.position;
        selectObj.transform.parent = inventorySlots[currentSlot].transform;

        if (inventorySlots[currentSlot].haveitem == 1)
        {
            itemselectforChange = WaveController.items[currentSlot];
        }
        else itemselectforChange = null;

    }

    /// <summary>
    /// With i 0, prepares the sell panel for the selected slot. Equipment pays pricesell × level ×
    /// rare, e.g. 10 × 3 × 2 = 60, with the slider hidden. Stackables show a slider from 1 to the
    /// stack size, starting at 1 unit and one unit's price.
    /// </summary>
    public void BtnShowPanelSell(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if(i == 0)
        {
            //show
            if (currentSlot != -1)
            {
                if (!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
                {
                    //have item

                    if (WaveController.items.Count > 0)
                    {
                        if (inventorySlots[currentSlot].haveitem == 1)
                        {
                            if (WaveController.items[currentSlot].type < 7)
                            {
                                //equip
                                coinrecive = WaveController.items[currentSlot].pricesell * WaveController.items[currentSlot].level * WaveController.items[currentSlot].rare;
                                coinreciveText.text = "" + coinrecive;
                                //disable
                                sliderBouder.SetActive(false);
                            }
                            else
                            {
                                //material,scroll,gem
                                slider.maxValue = WaveController.items[currentSlot].number;
                                // minValue is set to 1 before value gets that result, so the
                                // slider starts at one unit.
                                slider.value = slider.minValue = 1;
                                coinrecive = WaveController.items[currentSlot].pricesell;
                                coinreciveText.text = "" + coinrecive;
                                numberneedsell = 1;
                                numberneedsellText.text = "" + numberneedsell;
                                sliderBouder.SetActive(true);
                            }


                            needsellImg.sprite = inventorySlots[currentSlot].itemImg.sprite;
                            sellconfirmPanel.SetActive(true);
                        }
                        else
                        {
                            MenuController.mc.DisplayWarningText(transform.position, "SELECT ONE");
                        }
                    }
                    else
                    {
                        MenuController.mc.DisplayWarningText(transform.position, "DON'T HAVE ITEM");
                    }
                }
            }
            else
            {
                MenuController.mc.DisplayWarningText(transform.position, "SELECT ONE");
            }
        }
        else
        {
            sellconfirmPanel.SetActive(false);
        }
    }
    
    /// <summary>
    /// With i 0, unlocks when at least 29 diamonds are held; with fewer nothing happens and the
    /// panel stays open. Any other i just closes the panel.
    /// </summary>
    public void BtnConfirmUnlock(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if(i == 0)
        {
            //confirm
            if(DataString.diamond >= 29)
            {
                UnlockSlot();
                unlockconfirmPanel.SetActive(false);
            }
        }
        else
        {
            unlockconfirmPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the shop on its first view and disables this screen, which runs OnDisable now and the
    /// full OnEnable rebuild when the screen returns.
    /// </summary>
    public void BtnShowShop()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if(!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
        {
            MenuController.mc.ShopPanel.Display(0);
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Base stats plus a share of each equipped item's stats, with each item stat cast to int
    /// before the integer multiply and divide. Example: weapon damage 57 adds 57 × 80 / 100 = 45,
    /// helmet HP 31 adds 15, and each crit value takes 50% from the weapon and 20% each from places
    /// 1 and 2.
    /// </summary>
    public void DisplayDetail()
    {
        damageText.text = "" + (int)(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100);
        hpText.text = "" + (int)(WaveController.charinfos[DataString.currentChar].hp + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].HP / 2);
        crithitText.text = (int)(WaveController.charinfos[DataString.currentChar].crithit
            + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].crithit * 50 / 100
            + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].crithit * 20 / 100
            + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[2].crithit * 20 / 100) + "%";
        critrateText.text = (int)(WaveController.charinfos[DataString.currentChar].critrate
            + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].critrate * 50 / 100
            + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[1].critrate * 20 / 100
            + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[2].critrate * 20 / 100) + "%";
    }

    /// <summary>
    /// Hides every other character display, then shows the current one and writes its name and
    /// level.
    /// </summary>
    void DisplayChar()
    {
        for(int i = 0; i < charDisplays.Count; i++)
        {
            if(i != DataString.currentChar)
            {
                charDisplays[i].SetActive(false);
            }
        }

        nameCharText.text = WaveController.charinfos[DataString.currentChar].name + " Lv." + WaveController.charinfos[DataString.currentChar].level;
        charDisplays[DataString.currentChar].SetActive(true);
    }

    /// <summary>
    /// Closing the screen closes the upgrade and add-effect panels, so the checks that block
    /// actions while they are open start clear next time.
    /// </summary>
    private void OnDisable()
    {
        addeffectItemPanel.gameObject.SetActive(false);
        upgradeItemPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Steps DataString.currentChar with wrap-around over charDisplays, so with 5 characters next
    /// from 4 goes to 0. Only the character, equipped items, stats and effect are refreshed; the
    /// inventory slots, currentSlot and itemselectforChange stay as they were.
    /// </summary>
    public void BtnChangeChar(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if(i == 0)
        {
            //next
            if(DataString.currentChar < charDisplays.Count - 1)
            {
                DataString.currentChar++;
            }
            else DataString.currentChar = 0;
        }
        else
        {
            //previous
            if(DataString.currentChar > 0)
            {
                DataString.currentChar--;
            }
            else DataString.currentChar = charDisplays.Count - 1;
        }

        //setup
        DisplayChar();
        DisplayItemSelected();
        DisplayDetail();
        CheckItemEffect();
    }
    
    /// <summary>
    /// With i 0, fills the info panel for itemselectforChange, showing only the stat rows that
    /// apply to its type. Types 0–4 show damage and crit, 5 shows HP and crit, and 6 shows crit
    /// only. Types 7 and up hide all stats, center the frame and show a description.
    /// </summary>
    public void BtnShowInfoItem(int i)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);

        if (i == 0)
        {
            //show
            if(!addeffectItemPanel.gameObject.activeSelf && !upgradeItemPanel.gameObject.activeSelf)
            {
                if (itemselectforChange != null)
                {
                    if (itemselectforChange.type <= 4)
                    {
                        damageiteminfoText.gameObject.SetActive(true);
                        hpiteminfoText.gameObject.SetActive(false);
                        crithititeminfoText.gameObject.SetActive(true);
                        critrateiteminfoText.gameObject.SetActive(true);
                        descriptioniteminfoText.gameObject.SetActive(false);

                        bouderiteminfo.GetComponent<RectTransform>().localPosition = new Vector2(-117, bouderiteminfo.GetComponent<RectTransform>().localPosition.y);
                    }
                    else if (itemselectforChange.type == 5)
                    {
                        //helmet
                        damageiteminfoText.gameObject.SetActive(false);
                        hpiteminfoText.gameObject.SetActive(true);
                        crithititeminfoText.gameObject.SetActive(true);
                        critrateiteminfoText.gameObject.SetActive(true);
                        descriptioniteminfoText.gameObject.SetActive(false);

                        bouderiteminfo.GetComponent<RectTransform>().localPosition = new Vector2(-117, bouderiteminfo.GetComponent<RectTransform>().localPosition.y);
                    }

                    else if (itemselectforChange.type == 6)
                    {   
                        
                        damageiteminfoText.gameObject.SetActive(false);
                        hpiteminfoText.gameObject.SetActive(false);
                        crithititeminfoText.gameObject.SetActive(true);
                        critrateiteminfoText.gameObject.SetActive(true);
                        descriptioniteminfoText.gameObject.SetActive(false);

                        bouderiteminfo.GetComponent<RectTransform>().localPosition = new Vector2(-117, bouderiteminfo.GetComponent<RectTransform>().localPosition.y);
                    }
                    else
                    {
                        damageiteminfoText.gameObject.SetActive(false);
                        hpiteminfoText.gameObject.SetActive(false);
                        crithititeminfoText.gameObject.SetActive(false);
                        critrateiteminfoText.gameObject.SetActive(false);
                        bouderiteminfo.GetComponent<RectTransform>().localPosition = new Vector2(0, bouderiteminfo.GetComponent<RectTransform>().localPosition.y);

                        //material,scroll,gem
                        if (itemselectforChange.type == 7)
                        {
                            descriptioniteminfoText.text = "You can use Material to upgrade level of your equipment";
                        }
                        else if (itemselectforChange.type == 8)
                        {
                            descriptioniteminfoText.text = "You can use Scroll to add effect into your equipment";
                        }
                        else if (itemselectforChange.type == 9)
                        {
                            descriptioniteminfoText.text = "You can use Gem to upgrade rare of your equipment";
                        }

                        descriptioniteminfoText.gameObject.SetActive(true);
                    }

                    // Every stat label is filled even when hidden, so the panel holds current
                    // values whatever type is selected.
                    damageiteminfoText.text = "" + (int)itemselectforChange.damage;
                    hpiteminfoText.text = "" + (int)itemselectforChange.HP;
                    crithititeminfoText.text = (int)itemselectforChange.crithit + "%";
                    critrateiteminfoText.text = (int)itemselectforChange.critrate + "%";
                    iteminfoImg.sprite = WaveController.wc.itemSprites[itemselectforChange.type].itemSprite[itemselectforChange.indexSprite];
                    nameiteminfoText.text = itemselectforChange.name;

                    infoItemPanel.SetActive(true);
                }
                else
                {
                    MenuController.mc.DisplayWarningText(transform.position, "SELECT ONE");
                }
            }
        }
        else
        {
            //hide
            infoItemPanel.SetActive(false);
        }
    }
}
