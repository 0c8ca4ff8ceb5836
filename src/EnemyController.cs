/*
 * Drives one enemy's Spine entrance, hit flash and hit effects. A Begin method freezes the enemy
 * by zeroing gravity and disabling its collider, then plays the entrance animation once. A
 * coroutine waits that animation's length, switches to the looping idle animation and turns the
 * collider back on. In mode 3 this happens only while the boss health slider is above zero. Start
 * must run before FlashRoutine or EndRoutine, because it creates the property block and finds the
 * renderer they write to.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using Spine;

public class EnemyController : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so with several enemies it points at whichever one ran Start last.
    /// </summary>
    public static EnemyController _enemy;

    public SkeletonAnimation allAnimEne;

    public Rigidbody2D rid2d;

    public BoxCollider2D boxEne;
    
    private float time;

    public float speed;

    public bool chkText;

    public float exp;

    public int levelEnemy;
   
    public Spine.TrackEntry t;

    [SpineAnimation]
    public string adventAnimation;

    [SpineAnimation]
    public string idleAnimation;

    private MeshRenderer meshRenderer;
    private MaterialPropertyBlock block;

    /// <summary>
    /// Shader property IDs, filled in each time FlashRoutine starts.
    /// </summary>
    private int fillAlpha;
    private int fillColor;
    /// <summary>
    /// Scratch value for the random 0 or 180 degree Y rotation used by EffectChar2 and EffectChar3.
    /// </summary>
    private int rotationY;


    /// <summary>
    /// The two branches need different modes, so at most one runs. In mode 3 with boss health at
    /// zero, nothing happens and the enemy keeps its current physics. Unlike BeginDown, this also
    /// spawns the appear effect.
    /// </summary>
    public void BeginUp()
    {
        if (MenuController.mode != 3 && allAnimEne != null)
        {
            AppearEnemy();
            rid2d.gravityScale = 0;
            boxEne.enabled = false;
            allAnimEne.state.SetAnimation(0, adventAnimation, false);
            // Read straight after SetAnimation, so track 0 holds the new entrance entry. Its
            // Duration in seconds becomes the coroutine's wait.
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.Duration;
            StartCoroutine(DellayAnim(time));
        }
        if (GameControler._gc.healthBoss.value > 0 && MenuController.mode == 3 && allAnimEne != null)
        {
            AppearEnemy();
            rid2d.gravityScale = 0;
            boxEne.enabled = false;
            allAnimEne.state.SetAnimation(0, adventAnimation, false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.Duration;
            StartCoroutine(DellayAnim(time));
        }
    }

    /// <summary>
    /// Same sequence as BeginUp but with no appear effect.
    /// </summary>
    public void BeginDown()
    {
        if (MenuController.mode != 3 && allAnimEne != null)
        {
            rid2d.gravityScale = 0;
            boxEne.enabled = false;
            allAnimEne.state.SetAnimation(0, adventAnimation, false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.Duration;
            StartCoroutine(DellayAnim(time));
        }
        if (GameControler._gc.healthBoss.value > 0 && MenuController.mode == 3 && allAnimEne != null)
        {
            rid2d.gravityScale = 0;
            boxEne.enabled = false;
            allAnimEne.state.SetAnimation(0, adventAnimation, false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.Duration;
            StartCoroutine(DellayAnim(time));
        }
    }

    /// <summary>
    /// Uses DellayAnimEnemyFly, which never sets gravity back, so a flying enemy stays at gravity 0
    /// after its entrance.
    /// </summary>
    public void BeginEnemyFly()
    {
        if (MenuController.mode != 3 && allAnimEne != null)
        {
            rid2d.gravityScale = 0;
            boxEne.enabled = false;
            allAnimEne.state.SetAnimation(0, adventAnimation, false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.Duration;
            StartCoroutine(DellayAnimEnemyFly(time));
        }
        if (GameControler._gc.healthBoss.value > 0 && MenuController.mode == 3 && allAnimEne != null)
        {
            rid2d.gravityScale = 0;
            boxEne.enabled = false;
            allAnimEne.state.SetAnimation(0, adventAnimation, false);
            time = allAnimEne.AnimationState.GetCurrent(0).Animation.Duration;
            StartCoroutine(DellayAnimEnemyFly(time));
        }
    }

    public void AppearEnemy()
    {
        // The effect is placed 0.3 units above the enemy's position.
        GameObject effectAE = ObjectPooler.sharedInstance.GetPooledObject("EfAppearEnemy");
        effectAE.transform.position = new Vector3(transform.position.x, transform.position.y + 0.3f, transform.position.z);
        effectAE.SetActive(true);
    }

    // Start is called before the first frame update
    public virtual void Start()
    {
        _enemy = this;
        // The renderer comes from the skeleton's object, so flashes affect the Spine mesh and not
        // this object's own renderer.
        meshRenderer =allAnimEne.GetComponent<MeshRenderer>();
        block = new MaterialPropertyBlock();


    }

    // Update is called once per frame
    public virtual void Update()
    {

        // Clamps only x to the range [-15, 15]. For example, x = 17 becomes 15 and x = -20 becomes
        // -15; y and z are left as they are.
        if (this.transform.position.x > 15)
        {
            this.transform.position = new Vector3(15 ,transform.position.y ,transform.position.z );
        }
        if (this.transform.position.x < -15)
        {
            this.transform.position = new Vector3(-15, transform.position.y, transform.position.z);
        }
    }


    /// <summary>
    /// The conditions are checked once, before the wait. If the coroutine starts in mode 3 with
    /// boss health at zero, the collider stays off and gravity stays at 0.
    /// </summary>
    IEnumerator DellayAnim(float timer)
    {
        if (GameControler._gc.healthBoss.value > 0 && MenuController.mode == 3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            boxEne.enabled = true;
            // Restoring gravity here lets the enemy fall once the entrance ends.
            rid2d.gravityScale = 1;
        }
        if (MenuController.mode!=3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            boxEne.enabled = true;
            rid2d.gravityScale = 1;
        }
       
    }


    /// <summary>
    /// Same as DellayAnim except that gravityScale stays at 0.
    /// </summary>
    IEnumerator DellayAnimEnemyFly(float timer)
    {
        if (GameControler._gc.healthBoss.value > 0 && MenuController.mode == 3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            boxEne.enabled = true;
        }
        if (MenuController.mode != 3)
        {
            yield return new WaitForSeconds(timer);
            allAnimEne.state.SetAnimation(0, idleAnimation, true);
            boxEne.enabled = true;
        }   
    }

    /// <summary>
    /// Flashes twice. Each pass sets full white fill, holds it for 0.06 s, waits one more frame,
    /// then clears the fill alpha and waits another frame. The whole flash takes about 2 × (0.06 s
    /// + 2 frames). A MaterialPropertyBlock changes only this renderer, leaving the shared material
    /// alone.
    /// </summary>
    public IEnumerator FlashRoutine()
    {
        fillAlpha = Shader.PropertyToID("_FillAlpha");
        fillColor = Shader.PropertyToID("_FillColor");

        for (int i = 0; i < 2; i++)
        {
            block.SetFloat(fillAlpha, 1);
            block.SetColor(fillColor, Color.white);
            meshRenderer.SetPropertyBlock(block);

            yield return new WaitForSeconds(0.06f);
            block.SetColor(fillColor, Color.white);
            meshRenderer.SetPropertyBlock(block);

            yield return null;

            block.SetFloat(fillAlpha, 0);
            meshRenderer.SetPropertyBlock(block);

            yield return null;
        }
    }

    /// <summary>
    /// Clears any flash left showing and counts this enemy in the game controller's currentEnemy
    /// counter.
    /// </summary>
    public void EndRoutine()
    {
        block.SetFloat(fillAlpha, 0);
        meshRenderer.SetPropertyBlock(block);
        GameControler._gc.currentEnemy++;
    }

    /// <summary>
    /// Spawns one pooled explosion at z = -6, 1.2 to 2 units higher. It is moved 1 to 1.5 units in
    /// x, with the sign set by the character's chkFace. The Y rotation, 180 or 0, also follows
    /// chkFace.
    /// </summary>
    public void Effect()
    {
        if (!CharAnimCtrl.ca.chkFace)
        {
            GameObject og2 = ObjectPooler.sharedInstance.GetPooledObject("EffectExplosive");
            og2.transform.position = new Vector3(this.transform.position.x + Random.Range(1, 1.5f), transform.position.y + Random.Range(1.2f, 2f), -6);
            og2.transform.rotation = Quaternion.Euler(0, 180, 0);
            og2.SetActive(true);
        }

        if (CharAnimCtrl.ca.chkFace)
        {
            GameObject og = ObjectPooler.sharedInstance.GetPooledObject("EffectExplosive");
            og.transform.position = new Vector3(this.transform.position.x - Random.Range(1, 1.5f), transform.position.y + Random.Range(1.2f, 2f), -6);
            og.transform.rotation = Quaternion.Euler(0, 0, 0);
            og.SetActive(true);
        }
    }

    public void EffectChar2()
    {
        // The int overload of Random.Range leaves out the upper bound, so it returns 0 or 1. Each
        // Y rotation therefore has an even chance.
        switch (Random.Range(0, 2))
        {
          
            case 0:
                rotationY = 0;
                break;
            case 1:
                rotationY = 180;
                break;
            
        }

        if (!CharAnimCtrl.ca.chkFace)
        {
            GameObject og2 = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar2");
            // The x offset is a float between 0 and 1, on the side set by chkFace. The height
            // offset is between 1 and 1.6.
            og2.transform.position = new Vector3(this.transform.position.x + Random.Range(0, 1f), transform.position.y + Random.Range(1f, 1.6f), -6);
            og2.transform.rotation = Quaternion.Euler(0, rotationY, 0);
            og2.SetActive(true);
        }

        if (CharAnimCtrl.ca.chkFace)
        {
            GameObject og = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar2");
            og.transform.position = new Vector3(this.transform.position.x - Random.Range(0, 1f), transform.position.y + Random.Range(1f, 1.6f), -6);
            og.transform.rotation = Quaternion.Euler(0, rotationY, 0);
            og.SetActive(true);
        }
    }

    /// <summary>
    /// Same as EffectChar2 but takes the "ExplosionChar3" pooled object.
    /// </summary>
    public void EffectChar3()
    {
        switch (Random.Range(0, 2))
        {
            case 0:
                rotationY = 0;
                break;
            case 1:
                rotationY = 180;
                break;
        }

        if (!CharAnimCtrl.ca.chkFace)
        {
            GameObject og2 = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar3");
            og2.transform.position = new Vector3(this.transform.position.x + Random.Range(0, 1f), transform.position.y + Random.Range(1f, 1.6f), -6);
            og2.transform.rotation = Quaternion.Euler(0, rotationY, 0);
            og2.SetActive(true);
        }

        if (CharAnimCtrl.ca.chkFace)
        {
            GameObject og = ObjectPooler.sharedInstance.GetPooledObject("ExplosionChar3");
            og.transform.position = new Vector3(this.transform.position.x - Random.Range(0, 1f), transform.position.y + Random.Range(1f, 1.6f), -6);
            og.transform.rotation = Quaternion.Euler(0, rotationY, 0);
            og.SetActive(true);
        }
    }

    /// <summary>
    /// Picks the hit sound from the character's typeChar. Values other than 1, 2 and 3 play no
    /// sound.
    /// </summary>
    public void AddSound()
    {
        if (CharControl._char.typeChar == 1)
        {
            SoundManager._sound.PlayHit_Character1();
        }
        if (CharControl._char.typeChar == 2)
        {
            SoundManager._sound.PlayHit_Character2();
        }
        if (CharControl._char.typeChar == 3)
        {
            SoundManager._sound.PlayHit_Character3();
        }
    }
}
