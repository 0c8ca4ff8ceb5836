/*
 * Runs one mini-boss enemy in a 2D side view. Each frame it casts lines from sightStart against
 * the "Character" layer, then walks toward a detected target, faces it, or idles. On enable, a
 * self-restarting 3-second coroutine picks an attack: either a melee swing with boxAttack enabled,
 * or a 0.6 s charge followed by a jump attack that launches the rigidbody toward
 * CharControl._char. Trigger hits from tagged player attacks go through AddDame, which lowers the
 * health slider, and then either knock the boss back or kill it. The health maximum is scaled on
 * enable and unscaled on disable, so those two calls must stay paired.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine;
using Spine.Unity;

/// <summary>
/// Uses animMiniBoss, rid2d, box, speed, exp, idleAnimation, adventAnimation and the effect, flash
/// and sound helpers inherited from MiniBossControl.
/// </summary>
public class MiniBoss2 : MiniBossControl 
{
	/// <summary>
	/// All linecasts start at sightStart. Lines to the sightEnd points set stoppedLeft and
	/// stoppedRight, and lines to the sightAtk points set chkAtLeft and chkAtRight.
	/// </summary>
	public	Transform			sightStart;
	public	Transform			sightEndLeft;
	public	Transform			sightEndRight;
	public	Transform			sightAtkLeft;
	public	Transform			sightAtkRight;

	/// <summary>
	/// These flags are refreshed only while neither attack line hits, so they keep their last value
	/// while a target is inside attack range.
	/// </summary>
	public	bool				stoppedLeft;
	public	bool				stoppedRight;
	/// <summary>
	/// When an attack line hits, walking stops, the boss turns that way, and DellayAtMnBoss2 is
	/// allowed to start an attack.
	/// </summary>
	public	bool				chkAtLeft;
	public	bool				chkAtRight;

	public	GameObject			nbHit;
	public	GameObject			healthMiniBoss2;
	public	GameObject			effMiniBoss2;
	public	PolygonCollider2D	boxAttack;
	public	Transform			spawnHit;

	public	Slider				healthMnBo2;

	/// <summary>
	/// checkAt stays true from the start of an attack until DellayAnimMnBoss2 clears it. checkIce
	/// blocks the jump attack until DameIce clears it.
	/// </summary>
	public	bool				checkAt;
	public	bool				checkIce;

	/// <summary>
	/// chkAI is true for the 0.6 s charge. numberAI 1 moves right and 2 moves left.
	/// </summary>
	public	bool				chkAI;
	public	int					numberAI;
	private	Skeleton			skeleton;
	/// <summary>
	/// Throw computes these values and Shoot applies them.
	/// </summary>
	float xVelo;
	float yVelo;

	private static Dictionary<string,int>	bgn;

	public void OnEnable()
	{
		// For example, a maxValue of 100 at mission level 3 becomes 300 and health starts full.
		// OnDisable divides it back, so pooled reuse does not compound the scaling.
		healthMnBo2.maxValue *= WaveController.missions[MenuController.currentMission].levelminiboss;
		healthMnBo2.value = healthMnBo2.maxValue;
		// Both coroutines stop when the GameObject is deactivated, which ends the otherwise
		// endless attack loop.
		StartCoroutine (DellayAtMnBoss2 ());
		StartCoroutine (DellayHeatl ());
		boxAttack.enabled = false;
	}

	public void OnDisable()
	{
		// Clears the animation state and every flag so the next pooled activation starts with no
		// leftover attack or freeze state.
		animMiniBoss.ClearState ();
		healthMnBo2.maxValue /= WaveController.missions[MenuController.currentMission].levelminiboss;
		healthMiniBoss2.SetActive(false);
		checkAt = false;
		checkIce = false;
		stoppedLeft = false;
		stoppedRight = false;
		chkAtLeft = false;
		chkAtRight = false;
		SpawnEnemyCtrl.sec.chkMiniBoss1 = false;

	}

	public override void Start()
	{
		base.Start();
		// Experience is five times that of enemys entry 2, and speed is in units per second for
		// the Translate calls.
		exp = WaveController.enemys[2].exp*5;
		speed = 3.5f;
	}


	IEnumerator DellayHeatl()
	{
		yield return new WaitForSeconds(2);
		effMiniBoss2.SetActive(true);
		healthMiniBoss2.SetActive(true);
	}

	public override void Update()
	{
		base.Update();
		RayCastMiniBos2 ();
	}

	/// <summary>
	/// Linecasts are refreshed before any decision, so this frame's flags are used. Chasing needs
	/// detection, no target in attack range, no attack and no death. Run replaces only idle, so
	/// advent and attack animations are not cut.
	/// </summary>
	void RayCastMiniBos2()
	{
		DellayRaycasMnBoss2 ();
		if(stoppedLeft || stoppedRight)
		{
			if(chkAtLeft == false && chkAtRight == false && checkAt == false && animMiniBoss.AnimationName != "die")
			{
				if(animMiniBoss.AnimationName != adventAnimation)
				{
					if(animMiniBoss.AnimationName == idleAnimation)
					{
						animMiniBoss.state.SetAnimation(0,"run",true);
					}
				}
				MoveMnBoss2 ();
			}
		}
		// During a charge the boss moves every frame, whatever the linecasts report.
		if(chkAI)
		{

			if(animMiniBoss.AnimationName == idleAnimation)
			{
				animMiniBoss.state.SetAnimation(0,"run",true);
			}
			MoveMnBoss2();

		}
		if(chkAtLeft && checkAt == false && chkAI == false && animMiniBoss.AnimationName != "die")
		{
			// FlipX false matches the leftward movement in MoveMnBoss2.
			animMiniBoss.Skeleton.FlipX = false;

		}
		if(chkAtRight && checkAt == false&& chkAI == false && animMiniBoss.AnimationName != "die")
		{
			animMiniBoss.Skeleton.FlipX = true;

		}

		// Because && binds tighter than ||, this reads as (nothing detected) or (target in attack
		// range and neither attacking nor charging). Either case turns run back into idle.
		if(stoppedLeft == false && stoppedRight == false || ((chkAtLeft == true) || (chkAtRight == true)) && (checkAt == false && chkAI == false))
		{
			if(animMiniBoss.AnimationName == "run")
			{
				animMiniBoss.state.SetAnimation (0, idleAnimation, true);
			}
		}
	}

	/// <summary>
	/// Skipped during the advent animation and while charging, so all four flags freeze at their
	/// last values.
	/// </summary>
	void DellayRaycasMnBoss2()
	{
		if(animMiniBoss.AnimationName != adventAnimation && chkAI == false)
		{
			Debug.DrawLine(sightStart.position,sightAtkLeft.position,Color.red);
			Debug.DrawLine(sightStart.position,sightAtkRight.position,Color.red);
			if(chkAtLeft == false && chkAtRight == false)
			{
				Debug.DrawLine(sightStart.position,sightEndLeft.position,Color.green);
				Debug.DrawLine(sightStart.position,sightEndRight.position,Color.green);
				// The mask is a single bit for the "Character" layer.
				stoppedLeft = Physics2D.Linecast (sightStart.position,sightEndLeft.position,1<<LayerMask.NameToLayer("Character"));
				stoppedRight = Physics2D.Linecast (sightStart.position,sightEndRight.position,1<<LayerMask.NameToLayer("Character"));

			}
			chkAtLeft = Physics2D.Linecast (sightStart.position,sightAtkLeft.position,1<<LayerMask.NameToLayer("Character"));
			chkAtRight = Physics2D.Linecast (sightStart.position,sightAtkRight.position,1<<LayerMask.NameToLayer("Character"));
		}
		
	}



	public void Shoot()
	{
		rid2d.velocity = new Vector2 (xVelo, yVelo);
	}

	/// <summary>
	/// Because k equals dx / cos(theta), the result is xVelo = dx and yVelo = dy. The velocity is
	/// simply the offset to the target. For example, dx 4 and dy 3 give theta ≈ 0.6435, k = 5 and a
	/// velocity of (4, 3). With dx -4, k is -5 and the velocity is (-4, 3). When dx is 0, k is 0
	/// and both components are 0.
	/// </summary>
	void Throw()
	{

		float dx = CharControl._char.transform.position.x - this.transform.position.x;
		float dy = CharControl._char.transform.position.y - this.transform.position.y;

		float theta = Mathf.Atan (dy / dx);

		float k = dx / Mathf.Cos (theta);

		xVelo = k * Mathf.Cos (theta);
		yVelo = k * Mathf.Sin (theta);
		Shoot();
	
	}

	IEnumerator MoveJump()
	{
		// Gives the jump animation 0.2 s before the launch.
		yield return new WaitForSeconds(0.2f);
		Throw ();
	}

	/// <summary>
	/// Runs after a charge ends. A frozen boss skips the jump, but the timer still reads whatever
	/// animation is on track 0, so DellayAnimMnBoss2 restores idle after it.
	/// </summary>
	IEnumerator DellayJumAt()
	{
		yield return new WaitForSeconds (0.1f); 
		if(checkIce == false && chkAI == false)
		{
			animMiniBoss.state.SetAnimation (0, "jump_attack", false);
			boxAttack.enabled = true;
			StartCoroutine (MoveJump ());
				
		}
		float timer = animMiniBoss.AnimationState.GetCurrent( 0 ).Animation.duration;
		StartCoroutine (DellayAnimMnBoss2(timer));

	}

	/// <summary>
	/// Random.Range with ints excludes the maximum, so chooseAt is 0, 1 or 2. Cases 0 and 1 are the
	/// same melee attack, giving melee a 2/3 chance and the charge a 1/3 chance. An attack starts
	/// only from idle with a target in attack range.
	/// </summary>
	IEnumerator DellayAtMnBoss2()
	{
		yield return new WaitForSeconds (3);
		if(chkAtLeft == true || chkAtRight == true)
		{
			if(animMiniBoss.AnimationName == idleAnimation)
			{
				checkAt = true;
				int chooseAt = Random.Range(0,3);
				switch(chooseAt)
				{

				case 0:
					animMiniBoss.state.SetAnimation(0, "attack", false);
					boxAttack.enabled = true;
					float timer1 = animMiniBoss.AnimationState.GetCurrent( 0 ).Animation.duration;
					StartCoroutine (DellayAnimMnBoss2(timer1));
					break;
				case 1:
					animMiniBoss.state.SetAnimation(0, "attack", false);
					boxAttack.enabled = true;
					float timer2 = animMiniBoss.AnimationState.GetCurrent( 0 ).Animation.duration;
					StartCoroutine (DellayAnimMnBoss2(timer2));
					break;

				case 2:
					// No animation is set for the charge, so timer3 is the length of the current
					// idle animation.
					CheckVector2();
					chkAI = true;
					float timer3 = animMiniBoss.AnimationState.GetCurrent( 0 ).Animation.duration;
					StartCoroutine (DellayAnimMnBoss2(timer3));
					break;
				}
			}
		}
		// Each pass starts a fresh copy, so the check repeats every 3 s for as long as the object
		// is active.
		StartCoroutine (DellayAtMnBoss2());
	}

	/// <summary>
	/// Idle is restored only when the boss is neither charging nor dying. checkAt and boxAttack are
	/// always reset, which ends any attack.
	/// </summary>
	IEnumerator DellayAnimMnBoss2(float time)
	{
		yield return new WaitForSeconds (time);
		if(chkAI == false && animMiniBoss.AnimationName != "die")
		{
			animMiniBoss.state.SetAnimation (0, idleAnimation, true);
		}
		checkAt = false; 
		boxAttack.enabled = false;
	}




	IEnumerator DellayBoxAt()
	{
		yield return new WaitForSeconds (0.6f);
		boxAttack.enabled = true;
	}

	/// <summary>
	/// Normal mode steps toward whichever detection line hits, and can apply both directions in the
	/// same frame. It stops only when the x positions are exactly equal.
	/// </summary>
	void MoveMnBoss2()
	{
		if(chkAI == false)
		{
			if(base.transform.position.x != CharControl._char.transform.position.x && stoppedLeft == true)
			{
				animMiniBoss.Skeleton.FlipX = false;
				base.transform.Translate(Vector2.left * Time.deltaTime*speed);
			}
			if(base.transform.position.x != CharControl._char.transform.position.x && stoppedRight == true)
			{
				animMiniBoss.Skeleton.FlipX = true;
				base.transform.Translate(Vector2.right * Time.deltaTime*speed);
			}
		}
		// The charge direction was fixed by CheckVector2 when the charge began, so turning does
		// not steer it.
		if(chkAI == true)
		{
			if(numberAI == 1)
			{
				animMiniBoss.skeleton.FlipX = true;
				base.transform.Translate(Vector2.right * Time.deltaTime*speed);
			}
			if(numberAI == 2)
			{
				animMiniBoss.skeleton.FlipX = false;
				base.transform.Translate(Vector2.left * Time.deltaTime*speed);
			}
		}
	
	}



	/// <summary>
	/// Maps the current facing to a charge direction. FlipX false gives numberAI 1, a rightward
	/// charge that sets FlipX true, and FlipX true gives numberAI 2, a leftward charge.
	/// </summary>
	public void CheckVector2()
	{
		if(animMiniBoss.skeleton.FlipX == false)
		{
			numberAI = 1;
			
		}
		if(animMiniBoss.skeleton.FlipX == true)
		{
			numberAI = 2;
		}
		StartCoroutine (FalseAI());
	}

	/// <summary>
	/// At speed 3.5, the 0.6 s charge covers about 2.1 units before the jump attack is chained.
	/// </summary>
	IEnumerator FalseAI()
	{
		yield return new WaitForSeconds (0.6f);
		chkAI = false;
		StartCoroutine (DellayJumAt());

		
	}



	public void InEffDie()
	{
		GameObject effEnemy5Die = ObjectPooler.sharedInstance.GetPooledObject ("EfEnemy5Die", null);
		effEnemy5Die.transform.position = transform.position;
		effEnemy5Die.SetActive (true);
	}

	/// <summary>
	/// Each tag sets the damage multipliers passed to AddDame: basic character hits use (1, 1),
	/// FireBall uses 5, and boxKill2Char2 uses 2. The other skill tags shown use 4, scaled by the
	/// passive bonus. A survivor is knocked back 10 × deltaTime away from the side its attack line
	/// hit. A kill triggers death, combo, EndRoutine and experience.
	/// </summary>
	void OnTriggerEnter2D(Collider2D collision)
	{
		switch (collision.gameObject.tag) 
		{
		case "Char1":
			AddDame (1, 1);
			if (healthMnBo2.value > 0) 
			{
				Effect ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else 
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "Char2":
			AddDame (1, 1);
			if (healthMnBo2.value > 0) 
			{
				EffectChar2();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else 
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "Char3":
			AddDame (1, 1);
			if (healthMnBo2.value > 0) 
			{
				EffectChar2();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else 
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		// The ice hit deals no damage here. DameIce applies it after a delay.
		case "boxSkill1Char2":
			checkIce = true;
			StartCoroutine (DameIce());
			break;
		case "FireBall":
			AddDame (5, GameControler._gc.addDameSkillPassive);
			if (healthMnBo2.value > 0) 
			{
				Effect ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else 
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill2":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			if(healthMnBo2.value > 0)
			{
				Effect();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill2Char2":
			AddDame (2, GameControler._gc.addDameSkillPassive);
			if(healthMnBo2.value > 0)
			{
				EffectChar2();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "EfSkill3Left":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			if (healthMnBo2.value > 0) 
			{
				Effect ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else 
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "EfSkill3Right":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			if (healthMnBo2.value > 0) 
			{
				Effect ();
				StartCoroutine (FlashRoutine ());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

				}
			}
			else 
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "EfSkill1_Char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			// For the Char3 skills the effect plays before the health check, so it also shows on a
			// killing blow.
			EffectChar3();
			if(healthMnBo2.value > 0)
			{
				StartCoroutine (FlashRoutine());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);
					
				}
			}
			else
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill2Char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3();
			if(healthMnBo2.value > 0)
			{
				StartCoroutine (FlashRoutine());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);
					
				}
			}
			else
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		case "boxKill3_char3":
			AddDame (4, GameControler._gc.addDameSkillPassive);
			EffectChar3();
			if(healthMnBo2.value > 0)
			{
				StartCoroutine (FlashRoutine());
				if (chkAtLeft == true) 
				{
					this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
				}
				if (chkAtRight == true) 
				{
					this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);
					
				}
			}
			else
			{
				Die ();
				MutilKill._mtk.Combo ();
				EndRoutine ();

				WaveController.charinfos [DataString.currentChar].exp += exp;
			}
			break;
		}

	}

	/// <summary>
	/// Spawns the ice effect and waits 1 s. It exits early if the boss died meanwhile, so a death
	/// is not handled twice. checkIce is cleared only when the boss survives the delayed 4× hit.
	/// </summary>
	IEnumerator DameIce()
	{
		animMiniBoss.state.SetAnimation (0, idleAnimation, false); 
		GameObject effIce = ObjectPooler.sharedInstance.GetPooledObject ("ice_skill_area", null);
		effIce.transform.position = transform.position;
		effIce.SetActive(true);
		yield return new WaitForSeconds(1f);
		if (healthMnBo2.value <= 0)
			yield break;
		AddDame (4, GameControler._gc.addDameSkillPassive);
		if (healthMnBo2.value > 0) 
		{
			animMiniBoss.state.SetAnimation (0, idleAnimation, true); 
			EffectChar2();
			StartCoroutine (FlashRoutine ());
			if (chkAtLeft == true) 
			{
				this.gameObject.transform.Translate (Vector2.right * Time.deltaTime * 10);
			}
			if (chkAtRight == true) 
			{
				this.gameObject.transform.Translate (Vector2.left * Time.deltaTime * 10);

			}
			checkIce = false;
		}
		else 
		{
			Die ();
			MutilKill._mtk.Combo ();
			EndRoutine ();

			WaveController.charinfos [DataString.currentChar].exp += exp;
		}
	}

	/// <summary>
	/// Turning off the body collider and gravity keeps the corpse in place without taking more
	/// hits. The "die" animation name is what the movement and facing checks test for. Deactivation
	/// after 1.5 s triggers the OnDisable reset.
	/// </summary>
	public void Die()
	{
		box.enabled = false;
		rid2d.gravityScale = 0;
		animMiniBoss.state.SetAnimation (0, "die", false);
		boxAttack.enabled = false;
		effMiniBoss2.SetActive(false);
		StartCoroutine (OffObject (1.5f));
	}


	IEnumerator OffObject(float timer)
	{
		yield return new WaitForSeconds (timer);
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Health is checked before AddDame subtracts the hit, so a killing blow still shows its
	/// number. The integer Random.Range offsets are -1 or 0 on x and 0 or 1 on y.
	/// </summary>
	void AppearText()
	{
		if (healthMnBo2.value > 0) 
		{
			nbHit = ObjectPooler.sharedInstance.GetPooledObject ("NumBerHit", null);
			nbHit.transform.position = new Vector3 (spawnHit.transform.position.x + Random.Range (-1, 1), spawnHit.transform.position.y + Random.Range (0, 2), spawnHit.transform.position.z);
			nbHit.SetActive (true);
		}
	}

	void AppearTextCrit ()
	{
		if (healthMnBo2.value > 0) 
		{
			GameObject	nbHitCrit 			= ObjectPooler.sharedInstance.GetPooledObject("NumBerCritHit",null);
			nbHitCrit.transform.position 	= spawnHit.transform.position;
			nbHitCrit.SetActive(true);
		}
	}

	/// <summary>
	/// rate runs from 0 to 99, so a critRate of 25 gives a 25% crit chance. The result is written
	/// to the shared CharControl._char.dameChar before the popup spawns and before health drops.
	/// </summary>
	void AddDame(float dameSpecial, float dameSkillPassive)
	{
		AddSound ();
		int rate = UnityEngine.Random.Range (0, 100);
		if (rate < CharControl._char.critRate) 
		{
			// Base damage is character damage plus 80% of the first selected item's damage, using
			// integer division, times every multiplier. For example, 10 + (7×80)/100 = 15, and
			// with dameSpecial 4 and all other multipliers at 1 that gives 60.
			CharControl._char.dameChar = ((float)WaveController.charinfos [DataString.currentChar].damage + (((int)WaveController.liecs [DataString.currentChar].itemSelectedChar [0].damage * 80) / 100)) * dameSpecial * dameSkillPassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			// A crit adds critHit percent: 60 + 60/100 × 50 = 90.
			CharControl._char.dameChar = CharControl._char.dameChar + CharControl._char.dameChar / 100 * CharControl._char.critHit;
			AppearTextCrit ();
			healthMnBo2.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive == true) 
			{
				// Heals the character by the damage dealt times addHpPssive, capped at
				// totalHealth.
				CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
			}
		}
		else 
		{
			CharControl._char.dameChar = ((float)WaveController.charinfos [DataString.currentChar].damage + (((int)WaveController.liecs [DataString.currentChar].itemSelectedChar [0].damage * 80) / 100)) * dameSpecial * dameSkillPassive * CharControl._char.dameinvisible * CharControl._char.damebuff_Char * CharControl._char.creaseDameItemSp;
			AppearText ();
			healthMnBo2.value -= CharControl._char.dameChar;
			if (GameControler._gc.chkAddHpPssive == true) 
			{
				CharControl._char.currentHealth = Mathf.Min(CharControl._char.currentHealth + CharControl._char.dameChar * GameControler._gc.addHpPssive, CharControl._char.totalHealth);
			}
		}

	}




}
