/*
 * Tells whether a duration has elapsed in game time since a stamp, and stores DateTime values as
 * strings through their 64-bit binary form.
 */
using System;
using UnityEngine;

public static class TimeUtil {

    public static bool CheckTime(float time, float duration) {
        if (Time.time - time > duration) {
            return true;
        }
        return false;
    }

    public static string TimeToBinary(System.DateTime time) {
        return time.ToBinary().ToString();
    }

    public static System.DateTime BinaryToTime(string binary) {
        if (string.IsNullOrEmpty(binary)) {
            // An empty or null string reads back as tick zero.
            return new System.DateTime(0);
        }
        return DateTime.FromBinary(Convert.ToInt64(binary));
    }

}
