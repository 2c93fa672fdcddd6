/*
 * After Initialize, downloads the banner image and then the interstitial image from the Android
 * image URLs, one after the other, into the base class's texture fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CodeNativeManager : AdsPlataformManager {

	protected override void Init (){
		base.Init ();
		StartCoroutine (DownloadAdsTexture ());
	}

	IEnumerator DownloadAdsTexture () {
		WWW img = new WWW (bannerImgAndroid);
		yield return img;
		bannerAltivads = img.texture;

		img = new WWW (interstitialImgAndroid);
		yield return img;
		interstisialAltivads = img.texture;
	}
}
