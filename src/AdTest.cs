/*
 * Draws an immediate-mode test panel whose buttons call the CodeAds singleton to show or hide
 * banners, load and show interstitials, request native ads, play videos and read Priledex native
 * data. Native ad results arrive through NativeCallback, which stores them in fields that later
 * OnGUI passes draw as labels and textures.
 */
using UnityEngine;

public class AdTest : MonoBehaviour {
	
	private Texture coverImageFB;
	private Texture iconImageFB;
	
	private string tittleFB = "No loaded tittle";
	private string socialContextFB = "No loaded social";
	private string callToActionFB = "No loaded cal to action";
	
	// Use this for initialization
	void Start () {	
	}
	
	void OnGUI()
	{		
		// Font sizes are set on the shared skin on each pass, so they apply to every button and
		// label drawn after this.
		GUI.skin.button.fontSize = 30;
		GUI.skin.label.fontSize = 30;
		
		if(GUI.Button (new Rect (0, 0, 250, 100), "Show Banner"))
		{
			CodeAds.Instance.ShowBanner ();
		}
		
		if(GUI.Button (new Rect (270, 0, 250, 100), "Hide Banner"))
		{
			CodeAds.Instance.HideBanner ();
		}
		
		GUI.Box(new Rect(0, 120, 800, 10), string.Empty);
	
		if(GUI.Button (new Rect (0, 150, 400, 80), "Load Interstitial"))
		{
			CodeAds.Instance.LoadInterstitial ();
		}
		
		if(GUI.Button (new Rect (0, 240, 400, 80), "Show Interstitial"))
		{
			CodeAds.Instance.ShowInterstitial ();
		}

		if(GUI.Button (new Rect (0, 330, 400, 80), "Load Native"))
		{
			// The handler is added on every click, so after repeated presses each later native
			// result calls NativeCallback once per press.
			CodeAds.Instance.NativeDidLoad += NativeCallback;
			CodeAds.Instance.ShowNative (gameObject);
		}


		GUI.Label (new Rect (420, 150, 380, 50), tittleFB);
		GUI.Label (new Rect (420, 200, 380, 50), socialContextFB);
		GUI.Label (new Rect (420, 250, 380, 50), callToActionFB);
		
		// The images stay null until NativeCallback runs, so nothing is drawn before a native ad
		// loads.
		if(coverImageFB != null)
		{
			GUI.DrawTexture(new Rect (420, 270, 380, 150), coverImageFB);
		}

		if(iconImageFB != null)
		{
			GUI.DrawTexture(new Rect (420, 460, 50,50 ), iconImageFB);
		}

		GUI.Box(new Rect(0, 520, 800, 10), string.Empty);
		
		GUI.Box(new Rect(0, 670, 800, 10), string.Empty);
		
		if(GUI.Button (new Rect (0, 700, 250, 100), "ShowVideo"))
		{
			CodeAds.Instance.ShowVideo ();
		}
		
		if(GUI.Button (new Rect (270, 700, 250, 100), "Show Rewarded"))
		{
			CodeAds.Instance.ShowRewardedVideo ();
		}
		
		GUI.Box(new Rect(0, 820, 800, 10), string.Empty);
		
		if(GUI.Button (new Rect (0, 850, 600, 80), "Get Priledex Native Data"))
		{
			Texture iconBanner;
			string bannerUrl;
			
			Texture iconInterstitial;
			string interstitialUrl;
			
			
			// The results are only logged; the textures are not drawn.
			CodeAds.Instance.GetPriledexNativeData (out iconBanner, out bannerUrl, out iconInterstitial, out interstitialUrl);
			
			Debug.Log ("Banner URL: " + bannerUrl);
			Debug.Log ("Interstitial URL: " + interstitialUrl);
		}


	}
	
	public void NativeCallback(string tittle, string socialContext, string callToAction, Texture coverImage, Texture iconImage)
	{
		this.tittleFB = tittle;
		this.socialContextFB = socialContext;
		this.callToActionFB = callToAction;
		this.coverImageFB = coverImage;
		this.iconImageFB = iconImage;
	}

}
