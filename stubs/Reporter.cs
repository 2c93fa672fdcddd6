// Replacement for the Reporter log viewer: once shown (doShow), OnGUIDraw draws the last lines written with Debug.Log.
using System;
using System.Linq;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    public bool show;
    public int numberOfLines = 10;

    public void doShow() { show = true; }

    public void OnGUIDraw()
    {
        if (!show) return;
        int y = 0;
        foreach (string line in Debug.lines.Skip(Math.Max(0, Debug.lines.Count - numberOfLines)).ToList())
            GUI.Label(new Rect(0, y += 20, 800, 20), line);
    }
}
