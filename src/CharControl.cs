/*
 * Holds the active hero's stats and state flags, which other scripts read and set through _char.
 * Start derives the stats from the hero's charinfos entry and its selected items, then plays the
 * idle animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharControl : MonoBehaviour
{
    public static CharControl _char;
    public int typeChar;
    public float totalHealth, currentHealth;
    public float dameChar, critRate, critHit;
    public float dameinvisible = 1, damebuff_Char = 1, creaseDameItemSp = 1;
    public float reductionDame = 1, reducetionDameItemSp = 1, antiame_Char3 = 1;
    public bool run, combo1, combo2, combo3, combo4, combo5, combo6, chkattac;
    public bool chkSpecial1, chkSpecial2, chkSpecial3, chkBuffShield, chkBuffDame, chkAntiDame_Char3;
    public BoxCollider2D boxCharacter;
    public Animator allAnim;

    void Awake()
    {
        _char = this;
    }

    void Start()
    {
        CharInfo info = WaveController.charinfos[DataString.currentChar];
        List<Item> items = WaveController.liecs[DataString.currentChar].itemSelectedChar;
        // Item 0's damage counts at 80%; for example, a base of 100 plus an item with 50 gives
        // 140. Item 1's HP counts at 50%, and the whole sum is then scaled by addHpStart.
        dameChar = (float)(info.damage + items[0].damage * 80 / 100);
        totalHealth = (float)(info.hp + items[1].HP * 50 / 100) * GameControler._gc.addHpStart;
        currentHealth = totalHealth;
        // Crit values take item 0 at 50% and items 1 and 2 at 20% each, so the selected list needs
        // at least three entries.
        critHit = (float)(info.crithit + items[0].crithit * 50 / 100 + items[1].crithit * 20 / 100 + items[2].crithit * 20 / 100);
        critRate = (float)(info.critrate + items[0].critrate * 50 / 100 + items[1].critrate * 20 / 100 + items[2].critrate * 20 / 100);
        allAnim.Play("IdleChar" + typeChar);
    }
}
