/*
 * Turns a clicked puzzle thumbnail into a playable board by cutting its background texture into
 * Piece objects and pairing each one with a PieceContainer drop target that has the same Code.
 * Pieces alternate between the left and right scroll grids of the select-puzzle panel, while each
 * container is placed at its piece's ContainerPosition under the drag-drop root. Difficulty sets
 * both the piece scale and how faint the background image becomes. Every build replaces the
 * panel's shared ListPieces and ListPiecesContainer, and DragDropPiece later compares the Codes to
 * accept a drop.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CreatePuzzleManager : MonoBehaviour {

    public UITexture BackgroundTexture;
    public Shader GrayShader;
    public Shader StandardShader;

    /// <summary>
    /// Cached in Start from the background UITexture; the as-cast yields null when the main texture
    /// is not a Texture2D, and that value is passed to every piece.
    /// </summary>
    private Texture2D ImagePuzzle;

    public Piece PiecePrefab;
    public PieceContainer PieceContainerPrefab;
    public List<Texture2D> ListJointMaskRight;
    public List<Texture2D> ListJointMaskUp;

    void Start () {
        ImagePuzzle = BackgroundTexture.mainTexture as Texture2D;
    }


    void OnClick()
    {
        // Disabling the collider first stops repeated clicks from building a second set of pieces
        // for the same puzzle.
        GetComponent<BoxCollider>().enabled = false;
        GameManager.Instance.gameDirector.panelSelectPuzzle.currentPuzzleManager = this;
        GameManager.Instance.gameDirector.panelSelectPuzzle.panelGuide.OnHide();
        GameManager.Instance.gameDirector.gameState = Structs.GameState.PlayingPuzzle;

        CreatePieces();

    }


    public void CreatePieces()
    {
        // The integer Random.Range excludes its upper bound, so the index lies in 0..Count-1 of
        // the easy up-joint list, and an empty list gives 0.
        GameManager.Instance.currentJointMaskType = Random.Range(0, GameManager.Instance.gameDirector.panelSelectPuzzle.ListJointMaskUpEasy.Count);
        
        GameManager.Instance.gameDirector.panelSelectPuzzle.ListPieces = new List<Piece>();
        GameManager.Instance.gameDirector.panelSelectPuzzle.ListPiecesContainer = new List<PieceContainer>();

        // Flips on every piece in column-major order (k outer, j inner), so on a 2x2 board pieces
        // 0_0 and 1_0 go left and 0_1 and 1_1 go right.
        bool leftGrid = true;
        for (int k = 0; k < GameManager.Instance.gameDirector.panelSelectPuzzle.MaxXPieces; k++)
        {
            for (int j = 0; j < GameManager.Instance.gameDirector.panelSelectPuzzle.MaxYPieces; j++)
            {
                Piece p = Instantiate(PiecePrefab);
                // The k_j code is the key that DragDropPiece compares with the target container's
                // Code.
                p.Code = k + "_" + j;
                p.CordX = k;
                p.CordY = j;
                p.name = "Piece_" + Random.value;

                if (leftGrid)
                {
                    p.transform.parent = GameManager.Instance.gameDirector.panelSelectPuzzle.GridLeftPieces.transform;
                    leftGrid = false;
                }else{
                    p.transform.parent = GameManager.Instance.gameDirector.panelSelectPuzzle.GridRightPieces.transform;
                    leftGrid = true;
                }

                // Scale is 0.4, 0.6 or 1.1 by difficulty; any other difficulty keeps the prefab's
                // scale.
                if (GameManager.Instance.Dificulty == Structs.Dificulty.Easy)
                {
                    p.transform.localScale = Vector3.one * 0.4f;
                }
                else if (GameManager.Instance.Dificulty == Structs.Dificulty.Medium)
                {
                    p.transform.localScale = Vector3.one * 0.6f;
                }
                else if (GameManager.Instance.Dificulty == Structs.Dificulty.Hard)
                {
                    p.transform.localScale = Vector3.one * 1.1f;
                }

                // Receives the full grid size and this cell's indices; ContainerPosition,
                // realWidth and realHeight are read only after this call.
                p.SetImagesPiece(ImagePuzzle, GameManager.Instance.gameDirector.panelSelectPuzzle.MaxXPieces, GameManager.Instance.gameDirector.panelSelectPuzzle.MaxYPieces, k, j);
                GameManager.Instance.gameDirector.panelSelectPuzzle.ListPieces.Add(p);




                PieceContainer pc = Instantiate(PieceContainerPrefab);
                pc.Code = p.Code;
                pc.name = "PieceContainer_" + p.Code;
                pc.transform.parent = this.transform;

                // The container is parented here first and moved under the drag-drop root when one
                // exists, so the scale and position set below are relative to its final parent.
                if (UIDragDropRoot.root != null)
                {
                    pc.transform.parent = UIDragDropRoot.root;
                }

                pc.transform.localScale = Vector3.one;

                pc.transform.localPosition = p.ContainerPosition;
                // The container is 70% of the piece size, rounded, so a 200x150 piece gets a
                // 140x105 target.
                pc.Widget.width = Mathf.RoundToInt(p.realWidth * 0.7f);
                pc.Widget.height = Mathf.RoundToInt(p.realHeight * 0.7f);

                GameManager.Instance.gameDirector.panelSelectPuzzle.ListPiecesContainer.Add(pc);
            }
        }


        // The background fades over 1 second to alpha 0.5, 0.3 or 0.1, fainter as difficulty
        // rises.
        if (GameManager.Instance.Dificulty == Structs.Dificulty.Easy)
        {
            TweenAlpha.Begin(BackgroundTexture.gameObject, 1f, 0.5f);
        }else if (GameManager.Instance.Dificulty == Structs.Dificulty.Medium)
        {
            TweenAlpha.Begin(BackgroundTexture.gameObject, 1f, 0.3f);
        }


        else if (GameManager.Instance.Dificulty == Structs.Dificulty.Hard)
        {
            TweenAlpha.Begin(BackgroundTexture.gameObject, 1f, 0.1f);
        }


        // The grids are repositioned only after all pieces exist, and the scroll views are reset
        // so each list starts at its beginning.
        GameManager.Instance.gameDirector.panelSelectPuzzle.GridLeftPieces.Reposition();
        GameManager.Instance.gameDirector.panelSelectPuzzle.ScrollLeftPieces.ResetPosition();

        GameManager.Instance.gameDirector.panelSelectPuzzle.GridRightPieces.Reposition();
        GameManager.Instance.gameDirector.panelSelectPuzzle.ScrollRightPieces.ResetPosition();
    }

    /// <summary>
    /// Returns a new n-by-n array turned a quarter turn: for n=2, rows [a b][c d] become [c a][d
    /// b]. The input must hold at least n*n entries.
    /// </summary>
    private static Color32[] RotateMatrix(Color32[] matrix, int n)
    {
        Color32[] ret = new Color32[n * n];

        for (int i = 0; i < n; ++i)
        {
            for (int j = 0; j < n; ++j)
            {
                ret[i * n + j] = matrix[(n - j - 1) * n + i];
            }
        }

        return ret;
    }

    /// <summary>
    /// Scans every piece and returns the last one whose CordX and CordY match; when nothing
    /// matches, the freshly constructed Piece is returned.
    /// </summary>
    private Piece FindPiece(int x, int y)
    {
        Piece fp = new Piece();
        foreach (Piece p in GameManager.Instance.gameDirector.panelSelectPuzzle.ListPieces)
        {
            if (p.CordX == x && p.CordY == y)
            {
                fp = p;
            }
        }
        return fp;
    }
}
