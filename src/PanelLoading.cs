using System.Collections;
using UnityEngine;

public class PanelLoading : PanelEffect
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(WaitCodeAds());
    }


    // Update is called once per frame
    void Update()
    {

    }

    private IEnumerator WaitCodeAds()
    {
        float timeLoading = 0;

        // Leaves when ads are initialized and more than 3 seconds have passed, or after 10 seconds
        // if ads never initialize.
        while ((!CodeAds.Instance.initialized && timeLoading <= 10) || timeLoading <= 3)
        {
            timeLoading += Time.deltaTime;

            yield return null;
        }

        Debug.Log("ENCENDEMOS");

        CodeAds.Instance.ShowBanner();

        GameManager.Instance.gameDirector.panelMainMenu.OnShow();
        GameManager.Instance.gameDirector.panelShareButtons.OnShow();
        // Hides itself only after the menu and share buttons have been told to show.
        OnHide(HideDirection.Left);
    }
}
