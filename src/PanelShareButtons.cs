/*
 * Handles the music, sound and no-ads buttons. The toggles flip flags on GameManager and refresh
 * the button sprites, and the music toggle also plays or pauses the theme. The no-ads button
 * starts a purchase, and the ProductPurchased handler, subscribed before init, removes ads on
 * success.
 */
using UnityEngine;

public class PanelShareButtons : PanelEffect
{
    public UISprite ButtonMusic;
    public UISprite ButtonSound;
	public GameObject ButtonNoAds;

    public const string NO_ADS_SKU = "no_ads";

    void Start()
    {
        SetStateButtons();

        // The button is hidden from the start when ads were already removed.
        ButtonNoAds.SetActive(!CodeAds.Instance.NoAds);
        CodePayments.ProductPurchased += OnProductPurchased;
        // The billing key comes from a TextAsset under Resources. If that asset is missing, the
        // cast gives null and reading .text throws.
        CodePayments.init((Resources.Load("Settings/BillingKey") as TextAsset).text, NO_ADS_SKU);
    }

    /// <summary>
    /// Encendido y apagado de música.
    /// </summary>
    public void OnButtonMusic()
    {
        GameManager.Instance.isMusicOn = !GameManager.Instance.isMusicOn;
        if (GameManager.Instance.isMusicOn)
        {
            SoundManager.instance.PlayMusic(GameManager.Instance.gameDirector.MusicTheme, true, 1);
        }
        else
        {
            SoundManager.instance.PauseClip(GameManager.Instance.gameDirector.MusicTheme);
        }
        SetStateButtons();
    }

    /// <summary>
    /// Encendido y apagado del sonido.
    /// </summary>
    public void OnButtonSound()
    {

        GameManager.Instance.isSoundOn = !GameManager.Instance.isSoundOn;
        SetStateButtons();
    }

	public void OnButtonNoAd()
	{
		CodePayments.Purchase(NO_ADS_SKU);
	}

	/// <summary>
	/// Comprado el producto sin anuncios, se acaban los anuncios y el botón.
	/// </summary>
	private void OnProductPurchased(string sku, bool result)
	{
		// Both a matching SKU and a successful result are needed, so other products or failed
		// purchases leave ads on.
		if (sku == NO_ADS_SKU && result)
		{
			CodeAds.Instance.RemoveAds();
			ButtonNoAds.SetActive(false);
		}
	}
	
    /// <summary>
    /// Seteos las imágenes del sonido y la música.
    /// </summary>
    private void SetStateButtons()
    {
        if (GameManager.Instance.isMusicOn)
        {
            ButtonMusic.spriteName = "button_icon8";
        }
        else
        {
            ButtonMusic.spriteName = "button_icon10";
        }

        if (GameManager.Instance.isSoundOn)
        {
            ButtonSound.spriteName = "button_icon7";
        }
        else
        {
            ButtonSound.spriteName = "button_icon9";
        }
    }
}
