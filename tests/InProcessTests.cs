/*
 * Calls game code inside the test process and captures what it prints through Logged. Logged swaps
 * Console.Out for a StringWriter while the action runs and restores it in finally, so a throwing
 * action does not leave the console redirected. Tests that change shared statics, such as
 * Application.platform, the paid flag or the current directory, set them back afterwards so the
 * next test starts from the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Tests that call into the game's code or set the billing stand-in themselves; they share the engine's state, so they run one at a time.</summary>
[Collection("InProcess")]
public class InProcessTests
{
    private static string Logged(Action run)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void PieceCut_ExtendsForTabs_KeepsBlackMaskTabs_CutsHolesLeftAndBelow()
    {
        var maskRight = new Texture2D(4, 4);
        var maskUp = new Texture2D(4, 4);
        // Only pixel (0, 0) of each 4x4 mask is black; the asserts below check which cut pixels
        // that one pixel keeps.
        maskRight.SetPixel(0, 0, Color.black);
        maskUp.SetPixel(0, 0, Color.black);
        // GameManager.Instance is shared, so the piece reads its masks through this director and
        // through mask type 0, meaning index 0 of each list.
        GameManager.Instance.gameDirector = new GameDirector
        {
            panelSelectPuzzle = new PanelSelectPuzzle { currentListJointMaskRight = new List<Texture2D> { maskRight }, currentListJointMaskUp = new List<Texture2D> { maskUp } }
        };
        GameManager.Instance.currentJointMaskType = 0;
        var picture = new Texture2D(30, 30);
        var red = new Color(1, 0, 0);
        // The 900 entries are 30 × 30, so every pixel of the picture becomes red.
        picture.SetPixels(Array.ConvertAll(new Color[900], c => red));
        Piece piece = new GameObject("Piece").AddComponent<Piece>();
        piece.CurrentTexture = new GameObject("Texture").AddComponent<UITexture>();
        piece.CurrentContainer = new GameObject("Container").AddComponent<UIWidget>();

        // A 30x30 picture split 3 by 3 gives 10-pixel cells. The asserts expect a 14x14 cut, which
        // is the cell plus the 4-pixel width of the masks, while the container stays 10x10.
        piece.SetImagesPiece(picture, 3, 3, 1, 1);

        var cut = (Texture2D)piece.CurrentTexture.mainTexture;
        Assert.Equal(new[] { 14, 14, 10, 10 }, new[] { cut.width, cut.height, piece.CurrentContainer.width, piece.CurrentContainer.height });
        Assert.True(cut.GetPixel(10, 3) == red, "the right tab is kept where the mask is black");
        Assert.True(cut.GetPixel(11, 3) == Color.clear && cut.GetPixel(10, 0) == Color.clear, "the rest of the right strip is cut");
        Assert.True(cut.GetPixel(3, 10) == red && cut.GetPixel(4, 10) == Color.clear, "the up tab likewise");
        // Column 0 is cleared for the left neighbour's tab, while column 1 keeps the picture.
        Assert.True(cut.GetPixel(0, 3) == Color.clear && cut.GetPixel(1, 3) == red, "the hole for the left neighbour's tab");
        Assert.True(cut.GetPixel(3, 0) == Color.clear && cut.GetPixel(4, 0) == red, "the hole for the tab of the piece below");
        Assert.Equal("(0, 0, 0)", piece.ContainerPosition.ToString());
    }

    [Fact]
    public void CodePayments_AndroidInitPurchaseConsume_IOSInitCountsProducts()
    {
        string consumed = null;
        string log = Logged(() =>
        {
            // The handler records the sku that the consume event reports.
            CodePayments.ProductConsumed += (sku, result) => consumed = sku;
            // thenFrames runs a call and then steps the engine three frames of 1/30 s each, so the
            // callbacks of one call can fire before the next call starts.
            Action<Action> thenFrames = call => { call(); for (int i = 0; i < 3; i++) Engine.Step(1f / 30); };
            thenFrames(() => CodePayments.init("", "coins"));
            // With the paid flag on, the purchase succeeds. The flag is cleared before the array
            // overload of init runs.
            AndroidInAppPurchaseManager.Client.paid = true;
            thenFrames(() => CodePayments.Purchase("coins"));
            thenFrames(() => CodePayments.consume("coins"));
            AndroidInAppPurchaseManager.Client.paid = false;
            // The array overload with one product id is expected to report a count of 1 through
            // StoreKit.
            thenFrames(() => CodePayments.init(new[] { "coins" }));
        });
        Assert.Contains("Connection Responce: 0", log);
        Assert.Contains("Success, Billing init complete inventory contains: 0 products\n", log);
        Assert.Contains("{\"productId\":\"coins\"}", log);
        Assert.Contains("Product Purchased coins", log);
        Assert.Equal("coins", consumed);
        Assert.Contains("StoreKit Init Succeeded Available products count: 1", log);
    }

    [Fact]
    public void FacebookOnIOS_UsesTheIOSBannerAndNativePlacements()
    {
        // The platform is set before Initialize so that the -ios placements are chosen, and it is
        // set back to Android before the object is destroyed.
        Application.platform = RuntimePlatform.IPhonePlayer;
        var facebook = new GameObject("Facebook").AddComponent<FacebookManager>();
        string log = Logged(() =>
        {
            facebook.Initialize(2, 2, 0, 2, 2, 0, "fan-banner-android", "fan-interstitial-android", "fan-native-android", "fan-banner-ios", "fan-interstitial-ios", "fan-native-ios");
            facebook.ShowBanner();
            facebook.ShowNative(facebook.gameObject);
        });
        Application.platform = RuntimePlatform.Android;
        UnityEngine.Object.Destroy(facebook.gameObject);
        Assert.Contains("Audience Network banner load fan-banner-ios", log);
        Assert.Contains("Audience Network native load fan-native-ios", log);
    }

    [Fact]
    public void NoAds_UnpaidKeepsTheAds_PaidHidesButtonAndBannerForGood()
    {
        string dir = Host.NewDir();
        // The first run is a separate process without payment: the purchase fails and the button
        // stays in the look.
        string unpaid = Host.Run(Host.ToMenu + "\nsend ShareButtons OnButtonNoAd\nwait 0.5\nlook", dir: dir);
        Assert.Contains("Product Purchased Failed no_ads", unpaid);
        Assert.Contains("ButtonNoAds", Host.Looks(unpaid)[0]);

        // The paid run happens in this process so that the paid flag can be set. The working
        // directory is switched to dir so this run shares saved state with the Host runs around
        // it.
        string current = Directory.GetCurrentDirectory();
        Directory.SetCurrentDirectory(dir);
        AndroidInAppPurchaseManager.Client.paid = true;
        string paid = Logged(() => Program.Run("main", new StringReader(Host.ToMenu + "\nsend ShareButtons OnButtonNoAd\nwait 0.5\nlook")));
        AndroidInAppPurchaseManager.Client.paid = false;
        Directory.SetCurrentDirectory(current);
        Assert.Contains("Product Purchased no_ads", paid);
        Assert.Contains("AdMob banner hidden", paid);
        Assert.DoesNotContain("ButtonNoAds", Host.Looks(paid)[0]);

        // A third process in the same dir must show no banner, no interstitial and no button,
        // which proves the purchase was saved.
        string again = Host.Run(Host.ToMenu + "\nsend MainMenu OnButtonPlay\nwait 0.5\nlook", dir: dir);
        Assert.DoesNotContain("AdMob banner", again);
        Assert.DoesNotContain("interstitial shown", again);
        Assert.DoesNotContain("ButtonNoAds", Host.Looks(again)[0]);
    }
}
