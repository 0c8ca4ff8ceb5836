/*
 * The second hero. Its attacks cycle through four hitboxes by combo step, and it carries the
 * invisibility flag that CharAnimCtrl sets.
 */
using UnityEngine;

public class Char2 : CharBase
{
    public static Char2 _chr2;
    public GameObject eventAttack2, eventAttack3, eventAttack4;
    public bool chkInvisible;

    void Awake()
    {
        _chr2 = this;
    }

    public override GameObject AttackBox()
    {
        // atk runs from 1 to 6, so (atk − 1) % 4 maps 1→0, 2→1, 3→2, 4→3, 5→0 and 6→1. For
        // example, atk 5 falls to eventAttack again and atk 6 uses eventAttack2.
        switch ((atk - 1) % 4)
        {
            case 1:
                return eventAttack2;
            case 2:
                return eventAttack3;
            case 3:
                return eventAttack4;
        }
        return eventAttack;
    }

    public override void EndEventAttack()
    {
        // All three extra boxes are turned off whichever one was used. The base call then turns
        // off eventAttack and clears the attack state.
        eventAttack2.SetActive(false);
        eventAttack3.SetActive(false);
        eventAttack4.SetActive(false);
        base.EndEventAttack();
    }
}
