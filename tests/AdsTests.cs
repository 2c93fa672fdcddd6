/*
 * Runs the adtest scene in fresh Host processes and checks the printed output: which network each
 * show or load request ends at, how a failing network hands the request to the next one, and what
 * the native ad draws. The second test gets its failures by blanking ad codes in a copied
 * AdsSettings.txt. The third test serves two PNGs from a local HttpListener on a port written into
 * a copied settings file, then checks which paths were fetched.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xunit;

public class AdsTests
{
    [Fact]
    public void AdTest_EachButtonReachesTheNetworkOfHighestPriority_NativeFillsLabelsAndImages()
    {
        string output = Host.Run("wait 0.2\ngui Show Banner\nwait 0.2\ngui Show Banner\nwait 0.2\ngui Hide Banner\ngui Load Interstitial\nwait 0.2\ngui Show Interstitial\n" +
            "gui Load Native\nwait 0.3\ngui ShowVideo\nwait 0.2\ngui Show Rewarded\nwait 0.2\nlook", "adtest");
        Assert.Contains("AdMob banner shown", output);
        Assert.Equal(2, Regex.Matches(output, "AdMob banner hidden").Count);
        Assert.Contains("AdMob interstitial shown", output);
        Assert.Contains("AdColony video shown", output);
        Assert.Contains("REWARDED VIDEO True", output);
        // Single throws unless exactly one look was printed, which matches the one look at the end
        // of the script.
        string look = Host.Looks(output).Single();
        // The labels and textures must appear contiguously and in this order within the look.
        Assert.Contains("gui label Native ad fan-native-android\ngui label Audience Network\ngui label Open\ngui texture 380x150\ngui texture 50x50", look);
    }

    [Fact]
    public void AdTest_AnErrorPassesTheRequestToTheNextNetwork()
    {
        // An emptied code leaves that network without a code. Turning "#adcolony-zone-android"
        // into "#" keeps the separator but empties the zone.
        string host = Host.WithAdSettings(s => s.Replace("admob-banner-android", "").Replace("admob-interstitial-android", "")
            .Replace("fan-interstitial-android", "").Replace("#adcolony-zone-android", "#"));
        string output = Host.Run("wait 0.2\ngui Show Banner\nwait 0.2\ngui Show Banner\nwait 0.2\ngui Hide Banner\ngui ShowVideo\nwait 0.2", "adtest", dll: host);
        Assert.Contains("ADMOB INTERSTITIAL FAILED", output);
        Assert.Contains("FACEBOOK INTERSTITIAL no ad code", output);
        Assert.Contains("STARTAPP INTERSTITIAL LOADED", output);
        Assert.Contains("ADMOB BANNER ERROR", output);
        Assert.Contains("Audience Network banner shown", output);
        Assert.Equal(2, Regex.Matches(output, "Audience Network banner hidden").Count);
        Assert.Contains("VIDEO ADCOLONY Video Not Available", output);
        Assert.Contains("Unity Ads video shown", output);
    }

    [Fact]
    public void Priledex_DownloadsTheAndroidImagesFromTheSettings_AndGivesTheAndroidTargets()
    {
        var requested = new List<string>();
        // Port 0 lets the OS choose a free port. The listener is stopped again right after its
        // port is read, so that HttpListener can bind the same port below.
        var free = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string port = ((IPEndPoint)free.LocalEndpoint).Port.ToString();
        free.Stop();
        // The test's own port, so that the other tests' starts do not download from this server.
        string host = Host.WithAdSettings(s => s.Replace("8642", port));
        using (var server = new HttpListener())
        {
            server.Prefixes.Add("http://localhost:" + port + "/");
            server.Start();
            byte[] png = File.ReadAllBytes(Path.Combine(System.AppContext.BaseDirectory, "Resources", "Puzzle", "Photo.png"));
            Task serving = Task.Run(() =>
            {
                // Exactly two requests are answered, one for each image the settings name, and
                // then the serving task ends.
                for (int i = 0; i < 2; i++)
                {
                    // GetContext blocks until a request arrives. If the game fetches fewer than
                    // two images, serving never completes and Wait(5000) returns false.
                    HttpListenerContext context = server.GetContext();
                    // Paths are recorded in arrival order, so the assertion below also requires
                    // the banner to be fetched before the interstitial.
                    requested.Add(context.Request.Url.AbsolutePath);
                    context.Response.ContentLength64 = png.Length;
                    // Every path is answered with the same Photo.png bytes.
                    context.Response.OutputStream.Write(png, 0, png.Length);
                    context.Response.Close();
                }
            });
            string output = Host.Run("wait 0.2\ngui Get Priledex Native Data", "adtest", dll: host);
            Assert.True(serving.Wait(5000));
            Assert.Equal(new[] { "/banner.png", "/interstitial.png" }, requested);
            // The printed URLs carry no .png, while the fetched paths do.
            Assert.Contains("Banner URL: http://localhost:" + port + "/banner\nInterstitial URL: http://localhost:" + port + "/interstitial\n", output);
        }
    }
}
