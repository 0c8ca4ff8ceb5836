/*
 * Base behaviour shared by mini-bosses: it keeps the boss within x -12 to 12, plays an entrance
 * animation with physics and collider off before switching to idle, and provides hit feedback.
 * That feedback is a white flash through a MaterialPropertyBlock, pooled hit effects placed on the
 * side the player faces, and per-character hit sounds. Subclasses override Start and Update and
 * must call the base versions, since Start creates the renderer and block the flash needs and
 * Update does the clamping.
 */
using UnityEngine;
using System.Collections;
using Spine.Unity;

public class MiniBossControl : MonoBehaviour {
	/// <summary>
	/// Assigned in Start, so with several mini-bosses it holds the most recently started one.
	/// </summary>
	public static MiniBossControl _miniBoss;			// This Control Miniboss
	public Spine.Unity.SkeletonAnimation animMiniBoss;	// Skeleton Miniboss
	[SpineAnimation] public string adventAnimation;	// spine animation
	[SpineAnimation] public string idleAnimation;		// spine animation
	public Rigidbody2D rid2d;							// rigidbody miniBoss
	public BoxCollider2D box;							// boxcollider miniBoss
	/// <summary>
	/// Length of the current advent animation, passed to DellayAnim.
	/// </summary>
	private float time;									// time
	public float speed;									// speed miniBoss
	public float exp;									// exp
	public int levelMiniBoss;							// Level Miniboss

	private MeshRenderer meshRenderer;					// Mesh Renderer
	private MaterialPropertyBlock block;				// material effect 
	/// <summary>
	/// Shader property IDs are first assigned in FlashRoutine; EndRoutine reuses them.
	/// </summary>
	private int fillAlpha;								// fill alpha effect
	private int fillColor;								// fill color effect
	/// <summary>
	/// Set randomly to 0 or 180 so effects are mirrored at random.
	/// </summary>
	private int rotationY;									// rotation Y

	// Use this for initialization
	public virtual void Start () {
		_miniBoss = this;
		// The renderer and block are needed by FlashRoutine and EndRoutine, so both fail without
		// this Start running first.
		meshRenderer = animMiniBoss.GetComponent<MeshRenderer> ();
		block = new MaterialPropertyBlock ();
	}

	// Update is called once per frame
	public virtual void Update () {
		// Clamps x to the range -12 to 12 every frame, e.g. 13.4 becomes 12.
		if (this.transform.position.x > 12) {
			this.transform.position = new Vector3 (12, transform.position.y, transform.position.z);
		}
		if (this.transform.position.x < -12) {
			this.transform.position = new Vector3 (-12, transform.position.y, transform.position.z);
		}
	}

	public void BeginUp(){
		if (animMiniBoss != null) {
			AppearEnemy ();
			// Gravity and the collider stay off during the entrance so the boss can't fall or be
			// hit; DellayAnim restores both when the animation ends.
			rid2d.gravityScale = 0;
			box.enabled = false;
			animMiniBoss.state.SetAnimation (0, adventAnimation, false);
			time = animMiniBoss.AnimationState.GetCurrent (0).Animation.duration;
			StartCoroutine (DellayAnim (time));
		}
	}

