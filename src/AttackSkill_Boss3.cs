/*
 * Resolves a boss skill hit on the player, triggered when a collider with a player tag enters this
 * 2D trigger, and deals 1680 damage scaled by two reduction factors. Health then selects either
 * the death sequence, which stops movement, plays the type's die clip and notifies SpawnEnemyCtrl,
 * or the hurt sequence, with a hit clip, EndEventAttack, knockback and effects. Character state
 * comes from static instances on CharControl, CharAnimCtrl, Char1 to Char3, GameControler and
 * SpawnEnemyCtrl, which are assumed to be set before the trigger fires.
 */
using UnityEngine;

public class AttackSkill_Boss3 : MonoBehaviour
{
    /// <summary>
    /// Unity invokes this for each collider entering the trigger; colliders with other tags do
    /// nothing.
    /// </summary>
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag.Equals("Char1") || collision.gameObject.tag == "Char2" || collision.gameObject.tag == "Char3")
        {
            // A true clickDash flag makes the character immune to this hit.
            if (CharAnimCtrl.ca.clickDash == false)
            {
                // Damage is 1680 multiplied by both factors; with both at 1, health loses exactly
                // 1680.
                CharControl._char.currentHealth = CharControl._char.currentHealth - (1680 * CharControl._char.reductionDame*CharControl._char.reducetionDameItemSp);
                // A health value at or below 0 runs death handling; any positive value goes to the
                // hurt check instead.
                if (CharControl._char.currentHealth <= 0)
                {
                    if (CharControl._char.typeChar == 1)
                    {
                        CharAnimCtrl.ca.rid.velocity = Vector2.zero;
                        Char1._chr1.allAnim.Play("Char1Die");
                        // Gravity is removed and velocity cleared so the body does not move during
                        // the die clip.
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
                        // When numberCheck equals 1, the third type's revival flag is raised
                        // before CharDie is called.
                        if (SpawnEnemyCtrl.sec.numberCheck == 1)
                        {
                            SpawnEnemyCtrl.sec.chkRevival_Char3 = true;
                        }
                        SpawnEnemyCtrl.sec.CharDie();
                    }
                }
                // No hit reaction plays while a special or buff flag is active, even though health
                // was reduced.
                if (CharControl._char.currentHealth > 0 && CharControl._char.chkSpecial1 == false && CharControl._char.chkSpecial2 == false && CharControl._char.chkSpecial3 == false && CharControl._char.chkBuffShield == false && CharControl._char.chkBuffDame == false && CharAnimCtrl.ca.clickDash == false && CharControl._char.chkBuffDame == false && CharControl._char.chkBuffShield == false)
                {
                    CharAnimCtrl.ca.chkCollision = true;
                    // Each character type plays its own hit clip and ends its attack in progress.
                    if (CharControl._char.typeChar == 1)
                    {
                        CharControl._char.allAnim.Play("collisionChar1");
                        Char1._chr1.EndEventAttack();
                    }
                    if (CharControl._char.typeChar == 2)
                    {
                        CharControl._char.allAnim.Play("collisionChar2");
                        Char2._chr2.EndEventAttack();
                    }
                    if (CharControl._char.typeChar == 3)
                    {
                        CharControl._char.allAnim.Play("collisionChar3");
                        Char3._chr3.EndEventAttack();
                    }
                    // Knockback sets x velocity to 15 when chkFace is true and -15 otherwise;
                    // several non-null references just write the same value again.
                    if (Char1._chr1 != null)
                    {
                        if (CharAnimCtrl.ca.chkFace == true)
                        {
                            CharAnimCtrl.ca.rid.velocity = new Vector2(15f, 0);
                        }
                        if (CharAnimCtrl.ca.chkFace == false)
                        {
                            CharAnimCtrl.ca.rid.velocity = new Vector2(-15f, 0);
                        }
                    }
                    if (Char2._chr2 != null)
                    {
                        // An invisible Char2 keeps its current velocity here.
                        if (CharAnimCtrl.ca.chkFace == true && Char2._chr2.chkInvisible == false)
                        {
                            CharAnimCtrl.ca.rid.velocity = new Vector2(15f, 0);
                        }
                        if (CharAnimCtrl.ca.chkFace == false && Char2._chr2.chkInvisible == false)
                        {
                            CharAnimCtrl.ca.rid.velocity = new Vector2(-15f, 0);
                        }
                    }
                    if (Char3._chr3 != null)
                    {
                        if (CharAnimCtrl.ca.chkFace == true)
                        {
                            CharAnimCtrl.ca.rid.velocity = new Vector2(15f, 0);
                        }
                        if (CharAnimCtrl.ca.chkFace == false)
                        {
                            CharAnimCtrl.ca.rid.velocity = new Vector2(-15f, 0);
                        }
                    }
                    // The blood effect is turned on only if it is off, so repeated hits do not
                    // restart it.
                    if (GameControler._gc.bloodEf.gameObject.activeSelf == false)
                    {
                        GameControler._gc.bloodEf.SetActive(true);
                    }
                    // The hit effect is placed at the character before activation, but only when
                    // it is not already showing.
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
