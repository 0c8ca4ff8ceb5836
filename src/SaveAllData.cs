/*
 * Keeps one instance alive across scene loads and calls WaveController.wc.SaveData whenever the
 * application quits, pauses or loses focus.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveAllData : MonoBehaviour
{
    public static SaveAllData sa;
    public void Awake()
    {
        // The first instance claims sa; any later copy, such as one in a reloaded scene, destroys
        // itself at once.
        if (sa == null)
        {
            sa = this;
            DontDestroyOnLoad(gameObject);
        }
        else
            DestroyImmediate(gameObject);
    }
    public void OnApplicationQuit()
    {
        WaveController.wc.SaveData();
    }

    public void OnApplicationPause(bool pause)
    {
        if (pause) WaveController.wc.SaveData();
    }

    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus) WaveController.wc.SaveData();
    }

}
