/*
 * Stops the device screen from sleeping, from this object's Awake onward.
 */
using UnityEngine;

public class DontSleep : MonoBehaviour
{
    void Awake()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
}
