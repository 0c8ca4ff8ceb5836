/*
 * Applies contact damage from the fifth mini boss to whichever of the three player characters
 * enters this trigger, unless the player is in a special move or a dash. When either anti-damage
 * flag is on, damage also goes back to the linked MiniBoss5's health slider. If that slider
 * reaches zero, the boss is killed and its exp is awarded. The player's remaining health then
 * selects either the death sequence for the current character type or the hit feedback effects.
 */
using UnityEngine;
public class BoxMiniBoss5 : MonoBehaviour
{
    public MiniBoss5 heal;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the three player character tags react, and any other collider is ignored.
        if (collision.gameObject.tag == "Char1" || collision.gameObject.tag == "Char2" || collision.gameObject.tag == "Char3")
        {
            // Nothing is dealt either way while any of the three special flags or the dash flag is
            // set.
            if (CharControl._char.chkSpecial1 == false && CharControl._char.chkSpecial2 == false && CharControl._char.chkSpecial3 == false && CharAnimCtrl.ca.clickDash == false)
            {
                if (CharControl._char.chkAntiDame_Char3 == false)
                {
                    // Worked example: with lv 2 and both reduction factors at 1, the player loses
                    // 140 × 2 = 280 health. Only Char3's anti-damage state skips this, so with
                    // just the global flag on, the player still takes the hit.
                    CharControl._char.currentHealth -= 140 * SpawnController._spCtrl.lv * CharControl._char.reductionDame * CharControl._char.reducetionDameItemSp;
                }
                if (GameControler._gc.chkantiDame == true || CharControl._char.chkAntiDame_Char3 == true)
                {
                    // Uses the same 140 × lv base, scaled by the two anti-damage factors, against
                    // the boss slider.
                    heal.healthMnBo5.value -= 140 * SpawnController._spCtrl.lv * CharControl._char.reductionDame * GameControler._gc.antiDame * CharControl._char.antiame_Char3;
                }
                if (heal.healthMnBo5.value <= 0 && (GameControler._gc.chkantiDame == true || CharControl._char.chkAntiDame_Char3 == true))
                {
                    heal.Die();
                    MutilKill._mtk.Combo();
                    WaveController.charinfos[DataString.currentChar].exp += heal.exp;
                }
                if (CharControl._char.currentHealth <= 0)
                {
                    // Each character type stops the body, zeroes gravity, disables its box and
                    // plays its own die animation before CharDie.
                    if (CharControl._char.typeChar == 1)
                    {
                        CharAnimCtrl.ca.rid.velocity = Vector2.zero;
                        Char1._chr1.allAnim.Play("Char1Die");
                        CharAnimCtrl.ca.rid.gravityScale = 0;
                        CharControl._char.boxCharacter.enabled = false;
                        SpawnEnemyCtrl.sec.CharDie();
                    }
                    if (CharControl._char.typeChar == 2)
                    {
                        CharAnimCtrl.ca.rid.velocity = Vector2.zero;
                        Char2._chr2.allAnim.Play("Char2Die");
                        CharAnimCtrl.ca.rid.gravityScale = 0;
                        CharControl._char.boxCharacter.enabled = false;
                        SpawnEnemyCtrl.sec.CharDie();
                    }
                    if (CharControl._char.typeChar == 3)
                    {
                        CharAnimCtrl.ca.rid.velocity = Vector2.zero;
                        Char3._chr3.allAnim.Play("Char3Die");
                        CharAnimCtrl.ca.rid.gravityScale = 0;
                        CharControl._char.boxCharacter.enabled = false;
                        // Char3 gets the revival flag only when numberCheck equals 1, and the flag
                        // is set before CharDie is called.
                        if (SpawnEnemyCtrl.sec.numberCheck == 1)
                        {
                            SpawnEnemyCtrl.sec.chkRevival_Char3 = true;
                        }
                        SpawnEnemyCtrl.sec.CharDie();
                    }
                }
                if (CharControl._char.currentHealth > 0 && CharControl._char.chkAntiDame_Char3 == false)
                {
                    if (GameControler._gc.bloodEf.gameObject.activeSelf == false)
                    {
                        GameControler._gc.bloodEf.SetActive(true);
                    }
                    // The hit marker is moved to the player before it is activated, and one that
                    // is already active is left where it is.
                    if (CharAnimCtrl.ca.collision_Char.gameObject.activeSelf == false)
                    {
                        CharAnimCtrl.ca.collision_Char.transform.position = CharControl._char.transform.position;
                        CharAnimCtrl.ca.collision_Char.SetActive(true);
                    }
                }
            }
        }
    }
}
