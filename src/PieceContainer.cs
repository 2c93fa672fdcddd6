/*
 * Holds a string Code and a UIWidget reference, with no behavior.
 */
using UnityEngine;

public class PieceContainer : MonoBehaviour {
	
	public string Code;

    public UIWidget Widget;
}
