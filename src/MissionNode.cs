/*
 * Sets up one map node whose GameObject name is its one-based mission number, choosing its icon,
 * lock overlay and raid button from WaveController.missions. Taps on the node set static
 * MenuController mode and mission fields before asking the mission info panel to display.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionNode : MonoBehaviour
{
    public Image myImg;
    public GameObject Raid;
    public Text namemissionText;
    public GameObject lockmissionObj;
    int index;
    public void Start()
    {
        namemissionText.text = gameObject.name;
        // A node named "20" gets index 19, one of the boss slots below; a non-numeric name makes
        // int.Parse throw.
        index =int.Parse( gameObject.name)-1;
        // Any unlock value other than 1, including the -1 that SelectMode treats as not yet
        // available, shows the lock overlay and hides the raid button.
        if (WaveController.missions[index].unlock != 1)
        {
            if(index!= 19 && index!= 39 && index!= 59 && index!= 79)
            {
                if (WaveController.missions[index].miniboss == 0)
                    myImg.sprite = MenuController.mc.missionunlockSp;
                else
                    myImg.sprite = MenuController.mc.missionminibossunlockSp;
            }
            else
            {
                myImg.sprite = MenuController.mc.bossSp;
            }
           
            lockmissionObj.SetActive(true);
            if(Raid != null)
                Raid.SetActive(false);
        }
        else
        {
            lockmissionObj.SetActive(false);

            if (index != 19 && index != 39 && index != 59 && index != 79)
            {
                if (WaveController.missions[index].miniboss == 0)
                {
                    // first == 0 keeps the unlocked icon; other values show the pass icon.
                    if (WaveController.missions[index].first == 0)
                        myImg.sprite = MenuController.mc.missionunlockSp;
                    else
                        myImg.sprite = MenuController.mc.missionpassSp;
                }
                else
                {
                    if (WaveController.missions[index].first == 0)
                        myImg.sprite = MenuController.mc.missionminibossunlockSp;
                    else
                        myImg.sprite = MenuController.mc.misionminibosspassSp;
                }
            }
            else
            {
                myImg.sprite = MenuController.mc.bossSp;
            }

            if (Raid != null)
            {
                // The raid button shows only when missionpass exceeds this index; missionpass 5
                // shows it on indices 0–4.
                if (DataString.missionpass > index)
                {
                    Raid.SetActive(true);
                }
                else
                {
                    Raid.SetActive(false);
                }
            }
        }

        // Parents the shared selection effect to the node for MenuController.currentMission, so
        // that node starts highlighted.
        if (MenuController.currentMission == index)
        {
            MenuController.mc.selectmissionEffect.transform.parent = gameObject.transform;
            MenuController.mc.selectmissionEffect.transform.localPosition = new Vector3(0, 0, -0.5f);
        }
      
    }
    public void SelectMode()
    {
        // Only unlock == 1 opens the campaign panel; -1 shows a warning unless one is already
        // visible, and other values do nothing.
        if (WaveController.missions[index].unlock == 1)
        {
            SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
            MenuController.mode = 1;
            MenuController.currentMission = index;
            MenuController.mc.missioninfoPanel.DisplayCampainMode();
            MenuController.mc.selectmissionEffect.transform.parent = gameObject.transform;
            MenuController.mc.selectmissionEffect.transform.localPosition = new Vector3(0, 0, -0.5f);
        }
        else if (WaveController.missions[index].unlock == -1 && !MenuController.mc.warningCanvas.activeSelf)
        {
            MenuController.mc.DisplayWarningText(transform.position, "Comming Soon");
        }
    }

    /// <summary>
    /// DisplayRaidMode reads currentMissionRaid, so mode and index must be set first.
    /// </summary>
    public void SelectRaidMode(int _index)
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mode = 3;
        MenuController.currentMissionRaid = _index;
        MenuController.mc.missioninfoPanel.DisplayRaidMode();
    }

}
