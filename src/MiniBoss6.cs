/*
 * A mini-boss that senses the player with line casts against the "Character" layer, walks toward
 * them, rolls random attacks on a timer, and takes damage from player hits and skills through
 * trigger collisions. Each Update, DellayRaycasMnBoss6 refreshes the sighting flags and
 * RayCastMiniBos6 turns them into walking, turning or idling. A coroutine started in OnEnable
 * restarts itself and picks an attack every 1 or 2 seconds while a player is within attack reach.
 * checkAt marks an attack in progress until its follow-up coroutine clears it, and checkIce
 * freezes the boss while the ice skill's delayed hit is pending. Health lives in the healthMnBo6
 * slider, which is scaled by the mission's mini-boss level on enable and scaled back on disable.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class MiniBoss6 : MiniBossControl {

	public Transform sightStart;				// enemy sigt start position
	public Transform sightEndLeft;				// enemy sigt end position
	public Transform sightEndRight;				// enemy sigt end position
	public Transform sightAtkLeft;				// enemy sigt attack left
	public Transform sightAtkRight;				// enemy sigt attack right
	/// <summary>
	/// Set when the long sight line to that side hits the Character layer, which makes the boss
	/// walk that way; only refreshed while neither attack line hits, so it keeps its last value at
	/// close range.
	/// </summary>
	public bool stoppedLeft;						// enemy check according left
	public bool stoppedRight;					// enemy check according right
	/// <summary>
	/// Set when the short attack line to that side hits; it enables attack rolls, turns the boss to
	/// face that side and picks the knockback direction on hits.
	/// </summary>
	public bool chkAtLeft;						// enemy check attack left
	public bool chkAtRight;						// enemy check attack right
	public GameObject nbHit;
	public GameObject healthMiniBoss6;			// enemy health
	public GameObject effMiniBoss6;
	public BoxCollider2D boxAttack;				// box2d attack
	public Transform spawnHit;
	public UnityEngine.UI.Slider healthMnBo6;
	/// <summary>
	/// True from the start of an attack or back-step until its follow-up coroutine ends; while set
	/// the boss neither walks nor turns.
	/// </summary>
	public bool checkAt;							// enemy check attack
	/// <summary>
	/// True while frozen by the ice skill; DameIce clears it after its delayed hit only if the boss
	/// survives.
	/// </summary>
	public bool checkIce;						// enemy check ice
	public GameObject skillLeft;
	public GameObject skillRight;
	[SpineAnimation] public string attack1,		// spine animation
	attack2,										// spine animation
	def,											// spine animation
	walk,										// spine animation
	walk_back,									// spine animation
	die;											// spine animation

	/// <summary>
	/// Multiplying on enable and dividing on disable keeps the slider's base maximum stable across
	/// activations, e.g. 100 at level 3 becomes 300 and returns to 100, provided the current
	/// mission's level is the same at both calls.
	/// </summary>
	public void OnEnable()
	{
		SoundManager._sound.PlayEnemy8_appear ();
		healthMnBo6.maxValue = healthMnBo6.maxValue * WaveController.missions[MenuController.currentMission].levelminiboss;
		healthMnBo6.value = healthMnBo6.maxValue;
		// This coroutine reschedules itself, so it runs until the object is deactivated, which
		// stops its coroutines.
		StartCoroutine(DellayAtMnBoss6());
		StartCoroutine (DellayHeatl ());
		// The attack hitbox starts off; only DellayBoxAt turns it on, partway through attack2.
		boxAttack.enabled = false;
	}

	public void OnDisable()
	{
		// Clearing every behaviour flag here means the next enable starts with no stale sightings,
		// attack or freeze.
		animMiniBoss.ClearState ();
		healthMnBo6.maxValue = healthMnBo6.maxValue / WaveController.missions[MenuController.currentMission].levelminiboss;
		healthMiniBoss6.SetActive (false);
		skillLeft.SetActive (false);
		skillRight.SetActive (false);
		checkAt = false;
		stoppedLeft = false; 
		stoppedRight = false;
		chkAtLeft = false;
		chkAtRight = false;
		checkIce = false;
		SpawnEnemyCtrl.sec.chkMiniBoss1 = false;
	}

	// Use this for initialization
	public override void Start () {
		base.Start ();
		// Experience is five times that of enemy entry 9, e.g. 20 gives 100; it is added to the
		// current character on death.
		exp = WaveController.enemys [9].exp * 5;
		// This overrides any inspector value; walk_back moves at speed + 1, i.e. 3.5.
		speed = 2.5f;
	}

	/// <summary>
	/// Shows the health bar and effect 1.8 seconds after enable.
	/// </summary>
	IEnumerator DellayHeatl()
	{
		yield return new WaitForSeconds (1.8f);
		effMiniBoss6.SetActive (true);
		healthMiniBoss6.SetActive (true);
	}

	// Update is called once per frame
	public override void Update () {
		base.Update ();
		RayCastMiniBos6 ();
	}

	void RayCastMiniBos6(){
		DellayRaycasMnBoss6 ();
		// Walking needs a long-range sighting with no attack-line hit, no attack in progress and
		// neither the die nor the def animation playing.
		if (stoppedLeft || stoppedRight) {
			if (!chkAtLeft && !chkAtRight && !checkAt && animMiniBoss.AnimationName != die && animMiniBoss.AnimationName != def) {
				// Switching to walk only from idle keeps advent and attack animations from being
				// cut off.
				if (animMiniBoss.AnimationName != adventAnimation && animMiniBoss.AnimationName == idleAnimation && !checkIce) {
					animMiniBoss.state.SetAnimation (0, walk, true);
				}
				MoveMnBoss6 ();
			}
		}

		// FlipX false faces left (MoveMnBoss6 sets it when moving left), so the back-step moves
		// opposite to the facing direction.
		if (animMiniBoss.AnimationName == walk_back) {
			if (!animMiniBoss.Skeleton.FlipX) {
				transform.Translate (Vector2.right * Time.deltaTime * (speed + 1f));
			}
			if (animMiniBoss.Skeleton.FlipX) {
				transform.Translate (Vector2.left * Time.deltaTime * (speed + 1f));
			}
		}

		// Faces left toward a player inside the left attack line unless attacking, dying or
		// stepping back.
		if (chkAtLeft && !checkAt && animMiniBoss.AnimationName != die && animMiniBoss.AnimationName != walk_back) {
			animMiniBoss.Skeleton.FlipX = false;
		}

		if (chkAtRight && !checkAt && animMiniBoss.AnimationName != die && animMiniBoss.AnimationName != def) {
			animMiniBoss.Skeleton.FlipX = true;
		}
		// Because && binds tighter than ||, this reads as no long-range sighting at all, or an
		// attack-line hit with no attack and no freeze; either case stops the walk animation.
		if (!stoppedLeft && !stoppedRight || (chkAtLeft || chkAtRight) && !checkAt && !checkIce) {
			if (animMiniBoss.AnimationName == walk) {
				animMiniBoss.state.SetAnimation (0, idleAnimation, true);
			}
		}
	}
	// dellay raycast
	void DellayRaycasMnBoss6()
	{
		// During advent, back-step and freeze no casts run, so all four flags keep their previous
		// values.
		if (animMiniBoss.AnimationName != adventAnimation && animMiniBoss.AnimationName != walk_back && !checkIce) {
			Debug.DrawLine (sightStart.position, sightAtkLeft.position, Color.red);
			Debug.DrawLine (sightStart.position, sightAtkRight.position, Color.red);
			if (!chkAtLeft && !chkAtRight) {
				Debug.DrawLine (sightStart.position, sightEndLeft.position, Color.green);
				Debug.DrawLine (sightStart.position, sightEndRight.position, Color.green);
				// The mask 1 << layer index selects only the Character layer; the RaycastHit2D
				// result converts to true when it hit a collider.
				stoppedLeft = Physics2D.Linecast (sightStart.position, sightEndLeft.position, 1 << LayerMask.NameToLayer ("Character"));
				stoppedRight = Physics2D.Linecast (sightStart.position, sightEndRight.position, 1 << LayerMask.NameToLayer ("Character"));
			}
			chkAtLeft = Physics2D.Linecast (sightStart.position, sightAtkLeft.position, 1 << LayerMask.NameToLayer ("Character"));
			chkAtRight = Physics2D.Linecast (sightStart.position, sightAtkRight.position, 1 << LayerMask.NameToLayer ("Character"));
		
		}
	}

	IEnumerator DellayAtMnBoss6()
	{
		// The integer overload of Random.Range excludes the maximum, so the wait is 1 or 2
		// seconds.
		yield return new WaitForSeconds (Random.Range (1, 3));
		// attack
		if ((chkAtLeft || chkAtRight) && !checkIce) {
			// Attacks start only from idle, so a walking boss must first stop and return to idle.
			if (animMiniBoss.AnimationName == idleAnimation) {
				checkAt = true;
				// Values 0 to 4: 0 and 1 pick attack2 (40%), 2 and 3 pick attack1 (40%), 4 picks a
				// back-step (20%).
				switch (Random.Range (0, 5)) {
				case 0:
				case 1:
					animMiniBoss.state.SetAnimation (0, attack2, false);
					StartCoroutine (DellayBoxAt ());
					// Read right after SetAnimation, so this is attack2's length; the boss returns
					// to idle when it ends.
					float timer = animMiniBoss.AnimationState.GetCurrent (0).Animation.duration;
					StartCoroutine (DellayAnimMnBoss6 (timer));
					break;
				case 2:
				case 3:
					animMiniBoss.state.SetAnimation (0, attack1, false);
					StartCoroutine (SkillAttack1 ());
					break;
				case 4:
					animMiniBoss.state.SetAnimation (0, walk_back, true);
					StartCoroutine (DellayWalk ());
					break;
				}
			}
		}
		// Restarts whether or not an attack happened, keeping the loop going while the object is
		// active.
		StartCoroutine(DellayAtMnBoss6());
	}

	/// <summary>
	/// Does nothing if the boss is dead, so the die animation is not replaced by idle; when frozen
	/// it leaves the animation alone but still ends the attack.
	/// </summary>
	IEnumerator DellayAnimMnBoss6(float time)
	{
		yield return new WaitForSeconds (time);
		if (healthMnBo6.value > 0) {
			if (!checkIce)
				animMiniBoss.state.SetAnimation (0, idleAnimation, true);
			checkAt = false;
			boxAttack.enabled = false;
		}
	}

	/// <summary>
	/// The skill object appears 0.53 seconds into attack1, on the left when FlipX is false, and
	/// both are hidden a second later.
	/// </summary>
	IEnumerator SkillAttack1(){
		yield return new WaitForSeconds (0.53f);
		if(!animMiniBoss.Skeleton.FlipX)
			skillLeft.SetActive (true);
		if(animMiniBoss.Skeleton.FlipX)
			skillRight.SetActive (true);
		yield return new WaitForSeconds (1);
		if (!checkIce && healthMnBo6.value > 0) {
			animMiniBoss.state.SetAnimation (0, idleAnimation, true);
		}
		// Unlike the other follow-ups, this clears the attack state even when health is zero.
		checkAt = false;
		boxAttack.enabled = false;
		if (skillLeft.activeSelf)
			skillLeft.SetActive (false);
		if (skillRight.activeSelf)
			skillRight.SetActive (false);
	}

	// dellay walk
	IEnumerator DellayWalk()
	{
		// The back-step lasts a random 0.3 to 0.6 seconds before idling.
		yield return new WaitForSeconds (Random.Range(0.3f,0.6f));
		if (healthMnBo6.value > 0) {
			if (!checkIce)
				animMiniBoss.state.SetAnimation (0, idleAnimation, true);
			checkAt = false;
			boxAttack.enabled = false;
		}
	}

	// dellay boxAttack
	IEnumerator DellayBoxAt()
	{
		// The hitbox becomes active 0.6 seconds into attack2 and stays on until DellayAnimMnBoss6
		// turns it off.
		yield return new WaitForSeconds (0.6f);
		boxAttack.enabled = true;
	}

	IEnumerator DellaySpineIdle()
	{
		yield return new WaitForSeconds (Random.Range (0.5f, 0.8f));
		animMiniBoss.state.SetAnimation (0, idleAnimation, true);
	}
	// move miniboss
	void MoveMnBoss6()
	{
		// If both long lines hit, the two moves cancel out and FlipX ends up true; movement pauses
		// only when x exactly matches the player's.
		if (!checkIce && animMiniBoss.AnimationName != die && animMiniBoss.AnimationName != def) {
			if (this.transform.position.x != CharControl._char.transform.position.x && stoppedLeft) {
				animMiniBoss.Skeleton.FlipX = false;
				transform.Translate (Vector2.left * Time.deltaTime * speed);
			}
			if (this.transform.position.x != CharControl._char.transform.position.x && stoppedRight) {
				animMiniBoss.Skeleton.FlipX = true;
				transform.Translate (Vector2.right * Time.deltaTime * speed);
			}
		}
	}
	// effect die
	public void InEffDie()
	{
		GameObject effDie = ObjectPooler.sharedInstance.GetPooledObject ("EfEnemy3Die", null);
		effDie.transform.position = this.transform.position;
		effDie.SetActive (true);
	}
	// fall
	public void AnimationFall()
	{
		// Ignored while def is already playing, so repeated hits don't restart the one-second
		// return to idle; def also blocks walking.
		if (animMiniBoss.AnimationName != def) {
			animMiniBoss.state.SetAnimation (0, def, true);
			StartCoroutine (DellayAnimMnBoss6 (1));
		}
	}
	void OnTriggerEnter2D(Collider2D collision)
	{
		// The tag sets the damage multiplier: basic hits use 1 with no passive bonus, skills use 2
		// to 5 times with the passive skill bonus and knock the boss into def.
		switch (collision.gameObject.tag) {
		case "Char1":
			AddDame (1, 1);
			Effect ();
			if (healthMnBo6.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					// Pushes the boss away from the player, 10 units per second applied for a
					// single frame, e.g. about 0.17 at 60 fps.
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				// On a fatal hit the flash is cleared and the kill's experience goes to the
				// current character.
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "Char2":
			AddDame (1, 1);
			EffectChar2 ();
			if (healthMnBo6.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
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
			if (healthMnBo6.value > 0) {
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxSkill1Char2":
			// Ice damage is not applied here; DameIce deals it one second later.
			checkIce = true;
			StartCoroutine (DameIce ());
			break;
		case "FireBall":
			// FireBall is the strongest listed hit, at five times the base damage.
			AddDame (5, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill2":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill2Char2":
			AddDame (2, GameControler._gc.addDameSkillPassive);
			EffectChar2 ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "EfSkill3Left":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "EfSkill3Right":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			Effect ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "EfSkill1_Char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3 ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill2Char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3 ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
				}
			} else {
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();
				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill3_char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3 ();
			if (healthMnBo6.value > 0) {
				AnimationFall ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft) {
					transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight) {
					transform.Translate (Vector2.left * Time.deltaTime * 10);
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

	// die
	public void Die(){

		// Zero velocity and gravity keep the body in place, and disabling both colliders stops
		// further hits during the death animation.
		rid2d.velocity = Vector2.zero;
		rid2d.gravityScale = 0;
		box.enabled = false;
		boxAttack.enabled = false;
		animMiniBoss.state.SetAnimation (0, die, false);
		StartCoroutine(FalseObject());
	}

	IEnumerator FalseObject()
	{
		healthMiniBoss6.SetActive (false);
		// Read after Die set the die animation, so the object is deactivated, triggering
		// OnDisable's reset, once that animation ends.
		float timer = animMiniBoss.AnimationState.GetCurrent (0).Animation.duration;
		yield return new WaitForSeconds (timer);
		this.gameObject.SetActive (false);
	}

	IEnumerator DameIce()
	{
		// Non-looping idle holds the boss in a single pose while frozen.
		animMiniBoss.state.SetAnimation (0, idleAnimation, false);
		GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject ("ice_skill_area", null);
		effIce.transform.position = this.transform.position;
		effIce.SetActive (true);
		yield return new WaitForSeconds (1);
		// Stops early if another hit killed the boss during the freeze.
		if (healthMnBo6.value <= 0)
			yield break;
		AddDame (4, GameControler._gc.addDameSkillPassive);
		EffectChar2 ();
		if (healthMnBo6.value > 0) {
			AnimationFall ();
			StartCoroutine (FlashRoutine ());
			if (chkAtLeft) {
				// The ice hit knocks back at 45 units per second for one frame, harder than the
				// usual 10.
				transform.Translate (Vector2.right * Time.deltaTime * 45);
			}
			if (chkAtRight) {
				transform.Translate (Vector2.left * Time.deltaTime * 45);
			}
			checkIce = false;
		} else {
			Die ();
			MutilKill._mtk.Combo ();
			EndRoutine ();
			WaveController.charinfos [DataString.currentChar].exp += exp;
		}
	}

	/// <summary>
	/// Called from AddDame before health is reduced, so the check uses health from before the hit.
	/// </summary>
	void AppearText(){
		if (healthMnBo6.value > 0) {
			nbHit = ObjectPooler.sharedInstance.GetPooledObject ("NumBerHit", null);
			// The integer overloads give an x offset of -1 or 0 and a y offset of 0 or 1.
			nbHit.transform.position = new Vector3 (spawnHit.transform.position.x + Random.Range (-1, 1), spawnHit.transform.position.y + Random.Range (0, 2), nbHit.transform.position.z);
			nbHit.SetActive (true);
		}
	}

	void AppearTextCrit(){
		if (healthMnBo6.value > 0) {
			GameObject nbCritHit = ObjectPooler.sharedInstance.GetPooledObject ("NumBerCritHit", null);
			nbCritHit.transform.position = new Vector3 (spawnHit.transform.position.x + Random.Range (-1, 1), spawnHit.transform.position.y + Random.Range (0, 2), nbCritHit.transform.position.z);
			nbCritHit.SetActive (true);
		}
	}

	/// <summary>
	/// Computes the player's damage, subtracts it from the slider and optionally heals the player
	/// by a share of it; the result is stored on CharControl._char.dameChar.
	/// </summary>
	void AddDame(float dameSpecial, float dameSkillPassive)
	{
		AddSound ();
		// A value from 0 to 99, so a critRate of 25 gives a 25% critical chance.
		int rate = Random.Range (0, 100);
		MutilKill._mtk.Combo ();
		if (rate < CharControl._char.critRate) {
			// Item damage is truncated to int and scaled to 80% by integer division, e.g. 30 gives
			// 24; with base 50 and a skill multiplier of 4 that is 74 × 4 = 296 before the other
			// multipliers.
			CharControl._char.dameChar = (float)(WaveController.charinfos [DataString.currentChar].damage + (int)(WaveController.liecs [DataString.currentChar].itemSelectedChar [0].damage) * 80 / 100) * (dameSpecial) * (dameSkillPassive) * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			// A crit adds critHit percent, e.g. 296 with critHit 50 becomes 444.
			CharControl._char.dameChar += (CharControl._char.dameChar / 100) * (CharControl._char.critHit);
			AppearTextCrit ();
			healthMnBo6.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive) {
				// Healing is the damage times addHpPssive, capped at totalHealth.
				CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
			}
		} else {
			CharControl._char.dameChar = (float)(WaveController.charinfos [DataString.currentChar].damage + (int)(WaveController.liecs [DataString.currentChar].itemSelectedChar [0].damage) * 80 / 100) * (dameSpecial) * (dameSkillPassive) * GameControler._gc.addDamePassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			AppearText ();
			healthMnBo6.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive) {
				CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
			}
		}
	}
}
