/*
 * Spawns a set number of one enemy type through SpawnEnemyCtrl.sec, one every time seconds,
 * starting when the object is enabled and deactivating it when the count hits zero. Each SpawnE
 * run picks a random lv, waits, spawns, decrements number and starts a fresh SpawnE, so the runs
 * form a chain rather than a loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnController : MonoBehaviour
{
	public int typeE;

	public int number;

	public IEnumerator currentIE;

	public float time;

	public List<int> levels;

	public static SpawnController _spCtrl;

	public int lv;

	public void OnEnable()
	{
		this.currentIE = this.SpawnE();
		base.StartCoroutine(this.currentIE);
	}

	public void OnDisable()
	{
		this.currentIE = null;
	}

	private void Start()
	{
		SpawnController._spCtrl = this;
	}

	private IEnumerator SpawnE()
	{
		// levels must not be empty; the integer Range excludes its top, so any index from 0 to
		// Count-1 can come up.
		this.lv = this.levels[UnityEngine.Random.Range(0, this.levels.Count)];
		yield return new WaitForSeconds(this.time);
		if (this.number > 0)
		{
			// typeE 1 to 15 maps to pool index typeE-1 and tag EnemyN, and the last argument's top
			// is exclusive, so Range(3, 9) gives 3 through 8; any other typeE spawns nothing but
			// still uses up one count.
			switch (this.typeE)
			{
			case 1:
				SpawnEnemyCtrl.sec.InsEnemy(0, "Enemy1", UnityEngine.Random.Range(0, 6));
				break;
			case 2:
				SpawnEnemyCtrl.sec.InsEnemy(1, "Enemy2", UnityEngine.Random.Range(3, 9));
				break;
			case 3:
				SpawnEnemyCtrl.sec.InsEnemy(2, "Enemy3", UnityEngine.Random.Range(0, 9));
				break;
			case 4:
				SpawnEnemyCtrl.sec.InsEnemy(3, "Enemy4", UnityEngine.Random.Range(3, 9));
				break;
			case 5:
				SpawnEnemyCtrl.sec.InsEnemy(4, "Enemy5", UnityEngine.Random.Range(0, 9));
				break;
			case 6:
				SpawnEnemyCtrl.sec.InsEnemy(5, "Enemy6", UnityEngine.Random.Range(10, 19));
				break;
			case 7:
				SpawnEnemyCtrl.sec.InsEnemy(6, "Enemy7", UnityEngine.Random.Range(0, 9));
				break;
			case 8:
				SpawnEnemyCtrl.sec.InsEnemy(7, "Enemy8", UnityEngine.Random.Range(0, 9));
				break;
			case 9:
				SpawnEnemyCtrl.sec.InsEnemy(8, "Enemy9", UnityEngine.Random.Range(0, 9));
				break;
			case 10:
				SpawnEnemyCtrl.sec.InsEnemy(9, "Enemy10", UnityEngine.Random.Range(0, 9));
				break;
			case 11:
				SpawnEnemyCtrl.sec.InsEnemy(10, "Enemy11", UnityEngine.Random.Range(0, 9));
				break;
			case 12:
				SpawnEnemyCtrl.sec.InsEnemy(11, "Enemy12", UnityEngine.Random.Range(0, 9));
				break;
			case 13:
				SpawnEnemyCtrl.sec.InsEnemy(12, "Enemy13", UnityEngine.Random.Range(0, 9));
				break;
			case 14:
				SpawnEnemyCtrl.sec.InsEnemy(13, "Enemy14", UnityEngine.Random.Range(0, 9));
				break;
			case 15:
				SpawnEnemyCtrl.sec.InsEnemy(14, "Enemy15", UnityEngine.Random.Range(0, 9));
				break;
			}
			this.number--;
			base.StartCoroutine(this.SpawnE());
		}
		// After the last spawn this same run sees 0 and deactivates the object, which halts the
		// run just started above. An object enabled with number 0 waits, then deactivates; a
		// negative number spawns nothing and leaves it active.
		if (this.number == 0)
		{
			base.gameObject.SetActive(false);
			base.StopCoroutine(this.SpawnE());
		}
		yield break;
	}
}
