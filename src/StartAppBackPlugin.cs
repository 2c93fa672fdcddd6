using UnityEngine;
using StartApp;

public class StartAppBackPlugin : MonoBehaviour 
{
	private void Start() 
	{  
		StartAppWrapper.loadAd();
	}
	
	/// <summary>
	/// This method checks for input and in case of back button press, calls onBackPressed
	/// </summary>
	private void Update() 
	{
		if (Input.GetKeyUp(KeyCode.Escape)) 
		{	
			// Quits only when the wrapper returns false, meaning it did not handle the back press.
			if (!StartAppWrapper.onBackPressed(name))
				exit();
		}
	}
	
	/// <summary>
	/// Exit the application.
	/// </summary>
	private void exit() {
		Application.Quit();
	}
}
