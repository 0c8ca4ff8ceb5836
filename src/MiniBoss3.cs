/*
 * Drives a level mini-boss that chases, attacks and takes damage from the player. Each frame,
 * linecasts on both sides toward the "Character" layer set the sight flags: stoppedLeft/Right mean
 * the player is in far sight, and chkAtLeft/Right mean the player is in attack range. A
 * self-restarting two-second coroutine picks an attack or a back jump while the player is in
 * range, and trigger hits from player attacks lower the health slider until the boss dies. checkAt
 * marks an attack in progress and checkIce marks a freeze, and both gate movement and animation
 * changes. The slider's max is scaled on enable and unscaled on disable, so those two calls must
 * stay paired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//this script is on the boss for the level. 

public class MiniBoss3 : MiniBossControl {

	public Transform sightStart;
	public Transform sightEndLeft;
	public Transform sightEndRight;
	public Transform sightAtkLeft;
	public Transform sightAtkRight;
	public bool stoppedLeft;
	public bool stoppedRight;
	public bool chkAtLeft;
	public bool chkAtRight;
	public GameObject nbHit;
	public GameObject healthMiniBoss3;
	public GameObject effMiniBoss3;
	public BoxCollider2D boxAttack;
	public Transform spawnHit;
 	public UnityEngine.UI.Slider healthMnBo3;
	public bool checkAt;
	public bool checkIce;
	public int numberAI;
	private static Dictionary<string, int> bia;

	public void OnEnable(){
		
		// The max is multiplied here and divided back in OnDisable. For example, a base of 100
		// with a multiplier of 3 becomes 300 for this fight and returns to 100 afterwards.
		healthMnBo3.maxValue *= WaveController.missions[MenuController.currentMission].levelminiboss;
		healthMnBo3.value = healthMnBo3.maxValue;
        // Unity stops a disabled object's coroutines, so each enable has to restart the attack
        // loop and the delayed health bar.
        StartCoroutine(DellayAtMnBoss3());
        StartCoroutine(DellayHeatl());
		SoundManager._sound.PlayEnemy4_appear();
		// The attack hitbox stays off until DellayBox turns it on partway through an attack.
		boxAttack.enabled = false;
    }

    public void OnDisable(){
	    animMiniBoss.ClearState();
	    healthMnBo3.maxValue /= WaveController.missions[MenuController.currentMission].levelminiboss;
        checkAt = false;
	    stoppedLeft = false;
	    stoppedRight = false;
	    chkAtLeft= false;
	    chkAtRight = false;
	    checkIce = false;
        SpawnEnemyCtrl.sec.chkMiniBoss1 = false;
    }
    
    public override void Start ()
    {
        // The reward is five times the exp of the enemys[3] entry. speed is set after base.Start,
        // so this value wins over anything the base sets.
        exp = WaveController.enemys[3].exp* 5f;
        base.Start ();
	    speed = 5.5f;
    }


	/// <summary>
	/// Shows the boss effect and health bar 1.5 seconds after spawning.
	/// </summary>
	IEnumerator DellayHeatl(){
        yield return new WaitForSeconds (1.5f);
        effMiniBoss3.SetActive(true);
		healthMiniBoss3.SetActive (true);

    }
	public override void Update ()
    {
	    base.Update ();
	    RayCastMiniBos3 ();
    }

	/// <summary>
	/// Refreshes the sight flags first, then chases, faces the player or drops back to idle based
	/// on them. The order matters because every check below reads flags set in the same frame.
	/// </summary>
	private void RayCastMiniBos3()
	{
		DellayRaycasMnBoss3 ();
        if (stoppedLeft || stoppedRight) 
        {
	        if (!chkAtLeft && !chkAtRight && !checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall") {
		        // The switch to run happens only from idle, so attack, fall and intro animations
		        // are not cut off.
		        if (animMiniBoss.AnimationName != adventAnimation && animMiniBoss.AnimationName == idleAnimation && !checkIce) {
			        animMiniBoss.state.SetAnimation (0, "run", true);
		        }
		        // Movement runs whenever the player is in far sight but not in attack range, even
		        // if the animation is not yet run.
		        MoveMnBoss3 ();
	        }
        }

        if (chkAtLeft && !checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall") 
        {
	        // Unflipped means facing left, which matches MoveMnBoss3 walking left with FlipX
	        // false.
	        animMiniBoss.Skeleton.FlipX = false;
        }

        if (chkAtRight && !checkAt && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall") 
        {
	        animMiniBoss.Skeleton.FlipX = true;
        }

        // && binds tighter than ||, so this reads as (no far sight on either side) or (in attack
        // range and neither attacking nor frozen). In either case a running boss returns to idle.
        if (!stoppedLeft && !stoppedRight || (chkAtLeft || chkAtRight) && (!checkAt && !checkIce)) 
        {
            if (animMiniBoss.AnimationName == "run") 
            {
	            animMiniBoss.state.SetAnimation (0, idleAnimation, true);
            }
        }
	}

	/// <summary>
	/// Skipped during the intro animation, while frozen or while dying, so all four flags keep
	/// their last values then.
	/// </summary>
	private void DellayRaycasMnBoss3(){
        if (animMiniBoss.AnimationName != adventAnimation && !checkIce && animMiniBoss.AnimationName != "die") {
			Debug.DrawLine (sightStart.position, sightAtkLeft.position, Color.red);
			Debug.DrawLine (sightStart.position, sightAtkRight.position, Color.red);
			// Far sight is re-cast only while the player is outside attack range, so
			// stoppedLeft/Right stay frozen at their last values during close combat.
			if (!chkAtLeft && !chkAtRight) {
				Debug.DrawLine (sightStart.position, sightEndLeft.position, Color.green);
				Debug.DrawLine (sightStart.position, sightEndRight.position, Color.green);
				// The mask is a single bit at the index of the "Character" layer, so only
				// colliders on that layer count as hits.
				stoppedLeft = Physics2D.Linecast (sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer ("Character"));
				stoppedRight = Physics2D.Linecast (sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer ("Character"));
			}
			chkAtLeft = Physics2D.Linecast (sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer ("Character"));
			chkAtRight = Physics2D.Linecast (sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer ("Character"));

		}
           	
	}

	/// <summary>
	/// Checks every two seconds whether to attack. It acts only when the player is in attack range,
	/// the boss is idle and it is not frozen.
	/// </summary>
	IEnumerator DellayAtMnBoss3(){
        yield return new WaitForSeconds (2f);

		// Comparing !checkIce with true is the same as !checkIce alone.
		if ((chkAtLeft || chkAtRight) && !checkIce == true) {
			
			if (animMiniBoss.AnimationName == idleAnimation) {
				checkAt = true;
				// The integer Random.Range(0, 4) returns 0 to 3, so an attack has a 3 in 4 chance
				// and a back jump has a 1 in 4 chance.
				switch (Random.Range (0, 4)) {
				case 0:
				case 1:
				case 2:
					animMiniBoss.state.SetAnimation (0, "attack", false);
					StartCoroutine (DellayBox ());
					// Lerp at 0.2 moves only a fifth of the random offset, so x shifts by at most
					// ±0.24.
					transform.position = Vector3.Lerp (transform.position, new Vector3 (transform.position.x + Random.Range (-1.2f, 1.2f), transform.position.y, transform.position.z), 0.2f);
					// The duration is read after SetAnimation, so it is the length of the attack
					// clip. Once it ends, DellayAnimMnBoss3 clears checkAt and the hitbox.
					float timerAt = animMiniBoss.AnimationState.GetCurrent (0).Animation.duration;
					StartCoroutine (DellayAnimMnBoss3 (timerAt));
					break;
				case 3:
					animMiniBoss.state.SetAnimation (0, "jump_back", false);
					StartCoroutine (DellayJumpBack ());
					float timerJump = animMiniBoss.AnimationState.GetCurrent (0).Animation.duration;
					StartCoroutine (DellayAnimMnBoss3 (timerJump));
					break;
				}
			}
		}
		// Restarting itself turns this into a loop that runs until the object is disabled. It
		// restarts whether or not an attack happened.
		StartCoroutine (DellayAtMnBoss3());
	}

	IEnumerator DellayBox()
	{
		// The hitbox turns on 0.3 seconds into the attack, and DellayAnimMnBoss3 turns it off
		// again.
		yield return new WaitForSeconds (0.3f);
		boxAttack.enabled = true;
	}

	/// <summary>
	/// After 0.25 seconds, pushes the body at 6 units per second away from its facing side. An
	/// unflipped, left-facing boss is pushed right.
	/// </summary>
	IEnumerator DellayJumpBack(){
		yield return new WaitForSeconds (0.25f);
		if (!animMiniBoss.skeleton.flipX ) {
			rid2d.velocity = new Vector2 (6, 0);
		}
		if (animMiniBoss.skeleton.flipX) {
			rid2d.velocity = new Vector2 (-6, 0);
		}
	}

	/// <summary>
	/// Hides the health bar at once, then waits for the current clip to finish before deactivating
	/// the boss. Die has just set that clip to "die".
	/// </summary>
	IEnumerator FalseObject()
	{
		healthMiniBoss3.SetActive(false);
		float timer = animMiniBoss.AnimationState.GetCurrent(0).Animation.duration;
		yield return new WaitForSeconds(timer);
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Ends an attack, fall or jump after the given time. The health check keeps a pending timer
	/// from pulling a dead boss out of its die animation.
	/// </summary>
	IEnumerator DellayAnimMnBoss3(float time){
		yield return new WaitForSeconds (time);
		if (healthMnBo3.value > 0) {
			// While frozen, the idle animation is not forced, but checkAt and the hitbox are still
			// cleared.
			if (!checkIce) {
                animMiniBoss.state.SetAnimation (0, idleAnimation, true);
            }
		    checkAt = false;
		    boxAttack.enabled = false;
		}
	}

	private void MoveMnBoss3(){
		if (!checkIce && animMiniBoss.AnimationName != "die" && animMiniBoss.AnimationName != "fall" ) {
			// Moves toward the side whose far sight hit. At 5.5 speed and 60 fps, that is about
			// 0.092 units per frame.
			if (transform.position.x != CharControl._char.transform.position.x && stoppedLeft) {
				animMiniBoss.Skeleton.FlipX = false;
				transform.Translate (Vector2.left * Time.deltaTime * speed);
			}
			if (transform.position.x != CharControl._char.transform.position.x && stoppedRight) {
				animMiniBoss.Skeleton.FlipX = true;
				transform.Translate (Vector2.right * Time.deltaTime * speed);
			}
		}
	}

	public void InEffDie(){
		GameObject eff = ObjectPooler.sharedInstance.GetPooledObject ("EfEnemy5Die");
		eff.transform.position = transform.position;
		eff.SetActive (true);
	}
	/// <summary>
	/// The guard stops repeated hits from restarting a fall that is already playing. The duration
	/// timer brings back idle and clears checkAt afterwards.
	/// </summary>
	public void AnimationFall(){
		if (animMiniBoss.AnimationName != "fall") {
			animMiniBoss.state.SetAnimation (0, "fall", false);
			float time = animMiniBoss.AnimationState.GetCurrent (0).Animation.duration;
			StartCoroutine (DellayAnimMnBoss3 (time));
		}
	}
	/// <summary>
	/// Chooses damage by the colliding object's tag. Basic hits (Char1 to Char3) use multiplier 1
	/// and do not knock the boss down. Skill tags use a fixed multiplier times the passive skill
	/// bonus and also play the fall animation.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision)
	{
		switch (collision.gameObject.tag)
		{
		case "Char1":
			AddDame (1, 1);
			Effect ();
			if (healthMnBo3.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					// Knockback goes away from the player's side: a player in left attack range
					// pushes the boss right by 10 × deltaTime.
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				// On a kill, Combo is called here in addition to the call inside AddDame. Exp then
				// goes to the currently selected character.
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		
		case "Char2":
			AddDame (1, 1);
			EffectChar2 ();
			if (healthMnBo3.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}

			break;
		
		case "Char3":
			AddDame (1, 1);
			EffectChar2 ();
			if (healthMnBo3.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}

			break;
		
		case "boxSkill1Char2":
			// The ice hit does no direct damage. It freezes the boss through checkIce, and DameIce
			// applies the damage one second later.
			checkIce = true;
			StartCoroutine (DameIce ());
			break; 

		case "FireBall":

			// FireBall carries the largest fixed multiplier, 5, against 4 or 2 for the other
			// skills.
			AddDame (5f, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}

			break; 

		case "boxKill2":

			AddDame (4f, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break; 

		case "boxKill2Char2":
			AddDame (2f, GameControler._gc.addDameSkillPassive);
			EffectChar2 ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break; 

		case "EfSkill3Left":

			AddDame (4f, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break; 

		case "EfSkill3Right":

			AddDame (4f, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}

			break; 

		case "EfSkill1_Char3":
			AddDame (4f, GameControler._gc.addDameSkillPassive);
			EffectChar3 ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break; 

		case "boxKill2Char3":
			AddDame (4f, GameControler._gc.addDameSkillPassive);
			EffectChar3 ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}

			break; 

		case "boxKill3_char3":
			AddDame (4f, GameControler._gc.addDameSkillPassive);
			EffectChar3 ();
			if (healthMnBo3.value > 0) {
				AnimationFall();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft){
					transform.Translate (Vector2.right * Time.deltaTime * 10f);
				}
				if (chkAtRight){
					transform.Translate (Vector2.left * Time.deltaTime * 10f);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break; 
		}

	}

	/// <summary>
	/// Zeroing velocity and gravity keeps the body in place. Disabling both colliders stops further
	/// hits and contact damage while the die clip plays.
	/// </summary>
	public void Die(){
		rid2d.velocity = Vector2.zero; 
		rid2d.gravityScale = 0;
		box.enabled = false;
		boxAttack.enabled = false;
		animMiniBoss.state.SetAnimation (0, "die", false);
		effMiniBoss3.SetActive (false);
		StartCoroutine (FalseObject ());
	}

	/// <summary>
	/// Freezes the boss on a non-looping idle frame, shows the ice effect and waits one second. If
	/// the boss died in the meantime it stops. Otherwise it applies 4× damage and, if the boss
	/// survives, clears checkIce.
	/// </summary>
	IEnumerator DameIce()
	{
		animMiniBoss.state.SetAnimation(0, idleAnimation, false);
		GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject("ice_skill_area");
        effIce.transform.position = transform.position;
		effIce.SetActive(true);
		yield return new WaitForSeconds (1);
		// Returning here skips a second Die, Combo and exp award on an already dead boss.
		if (healthMnBo3.value <= 0)
			yield break;
        AddDame (4f, GameControler._gc.addDameSkillPassive);
        EffectChar2 ();
		if (healthMnBo3.value > 0) {
			AnimationFall();
			StartCoroutine (FlashRoutine ());
			if (chkAtLeft){
				transform.Translate (Vector2.right * Time.deltaTime * 10f);
			}
			if (chkAtRight){
				transform.Translate (Vector2.left * Time.deltaTime * 10f);
			}
			// checkIce is cleared only on survival, so a kill here leaves the flag set until
			// OnDisable resets it.
			checkIce = false;
		} else {
			Die ();
			MutilKill._mtk.Combo ();
			EndRoutine ();
			WaveController.charinfos [DataString.currentChar].exp += exp;
		}
	}

	/// <summary>
	/// Shows a pooled hit number near spawnHit. The integer Random.Range calls give an x offset of
	/// -1 or 0 and a y offset of 0 or 1.
	/// </summary>
	void AppearText()
	{
		// The check runs before AddDame subtracts health, so the killing hit still shows its
		// number.
		if (healthMnBo3.value > 0) {
			nbHit = ObjectPooler.sharedInstance.GetPooledObject ("NumBerHit");
			nbHit.transform.position = new Vector3 (spawnHit.transform.position.x + Random.Range (-1, 1), spawnHit.transform.position.y + Random.Range (0, 2), (nbHit.transform.position.z));
			nbHit.SetActive (true);
		}
	}
	void AppearTextCrit()
	{
		if (healthMnBo3.value > 0) {
			GameObject nbCritHit = ObjectPooler.sharedInstance.GetPooledObject ("NumBerCritHit");
			nbCritHit.transform.position = new Vector3 (spawnHit.transform.position.x + Random.Range (-1, 1), spawnHit.transform.position.y + Random.Range (0, 2), (nbCritHit.transform.position.z));
			nbCritHit.SetActive (true);
		}
	}

	/// <summary>
	/// Rolls for a critical hit, computes the damage into the shared CharControl._char.dameChar,
	/// subtracts it from the health slider and applies lifesteal if enabled.
	/// </summary>
	void AddDame(float dameSpecial,float dameSkillPassive){

		AddSound ();

		// rate is 0 to 99, so a critRate of 25 gives a 25% chance of a critical hit.
		int rate = Random.Range (0, 100);

        MutilKill._mtk.Combo();

		if (rate < CharControl._char.critRate) {
			// The item term uses integer math. An item damage of 7 gives 7 × 80 / 100 = 5. That
			// sum is then multiplied by the hit's special multiplier, the skill bonus and the
			// character's buff multipliers.
			CharControl._char.dameChar = (((float)WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp );
			// A critical hit adds critHit percent. For example, 40 damage with critHit 50 becomes
			// 40 + 40 / 100 × 50 = 60.
			CharControl._char.dameChar += CharControl._char.dameChar / 100 * CharControl._char.critHit;
			AppearTextCrit ();
			healthMnBo3.value -= CharControl._char.dameChar;

			if (GameControler._gc.chkAddHpPssive) {
				// Heals by damage times addHpPssive, capped at totalHealth.
				CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
			}

		} else {
			CharControl._char.dameChar = (((float)WaveController.charinfos[DataString.currentChar].damage + ((int)WaveController.liecs[DataString.currentChar].itemSelectedChar[0].damage * 80 / 100)) * dameSpecial * dameSkillPassive * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp );
			AppearText ();
			healthMnBo3.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive) {
				CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
			}
		}
	}
}
