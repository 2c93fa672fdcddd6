// Shared by the ad SDK stand-ins: there is no ad server, so each call prints what it does, and a load answers on a
// later frame: success for a non-empty ad code, an error for an empty one.
using System;
using UnityEngine;

internal static class AdStandIn
{
    public static void Load(string ad, string code, Action loaded, Action<string> failed)
    {
        Debug.Log(ad + " load " + code);
        Engine.Later(() =>
        {
            if (string.IsNullOrEmpty(code)) failed("no ad code");
            else loaded();
        });
    }
}
