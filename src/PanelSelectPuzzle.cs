using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Selección y juego del puzzle: la guía con las fotos, las piezas en las dos rejillas y el final.
/// </summary>
public class PanelSelectPuzzle : PanelEffect
{
    public CreatePuzzleManager currentPuzzleManager;
    public PanelGuide panelGuide;
    public PanelFinish panelFinish;

    public List<Piece> ListPieces;
    public List<PieceContainer> ListPiecesContainer;

    public int MaxXPieces;
    public int MaxYPieces;

    public UIGrid GridLeftPieces;
    public UIGrid GridRightPieces;
    public UIScrollView ScrollLeftPieces;
    public UIScrollView ScrollRightPieces;

    //Máscaras de las uniones de cada dificultad; todas las listas tienen el mismo número de máscaras
    public List<Texture2D> ListJointMaskRightEasy;
    public List<Texture2D> ListJointMaskUpEasy;
    public List<Texture2D> ListJointMaskRightMedium;
    public List<Texture2D> ListJointMaskUpMedium;
    public List<Texture2D> ListJointMaskRightHard;
    public List<Texture2D> ListJointMaskUpHard;

    public List<Texture2D> currentListJointMaskRight;
    public List<Texture2D> currentListJointMaskUp;

    /// <summary>
    /// Prepara las piezas y las máscaras de la dificultad elegida y muestra la guía.
    /// </summary>
    public override void OnShow(bool withEffect = true)
    {
        base.OnShow(withEffect);

        if (GameManager.Instance.Dificulty == Structs.Dificulty.Easy)
        {
            SetPuzzleSize(3, ListJointMaskRightEasy, ListJointMaskUpEasy);
        }
        else if (GameManager.Instance.Dificulty == Structs.Dificulty.Medium)
        {
            SetPuzzleSize(5, ListJointMaskRightMedium, ListJointMaskUpMedium);
        }
        else if (GameManager.Instance.Dificulty == Structs.Dificulty.Hard)
        {
            SetPuzzleSize(8, ListJointMaskRightHard, ListJointMaskUpHard);
        }

        panelGuide.OnShow();
    }

    private void SetPuzzleSize(int pieces, List<Texture2D> masksRight, List<Texture2D> masksUp)
    {
        MaxXPieces = pieces;
        MaxYPieces = pieces;
        currentListJointMaskRight = masksRight;
        currentListJointMaskUp = masksUp;
    }

    /// <summary>
    /// Con todas las piezas colocadas, muestra el mensaje final, guarda los puzzles completados y limpia el tablero.
    /// </summary>
    public void CheckFinalPuzzle(bool withMessage)
    {
        foreach (Piece p in ListPieces)
        {
            if (!p.IsColocated)
            {
                return;
            }
        }

        if (withMessage)
        {
            panelFinish.ShowMessage();
        }

        GameManager.Instance.gameDirector.numPuzzlesCompleted++;
        PlayerPrefs.SetInt("NUM_PUZZLES_COMPLETED", GameManager.Instance.gameDirector.numPuzzlesCompleted);
        PlayerPrefs.Save();

        // Después del mensaje, que se reduce a los dos segundos
        Invoke("ClearPuzzle", 2.5f);
    }

    private void ClearPuzzle()
    {
        foreach (Piece p in ListPieces)
        {
            Destroy(p.gameObject);
        }
        foreach (PieceContainer pc in ListPiecesContainer)
        {
            Destroy(pc.gameObject);
        }

        TweenAlpha.Begin(currentPuzzleManager.BackgroundTexture.gameObject, 1f, 1f);
        currentPuzzleManager.GetComponent<BoxCollider>().enabled = true;
        panelGuide.OnShow();
    }
}
