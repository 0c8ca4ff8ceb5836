/*
 * Drives the first mini boss. Each frame it senses the player with short and long linecasts and
 * walks toward them, and it attacks on a 3 second cycle when the player is close. Its trigger
 * turns each player hit or skill tag into damage on a health slider. Movement and facing run from
 * Update through RayCastMiniBos1, which reads the four sight flags refreshed by
 * DellayRaycasMnBoss1. checkAt is shared between the attack coroutines and the movement code and
 * freezes walking and turning while an attack plays. At zero health Die plays the death animation
 * and deactivates the object, and OnDisable then resets the flags and the scaled slider maximum
 * for reuse.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
public class MiniBoss1 : MiniBossControl
{
    /// <summary>
    /// Origin of all linecasts. The End points mark the far range used for approach, and the Atk
    /// points mark the near range used for attacking.
    /// </summary>
    public Transform sightStart;
    public Transform sightEndLeft;
    public Transform sightEndRight;
    public Transform sightAtkLeft;
    public Transform sightAtkRight;
    /// <summary>
    /// Set when the far left or right linecast hits the Character layer, and they make the boss
    /// walk toward that side.
    /// </summary>
    public bool stoppedLeft;
    public bool stoppedRight;
    /// <summary>
    /// Set when the near linecast on that side hits. They stop walking, set facing and allow the
    /// attack cycle to fire.
    /// </summary>
    public bool chkAtLeft;
    public bool chkAtRight;
    [Header("-----Value Hit------")]
    public GameObject nbHit;
    public GameObject healthMiniBoss1;
    public GameObject effMiniBoss1;
    /// <summary>
    /// Attack hitbox, enabled 0.6 s after an attack starts and disabled when the attack animation
    /// ends or the boss dies.
    /// </summary>
    public PolygonCollider2D boxAttack;
    public Transform spawnHit;
    public Slider healthMnBo1;
    /// <summary>
    /// True while an attack is running, and it blocks walking and turning until DellayAnimMnBoss1
    /// clears it.
    /// </summary>
    public bool checkAt = false;
    /// <summary>
    /// Set when the ice skill hits, and cleared only if the boss survives the delayed ice damage.
    /// </summary>
    public bool checkIce;
    private Spine.Skeleton skeleton;
    private void OnEnable()
    {
        // Scales the slider's base maximum by the mission's miniboss level, e.g. 1000 × 3 = 3000,
        // and fills it. OnDisable divides by the same level so pooled reuse does not compound the
        // scaling, which holds only if the current mission does not change in between.
        healthMnBo1.maxValue *= WaveController.missions[MenuController.currentMission].levelminiboss;
        healthMnBo1.value = healthMnBo1.maxValue;
        // Both coroutines stop when the object is deactivated and are started again here on each
        // activation.
        StartCoroutine(DellayAtMnBoss1());
        StartCoroutine(DellayHeatl());
        // Starts disabled so an attack can hurt only after DellayBoxAt enables the hitbox.
        boxAttack.enabled = false;

    }

    public void OnDisable()
    {
        // Resets this object for pooled reuse and releases SpawnEnemyCtrl's chkMiniBoss1 flag, and
        // the slider division mirrors OnEnable.
        animMiniBoss.ClearState();
        healthMnBo1.maxValue /= WaveController.missions[MenuController.currentMission].levelminiboss;
        healthMiniBoss1.SetActive(false);
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        SpawnEnemyCtrl.sec.chkMiniBoss1 = false;
    }

    public override void Start()
    {
        base.Start();
        // The reward is five times the exp of enemy entry 8, and speed moves the boss 1.5 units
        // per second in MoveMnBoss1.
        exp = WaveController.enemys[8].exp * 5;
        speed = 1.5f;
    }

    IEnumerator DellayHeatl()
    {
        // The health bar and effect appear 1.5 s after activation.
        yield return new WaitForSeconds(1.5f);
        effMiniBoss1.SetActive(true);
        healthMiniBoss1.SetActive(true);

    }

    public override void Update()
    {
        base.Update();
        // Runs after the base update each frame and re-reads the linecasts before deciding whether
        // to walk, turn or idle.
        RayCastMiniBos1();

    }

    private void RayCastMiniBos1()
    {
        // Sensing is refreshed first so the decisions below use this frame's flags.
        DellayRaycasMnBoss1();
        if (stoppedLeft == true || stoppedRight == true)
        {
            // Walks only when the player is seen far but not near, no attack runs and the boss is
            // not dying. Walk replaces only the idle animation, so the entrance animation is not
            // cut.
            if (chkAtLeft == false && chkAtRight == false && checkAt == false && animMiniBoss.AnimationName != "die")
            {
                if (animMiniBoss.AnimationName != adventAnimation)
                {
                    if (animMiniBoss.AnimationName == idleAnimation)
                    {
                        animMiniBoss.state.SetAnimation(0, "walk_tien", true);
                    }
                }
                MoveMnBoss1();
            }
        }
        if (chkAtLeft == true && checkAt == false && animMiniBoss.AnimationName != "die")
        {
            animMiniBoss.Skeleton.FlipX = false;
        }
        // Checked after the left case, so if both near casts hit, the boss ends up facing right.
        if (chkAtRight == true && checkAt == false && animMiniBoss.AnimationName != "die")
        {
            animMiniBoss.Skeleton.FlipX = true;
        }
        // Falls back from walking to idle when nothing is seen, or when the player is in attack
        // range between attacks.
        if ((stoppedLeft == false && stoppedRight == false) || ((chkAtLeft == true || chkAtRight == true) && checkAt == false))
        {
            if (animMiniBoss.AnimationName == "walk_tien")
            {
                animMiniBoss.state.SetAnimation(0, idleAnimation, true);
            }
        }
    }
    private void DellayRaycasMnBoss1()
    {
        // No sensing happens while the entrance animation plays, so all four flags keep their
        // previous values.
        if (animMiniBoss.AnimationName != adventAnimation)
        {
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // The far casts update only while neither near cast hits, so stoppedLeft and
            // stoppedRight keep their last values while the player is in attack range.
            if (chkAtLeft == false && chkAtRight == false)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // The mask has only the Character layer's bit set, so other colliders on the line
                // do not count.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }


    }
    IEnumerator DellayAtMnBoss1()
    {
        // Runs as an endless 3 second cycle in which each pass checks for an attack and then
        // starts the next pass.
        yield return new WaitForSeconds(3);
        if (chkAtLeft == true || chkAtRight == true)
        {
            // Attacks only from idle, so a walk or a running attack is not interrupted. checkAt is
            // raised first to freeze movement and facing.
            if (animMiniBoss.AnimationName == idleAnimation)
            {
                checkAt = true;

                int r = Random.Range(0, 1);
                if (r == 0)
                {
                    animMiniBoss.state.SetAnimation(0, "attack", false);
                    StartCoroutine(DellayBoxAt());
                }
                // Once the attack has been set, the current entry on track 0 gives the attack's
                // length, used as the wait before returning to idle.
                float timer = animMiniBoss.AnimationState.GetCurrent(0).Animation.duration;
                StartCoroutine(DellayAnimMnBoss1(timer));
            }

        }
        StartCoroutine(DellayAtMnBoss1());
    }

    IEnumerator DellayAnimMnBoss1(float time)
    {
        yield return new WaitForSeconds(time);

        // A dead boss keeps its die animation, and the flag and hitbox are reset either way.
        if (healthMnBo1.value > 0)
        {
            animMiniBoss.state.SetAnimation(0, idleAnimation, true);
        }
        checkAt = false;
        boxAttack.enabled = false;
    }
    IEnumerator DellayBoxAt()
    {
        // The hitbox switches on 0.6 s into the attack animation.
        yield return new WaitForSeconds(0.6f);
        boxAttack.enabled = true;
    }

    private void MoveMnBoss1()
    {
        // The exact x comparison stops movement only when the positions match. If both far flags
        // are set, the left and right steps cancel and the boss faces right.
        if (transform.position.x != CharControl._char.transform.position.x && stoppedLeft == true)
        {
            animMiniBoss.Skeleton.FlipX = false;
            transform.Translate(Vector2.left * Time.deltaTime * speed);
        }
        if (transform.position.x != CharControl._char.transform.position.x && stoppedRight == true)
        {
            animMiniBoss.Skeleton.FlipX = true;
            transform.Translate(Vector2.right * Time.deltaTime * speed);
        }
    }

    public void InEffDie()
    {
        // Takes a pooled death effect and places it at the boss before activating it.
        GameObject effDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy4Die");
        effDie.transform.position = transform.position;
        effDie.SetActive(true);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Each player tag picks the multipliers passed to AddDame. Basic contacts use 1 and 1,
        // while skills use the passive skill bonus as the second factor, with FireBall 5,
        // boxKill2Char2 2 and the rest 4. A surviving boss gets hit effects and is nudged 10 ×
        // deltaTime away from the side where the player is in attack range. Otherwise it dies,
        // adds to the combo and gives its exp to the current character.
        switch (collision.gameObject.tag)
        {
            case "Char1":
                // Health is checked after AddDame, so this same hit decides between knockback and
                // death.
                AddDame(1, 1);
                if (healthMnBo1.value > 0)
                {
                    Effect();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "Char2":
                AddDame(1, 1);
                if (healthMnBo1.value > 0)
                {
                    EffectChar2();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "Char3":
                AddDame(1, 1);
                if (healthMnBo1.value > 0)
                {
                    EffectChar2();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "boxSkill1Char2":
                // The ice skill deals no damage now, because DameIce applies it after a one second
                // delay.
                checkIce = true;
                StartCoroutine(DameIce());

                break;
            case "FireBall":
                AddDame(5f, GameControler._gc.addDameSkillPassive);
                if (healthMnBo1.value > 0)
                {
                    Effect();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "boxKill2": //skill 2 char 1
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                if (healthMnBo1.value > 0)
                {
                    Effect();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "boxKill2Char2":
                AddDame(2, GameControler._gc.addDameSkillPassive);
                if (healthMnBo1.value > 0)
                {
                    EffectChar2();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "EfSkill3Left":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                if (healthMnBo1.value > 0)
                {
                    Effect();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "EfSkill3Right":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                if (healthMnBo1.value > 0)
                {
                    Effect();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "EfSkill1_Char3":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                // Char3 skills play their effect before the health check, so it also shows on the
                // killing hit.
                EffectChar3();
                if (healthMnBo1.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "boxKill2Char3":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthMnBo1.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
            case "boxKill3_char3":
                AddDame(4f, GameControler._gc.addDameSkillPassive);
                EffectChar3();
                if (healthMnBo1.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft == true)
                        transform.Translate(Vector2.right * Time.deltaTime * 10f);
                    if (chkAtRight == true)
                        transform.Translate(Vector2.left * Time.deltaTime * 10f);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }

                break;
        }

    }
    IEnumerator DameIce()
    {
        // Idle is set without looping while the boss is frozen, and the pooled ice area is placed
        // on the boss.
        animMiniBoss.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1);
        // Stops if another hit killed the boss during the wait, so this coroutine does not call
        // Die or pay the exp again.
        if (healthMnBo1.value <= 0)
            yield break;
        AddDame(4f, GameControler._gc.addDameSkillPassive);
        if (healthMnBo1.value > 0)
        {
            animMiniBoss.state.SetAnimation(0, idleAnimation, true);
            EffectChar2();
            StartCoroutine(FlashRoutine());
            if (chkAtLeft == true)
                transform.Translate(Vector2.right * Time.deltaTime * 10f);
            if (chkAtRight == true)
                transform.Translate(Vector2.left * Time.deltaTime * 10f);
            checkIce = false;
        }
        else
        {
            Die();
            MutilKill._mtk.Combo();
            EndRoutine();
            WaveController.charinfos[DataString.currentChar].exp += exp;
        }
    }

    public void Die()
    {
        // The collider is turned off so no further hits register, and gravity is zeroed so it no
        // longer pulls the body during the death animation.
        box.enabled = false;
        rid2d.gravityScale = 0;

        animMiniBoss.state.SetAnimation(0, "die", false);
        boxAttack.enabled = false;
        effMiniBoss1.SetActive(false);
        // Deactivation after 1.5 s triggers OnDisable, which resets the boss for reuse.
        StartCoroutine(OffObject(1.5f));
    }
    IEnumerator OffObject(float timer)
    {
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }

    private void AppearText()
    {
        // Called before AddDame subtracts the hit, so this tests the health before the hit, and
        // the number still shows on the killing blow.
        if (healthMnBo1.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // The integer Random.Range overload excludes its upper bound, so the offset is -1 or 0
            // in x and 0 or 1 in y.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), spawnHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    private void AppearTextCrit()
    {
        if (healthMnBo1.value > 0)
        {
            GameObject nbCritHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            nbCritHit.transform.position = spawnHit.transform.position;
            nbCritHit.SetActive(true);
        }
    }

    private void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // Integer Random.Range gives 0 to 99, so a critRate of 25 crits on 25 of the 100 values.
        int rate = Random.Range(0, 100);
        if (rate < CharControl._char.critRate)
        {
            // The base is the character damage plus 80 percent of the equipped item's damage, with
            // integer truncation, e.g. 100 + 50 × 80 / 100 = 140. It is then multiplied by both
            // hit multipliers and every buff factor.
            CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // The crit bonus adds critHit percent, so with 140 and critHit 50 the hit becomes 140
            // + 70 = 210.
            CharControl._char.dameChar += CharControl._char.dameChar / 100 * CharControl._char.critHit;
            AppearTextCrit();
            healthMnBo1.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                // Life steal heals a fraction of the damage dealt, capped at totalHealth.
                CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
            }
        }
        else
        {
            // Same formula as the crit branch, without the percentage bonus.
            CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthMnBo1.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive == true)
            {
                CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
            }
        }
    }
}
