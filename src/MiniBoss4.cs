/*
 * Runs one mini-boss enemy whose behaviour is keyed off the name of its current Spine animation.
 * Each frame, Update line-casts against the Character layer to set sight and attack-range flags,
 * then walks toward or turns to face the player. A coroutine that restarts itself every 3 seconds
 * picks either a melee swing with a hitbox or a back-step followed by a projectile. The flags
 * checkAt (attack under way) and checkIce (frozen) are shared between the per-frame code and these
 * coroutines, and each gates the other. Trigger hits take damage off the health slider, knock the
 * boss back or make it fall, and at zero health run a death sequence that deactivates the object.
 */
using System.Collections;
using System.Resources;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;
/// <summary>
/// Uses members inherited from MiniBossControl: animMiniBoss, rid2d, box, exp, speed,
/// idleAnimation, adventAnimation and the flash, effect and end routines.
/// </summary>
public class MiniBoss4 : MiniBossControl
{
    /// <summary>
    /// Records the side of the last projectile shot: false when it was aimed left, true when it was
    /// aimed right.
    /// </summary>
    public bool chkBullet;
    /// <summary>
    /// Health bar whose value is the boss's hit points; damage is subtracted from it directly.
    /// </summary>
    public Slider healthMnBo4;
    /// <summary>
    /// Endpoints for line-casts from sightStart; the sightEnd points mark the longer sight range
    /// and the sightAtk points mark the shorter attack range.
    /// </summary>
    public Transform sightStart, sightEndLeft, sightEndRight, sightAtkLeft, sightAtkRight;
    /// <summary>
    /// True when the sight line on that side hits the Character layer, meaning the player has been
    /// seen there.
    /// </summary>
    public bool stoppedLeft, stoppedRight;
    /// <summary>
    /// The chkAt flags mark the player inside attack range on that side; the chkRun flags are never
    /// set here and only force a facing direction.
    /// </summary>
    public bool chkAtLeft, chkAtRight, chkRunLeft, chkRunRight;
    public Transform spawnLeft, spawnRight;
    /// <summary>
    /// nbHit is overwritten with a new pooled object on every normal hit, so it holds only the most
    /// recent damage number.
    /// </summary>
    public GameObject nbHit, healthMiniBoss4, effMiniBoss4;
    public Transform spawnHit;
    /// <summary>
    /// Set while an attack or back-step is running; it blocks walking, re-facing and starting
    /// another attack until an idle reset clears it.
    /// </summary>
    public bool checkAt;
    /// <summary>
    /// Set while frozen by the ice skill; it pauses line-casts, walking and new attacks until
    /// DameIce clears it.
    /// </summary>
    public bool checkIce;
    /// <summary>
    /// Melee hitbox, enabled only during attack1 and turned off again by every return to idle.
    /// </summary>
    public CircleCollider2D boxAt1;
    void OnEnable()
    {
        // Scales the health bar by the current mission's mini-boss level, for example a base of
        // 100 at level 3 gives 300. OnDisable divides by the same factor, so the mission index
        // must not change while the boss is active.
        healthMnBo4.maxValue *= WaveController.missions[MenuController.currentMission].levelminiboss;
        healthMnBo4.value = healthMnBo4.maxValue;
        // Both coroutines start here so they restart each time a pooled boss is re-enabled;
        // deactivation stops them.
        StartCoroutine(DellayAtMnBoss4());
        StartCoroutine(DellayHeatl());
        boxAt1.enabled = false;
    }
    void OnDisable()
    {
        animMiniBoss.ClearState();
        // Undoes the scaling from OnEnable so the next enable starts from the base value again and
        // does not compound.
        healthMnBo4.maxValue /= WaveController.missions[MenuController.currentMission].levelminiboss;
        healthMiniBoss4.SetActive(false);
        // All combat flags are cleared so a reused instance does not start frozen, mid-attack or
        // still facing a stale target.
        checkAt = false;
        stoppedLeft = false;
        stoppedRight = false;
        chkAtLeft = false;
        chkAtRight = false;
        checkIce = false;
        SpawnEnemyCtrl.sec.chkMiniBoss1 = false;
    }
    public override void Start()
    {
        base.Start();
        // The reward is five times the exp of enemy type 4; it is granted on each killing blow in
        // the trigger handlers.
        exp = WaveController.enemys[4].exp * 5;
        speed = 2.5f;
    }
    IEnumerator DellayHeatl()
    {
        // Keeps the health bar and effect hidden for the first 1.5 seconds after the boss appears.
        yield return new WaitForSeconds(1.5f);
        effMiniBoss4.SetActive(true);
        healthMiniBoss4.SetActive(true);
    }
    public override void Update()
    {
        base.Update();
        // Runs after the base update so the flags it sets are those from this frame's line-casts.
        RayCastMiniBos4();
    }
    void RayCastMiniBos4()
    {
        // Refreshes every sight and range flag before any decision that reads them.
        DellayRaycasMnBoss4();
        if (stoppedLeft || stoppedRight)
        {
            // Chasing happens only when the player is seen but not yet in attack range, no attack
            // is running and the boss is not dying or falling.
            if (!chkAtLeft && !chkAtRight && !checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
            {
                // Switches to the walk loop only from idle, so the walk is not restarted every
                // frame and other animations are not cut.
                if (animMiniBoss.AnimationName != adventAnimation && animMiniBoss.AnimationName == idleAnimation && !checkIce)
                {
                    animMiniBoss.state.SetAnimation(0, walk, true);
                }
                MoveMnBoss4();
            }
        }
        // A back-step moves against the facing direction: FlipX false faces left, so the boss
        // moves right, and the reverse when FlipX is true.
        if (animMiniBoss.AnimationName == walk_back)
        {
            if (!animMiniBoss.Skeleton.FlipX)
            {
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }
            if (animMiniBoss.Skeleton.FlipX)
            {
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }
        }
        // Turning to face left also clears the right-side flags so the two sides cannot both drive
        // movement. It is skipped during an attack so the boss does not spin mid-swing.
        if (chkAtLeft || chkRunLeft)
        {

            if (!checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
            {
                chkAtRight = false;
                stoppedRight = false;
                animMiniBoss.Skeleton.FlipX = false;
            }
        }
        if (chkAtRight || chkRunRight)
        {
            if (!checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
            {
                chkAtLeft = false;
                stoppedLeft = false;
                animMiniBoss.Skeleton.FlipX = true;
            }
        }
        // Because && binds tighter than ||, this reads as: the player is seen on neither side, or
        // the player is in range while no attack or freeze is active.
        if (!stoppedLeft && !stoppedRight || (chkAtLeft || chkAtRight) && (!checkAt && !checkIce))
        {
            if (animMiniBoss.AnimationName == walk || animMiniBoss.AnimationName == walk_back)
            {
                // The check excludes walk_back, so in practice only a walk is dropped to idle,
                // which then lets the attack timer fire.
                if (!chkRunRight && !chkRunLeft && animMiniBoss.AnimationName != walk_back && animMiniBoss.AnimationName != attack2)
                {
                    animMiniBoss.state.SetAnimation(0, idleAnimation, true);
                }
            }
        }
    }
    void DellayRaycasMnBoss4()
    {
        // No line-casts run during the entrance animation or while frozen, so all flags keep their
        // last values in those states.
        if (animMiniBoss.AnimationName != adventAnimation && !checkIce)
        {
            // Debug.DrawLine draws only in the editor's Scene view and has no effect on the flags.
            Debug.DrawLine(sightStart.position, sightAtkLeft.position, Color.red);
            Debug.DrawLine(sightStart.position, sightAtkRight.position, Color.red);
            // The sight flags update only while the player is outside attack range, so they hold
            // their last result during close combat. ChkBullet relies on this to pick a side.
            if (!chkAtLeft && !chkAtRight)
            {
                Debug.DrawLine(sightStart.position, sightEndLeft.position, Color.green);
                Debug.DrawLine(sightStart.position, sightEndRight.position, Color.green);
                stoppedLeft = Physics2D.Linecast(sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer("Character"));
                stoppedRight = Physics2D.Linecast(sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer("Character"));
            }
            // The attack-range flags update every frame, even while an attack is running.
            chkAtLeft = Physics2D.Linecast(sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer("Character"));
            chkAtRight = Physics2D.Linecast(sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer("Character"));
        }
    }
    IEnumerator DellayAtMnBoss4()
    {
        // The boss makes one attack decision every 3 seconds at most, and only when it is idle,
        // not frozen and the player is in range.
        yield return new WaitForSeconds(3f);
        if ((chkAtLeft || chkAtRight) && !checkIce)
        {
            if (animMiniBoss.AnimationName == idleAnimation)
            {
                checkAt = true;
                // Random.Range with int arguments excludes the maximum, so this gives 0 or 1 with
                // equal chance.
                int chkAt = Random.Range(0, 2);
                switch (chkAt)
                {
                    case 0:
                        animMiniBoss.state.SetAnimation(0, attack1, false);
                        boxAt1.enabled = true;
                        // The target x is offset by -1, 0 or 1 and the step is capped at 0.25, so
                        // the boss hops 0.25 units left, right or not at all.
                        transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 2), transform.position.y, transform.position.z), 0.25f);
                        // Reads the length of the attack just set on track 0, so the idle reset
                        // fires when the swing ends.
                        float timerAt = animMiniBoss.AnimationState.GetCurrent(0).Animation.Duration;
                        StartCoroutine(DellayAnimMnBoss4(timerAt));
                        break;
                    case 1:
                        // Backs away in a loop. The per-frame code moves the boss while this
                        // animation plays, and ChkBullet later decides whether to shoot.
                        animMiniBoss.state.SetAnimation(0, walk_back, true);
                        StartCoroutine(ChkBullet());
                        break;
                }
            }
        }
        // Starts a fresh copy of this coroutine at the end of each cycle, so the 3-second check
        // repeats until the object is deactivated.
        StartCoroutine(DellayAtMnBoss4());
    }
    IEnumerator ChkBullet()//AI
    {
        // The back-step lasts between 1.3 and 1.6 seconds, chosen at random, before the shot.
        yield return new WaitForSeconds(Random.Range(1.3f, 1.6f));
        // Uses the sight flags, which were frozen while the player was in range, to choose which
        // side to fire toward.
        if (stoppedLeft)
        {
            chkBullet = false;
            // Fires only if the back-step has not been replaced by a fall, freeze or death during
            // the wait.
            if (animMiniBoss.AnimationName == walk_back)
            {
                animMiniBoss.state.SetAnimation(0, attack2, false);
                SoundManager._sound.PlayAttack_Enemy5();
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 2), transform.position.y, transform.position.z), 0.25f);
                float tim = animMiniBoss.AnimationState.GetCurrent(0).Animation.Duration;
                StartCoroutine(DellayAnimMnBoss4(tim));
                // Moves the single pooled bullet to the spawn point now, then activates it 0.5
                // seconds later so it appears partway into attack2.
                bulletMiniBoss4.transform.position = spawnLeft.transform.position;
                yield return new WaitForSeconds(0.5f);
                bulletMiniBoss4.SetActive(true);
            }
        }
        if (stoppedRight)
        {
            chkBullet = true;
            if (animMiniBoss.AnimationName == walk_back)
            {
                animMiniBoss.state.SetAnimation(0, attack2, false);
                SoundManager._sound.PlayAttack_Enemy5();
                transform.position = Vector3.MoveTowards(transform.position, new Vector3(transform.position.x + Random.Range(-1, 2), transform.position.y, transform.position.z), 0.25f);
                float tim = animMiniBoss.AnimationState.GetCurrent(0).Animation.Duration;
                StartCoroutine(DellayAnimMnBoss4(tim));
                bulletMiniBoss4.transform.position = spawnRight.transform.position;
                yield return new WaitForSeconds(0.5f);
                bulletMiniBoss4.SetActive(true);
            }
        }
        // If the player has left sight on both sides, the back-step is cancelled and the attack
        // state is reset so the timer can try again.
        if (!stoppedLeft && !stoppedRight)
        {
            animMiniBoss.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
            boxAt1.enabled = false;
        }
    }
    IEnumerator DellayAnimMnBoss4(float time)
    {
        yield return new WaitForSeconds(time);
        // The reset is skipped once health is spent, so it never replaces the die animation.
        if (healthMnBo4.value > 0)
        {
            animMiniBoss.state.SetAnimation(0, idleAnimation, true);
            checkAt = false;
            boxAt1.enabled = false;
        }
    }
    /// <summary>
    /// SpineAnimation makes the inspector offer animation names from the skeleton; these strings
    /// are compared with AnimationName to track state.
    /// </summary>
    [SpineAnimation]
    public string walk;
    [SpineAnimation]
    public string walk_back;
    void MoveMnBoss4()
    {
        if (!checkIce && animMiniBoss.AnimationName != walk_back && animMiniBoss.AnimationName != attack2 && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall")
        {
            if (this.transform.position.x != CharControl._char.transform.position.x && stoppedLeft)
            {
                animMiniBoss.Skeleton.FlipX = false;
                transform.Translate(Vector2.left * Time.deltaTime * speed);
            }
            if (this.transform.position.x != CharControl._char.transform.position.x && stoppedRight)
            {
                animMiniBoss.Skeleton.FlipX = true;
                transform.Translate(Vector2.right * Time.deltaTime * speed);
            }
        }
    }
    [SpineAnimation]
    public string attack1;
    [SpineAnimation]
    public string attack2;
    [SpineAnimation]
    public string Skill_start;
    [SpineAnimation]
    public string Skill_End;
    /// <summary>
    /// Die plays this field, but the state checks compare against the literal "die", so they match
    /// only when this field holds that name.
    /// </summary>
    [SpineAnimation]
    public string die;
    /// <summary>
    /// One shared projectile object; it is repositioned and reactivated for each shot, so at most
    /// one is in flight.
    /// </summary>
    public GameObject bulletMiniBoss4;
    /// <summary>
    /// Plays an overlay animation on track 1 above the base track 0. The empty animation is then
    /// queued with mix timeMix and delay timeDellay, which fades the overlay out and leaves track 0
    /// visible again.
    /// </summary>
    public void SetAnimEnemy7(string _name, float timeMix, float timeDellay)
    {
        TrackEntry trackEntry = animMiniBoss.AnimationState.SetAnimation(1, _name, true);
        trackEntry.AttachmentThreshold = .8f;//set thresold bắt đầu animation cũ mix sang new
        // Zero mix makes the overlay take over at once rather than blending in.
        trackEntry.MixDuration = 0;
        TrackEntry trackEntry1 = animMiniBoss.AnimationState.AddEmptyAnimation(1, timeMix, timeDellay);
        trackEntry1.AttachmentThreshold = 1;
    }
    public void InEffDie()
    {
        GameObject EffDie = ObjectPooler.sharedInstance.GetPooledObject("EfEnemy2Die");
        // Places the pooled death effect one unit above the boss's position.
        EffDie.transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
        EffDie.SetActive(true);
    }
    public void AnimationFall()
    {
        // The guard stops repeated skill hits from restarting the fall or stacking extra idle
        // resets.
        if (animMiniBoss.AnimationName != "fall")
        {
            animMiniBoss.state.SetAnimation(0, "fall", false);
            float time = animMiniBoss.AnimationState.GetCurrent(0).Animation.Duration;
            StartCoroutine(DellayAnimMnBoss4(time));
        }
    }
    public void Die()
    {
        // Velocity and gravity are zeroed so the body stays where it died while the death
        // animation plays.
        rid2d.velocity = Vector2.zero;
        rid2d.gravityScale = 0;
        // Both colliders are disabled so the corpse takes no more hits and deals no damage.
        box.enabled = false;
        boxAt1.enabled = false;
        animMiniBoss.state.SetAnimation(0, die, false);
        // FalseObject reads the length of the die animation just set, so the object is deactivated
        // only when that animation ends.
        StartCoroutine(FalseObject());
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        switch (collision.gameObject.tag)
        {
            // Basic attacks from characters 1 to 3 use multiplier 1 with no skill-passive bonus.
            // Skill tags below use larger multipliers and also trigger a fall.
            case "Char1":
                AddDame(1, 1);
                Effect();
                if (healthMnBo4.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        // Knockback moves the boss away from the side where the player is in
                        // range. The distance is one frame's worth at speed 20, for example 0.016
                        // × 20 ≈ 0.32 units.
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 20);
                    }
                }
                else
                {
                    Die();
                    MutilKill._mtk.Combo();
                    EndRoutine();
                    // The kill reward goes to whichever character is current, using the exp value
                    // set in Start.
                    WaveController.charinfos[DataString.currentChar].exp += exp;
                }
                break;
            case "Char2":
                AddDame(1, 1);
                EffectChar2();
                if (healthMnBo4.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 20);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 20);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 20);
                    }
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
                // The ice skill deals no damage on contact. It freezes the boss, and DameIce
                // applies the damage one second later.
                checkIce = true;
                StartCoroutine(DameIce());
                break;
            case "FireBall":
                AddDame(5, GameControler._gc.addDameSkillPassive);
                Effect();
                if (healthMnBo4.value > 0)
                {
                    // Skill hits also play the fall animation, which ends any attack in progress.
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 30);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 30);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        // Heavier skills push harder; here the step is deltaTime × 60, about one
                        // unit at 60 frames per second.
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 22);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 22);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 45);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 45);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
                    }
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
                if (healthMnBo4.value > 0)
                {
                    AnimationFall();
                    StartCoroutine(FlashRoutine());
                    if (chkAtLeft)
                    {
                        transform.Translate(Vector2.right * Time.deltaTime * 60);
                    }
                    if (chkAtRight)
                    {
                        transform.Translate(Vector2.left * Time.deltaTime * 60);
                    }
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
    } IEnumerator DameIce()
    {
        // Plays idle once, not looped, while checkIce blocks walking, line-casts and attacks.
        animMiniBoss.state.SetAnimation(0, idleAnimation, false);
        GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
        effIce.SetActive(true);
        yield return new WaitForSeconds(1);
        // Stops if another hit killed the boss during the freeze, so death and the exp reward are
        // not applied twice.
        if (healthMnBo4.value <= 0)
            yield break;
        AddDame(4, GameControler._gc.addDameSkillPassive);
        EffectChar2();
        if (healthMnBo4.value > 0)
        {
            AnimationFall();
            StartCoroutine(FlashRoutine());
            if (chkAtLeft)
            {
                transform.Translate(Vector2.right * Time.deltaTime * 45);
            }
            if (chkAtRight)
            {
                transform.Translate(Vector2.left * Time.deltaTime * 45);
            }
            // The freeze is lifted only if the boss survives. After a death, checkIce stays set
            // until OnDisable clears it.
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
    IEnumerator FalseObject()
    {
        // Hides the health bar as soon as death starts, not when the object is deactivated.
        healthMiniBoss4.SetActive(false);
        float timer = animMiniBoss.AnimationState.GetCurrent(0).Animation.Duration;
        yield return new WaitForSeconds(timer);
        this.gameObject.SetActive(false);
    }
    void AppearText()
    {
        if (healthMnBo4.value > 0)
        {
            nbHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerHit");
            // Random.Range with ints excludes the maximum, so x shifts by -1 or 0 and y by 0 or 1;
            // z is kept from the pooled object.
            nbHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), nbHit.transform.position.z);
            nbHit.SetActive(true);
        }
    }
    void AppearTextCrit()
    {
        // Like AppearText, but uses the crit number object; neither shows a number once health is
        // spent.
        if (healthMnBo4.value > 0)
        {
            GameObject NumberCritHit = ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit");
            NumberCritHit.transform.position = new Vector3(spawnHit.transform.position.x + Random.Range(-1, 1), spawnHit.transform.position.y + Random.Range(0, 2), NumberCritHit.transform.position.z);
            NumberCritHit.SetActive(true);
        }
    }
    void AddDame(float dameSpecial, float dameSkillPassive)
    {
        AddSound();
        // Draws 0 to 99, so a crit rate of 25 means 25 of the 100 values crit, or a 25% chance.
        int rdCrit = Random.Range(0, 100);

        // Every hit counts toward the combo here. A killing blow also calls Combo in the caller's
        // death branch.
        MutilKill._mtk.Combo();
        if (rdCrit < CharControl._char.critRate)
        {
            // The item's damage is truncated to int and scaled to 80% with integer math, for
            // example 25 gives 2000 / 100 = 20 and 7 gives 560 / 100 = 5. That is added to the
            // character's base damage and multiplied by the hit's multiplier and every passive and
            // buff factor. The result is kept on the shared character field dameChar.
            CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            // A crit adds critHit percent on top, for example 100 damage with critHit 50 becomes
            // 150.
            CharControl._char.dameChar += (CharControl._char.dameChar / 100) * CharControl._char.critHit;
            AppearTextCrit();
            healthMnBo4.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                // Life steal heals the character by a fraction of the damage dealt, capped at
                // total health.
                CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
            }
        }
        else
        {
            CharControl._char.dameChar = (float)(WaveController.charinfos[DataString.currentChar].damage + (int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
            AppearText();
            // The slider is left to clamp at its minimum, and callers check value > 0 afterwards
            // to decide whether the boss died.
            healthMnBo4.value -= CharControl._char.dameChar;
            if (GameControler._gc.chkAddHpPssive)
            {
                CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
            }
        }
    }
}
