using UnityEngine;
using System.Collections.Generic;

public class PanelGuide : MonoBehaviour
{
    private UIPanel panel;

	public UILabel LabPuzzleName;

    /// <summary>
    /// Lista de transforms de las fotos.
    /// </summary>
	public List<Transform> listPuzzlesTransform;

    //El puzzle actual seleccionado para dificultad
    private GameObject currentPuzzleSelected;

    //Id del puzzle actual seleccionado para dificultad
    private int currentID;

    public UICenterOnChild centerOnChild;

    // Use this for initialization
    void Start()
    {
        panel = GetComponent<UIPanel>();
        panel.alpha = 1;

        // Centering by swipe or by the buttons both end in OnCenter, which keeps currentID and the
        // label in sync.
        centerOnChild.onCenter += OnCenter;
    }

    public void OnShow()
    {
        TweenAlpha.Begin(panel.gameObject, .8f, 1);
    }

    public void OnHide()
    {
        TweenAlpha.Begin(panel.gameObject, .8f, 0);
    }

    /// <summary>
    /// Al centrar la siguiente foto le mostramos el nombre de la misma.
    /// </summary>
    public void NextPuzzle()
    {
        currentID++;
        // Past the last photo it wraps to the first.
        if (currentID == listPuzzlesTransform.Count)
        {
            currentID = 0;
        }
        centerOnChild.CenterOn(listPuzzlesTransform[currentID].transform);
    }

    /// <summary>
    /// Al centrar la anterior foto le mostramos el nombre de la misma.
    /// </summary>
    public void PriorPuzzle()
    {
        currentID--;
        // Before the first photo it wraps to the last.
        if (currentID == -1)
        {
            currentID = listPuzzlesTransform.Count - 1;
        }
        centerOnChild.CenterOn(listPuzzlesTransform[currentID].transform);
    }

    /// <summary>
    /// Callback indicandonos cuando una foto se centra
    /// </summary>
    void OnCenter(GameObject center)
    {
        currentPuzzleSelected = center;
        // IndexOf gives -1 for a child not in the list, which then reads name index 0.
        currentID = listPuzzlesTransform.IndexOf(center.transform);
		// Names are offset by one, so photo 0 shows puzzleNames[1]. puzzleNames needs at least
		// Count + 1 entries.
		LabPuzzleName.text = GameManager.Instance.gameDirector.puzzleNames[currentID + 1];
    }
}
