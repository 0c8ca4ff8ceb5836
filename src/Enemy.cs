/*
 * An enemy that walks toward the hero, attacks him on a timed coroutine once he is within
 * attackRange, takes hits from the hero's attacks chosen by the other collider's tag, can be
 * frozen by one of them, and dies and deactivates itself after its death animation. OnEnable sets
 * its stats from the WaveController.enemys entry for its type, scaled by levelEnemy. The flags
 * dead, attacking and checkIce are shared by Update and the coroutines: while any of them is set,
 * Update neither moves nor starts an attack. The damage rule in AddDame writes its result into
 * CharControl._char.dameChar before applying it.
 */
using System.Collections;
using UnityEngine;
using Spine.Unity;

public class Enemy : EnemyController
{
    public int typeE;
    public float health, damage;
    public float attackRange = 1.5f, timeAttack = 1.5f, timeHit = 0.4f, timeIce = 1f;
    public Transform spawnHit;

    [SpineAnimation]
    public string walkAnimation, attackAnimation, dieAnimation;

    /// <summary>
    /// Update does nothing while any of these is set; Attack clears attacking at its end, DameIce
    /// clears checkIce, and only OnEnable clears dead.
    /// </summary>
    bool dead, attacking, checkIce;

    // Takes `dame` from its health; the health left.
    public virtual float Hurt(float dame)
    {
        health -= dame;
        return health;
    }

    public virtual void OnEnable()
    {
        // typeE counts from 1, so type 1 reads enemys[0]. Each stat is multiplied by levelEnemy:
        // an HP of 100 at level 3 gives 300 health.
        EnemyInfo info = WaveController.enemys[typeE - 1];
        health = info.HP * levelEnemy;
        damage = info.damage * levelEnemy;
        exp = info.exp * levelEnemy;
        // Clears the flags, so an enemy that is enabled again after Gone starts alive, idle and
        // unfrozen.
        dead = attacking = checkIce = false;
    }

