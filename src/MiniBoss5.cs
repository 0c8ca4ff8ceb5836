/*
 * Controls one mini-boss enemy. OnEnable scales its health slider by the current mission's
 * mini-boss level and starts delayed coroutines for the health bar, the appear sound and an
 * attack-decision loop that restarts itself. Every frame, line casts against the "Character" layer
 * set the sight flags, and Spine animations are switched to walk toward the player, face them or
 * back away. OnTriggerEnter2D turns the tag of whatever touches the boss into a damage multiplier
 * and calls AddDame, which subtracts the player's damage from the slider; the boss then either
 * falls back or dies. The checkAt (attack running) and checkIce (frozen) flags are shared by the
 * coroutines and gate movement and attacks; OnDisable resets them and undoes the health scaling.
 */
using System.Collections;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;
public class MiniBoss5 : MiniBossControl
{

    /// <summary>
    /// Each side has two line casts from sightStart. The sightEnd points mark walking range and the
    /// sightAtk points mark attack range.
    /// </summary>
    public Transform sightStart, sightEndLeft, sightEndRight, sightAtkLeft, sightAtkRight;

    /// <summary>
    /// stoppedLeft/Right mean the character is within sight on that side, and chkAtLeft/Right mean
    /// it is within attack range. All four are refreshed in DellayRaycasMnBoss5.
    /// </summary>
    public bool stoppedLeft, stoppedRight, chkAtLeft, chkAtRight;

    /// <summary>
    /// nbHit is replaced with a new pooled object each time AppearText shows a hit number.
    /// </summary>
    public GameObject nbHit, healthMiniBoss5, effMiniBoss5;

    /// <summary>
    /// The attack hitbox turns on 0.6 s into an attack and turns off when the attack ends, when the
    /// boss falls or when it dies.
    /// </summary>
    public PolygonCollider2D boxAttack;

    public Transform spawnHit;

    public Slider healthMnBo5;

    /// <summary>
    /// checkAt is true from the moment DellayAtMnBoss5 starts an attack or back-step until
    /// DellayAnimMnBoss5 or DellayWalk clears it. checkIce is true from a boxSkill1Char2 hit until
    /// DameIce finishes.
    /// </summary>
    public bool checkAt, checkIce;

    [SpineEvent]
    public string eventAttack;

    private Skeleton skeleton;

    public void OnEnable()
    {
        // For example, a maxValue of 100 at levelminiboss 3 becomes 300, and the slider is filled
        // to it. OnDisable divides by the factor of whichever mission is current at that moment,
        // so a pooled boss does not compound the scaling on each enable.
        healthMnBo5.maxValue *= WaveController.missions[MenuController.currentMission].levelminiboss;
        healthMnBo5.value = healthMnBo5.maxValue;
        // The attack loop keeps scheduling itself. Unity stops it when the object is deactivated,
        // and the next OnEnable starts it again.
        StartCoroutine(DellayAtMnBoss5());
        StartCoroutine(DellayHeatl());
        StartCoroutine(SoundEnemyAppear());
        // The hitbox starts off so the boss can't deal damage before its first attack.
        boxAttack.enabled = false;
    }

    public void OnDisable()
    {
        animMiniBoss.ClearState();
        healthMnBo5.maxValue /= WaveController.missions[MenuController.currentMission].levelminiboss;
        healthMiniBoss5.SetActive(false);
        checkAt = false;
        stoppedLeft = stoppedRight = false;
        chkAtLeft = chkAtRight = false;
        checkIce = false;
        // Clears the chkMiniBoss1 flag on SpawnEnemyCtrl.sec when the boss leaves play.
        SpawnEnemyCtrl.sec.chkMiniBoss1 = false;
    }

    public override void Start()
    {
        // exp is set before base.Start runs. Speed is set after it, so any speed that base.Start
        // assigns is replaced by 2.
        exp = WaveController.enemys[7].exp * 5;
        base.Start();
        speed = 2f;


    }

    IEnumerator DellayHeatl()
    {
        // The health bar and effect object stay hidden for the first 3.5 s after enabling.
        yield return new WaitForSeconds(3.5f);
        effMiniBoss5.SetActive(true);
        healthMiniBoss5.SetActive(true);
    }
  

    public override void Update()
    {
        // The base update runs first, then this class's sight checks and movement.
        base.Update();
        RayCastMiniBos5();
    }

