// Stand-in for the phone's taptic engine (a device is not rebuilt here): it prints what it would play.
using UnityEngine;

public class TapticDevice
{
    public void Play(string feedback)
    {
        Debug.Log("Taptic feedback: " + feedback);
    }
}
