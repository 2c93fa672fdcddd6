/*
 * Shows and hides a UI panel, either by sliding it horizontally in local space or by fading its
 * UIPanel alpha, as chosen by typeEffect. Subclasses override OnShow and OnHide and call the base
 * versions to keep this animation. Passing withEffect as false snaps straight to the end state
 * without tweening.
 */
using UnityEngine;

public class PanelEffect : MonoBehaviour
{
    public float effectTime;//El tiempo que demora el panel en aparecer y desaparecer
    public TypeEffect typeEffect;//Tipo de efecto en el panel

    /// <summary>
    /// Activa y desactiva el panel según corresponda
    /// </summary>
    public virtual void OnShow(bool withEffect = true)
    {
        if (typeEffect == TypeEffect.Transition)
        {
            if (withEffect)
            {
                // Waiting one effectTime lets a panel hidden at the same moment, with the same
                // effectTime, finish leaving before this one slides in.
                iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", effectTime, "islocal", true, "easetype", iTween.EaseType.easeOutBack, "delay", effectTime));
            }
            else
            {
                transform.localPosition = Vector3.zero;
            }
        }
        else if (typeEffect == TypeEffect.Alpha)
        {
            if (withEffect)
            {
                // The fade in takes twice effectTime, while the fade out takes one.
                TweenAlpha.Begin(gameObject, effectTime * 2, 1);
            }
            else
            {
                GetComponent<UIPanel>().alpha = 1;
            }
        }
    }

    public virtual void OnHide(HideDirection direction, bool withEffect = true)
    {
        // The hidden x is 1280 to the right, or -1280 for Left. Top and Down also go right, since
        // only Left is checked.
        int valueToMove = 1280;
        if (direction == HideDirection.Left)
        {
            valueToMove = valueToMove * -1;
        }


        if (typeEffect == TypeEffect.Transition)
        {
            if (withEffect)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", valueToMove, "time", effectTime, "islocal", true, "easetype", iTween.EaseType.easeInBack));
            }
            else
            {
                transform.localPosition = new Vector3(valueToMove, 0, 0);
            }
        }
        else if (typeEffect == TypeEffect.Alpha)
        {
            if (withEffect)
            {
                TweenAlpha.Begin(gameObject, effectTime, 0);
            }
            else
            {
                GetComponent<UIPanel>().alpha = 0;
            }
        }
    }

    public enum TypeEffect
    {
        Transition, Alpha
    }

    public enum HideDirection
    {
        Left, Right, Top, Down
    }
}