    IEnumerator SoundEnemyAppear()
    {
        yield return new WaitForSeconds(1.8f);     
        SoundManager._sound.PlayEnemy8_appear();
    }

    /// <summary>
    /// Runs each frame. It refreshes the sight flags, walks toward a sighted character, moves
    /// during a back-step, turns to face a character in attack range, and drops walk back to idle
    /// when walking should stop.
    /// </summary>
    void RayCastMiniBos5()
    {
        DellayRaycasMnBoss5();

        if ((stoppedLeft || stoppedRight))
        {
            // Walking only happens when the character is in sight but outside attack range, no
            // attack is running, and the boss is neither dying nor falling.
            if (!chkAtLeft && !chkAtRight && !checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
            {
                // The walk animation starts only from idle and only when the boss is not frozen.
                // MoveMnBoss5 still runs either way.
                if (animMiniBoss.AnimationName != adventAnimation && animMiniBoss.AnimationName == idleAnimation)
                {
                    if (!checkIce)
                        animMiniBoss.state.SetAnimation(0, "walk_tien", true);
                }
                MoveMnBoss5();
            }
        }
        // The back-step moves at speed + 1, which is 3 units/s. FlipX false means the boss faces
        // left (MoveMnBoss5 walks left with that setting), so it backs away to the right.
        if (animMiniBoss.AnimationName == "walk_lui")
        {
            if (!animMiniBoss.Skeleton.FlipX)
                transform.Translate(Vector2.right * Time.deltaTime * (speed + 1f));
            if (animMiniBoss.Skeleton.FlipX)
                transform.Translate(Vector2.left * Time.deltaTime * (speed + 1f));
        }
        // The boss turns toward a character in attack range. This is skipped during an attack so a
        // swing does not change direction mid-animation.
        if (chkAtLeft && !checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
        {
            animMiniBoss.Skeleton.FlipX = false;
        }
        if (chkAtRight && !checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
        {
            animMiniBoss.Skeleton.FlipX = true;
        }
        // Walking ends when the character is out of sight, or when it is within attack range and
        // the boss is neither attacking nor frozen. Returning to idle matters because
        // DellayAtMnBoss5 only starts an attack from the idle animation.
        if ((!stoppedLeft && !stoppedRight) || ((chkAtLeft || chkAtRight) && !checkAt && !checkIce))
        {


            if (animMiniBoss.AnimationName == "walk_tien")
            {
                animMiniBoss.state.SetAnimation(0, idleAnimation, true);
            }

        }
    }

    /// <summary>
    /// Casts are skipped during the advent animation, a back-step or a freeze, so the flags keep
    /// their last values until then. The stopped flags are only recast while neither attack flag
    /// from the previous frame is set, so they stay fixed while the character is in attack range.
    /// </summary>
    void DellayRaycasMnBoss5()
    {
        if (animMiniBoss.AnimationName != adventAnimation && animMiniBoss.AnimationName != "walk_lui" && !checkIce)
        {
            // Debug.DrawLine only draws in the editor's scene view and has no effect on gameplay.
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);

            if (!chkAtLeft && !chkAtRight)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                // The mask is 1 shifted by the "Character" layer index. The returned RaycastHit2D
                // converts to true when any collider on that layer lies on the segment.
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));

            }
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }
    }
    /// <summary>
    /// The integer overload of Random.Range excludes the maximum, so each round waits 1 or 2 whole
    /// seconds before deciding.
    /// </summary>
    IEnumerator DellayAtMnBoss5()
    {
        yield return new WaitForSeconds(Random.Range(1, 3));

        // An attack is only chosen while the character is in attack range, the boss is not frozen,
        // and its current animation is idle.
        if ((chkAtLeft || chkAtRight) && !checkIce)
        {
            if (animMiniBoss.AnimationName == idleAnimation)
            {
                checkAt = true;
                // Random.Range(0, 5) returns 0–4. That gives normal_attack and special_attack2 a
                // 2/5 chance each and a back-step a 1/5 chance.
                switch (Random.Range(0, 5))
                {
                    case 0:
                    case 1:
                        animMiniBoss.state.SetAnimation(0, "normal_attack", false);
                        StartCoroutine(DellayBoxAt());
                        // The duration is read right after SetAnimation, so GetCurrent(0) is the
                        // attack's own track entry and the return to idle waits for the whole
                        // attack.
                        float time = animMiniBoss.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimMnBoss5(time));
                        break;
                    case 2:
                    case 3:
                        animMiniBoss.state.SetAnimation(0, "special_attack2", false);
                        StartCoroutine(DellayBoxAt());
                        time = animMiniBoss.AnimationState.GetCurrent(0).Animation.duration;
                        StartCoroutine(DellayAnimMnBoss5(time));
                        break;
                    case 4:
                        // walk_lui loops, and RayCastMiniBos5 moves the boss while it plays.
                        // DellayWalk ends the back-step after 0.3–0.6 s.
                        animMiniBoss.state.SetAnimation(0, "walk_lui", true);
                        StartCoroutine(DellayWalk());
                        break;
                }
            }

        }
        // A new coroutine is started for the next round, and this one ends here. The loop
        // continues whether or not an attack was chosen.
        StartCoroutine(DellayAtMnBoss5());
    }

    /// <summary>
    /// After time seconds, the boss returns to idle (unless frozen), clears checkAt and turns off
    /// the hitbox. All of this is skipped at zero health so the die animation is not overwritten.
    /// AnimationFall also calls it with 1 s.
    /// </summary>
    IEnumerator DellayAnimMnBoss5(float time)
    {
        yield return new WaitForSeconds(time);
        if (healthMnBo5.value > 0)
        {
            if (!checkIce)
                animMiniBoss.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
            boxAttack.enabled = false;
        }
    }
    IEnumerator DellayWalk()
    {
        // The float overload of Random.Range includes both ends, so a back-step lasts between 0.3
        // and 0.6 s.
        yield return new WaitForSeconds(Random.Range(0.3f, 0.6f));
        if (healthMnBo5.value > 0)
        {
            if (!checkIce)
                animMiniBoss.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
            boxAttack.enabled = false;
        }
    }

    IEnumerator DellayBoxAt()
    {
        // The hitbox turns on 0.6 s into the swing rather than when the attack animation starts.
        yield return new WaitForSeconds(0.6f);
        boxAttack.enabled = true;
    }
    IEnumerator DellaySpineIdle()
    {
        yield return new WaitForSeconds(Random.Range(0.5f, 0.8f));
        animMiniBoss.state.SetAnimation(0, idleAnimation, true);
    }
    /// <summary>
    /// The boss moves toward the character at speed units per second, flipping to face the
    /// direction of travel. If both stopped flags are set, the two moves cancel out and FlipX ends
    /// up true.
    /// </summary>
    void MoveMnBoss5()
    {
        if (!checkIce && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
        {
            if ((transform.position.x != CharControl._char.transform.position.x) && stoppedLeft)
            {
                animMiniBoss.Skeleton.FlipX = false;
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }

            if ((transform.position.x != CharControl._char.transform.position.x) && stoppedRight)
            {
                animMiniBoss.Skeleton.FlipX = true;
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }
        }
    }


    public void InEffDie()
    {
        // Takes the "EfEnemy3Die" effect from the pool, places it at the boss and activates it.
        GameObject effDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy3Die");
        effDie.transform.position = transform.position;
        effDie.SetActive(true);
    }
    public void AnimationFall()
    {
        // The guard stops repeated hits from restarting the fall. After 1 s, DellayAnimMnBoss5
        // returns the boss to idle, clears checkAt and turns off the hitbox, which also cuts short
        // any attack in progress.
        if (animMiniBoss.AnimationName != "fall")
        {
            animMiniBoss.state.SetAnimation(0, "fall", true);
            StartCoroutine(DellayAnimMnBoss5(1f));
        }

    }
    private void OnTriggerEnter2D(Collider2D collision)

    {


        // Each tag sets a damage multiplier. Basic hits (Char1–3) use 1 × 1 and never cause a
        // fall. Skill hits multiply by addDameSkillPassive: FireBall ×5, boxKill2Char2 ×2 and the
        // others ×4, and each of these also triggers a fall.
        switch (collision.gameObject.tag)
        {
            case "Char1":
                AddDame(1, 1);
                Effect();

                if (healthMnBo5.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    // Knockback pushes the boss away from the side the character is on and scales
                    // with the frame time. For example, 22 × 0.02 s gives 0.44 units. If neither
                    // attack flag is set, there is no push.
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                }
                else
                {
                    // On a kill, the boss dies, Combo is called again (AddDame already called it
                    // once), EndRoutine runs, and the boss's exp is added to the current
                    // character.
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();

                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }
                break;
            case "Char2":
                AddDame(1, 1);
                EffectChar2();

                if (healthMnBo5.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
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
                EffectChar2();

                if (healthMnBo5.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();

                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }
                break;
            // This tag deals no damage right away. It freezes the boss, and DameIce applies ×4
            // damage one second later.
            case "boxSkill1Char2":
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                AddDame(5, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 30);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 30);
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();

                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }
                break;
            case "boxKill2":
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();

                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                EffectChar2();

                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 22);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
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
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();

                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(4, GameControler._gc.addDameSkillPassive);
                Effect();

                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();

                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();

                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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
                AddDame(4, GameControler._gc.addDameSkillPassive);
                EffectChar3();

                if (healthMnBo5.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                        transform.Translate(Vector2.right * Time.deltaTime * 45);

                    if (chkAtRight)
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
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

    /// <summary>
    /// Velocity and gravity are zeroed and both colliders are disabled, so the dying boss neither
    /// moves nor takes or deals hits. FalseObject then deactivates it once the die animation has
    /// played.
    /// </summary>
    public void Die()
    {


        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        box.enabled = false;
        boxAttack.enabled = false;
        animMiniBoss.state.SetAnimation(0, "die", false);
        StartCoroutine(FalseObject());
    }

    IEnumerator FalseObject()
    {
        healthMiniBoss5.SetActive(false);

        // This is read after Die has set the die animation, so the wait is exactly that
        // animation's length.
        float timer = animMiniBoss.AnimationState.GetCurrent(0).Animation.duration;
        yield return new WaitForSeconds(timer);


        // Deactivating the object triggers OnDisable, which resets the flags and health scaling
        // for the boss's next use from the pool.
        gameObject.SetActive(false);
    }

    IEnumerator DameIce()
    {

        // A non-looping idle replaces any walk or attack. Since checkIce blocks other animation
        // changes, the boss holds this pose while frozen.
        animMiniBoss.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1);
        // If the boss was killed during the freeze, the delayed damage is dropped. checkIce then
        // stays set until OnDisable clears it.
        if (healthMnBo5.value <= 0)
            yield break;
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();

        if (healthMnBo5.value > 0)
        {
            AnimationFall();
            StartCoroutine(FlashRoutine());
            if (chkAtLeft)
                transform.Translate(Vector2.right * Time.deltaTime * 45);

            if (chkAtRight)
                transform.Translate(Vector2.left * Time.deltaTime * 45);
            // The freeze only ends here, after the delayed damage, once the boss has survived it.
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

    void AppearText()
    {
        if (healthMnBo5.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // The integer Random.Range calls return −1 or 0 for x and 0 or 1 for y. The number is
            // offset from spawnHit by that much and keeps the pooled object's own z.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }

    void AppearTextCrit()
    {
        if (healthMnBo5.value > 0)
        {
            GameObject ef_hitCrit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            ef_hitCrit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), ef_hitCrit.transform.position.z);
            ef_hitCrit.SetActive(true);
        }
    }

    /// <summary>
    /// Damage is computed into CharControl._char.dameChar, shown as a normal or critical number,
    /// and subtracted from the slider, with optional healing for the player. The caller then
    /// decides between fall and death.
    /// </summary>
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // rate is 0–99, so a critRate of 25 gives a 25% chance to crit and 100 or more always
        // crits.
        int rate = Random.Range(0, 100);
        MutilKill._mtk.Combo();
        if (rate < CharControl._char.critRate)
        {
            // The item damage is truncated to an int and scaled by 80/100 in integer arithmetic.
            // For example, 50 gives 4000/100 = 40. With a character damage of 100 that makes 140,
            // and with dameSpecial 4 and all other factors 1 the result is 560.
            CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)
                            * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // A crit adds critHit percent of the hit. With a critHit of 50, 560 becomes 560 + 5.6
            // × 50 = 840.
            CharControl._char.dameChar += CharControl._char.dameChar / 100 * CharControl._char.critHit;
            AppearTextCrit();
            // The Unity Slider clamps its value to the range from minValue to maxValue, so health
            // cannot drop below the slider's minimum.
            healthMnBo5.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                // Healing is a share of the damage dealt, capped at totalHealth. For example, 840
                // × 0.05 heals 42.
                CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
            }
        }

        else
        {
          
            // Same formula as the crit branch, but without the critHit bonus.
            CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)
                                        * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            healthMnBo5.value -= CharControl._char.dameChar;

            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
            }
        }

    }

}
