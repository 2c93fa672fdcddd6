// Replacement for CameraFade: a full-screen overlay, an object named CameraFade with a widget, whose alpha fades over
// time and that calls onFadeFinish at the end. Fading in goes from the colour to clear.
using System;
using UnityEngine;

public class CameraFade : MonoBehaviour
{
    private UIWidget overlay;
    private float from, to, duration, delay, elapsed;
    private Action onFinish;

    public static void StartAlphaFade(Color newScreenOverlayColor, bool isFadeIn, float fadeDuration, float fadeDelay, Action onFadeFinish)
    {
        GameObject go = GameObject.Find("CameraFade") ?? new GameObject("CameraFade");
        CameraFade fade = go.GetComponent<CameraFade>() ?? go.AddComponent<CameraFade>();
        fade.overlay = go.GetComponent<UIWidget>() ?? go.AddComponent<UIWidget>();
        fade.from = isFadeIn ? newScreenOverlayColor.a : 0;
        fade.to = isFadeIn ? 0 : newScreenOverlayColor.a;
        fade.overlay.alpha = fade.from;
        fade.duration = fadeDuration;
        fade.delay = fadeDelay;
        fade.elapsed = 0;
        fade.onFinish = onFadeFinish;
        fade.enabled = true;
    }

    void Update()
    {
        if ((delay -= Time.deltaTime) > 0) return;
        elapsed += Time.deltaTime;
        float k = duration > 0 ? Math.Min(1, elapsed / duration) : 1;
        overlay.alpha = from + (to - from) * k;
        if (k < 1) return;
        enabled = false;
        if (onFinish != null) onFinish();
    }
}
