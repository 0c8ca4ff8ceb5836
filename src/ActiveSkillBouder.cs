/*
 * A slot for one active skill. Display writes "Lv." plus the level of
 * WaveController.activeSkills[index]. Select plays a click and makes this slot the panel's current
 * one before the panel shows its info.
 */
using UnityEngine;
using UnityEngine.UI;

public class ActiveSkillBouder : MonoBehaviour
{
    public int index;
    public Image displayImg;
    public Text levelText;

    public void Display()
    {
        levelText.text = "Lv." + WaveController.activeSkills[index].level;
    }

    public void Select()
    {
        SoundController.instance.PlaySound(SoundController.soundGame.buttonclick);
        MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.asbcurrent = this;
        MenuController.mc.InventoryPanel.specialAndActiveSkillPanel.DisplayInfo();
    }
}
