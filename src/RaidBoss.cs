/*
 * An Enemy whose health is the boss slider. Enabling it fills the bar to healthMax and shows it,
 * and each hit subtracts from the bar. SpawnEnemyCtrl wins the raid once the bar reaches zero.
 * Strike shows one randomly chosen hitbox for timeStrike seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaidBoss : Enemy
{
    public float healthMax;
    public List<GameObject> attacks;
    public float timeStrike = 0.3f;

    public override void OnEnable()
    {
        base.OnEnable();
        GameControler._gc.healthBoss.maxValue = healthMax;
        GameControler._gc.healthBoss.value = healthMax;
        GameControler._gc.healthBoss.gameObject.SetActive(true);
    }

    // Its health is the boss bar.
    public override float Hurt(float dame)
    {
        GameControler._gc.healthBoss.value -= dame;
        // The value is read back after the hit, and that is what Hurt returns.
        return GameControler._gc.healthBoss.value;
    }

    // One of its attack hitboxes, on the hero's side, hurts whoever it touches.
    public override void Strike()
    {
        // Random.Range with int bounds excludes the upper one, so any entry can be chosen, but
        // attacks must not be empty.
        StartCoroutine(ShowAttack(attacks[Random.Range(0, attacks.Count)]));
    }

    IEnumerator ShowAttack(GameObject attack)
    {
        // The hitbox is placed attackRange to the left when the hero is left of the boss, and to
        // the right otherwise.
        attack.transform.localPosition = new Vector3(CharControl._char.transform.position.x < transform.position.x ? -attackRange : attackRange, 0, 0);
        attack.SetActive(true);
        yield return new WaitForSeconds(timeStrike);
        attack.SetActive(false);
    }
}
