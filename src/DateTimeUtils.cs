/*
 * Saves a point in time in PlayerPrefs as year#month#day#hour#minute#second and reads back the
 * seconds until it. GetDurationSecond is positive before that time, negative after it, and about 0
 * when nothing usable is stored. GetStringDateTime turns such a count of seconds into a clock
 * string.
 */
using UnityEngine;
using System;

public class DateTimeUtils : MonoBehaviour {
    private static DateTimeUtils instance;
    public static DateTimeUtils GetInstance () {
        if (instance == null) {
            instance = new DateTimeUtils ();
        }
        return instance;
    }
    void Start () {
    }
    string GetPutDateTime (string key) {
        return PlayerPrefs.GetString (key, " ");
    }
    public void PutDateTime (DateTime dateInput, string key) {
        PlayerPrefs.SetString (key, dateInput.Year + "#" + dateInput.Month + "#" + dateInput.Day + "#" + dateInput.Hour + "#" + dateInput.Minute + "#" + dateInput.Second);
        PlayerPrefs.Save ();
    }
    public float GetDurationSecond (string key) {
        // A stored string of one character or less after trimming counts as empty. The fallback
        // subtracts Now from Now, giving roughly 0.
        if (PlayerPrefs.GetString (key).Trim ().Length > 1) {
            string[] parts = GetPutDateTime (key).Split('#');
            DateTime datestart = new DateTime(int.Parse(parts[0]), int.Parse(parts[1]), int.Parse(parts[2]), int.Parse(parts[3]), int.Parse(parts[4]), int.Parse(parts[5]));
            TimeSpan time = datestart - DateTime.Now;
            return (float)time.TotalSeconds;
        } else {
            DateTime datestart = DateTime.Now;
            TimeSpan time = datestart - DateTime.Now;
            return (float)time.TotalSeconds;
        }
    }
    /// <summary>
    /// Days appear only when at least one whole day is present, and hours only with days or hours.
    /// For example, 3725 seconds gives "1:02:05" and 65 seconds gives "01:05".
    /// </summary>
    public string GetStringDateTime (float duration) {
        TimeSpan time = TimeSpan.FromSeconds(duration);
        string daystring = string.Empty;
        string hourstring = string.Empty;
        string minutestring = string.Empty;
        string secondstring = string.Empty;
        int second = time.Seconds;
        int minute = time.Minutes;
        int hour = time.Hours;
        int days = time.Days;
        if (days>0) {
            daystring = ""+days+":";
        }
        if (days > 0 || hour > 0) {
            hourstring = "" + hour + ":";
        }
        minutestring = (minute>=10?""+minute:"0"+minute)+":";
        secondstring = (second >= 10 ? "" + second : "0" + second)+"";
        if (minute == 0) {
            minutestring = "00:";
        }
        return daystring + hourstring+  minutestring+ secondstring+"";
    }
}
