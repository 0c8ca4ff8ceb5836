/*
 * The parts every hero shares: the attack counter atk, which starts at 1, and its hitboxes.
 * EndEventAttack turns the attack box off and clears the attack and combo state.
 */
using UnityEngine;

public class CharBase : MonoBehaviour
{
    public Animator allAnim;
    public int atk = 1;
    public GameObject levelUp, eventAttack, boxSkill1, boxSkill2, boxSkill3;

    public virtual GameObject AttackBox()
    {
        return eventAttack;
    }

    public virtual void EndEventAttack()
    {
        eventAttack.SetActive(false);
        CharControl._char.chkattac = false;
        CharAnimCtrl.ca.SetCombo(0);
    }
}