	/// <summary>
	/// Same entrance as BeginUp but without the appear effect.
	/// </summary>
	public void BeginDown(){
		if (animMiniBoss != null) {
			rid2d.gravityScale = 0;
			box.enabled = false;
			animMiniBoss.state.SetAnimation (0, adventAnimation, false);
			time = animMiniBoss.AnimationState.GetCurrent (0).Animation.duration;
			StartCoroutine (DellayAnim (time));
		}
	}
	public void AppearEnemy()
	{
		GameObject appearEnemy = ObjectPooler.sharedInstance.GetPooledObject ("EfAppearEnemy", null);
		appearEnemy.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y + 0.3f, this.transform.position.z);
		appearEnemy.SetActive (true);
	}
	public void AppearMiniBoss()
	{
		GameObject appearEnemy = ObjectPooler.sharedInstance.GetPooledObject ("EfAppearEnemy", null);
		appearEnemy.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y + 0.3f, this.transform.position.z);
		appearEnemy.SetActive (true);
	}
	IEnumerator DellayAnim(float timer)
	{
		yield return new WaitForSeconds (timer);
		animMiniBoss.state.SetAnimation (0, idleAnimation, true);
		box.enabled = true;
		rid2d.gravityScale = 1;
	}

	public IEnumerator FlashRoutine()
	{
		fillAlpha = Shader.PropertyToID ("_FillAlpha");
		fillColor = Shader.PropertyToID ("_FillColor");
		// Flashes twice: white fill for 0.06 seconds, one more frame, then fill off for a frame.
		for (int i = 0; i < 2; i++) {
			block.SetFloat (fillAlpha, 1f);
			block.SetColor (fillColor, Color.white);
			meshRenderer.SetPropertyBlock (block);
			yield return new WaitForSeconds (.06f);
			block.SetColor (fillColor, Color.white);
			meshRenderer.SetPropertyBlock (block);
			yield return null;
			block.SetFloat (fillAlpha, 0f);
			meshRenderer.SetPropertyBlock (block);
			yield return null;
		}
	}

	/// <summary>
	/// Forces the fill off, so a flash cut short by death doesn't leave the boss white.
	/// </summary>
	public void EndRoutine(){
		block.SetFloat (fillAlpha, 0f);
		meshRenderer.SetPropertyBlock (block);
	}
	public void Effect()
	{
		// When chkFace is false the effect is placed 1 to 1.5 units to the right and turned 180
		// degrees, otherwise to the left; z of -6 places it in front.
		if (!CharAnimCtrl.ca.chkFace) {
			GameObject effest = ObjectPooler.sharedInstance.GetPooledObject ("EffectExplosive", null);
			effest.transform.position = new Vector3 (this.transform.position.x + Random.Range (1, 1.5f), this.transform.position.y + Random.Range (1.2f, 2), -6);
			effest.transform.rotation = Quaternion.Euler (0, 180, 0);
			effest.SetActive (true);
		}
		if (CharAnimCtrl.ca.chkFace) {
			GameObject effect = ObjectPooler.sharedInstance.GetPooledObject ("EffectExplosive", null);
			effect.transform.position = new Vector3 (this.transform.position.x - Random.Range (1, 1.5f), this.transform.position.y + Random.Range (1.2f, 2), -6);
			effect.transform.rotation = Quaternion.Euler (0, 0, 0);
			effect.SetActive (true);
		}
	}
	public void EffectChar2()
	{
		// The integer overload returns 0 or 1, so each rotation is picked half the time.
		switch (Random.Range (0, 2)) {
		case 0:
			rotationY = 0;
			break;
		case 1:
			rotationY = 180;
			break;
		}
		if (!CharAnimCtrl.ca.chkFace) {
			GameObject effect_Desk = ObjectPooler.sharedInstance.GetPooledObject ("ExplosionChar2", null);
			effect_Desk.transform.position = new Vector3 (this.transform.position.x + Random.Range (0f, 1f), this.transform.position.y + Random.Range (1, 1.6f), -6);
			effect_Desk.transform.rotation = Quaternion.Euler (0, rotationY, 0);
			effect_Desk.SetActive (true);
		}
		if (CharAnimCtrl.ca.chkFace) {
			GameObject effect_Desk = ObjectPooler.sharedInstance.GetPooledObject ("ExplosionChar2", null);
			effect_Desk.transform.position = new Vector3 (this.transform.position.x - Random.Range (0f, 1f), this.transform.position.y + Random.Range (1, 1.6f), -6);
			effect_Desk.transform.rotation = Quaternion.Euler (0, rotationY, 0);
			effect_Desk.SetActive (true);
		}
	}
	public void EffectChar3()
	{
		switch(Random.Range(0,2)){
		case 0:
			rotationY = 0;
			break;
		case 1:
			rotationY = 180;
			break;
		}
		if (!CharAnimCtrl.ca.chkFace) {
			GameObject effect_Polla = ObjectPooler.sharedInstance.GetPooledObject ("ExplosionChar3", null);
			effect_Polla.transform.position = new Vector3 (this.transform.position.x+Random.Range(0f,1f), this.transform.position.y + Random.Range (1, 1.6f), -6);
			effect_Polla.transform.rotation = Quaternion.Euler (0, rotationY, 0);
			effect_Polla.SetActive (true);
		}
		if (CharAnimCtrl.ca.chkFace) {
			GameObject effect_Polla = ObjectPooler.sharedInstance.GetPooledObject ("ExplosionChar3", null);
			effect_Polla.transform.position = new Vector3 (this.transform.position.x-Random.Range(0f,1f), this.transform.position.y + Random.Range (1, 1.6f), -6);
			effect_Polla.transform.rotation = Quaternion.Euler (0, rotationY, 0);
			effect_Polla.SetActive (true);
		}
	}
	public void AddSound()
	{
		// Only character types 1 to 3 play a hit sound; any other type is silent.
		if (CharControl._char.typeChar == 1) {
			SoundManager._sound.PlayHit_Character1 ();
		}else if (CharControl._char.typeChar == 2) {
			SoundManager._sound.PlayHit_Character2 ();
		}else if (CharControl._char.typeChar == 3) {
			SoundManager._sound.PlayHit_Character3 ();
		}
	}
}
