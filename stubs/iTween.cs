// Replacement for iTween: MoveTo and ScaleTo animate the local position or scale from the frame loop and end exactly
// on the target. A new tween of one kind replaces the running one of that kind on the same object.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInBack, easeOutBack, easeInOutBack }

    private bool scale, running;
    private Hashtable args;
    private float time = 1, delay, elapsed;
    /// <summary>
    /// The default ease is linear in this stub, while iTween's own default is easeOutExpo.
    /// </summary>
    private EaseType ease = EaseType.linear;
    private Vector3 from, to;

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable();
        // An odd trailing key is silently dropped here, while iTween's Hash logs an error and
        // returns null for an odd count.
        for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, false); }

    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, true); }

    private static void Launch(GameObject target, Hashtable args, bool scale)
    {
        foreach (iTween old in target.GetComponents<iTween>())
            if (old.scale == scale) Destroy(old);
        iTween tween = target.AddComponent<iTween>();
        tween.scale = scale;
        tween.args = args;
        if (args.ContainsKey("time")) tween.time = Convert.ToSingle(args["time"]);
        if (args.ContainsKey("delay")) tween.delay = Convert.ToSingle(args["delay"]);
        if (args.ContainsKey("easetype")) tween.ease = (EaseType)args["easetype"];
    }

    void Update()
    {
        if ((delay -= Time.deltaTime) > 0) return;
        if (!running)
        {
            running = true;
            // This stub always reads and writes local values, while iTween's MoveTo works in world
            // space unless islocal is set.
            from = scale ? transform.localScale : transform.localPosition;
            to = scale ? (Vector3)args["scale"] : args.ContainsKey("position") ? (Vector3)args["position"] : new Vector3(Convert.ToSingle(args["x"]), from.y, from.z);
        }
        elapsed += Time.deltaTime;
        float k = time > 0 ? Math.Min(1, elapsed / time) : 1;
        Vector3 value = k < 1 ? from + (to - from) * Ease(k) : to;
        if (scale) transform.localScale = value;
        else transform.localPosition = value;
        if (k >= 1) Destroy(this);
    }

    private float Ease(float k)
    {
        const float s = 1.70158f, s2 = s * 1.525f;
        switch (ease)
        {
            case EaseType.easeInBack: return k * k * ((s + 1) * k - s);
            case EaseType.easeOutBack: k -= 1; return k * k * ((s + 1) * k + s) + 1;
            case EaseType.easeInOutBack:
                k *= 2;
                if (k < 1) return 0.5f * k * k * ((s2 + 1) * k - s2);
                k -= 2;
                return 0.5f * (k * k * ((s2 + 1) * k + s2) + 2);
            default: return k;
        }
    }
}
