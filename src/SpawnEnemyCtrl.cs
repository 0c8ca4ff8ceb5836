using UnityEngine;

public class SpawnEnemyCtrl : MonoBehaviour
{
    public static SpawnEnemyCtrl sec;
    public int totalwave;

    void Awake()
    {
        sec = this;
    }
}
