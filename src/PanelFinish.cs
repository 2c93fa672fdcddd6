/*
 * Pops up one random message sprite by scaling it to full size, then shrinks it back two seconds
 * later.
 */
using System.Collections.Generic;
using UnityEngine;

public class PanelFinish : MonoBehaviour
{
    public List<UISprite> listMessages;

    private int IDSelected;

    public void ShowMessage()
    {
        // Integer Random.Range excludes its upper bound, so the index stays inside the list.
        IDSelected = Random.Range(0, listMessages.Count);
        iTween.ScaleTo(listMessages[IDSelected].gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutBack));
        Invoke("ReduceMessage", 2.0f);
    }

    private void ReduceMessage()
    {
        iTween.ScaleTo(listMessages[IDSelected].gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
    }
}
