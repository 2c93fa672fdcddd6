// Stand-in for the AdColony SDK: a zone that Configure named has a video; a shown video finishes on a later frame.
using System;
using System.Linq;
using UnityEngine;

public static class AdColony
{
    public static Action<bool> OnVideoFinished;
    private static string[] zones = new string[0];

    public static void Configure(string appVersion, string appId, string[] zoneIds) { zones = zoneIds; }

    public static bool IsVideoAvailable(string zoneId) { return !string.IsNullOrEmpty(zoneId) && zones.Contains(zoneId); }

    public static bool ShowVideoAd(string zoneId)
    {
        Debug.Log("AdColony video shown " + zoneId);
        Engine.Later(() => OnVideoFinished?.Invoke(true));
        return true;
    }
}
