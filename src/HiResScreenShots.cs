/*
 * Saves a timestamped PNG screenshot into the set directory each time the K key is pressed.
 */
using UnityEngine;

public class HiResScreenShots : MonoBehaviour
{
    public int resWidth = 4096;
    public int resHeight = 2232;
    public int SuperSize;

    public string directory;

    void Update()
    {
        if (Input.GetKeyDown("k"))
        {
            // SuperSize multiplies the capture resolution, and two captures in the same second get
            // the same file name.
            Application.CaptureScreenshot(directory + "/screen" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png", SuperSize);
        }
    }
}
