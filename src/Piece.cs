using UnityEngine;

/// <summary>
/// Script de las piezas del puzzle
/// </summary>
public class Piece : MonoBehaviour
{
	
	/// <summary>
	/// Numero de la pieza en el puzzle.
	/// </summary>
	public string Code;
	public int CordX;
	public int CordY;
	public UIWidget CurrentContainer;
	public UITexture CurrentTexture;
	
	/// <summary>
	/// La téxtura principal que será dividida en trozos.
	/// </summary>
	public Texture2D MainTexture;
	
	
	/// <summary>
	/// Ancho real de la pieza.
	/// </summary>
	public int realWidth;
	
	/// <summary>
	/// Alto real de la pieza.
	/// </summary>
	public int realHeight;
	
	/// <summary>
	/// Posición X actual de la pieza en el tablero.
	/// </summary>
	public int currentXPiece;
	
	/// <summary>
	/// Posición Y actual de la pieza en el tablero.
	/// </summary>
	public int currentYPiece;

	
	private int JointMaskDivider;
	public Vector3 ContainerPosition;

    //Para saber si la pieza ya esta colocada
    public bool IsColocated;

    /// <summary>
    /// Método para cortar la textura principal y darle forma de puzzle
    /// </summary>
    /// <param name="fullImage">Full image texture.</param>
    /// <param name="maxXPieces">Max x pieces.</param>
    /// <param name="maxYPieces">Max y pieces.</param>
    /// <param name="currentXPiece">Current x piece.</param>
    /// <param name="currentYPiece">Current y piece.</param>
    public void SetImagesPiece(Texture2D fullImage, int maxXPieces, int maxYPieces, int currentXPiece, int currentYPiece)
	{
		float JoinMaskDividerX = 0;
		float JoinMaskDividerY = 0;
		
		this.currentXPiece = currentXPiece;
		this.currentYPiece = currentYPiece;
		
		// Integer division runs before rounding, so leftover pixels are dropped. For example, 1000
		// / 3 gives 333, leaving one column uncovered.
		realWidth = Mathf.RoundToInt(fullImage.width / maxXPieces);
		int newWidth = realWidth;
		// Every column but the last grows by the mask width to hold the tab that juts right. With
		// realWidth 333 and a mask 60 wide, that gives 393.
		if (currentXPiece < maxXPieces - 1)
		{
			newWidth += GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskRight[GameManager.Instance.currentJointMaskType].width;
		}
		
		realHeight = Mathf.RoundToInt(fullImage.height / maxYPieces);
		int newHeight = realHeight;
		// Texture y grows upward, so every row but the top one grows by the mask height for its
		// upward tab.
		if (currentYPiece < maxYPieces - 1)
		{
			newHeight += GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskUp[GameManager.Instance.currentJointMaskType].height;
		}
		
		CurrentTexture.width = newWidth;
		CurrentTexture.height = newHeight;
		
		CurrentContainer.width = realWidth;
		CurrentContainer.height = realHeight;
		
		// The extended block reads into the neighbour's cell. The mask must be no larger than a
		// cell, or GetPixels goes past the image and throws.
		Color[] pixelsTemp = fullImage.GetPixels(currentXPiece * realWidth, currentYPiece * realHeight, newWidth, newHeight);
		
		Texture2D tempImage = new Texture2D(newWidth, newHeight, TextureFormat.ARGB32, false);
		tempImage.wrapMode = TextureWrapMode.Clamp;
		tempImage.SetPixels(pixelsTemp);
		tempImage.Apply();
		
		if (currentXPiece < maxXPieces - 1)
		{
			// Half the extension, later used as the texture's local offset so its cell part lines
			// up with the container.
			JoinMaskDividerX = GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskRight[GameManager.Instance.currentJointMaskType].width/2;
			
			Texture2D currentMask = GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskRight[GameManager.Instance.currentJointMaskType];
			
			for (int x = realWidth; x < newWidth; x++)
			{
				for (int y = 0; y < newHeight; y++)
				{
					// The tab band is centred on the edge. With realHeight 300 and mask height 80,
					// it runs y 110 to 189. Outside the band, the whole strip is cleared.
					if (y >= (realHeight - currentMask.height) / 2 && y < (realHeight - currentMask.height) / 2 + currentMask.height)
					{
						// Inside the band, non-black mask pixels become transparent, so black
						// marks the tab that is kept.
						if (currentMask.GetPixel(x - realWidth, y - (realHeight - currentMask.height) / 2) != Color.black)
						{
							tempImage.SetPixel(x, y, Color.clear);
						}
					}
					else
					{
						tempImage.SetPixel(x, y, Color.clear);
					}
				}
			}
		}
		
		if (currentYPiece < maxYPieces - 1)
		{
			JoinMaskDividerY = GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskUp[GameManager.Instance.currentJointMaskType].height/2;
			
			Texture2D currentMask = GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskUp[GameManager.Instance.currentJointMaskType];
			
			for (int x = 0; x < newWidth; x++)
			{
				for (int y = realHeight; y < newHeight; y++)
				{
					if (x >= (realWidth - currentMask.width) / 2 && x < (realWidth - currentMask.width) / 2 + currentMask.width)
					{
						
						if (currentMask.GetPixel(x - (realWidth - currentMask.width) / 2, y - realHeight) != Color.black)
						{
							tempImage.SetPixel(x, y, Color.clear);
						}
					}
					else
					{
						tempImage.SetPixel(x, y, Color.clear);
					}
				}
			}
		}
		
		// The left edge cuts away where the same mask is black. That hole matches the tab the left
		// neighbour kept.
		if (currentXPiece > 0)
		{
			Texture2D currentMask = GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskRight[GameManager.Instance.currentJointMaskType];
			for (int x = 0; x < currentMask.width; x++)
			{
				for (int y = (realHeight - currentMask.height) / 2; y < (realHeight - currentMask.height) / 2 + currentMask.height; y++)
				{
					if (currentMask.GetPixel(x, y - (realHeight - currentMask.height) / 2) == Color.black)
					{
						tempImage.SetPixel(x, y, Color.clear);
					}
				}
			}
		}
		
		// The bottom edge is cut the same way, matching the tab from the piece below.
		if (currentYPiece > 0)
		{
			Texture2D currentMask = GameManager.Instance.gameDirector.panelSelectPuzzle.currentListJointMaskUp[GameManager.Instance.currentJointMaskType];
			for (int x = (realWidth - currentMask.width) / 2; x < (realWidth - currentMask.width) / 2 + currentMask.width; x++)
			{
				for (int y = 0; y < currentMask.height; y++)
				{
					if (currentMask.GetPixel(x - (realWidth - currentMask.width) / 2, y) == Color.black)
					{
						tempImage.SetPixel(x, y, Color.clear);
					}
				}
			}
		}
		
		// SetPixel changes appear only after Apply.
		tempImage.Apply();
		
		
		CurrentTexture.mainTexture = tempImage;
		CurrentTexture.transform.localPosition = new Vector3(JoinMaskDividerX, JoinMaskDividerY, 0);
		
		// MainTexture now holds the cut piece, not the full picture.
		MainTexture = tempImage;
		
		/////////////////////////////////////////////
		// SET CONTAINER POSITION
		/////////////////////////////////////////////
		ContainerPosition = new Vector3(currentXPiece * realWidth, currentYPiece * realHeight, 0) - new Vector3(fullImage.width / 2, fullImage.height / 2, 0) + new Vector3(realWidth / 2, realHeight / 2, 0);
		
	}

    /// <summary>
    /// Script a realizar al tomar la pieza.
    /// </summary>
    protected virtual void OnDragStart()
    {
    }
}
