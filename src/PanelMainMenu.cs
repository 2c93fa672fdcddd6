/*
 * Drives the main menu. Play opens a scaled-in difficulty chooser, and each difficulty button
 * stores its choice in GameManager, then hides this panel to the left and shows the puzzle
 * selection panel. Showing the menu collapses and deactivates the chooser and sets the game state
 * to MainMenu, which Escape checks before quitting.
 */
using UnityEngine;

public class PanelMainMenu : PanelEffect
{
    public UILabel LabTittle;
	public GameObject DifficultyContainer;
	
    void Update()
    {
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (GameManager.Instance.gameDirector.gameState == Structs.GameState.MainMenu)
			{
				Application.Quit();
			}
		}
    }

	public void OnCloseDifficulty()
	{
		// This only scales the chooser to zero, and it stays active until the next OnShow.
		iTween.ScaleTo(DifficultyContainer, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInBack));
	}
	
	public void OnButtonPlay ()
    {
		CodeAds.Instance.ShowInterstitial();
		
        // The container must be reactivated before it can grow, because OnShow left it inactive at
        // zero scale.
        DifficultyContainer.SetActive(true);
        iTween.ScaleTo(DifficultyContainer, iTween.Hash("scale", Vector3.one, "time", 1.0f, "easetype", iTween.EaseType.easeInOutBack));
    }

	private void OnPlay()
	{
		OnHide(HideDirection.Left);
		GameManager.Instance.gameDirector.panelSelectPuzzle.OnShow();
	}
    
	public void OnEasy()
	{
		CodeAds.Instance.ShowInterstitial();
		
		GameManager.Instance.Dificulty = Structs.Dificulty.Easy;
		OnPlay();
	}

    public void OnMedium()
	{
		CodeAds.Instance.ShowInterstitial();
		
		GameManager.Instance.Dificulty = Structs.Dificulty.Medium;
		OnPlay();
	}

    public void OnHard()
	{
		CodeAds.Instance.ShowInterstitial();
		
		GameManager.Instance.Dificulty = Structs.Dificulty.Hard;
		OnPlay();
	}

    /// <summary>
    /// Mostramos la interfaz principal
    /// </summary>
    public override void OnShow(bool withEffect = true)
    {
		base.OnShow(withEffect);
		
		// Starting from zero scale lets OnButtonPlay grow the chooser from nothing.
		DifficultyContainer.transform.localScale = Vector3.one * 0f;
		DifficultyContainer.SetActive(false);
        GameManager.Instance.gameDirector.gameState = Structs.GameState.MainMenu;
    }

    public override void OnHide(HideDirection direction, bool withEffect = true)
    {
        base.OnHide(direction, withEffect);
    }
	
	public void OnButtonOtherPuzzles ()
	{
		CodeAds.Instance.ShowInterstitial();
		Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
	}
}
