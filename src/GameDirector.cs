/*
 * Scene root that registers itself as GameManager.Instance.gameDirector and puts the panels into
 * their opening state. It also loads saved progress and localized text, then starts the theme
 * music and a fade from black.
 */
using UnityEngine;

public class GameDirector : MonoBehaviour {


    public Structs.GameState gameState;

	public PanelLoading panelLoading;
    public PanelShareButtons panelShareButtons;
    public PanelBackground panelBackground;
    public PanelMainMenu panelMainMenu;
    public PanelSelectPuzzle panelSelectPuzzle;

    public AudioClip MusicTheme;

    public string[] puzzleNames;
    public string[] translations;
    public int numPuzzlesCompleted;

	void Awake() {
		GameManager.Instance.gameDirector = this;
		// Only the loading panel is shown; the other panels are hidden to the left.
		panelLoading.OnShow(true);
        panelShareButtons.OnHide(PanelEffect.HideDirection.Left, false);
        panelMainMenu.OnHide(PanelEffect.HideDirection.Left, false);
        panelSelectPuzzle.OnHide(PanelEffect.HideDirection.Left, false);

        // LoadData runs before PlayMusic because it replaces MusicTheme with the clip from
        // Resources, and that clip is the one that plays.
        LoadData();
        SoundManager.instance.PlayMusic(MusicTheme, true, 1f);
	}

    void Start()
    {
        CameraFade.StartAlphaFade(Color.black, true, 0.5f, 0, () => { });
    }

    private void LoadData()
    {
        numPuzzlesCompleted = PlayerPrefs.GetInt("NUM_PUZZLES_COMPLETED", 0);

        // A Spanish system language selects the ES resources; every other language uses EN.
        string countryCode = "EN";
        if (Application.systemLanguage == SystemLanguage.Spanish)
        {
            countryCode = "ES";
        }

        TextAsset ta = Resources.Load("Puzzle/PuzzleNames" + countryCode) as TextAsset;
        // One entry per line; the first puzzle name is also used as the main menu title.
        puzzleNames = ta.text.Split('\n');
        panelMainMenu.LabTittle.text = puzzleNames[0];
        TextAsset ta2 = Resources.Load("Puzzle/Translations" + countryCode) as TextAsset;
        translations = ta2.text.Split('\n');
        MusicTheme = Resources.Load("Puzzle/Theme") as AudioClip;

    }
}
