/*
 * Turns the player's buttons into hero actions. Each action first checks Busy, and Dash, the
 * skills and the buffs also need their cooldown button to be full. An action sets CharControl
 * flags and plays an animation named after the action and typeChar. It then starts a coroutine
 * that clears those flags after a fixed time and returns to Idle. Update refills the cooldown
 * images and sets the walking velocity. Hero and Pick choose by CharControl.typeChar, so the
 * matching Char1, Char2 or Char3 must already have woken.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharAnimCtrl : MonoBehaviour
{
    public static CharAnimCtrl ca;
    public Rigidbody2D rid;
    public bool chkFace = true;
    /// <summary>
    /// Move stores its argument here. Update multiplies the hero's speed by it, and Idle picks
    /// RunChar whenever it is nonzero.
    /// </summary>
    public int dir;
    public bool clickDash, chkCollision;
    public GameObject collision_Char;
    public GameObject ghost;
    public Image buffDame, buffShield, isSkill1;
    public Image buffDame_Char2, isSkill3_Char2, buffShield_Char2;
    public Image buffDame_Char3, buffShield_Char3, isSkill3_Char3;
    public float attackTime = 0.3f, skillTime = 0.8f, castTime = 0.5f, dashTime = 0.2f, collisionTime = 0.3f;
    public float dashSpeed = 20f, buffTime = 10f, buffDamage = 1.5f, buffReduction = 0.5f, invisibleDamage = 2f;
    public float cdDash = 2f, cdSkill1 = 5f, cdSkill2 = 8f, cdSkill3 = 12f, cdBuff = 15f, cdSpecialChar2 = 0.85f;
    /// <summary>
    /// cooling and coolTimes are parallel lists: entry i is a button image that fills over
    /// coolTimes[i] seconds.
    /// </summary>
    List<Image> cooling = new List<Image>();
    List<float> coolTimes = new List<float>();
    float collisionTimer;

    void Awake()
    {
        ca = this;
    }

    void Update()
    {
        // The loop runs backwards so that RemoveAt does not skip the next entry. Each frame adds
        // deltaTime / (time × reductionTimeCd). For example, cdDash 2 with a factor of 1 fills 0.5
        // per second and is ready after 2 seconds.
        for (int i = cooling.Count - 1; i >= 0; i--)
        {
            cooling[i].fillAmount += Time.deltaTime / (coolTimes[i] * GameControler._gc.reductionTimeCd);
            if (cooling[i].fillAmount >= 1)
            {
                // The fill is clamped to exactly 1 so that Cool sees the button as ready, and
                // raycasts come back so the button takes taps again.
                cooling[i].fillAmount = 1;
                cooling[i].raycastTarget = true;
                cooling.RemoveAt(i);
                coolTimes.RemoveAt(i);
            }
        }
        // While chkCollision holds, velocity is left untouched for collisionTime seconds, and then
        // the flag clears itself.
        if (chkCollision)
        {
            collisionTimer += Time.deltaTime;
            if (collisionTimer >= collisionTime)
            {
                chkCollision = false;
                collisionTimer = 0;
            }
        }
        else if (!clickDash)
        {
            // During a dash the dash velocity is kept. Otherwise the hero walks at its charinfos
            // speed while a direction is held and nothing is Busy, and stands still in every other
            // case.
            rid.velocity = dir != 0 && !Busy() ? new Vector2(dir * (float)WaveController.charinfos[DataString.currentChar].speed, 0) : Vector2.zero;
        }
    }

    /// <summary>
    /// typeChar 1 and 2 get their own hero, and any other value gives Char3's instance.
    /// </summary>
    CharBase Hero()
    {
        if (CharControl._char.typeChar == 1)
        {
            return Char1._chr1;
        }
        if (CharControl._char.typeChar == 2)
        {
            return Char2._chr2;
        }
        return Char3._chr3;
    }

    /// <summary>
    /// Chooses like Hero: typeChar 1 gives char1, 2 gives char2, and anything else gives char3.
    /// </summary>
    GameObject Pick(GameObject char1, GameObject char2, GameObject char3)
    {
        return CharControl._char.typeChar == 1 ? char1 : CharControl._char.typeChar == 2 ? char2 : char3;
    }

    bool Busy()
    {
        CharControl c = CharControl._char;
        // Busy blocks new actions while any attack, skill, buff cast or dash is running, or once
        // health is zero or less.
        return c.chkattac || c.chkSpecial1 || c.chkSpecial2 || c.chkSpecial3 || c.chkBuffDame || c.chkBuffShield || clickDash || c.currentHealth <= 0;
    }

    // The button's image is its cooldown: emptied when used, it fills again and then takes taps.
    bool Cool(GameObject button, float time)
    {
        // The cooldown image is the button's first child, and a fillAmount of 1 means ready.
        Image image = button.transform.GetChild(0).GetComponent<Image>();
        if (image.fillAmount < 1)
        {
            return false;
        }
        image.fillAmount = 0;
        image.raycastTarget = false;
        cooling.Add(image);
        coolTimes.Add(time);
        return true;
    }

    IEnumerator EndAttack(CharBase hero)
    {
        yield return new WaitForSeconds(attackTime);
        // EndEventAttack turns the hitbox off and clears chkattac, which lets Busy pass the next
        // attack.
        hero.EndEventAttack();
        Idle();
    }

    IEnumerator EndDash()
    {
        yield return new WaitForSeconds(dashTime);
        // Clearing clickDash hands velocity back to Update.
        clickDash = false;
        Idle();
    }

    IEnumerator EndSkill(int i, GameObject box)
    {
        yield return new WaitForSeconds(skillTime);
        if (box != null)
        {
            box.SetActive(false);
        }
        SetSpecial(i, false);
        Idle();
    }

    IEnumerator EndInvisible()
    {
        yield return new WaitForSeconds(buffTime);
        // Invisibility lasts buffTime from the skill's start, which can outlast the skillTime
        // lock.
        Char2._chr2.chkInvisible = false;
        CharControl._char.dameinvisible = 1;
    }

    IEnumerator EndCast(bool dame)
    {
        // Only the cast lock ends here, after castTime. The buff's own effect is ended by
        // EndBuffDame or EndBuffShield after buffTime.
        yield return new WaitForSeconds(castTime);
        if (dame)
        {
            CharControl._char.chkBuffDame = false;
        }
        else
        {
            CharControl._char.chkBuffShield = false;
        }
        Idle();
    }

    IEnumerator EndBuffDame()
    {
        yield return new WaitForSeconds(buffTime);
        CharControl._char.damebuff_Char = 1;
    }

    IEnumerator EndBuffShield()
    {
        yield return new WaitForSeconds(buffTime);
        CharControl._char.chkAntiDame_Char3 = false;
        CharControl._char.reductionDame = 1;
    }

    void Idle()
    {
        // Animation names end in typeChar; for example, hero 2 moving plays "RunChar2".
        CharControl._char.allAnim.Play((dir != 0 ? "RunChar" : "IdleChar") + CharControl._char.typeChar);
    }

    public void SetCombo(int step)
    {
        // At most one combo flag is true: step 3 sets only combo3, and step 0 clears them all.
        CharControl._char.combo1 = step == 1;
        CharControl._char.combo2 = step == 2;
        CharControl._char.combo3 = step == 3;
        CharControl._char.combo4 = step == 4;
        CharControl._char.combo5 = step == 5;
        CharControl._char.combo6 = step == 6;
    }

    public void Move(int i)
    {
        // A hero with no health ignores movement.
        if (CharControl._char.currentHealth <= 0)
        {
            return;
        }
        dir = i;
        CharControl._char.run = i != 0;
        if (i != 0)
        {
            // Direction 0 leaves facing and scale as they were. Otherwise the x scale becomes i,
            // which mirrors the hero for negative values.
            chkFace = i > 0;
            CharControl._char.transform.localScale = new Vector3(i, 1, 1);
        }
        // The animation changes only when the hero is not busy. A running action returns to Idle
        // itself when it ends, and reads dir at that point.
        if (!Busy())
        {
            Idle();
        }
    }

    public void Attack()
    {
        if (Busy())
        {
            return;
        }
        CharBase hero = Hero();
        CharControl._char.chkattac = true;
        // The combo flag and the animation use atk before it advances, so atk 6 plays Attack6 and
        // the next attack is 1.
        SetCombo(hero.atk);
        hero.AttackBox().SetActive(true);
        CharControl._char.allAnim.Play("Attack" + hero.atk + "Char" + CharControl._char.typeChar);
        // atk % 6 + 1 steps through 1→2→3→4→5→6→1.
        hero.atk = hero.atk % 6 + 1;
        StartCoroutine(EndAttack(hero));
    }

    public void Dash()
    {
        GameControler gc = GameControler._gc;
        // Busy is checked first, so through short-circuiting a busy hero does not spend the
        // cooldown.
        if (Busy() || !Cool(Pick(gc.spDash, gc.spDash_Char2, gc.spDash_Char3), cdDash))
        {
            return;
        }
        clickDash = true;
        gc.numberDash += 1;
        // The push goes in the facing direction at dashSpeed. Update leaves it alone while
        // clickDash holds.
        rid.velocity = new Vector2(chkFace ? dashSpeed : -dashSpeed, 0);
        Instantiate(ghost).transform.position = CharControl._char.transform.position;
        CharControl._char.allAnim.Play("DashChar" + CharControl._char.typeChar);
        StartCoroutine(EndDash());
    }

    public void Skill1()
    {
        GameControler gc = GameControler._gc;
        Skill(1, Pick(gc.sp1, gc.sp1_Char2, gc.sp1_Char3), cdSkill1);
    }

    public void Skill2()
    {
        GameControler gc = GameControler._gc;
        Skill(2, Pick(gc.sp2, gc.sp2_Char2, gc.sp2_Char3), cdSkill2);
    }

    public void Skill3()
    {
        GameControler gc = GameControler._gc;
        Skill(3, Pick(gc.sp3, gc.sp3_Char2, gc.sp3_Char3), cdSkill3);
    }

    void Skill(int i, GameObject button, float time)
    {
        // Hero 2's skill cooldowns are scaled by cdSpecialChar2. With the defaults, Skill3's 12 s
        // becomes 12 × 0.85 = 10.2 s.
        if (Busy() || !Cool(button, CharControl._char.typeChar == 2 ? time * cdSpecialChar2 : time))
        {
            return;
        }
        CharBase hero = Hero();
        // i of 1 or 2 picks its own box, and any other value takes boxSkill3.
        GameObject box = i == 1 ? hero.boxSkill1 : i == 2 ? hero.boxSkill2 : hero.boxSkill3;
        SetSpecial(i, true);
        CharControl._char.allAnim.Play("Skill" + i + "Char" + CharControl._char.typeChar);
        if (box != null)
        {
            box.SetActive(true);
        }
        else if (hero == Char2._chr2)
        {
            Char2._chr2.chkInvisible = true;
            CharControl._char.dameinvisible = invisibleDamage;
            StartCoroutine(EndInvisible());
        }
        StartCoroutine(EndSkill(i, box));
    }

    /// <summary>
    /// Any i other than 1 or 2 sets chkSpecial3.
    /// </summary>
    void SetSpecial(int i, bool on)
    {
        if (i == 1)
        {
            CharControl._char.chkSpecial1 = on;
        }
        else if (i == 2)
        {
            CharControl._char.chkSpecial2 = on;
        }
        else
        {
            CharControl._char.chkSpecial3 = on;
        }
    }

    public void BuffDame()
    {
        GameControler gc = GameControler._gc;
        if (Busy() || !Cool(Pick(gc.spDame, gc.spDame_char2, gc.spDame_char3), cdBuff))
        {
            return;
        }
        CharControl._char.chkBuffDame = true;
        // The damage multiplier stays at buffDamage for buffTime, while the cast lock ends after
        // the shorter castTime.
        CharControl._char.damebuff_Char = buffDamage;
        CharControl._char.allAnim.Play("BuffDameChar" + CharControl._char.typeChar);
        StartCoroutine(EndCast(true));
        StartCoroutine(EndBuffDame());
    }

    public void BuffShield()
    {
        GameControler gc = GameControler._gc;
        if (Busy() || !Cool(Pick(gc.spShield, gc.spShield_char2, gc.spShield_char3), cdBuff))
        {
            return;
        }
        CharControl._char.chkBuffShield = true;
        // Hero 3's shield sets chkAntiDame_Char3 instead of lowering reductionDame. EndBuffShield
        // resets both either way.
        if (CharControl._char.typeChar == 3)
        {
            CharControl._char.chkAntiDame_Char3 = true;
        }
        else
        {
            CharControl._char.reductionDame = buffReduction;
        }
        CharControl._char.allAnim.Play("BuffShieldChar" + CharControl._char.typeChar);
        StartCoroutine(EndCast(false));
        StartCoroutine(EndBuffShield());
    }
}
