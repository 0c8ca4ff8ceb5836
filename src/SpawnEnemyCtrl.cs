/*
 * Runs a level's waves. Start picks the mission for the current mode and begins the first wave.
 * Update starts the next wave once currentEnemy reaches killWave. In mode 1 the mission's waves
 * are followed by its mini boss and then a win, and mode 3 is won when the boss bar empties.
 * InsEnemy places and reuses enemies for the spawners, and CharDie chooses between revival, a win
 * in mode 2 and a loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnEnemyCtrl : MonoBehaviour
{
    public static SpawnEnemyCtrl sec;
    public List<Enemy> enemys;
    public List<MiniBossControl> miniBosses;
    public List<RaidBoss> bosses;
    public List<Transform> points;
    public List<SpawnController> spawners;
    public float timeSpawn = 1.5f, timeWave = 2f;
    public int totalwave;
    public bool chkMiniBoss1;
    public int numberCheck = 1;
    public bool chkRevival_Char3;
    /// <summary>
    /// Every enemy ever instantiated is kept here so that inactive ones can be reused by name.
    /// </summary>
    List<Enemy> spawned = new List<Enemy>();
    Mission mission;
    /// <summary>
    /// A running total of the kills needed, summed over every wave begun. For example, waves of 10
    /// and 15 kills make it 25.
    /// </summary>
    int killWave;
    /// <summary>
    /// nextWave stays true while BeginWave waits, so Update cannot start a second wave in the
    /// meantime.
    /// </summary>
    bool nextWave, miniBoss;

    void Awake()
    {
        sec = this;
    }

    void Start()
    {
        GameControler.stateGame = StateGame.Begin;
        // Mode 3 takes its mission from currentMissionRaid, and every other mode from
        // currentMission.
        mission = WaveController.missions[MenuController.mode == 3 ? MenuController.currentMissionRaid : MenuController.currentMission];
        StartCoroutine(BeginWave());
    }

    void Update()
    {
        if (nextWave || GameControler.stateGame == StateGame.Win)
        {
            return;
        }
        if (MenuController.mode == 3 && GameControler._gc.healthBoss.value <= 0)
        {
            Win();
        }
        else if (GameControler._gc.currentEnemy >= killWave)
        {
            // In modes other than 1, waves keep coming without end. Mode 1 stops after
            // mission.waves.Count waves.
            if (MenuController.mode != 1 || totalwave < mission.waves.Count)
            {
                StartCoroutine(BeginWave());
            }
            else if (mission.miniboss != 0 && !miniBoss)
            {
                // miniBoss makes this branch run once. chkMiniBoss1 holds back the win until it is
                // cleared.
                miniBoss = chkMiniBoss1 = true;
                // mission.miniboss counts from 1, and 0 means the mission has no mini boss.
                MiniBossControl boss = Instantiate(miniBosses[mission.miniboss - 1]);
                boss.transform.position = points[8].position;
                boss.gameObject.SetActive(true);
                boss.BeginUp();
            }
            else if (!chkMiniBoss1)
            {
                Win();
            }
        }
    }

    void Win()
    {
        GameControler.stateGame = StateGame.Win;
        GameControler._gc.WinState();
    }

    // The next wave: one spawner for each kind of enemy in it. Survival goes through the
    // missions' first waves one after another; a raid's boss comes with its first wave, and its
    // waves go round while the boss lives.
    IEnumerator BeginWave()
    {
        nextWave = true;
        // Mode 2 uses the first wave of mission totalwave mod 60, so totalwave 61 gives
        // missions[1]. Other modes cycle through the mission's own waves: totalwave 5 with 3 waves
        // gives waves[2].
        Wave wave = MenuController.mode == 2 ? WaveController.missions[totalwave % 60].waves[0] : mission.waves[totalwave % mission.waves.Count];
        totalwave++;
        // killWave is raised before the wait, but Update only compares against it once nextWave
        // clears.
        killWave += wave.totalkill;
        yield return new WaitForSeconds(timeWave);
        if (MenuController.mode == 3 && totalwave == 1)
        {
            // The boss index is currentMissionRaid / 20 mod bosses.Count. For example, raid 45
            // with 3 bosses gives 45 / 20 = 2, and 2 % 3 = 2.
            RaidBoss boss = Instantiate(bosses[MenuController.currentMissionRaid / 20 % bosses.Count]);
            boss.transform.position = points[8].position;
            boss.gameObject.SetActive(true);
            boss.BeginUp();
        }
        for (int i = 0; i < wave.nameUnit.Count; i++)
        {
            // Spawner i takes unit kind i, so there must be at least as many spawners as kinds.
            // typeE counts from 1, as InsEnemy's index + 1 match shows.
            spawners[i].typeE = wave.nameUnit[i];
            spawners[i].number = wave.numberUnit[i];
            spawners[i].levels = wave.levelUnit[i].leveleachUnit;
            spawners[i].time = timeSpawn;
            spawners[i].gameObject.SetActive(true);
        }
        nextWave = false;
    }

    // Enemy prefab `index` at spawn point `point`, at the level of the spawner of its kind; a
    // dead one of the same kind comes back from the pool.
    public void InsEnemy(int index, string name, int point)
    {
        Enemy enemy = null;
        // The first inactive enemy with the same name is reused.
        for (int i = 0; i < spawned.Count && enemy == null; i++)
        {
            if (spawned[i].name == name && !spawned[i].gameObject.activeSelf)
            {
                enemy = spawned[i];
            }
        }
        if (enemy == null)
        {
            enemy = Instantiate(enemys[index]);
            enemy.name = name;
            spawned.Add(enemy);
        }
        SpawnController spawner = null;
        for (int i = 0; i < spawners.Count && spawner == null; i++)
        {
            // The level comes from the first active spawner whose typeE is index + 1, and such a
            // spawner must exist.
            if (spawners[i].typeE == index + 1 && spawners[i].gameObject.activeSelf)
            {
                spawner = spawners[i];
            }
        }
        enemy.levelEnemy = spawner.lv;
        enemy.transform.position = points[point].position;
        enemy.gameObject.SetActive(true);
        // The spawn point decides how the enemy enters: 10 and up flies, 5 to 9 uses BeginDown,
        // and below 5 uses BeginUp.
        if (point >= 10)
        {
            enemy.BeginEnemyFly();
        }
        else if (point >= 5)
        {
            enemy.BeginDown();
        }
        else
        {
            enemy.BeginUp();
        }
    }

    public void CharDie()
    {
        // The revival flag is cleared in Revival, so it works for one death only.
        if (chkRevival_Char3)
        {
            StartCoroutine(Revival());
        }
        else if (MenuController.mode == 2)
        {
            Win();
        }
        else
        {
            GameControler.stateGame = StateGame.Lose;
            GameControler._gc.LoseState();
        }
    }

    // Lady Of Death's special ability: once her death has played, her first death stands her up
    // with 40% of her health.
    IEnumerator Revival()
    {
        chkRevival_Char3 = false;
        numberCheck = 0;
        // Waits one length of whatever animation state is playing on layer 0 at the moment of
        // death.
        yield return new WaitForSeconds(CharControl._char.allAnim.GetCurrentAnimatorStateInfo(0).length);
        // For example, totalHealth 500 gives 200, and the collider, gravity and idle animation
        // come back with it.
        CharControl._char.currentHealth = CharControl._char.totalHealth * 40 / 100;
        CharControl._char.boxCharacter.enabled = true;
        CharAnimCtrl.ca.rid.gravityScale = 10f;
        CharControl._char.allAnim.Play("IdleChar3");
        GameControler._gc.char3_Revival.SetActive(true);
    }
}