    public override void Update()
    {
        base.Update();
        // Die disables boxEne, so a dying enemy also stops here, as it does while the hero is at 0
        // health.
        if (dead || attacking || checkIce || !boxEne.enabled || CharControl._char.currentHealth <= 0)
        {
            return;
        }
        Vector3 hero = CharControl._char.transform.position;
        // Flips the skeleton to face the hero when he stands to its right.
        allAnimEne.Skeleton.FlipX = hero.x > transform.position.x;
        if (Vector2.Distance(hero, transform.position) > attackRange)
        {
            if (allAnimEne.AnimationName != walkAnimation)
            {
                allAnimEne.state.SetAnimation(0, walkAnimation, true);
            }
            // Keeps its own z and steps at most speed × deltaTime toward the hero; MoveTowards
            // stops on the target instead of overshooting it.
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(hero.x, hero.y, transform.position.z), speed * Time.deltaTime);
        }
        else
        {
            // Attack sets attacking before its first yield, so Update on the next frame returns
            // early; without that flag a new attack would start every frame in range.
            StartCoroutine(Attack());
        }
    }

    IEnumerator Attack()
    {
        attacking = true;
        allAnimEne.state.SetAnimation(0, attackAnimation, false);
        // The blow lands timeHit seconds into the swing, and only if the enemy is still alive, not
        // frozen and the hero still in range: with the defaults it lands at 0.4 s.
        yield return new WaitForSeconds(timeHit);
        if (!dead && !checkIce && Vector2.Distance(CharControl._char.transform.position, transform.position) <= attackRange)
        {
            Strike();
        }
        // Waits out the rest of the cycle, so an attack lasts timeAttack in all (1.5 s by default)
        // before the next one can start.
        yield return new WaitForSeconds(timeAttack - timeHit);
        if (!dead)
        {
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
        }
        attacking = false;
    }

    public virtual void Strike()
    {
        HitChar();
    }

    // As the mini-bosses' hitboxes hurt the hero: not while he dashes or casts a special, his
    // reductions apply, and a reflecting hero sends the damage back.
    void HitChar()
    {
        // No damage at all while the hero casts any of the three specials, dashes or is already
        // dead.
        if (CharControl._char.chkSpecial1 || CharControl._char.chkSpecial2 || CharControl._char.chkSpecial3 || CharAnimCtrl.ca.clickDash || CharControl._char.currentHealth <= 0)
        {
            return;
        }
        if (!CharControl._char.chkAntiDame_Char3)
        {
            // Damage is scaled by both of the hero's reductions: 10 damage with reductionDame 0.5
            // and an item factor of 1 takes 5 health.
            CharControl._char.currentHealth -= damage * CharControl._char.reductionDame * CharControl._char.reducetionDameItemSp;
        }
        // Reflection: the enemy takes its own damage scaled by the hero's reduction and both
        // reflect factors; dying this way passes special false, so the kill is not counted as
        // special.
        if (GameControler._gc.chkantiDame || CharControl._char.chkAntiDame_Char3)
        {
            if (Hurt(damage * CharControl._char.reductionDame * GameControler._gc.antiDame * CharControl._char.antiame_Char3) <= 0)
            {
                Die(false);
            }
        }
        // Hero death: his body stops and loses gravity, the die animation plays and his hitbox is
        // switched off. A type 3 hero with numberCheck at 1 is flagged for revival before CharDie
        // is called.
        if (CharControl._char.currentHealth <= 0)
        {
            CharAnimCtrl.ca.rid.velocity = Vector2.zero;
            CharAnimCtrl.ca.rid.gravityScale = 0;
            CharControl._char.allAnim.Play("Char" + CharControl._char.typeChar + "Die");
            CharControl._char.boxCharacter.enabled = false;
            if (CharControl._char.typeChar == 3 && SpawnEnemyCtrl.sec.numberCheck == 1)
            {
                SpawnEnemyCtrl.sec.chkRevival_Char3 = true;
            }
            SpawnEnemyCtrl.sec.CharDie();
        }
        else if (!CharControl._char.chkAntiDame_Char3)
        {
            // The blood and hit effects show only when the hero actually lost health, not when the
            // type 3 reflect absorbed the blow.
            GameControler._gc.bloodEf.SetActive(true);
            CharAnimCtrl.ca.collision_Char.transform.position = CharControl._char.transform.position;
            CharAnimCtrl.ca.collision_Char.SetActive(true);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (dead)
        {
            return;
        }
        // The tag picks the multiplier passed to AddDame: contact with a hero body gives 1 with no
        // passive bonus, FireBall 5, the skill boxes 4, boxKill2Char2 2. The ice skill freezes the
        // enemy first and deals 4 after the freeze. Skill hits pass special true, and a kill made
        // by one counts toward numberSpecialKill.
        switch (collision.gameObject.tag)
        {
            case "Char1":
            case "Char2":
            case "Char3":
                AddDame(1, 1, false);
                break;
            case "FireBall":
                AddDame(5, GameControler._gc.addDameSkillPassive, true);
                break;
            case "boxKill2":
            case "EfSkill3Left":
            case "EfSkill3Right":
            case "EfSkill1_Char3":
            case "boxKill2Char3":
            case "boxKill3_char3":
                AddDame(4, GameControler._gc.addDameSkillPassive, true);
                break;
            case "boxKill2Char2":
                AddDame(2, GameControler._gc.addDameSkillPassive, true);
                break;
            case "boxSkill1Char2":
                StartCoroutine(DameIce());
                break;
        }
    }

    IEnumerator DameIce()
    {
        // While frozen, Update stops and a pending Attack will not strike; the idle animation is
        // set not to loop.
        checkIce = true;
        allAnimEne.state.SetAnimation(0, idleAnimation, false);
        GameObject ice = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        ice.transform.position = transform.position;
        ice.SetActive(true);
        yield return new WaitForSeconds(timeIce);
        checkIce = false;
        if (!dead)
        {
            // The frozen enemy takes the delayed hit only if nothing killed it during the freeze.
            AddDame(4, GameControler._gc.addDameSkillPassive, true);
        }
    }

    // The mini-bosses' damage rule, its hit number, combo, spark, flash and knockback.
    void AddDame(float dameSpecial, float dameSkillPassive, bool special)
    {
        AddSound();
        // Damage = (hero base damage + 80% of the first selected item's damage, as an integer) ×
        // each multiplier. Example: base 50 and item damage 25 give 50 + 25×80/100 = 70; a skill
        // with dameSpecial 4 and every other factor at 1 makes 280.
        CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
        // Random.Range with ints yields 0 to 99, so a critRate of 20 crits 20 times in 100.
        bool crit = Random.Range(0, 100) < CharControl._char.critRate;
        if (crit)
        {
            // A crit adds critHit percent: 280 with critHit 50 becomes 280 + 2.8×50 = 420.
            CharControl._char.dameChar += CharControl._char.dameChar / 100 * CharControl._char.critHit;
        }
        float left = Hurt(CharControl._char.dameChar);
        if (GameControler._gc.chkAddHpPssive)
        {
            // Lifesteal heals a share of the damage dealt, capped at totalHealth.
            CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
        }
        GameObject number = ObjectPooler.sharedInstance.GetPooledObject(crit ? "NumBerCritHit" : "NumBerHit");
        number.transform.position = spawnHit.position;
        number.SetActive(true);
        MutilKill._mtk.Combo();
        // Only a surviving enemy gets the hero-type effect, the flash and the knockback; otherwise
        // it dies.
        if (left > 0)
        {
            if (CharControl._char.typeChar == 1)
            {
                Effect();
            }
            else if (CharControl._char.typeChar == 2)
            {
                EffectChar2();
            }
            else
            {
                EffectChar3();
            }
            StartCoroutine(FlashRoutine());
            // Knocked away from the hero by 10 × deltaTime units along x.
            transform.Translate((CharControl._char.transform.position.x < transform.position.x ? Vector2.right : Vector2.left) * Time.deltaTime * 10f);
        }
        else
        {
            Die(special);
        }
    }

    void Die(bool special)
    {
        // Setting dead first blocks any further trigger hits and AI; with boxEne off, Update also
        // returns early.
        dead = true;
        boxEne.enabled = false;
        rid2d.gravityScale = 0;
        allAnimEne.state.SetAnimation(0, dieAnimation, false);
        EndRoutine();
        // The kill's exp goes to the current character.
        WaveController.charinfos[DataString.currentChar].exp += exp;
        if (special)
        {
            GameControler._gc.numberSpecialKill++;
        }
        // Deactivates only after the length of the death animation just set on track 0.
        StartCoroutine(Gone(allAnimEne.AnimationState.GetCurrent(0).Animation.Duration));
    }

    IEnumerator Gone(float time)
    {
        yield return new WaitForSeconds(time);
        // Deactivated rather than destroyed, so OnEnable resets the enemy when it is enabled
        // again.
        gameObject.SetActive(false);
    }
}
