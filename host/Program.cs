// The start: does the engine's part. It builds the main scene (or, with the argument adtest, the ad test scene) from
// the project's classes, runs the frame loop and passes the commands typed on standard input (see the README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// At 1/30 s per step, "wait 1" steps about 30 times, for t = 0, 1/30, … while t stays below 1.
    /// </summary>
    private const float FrameTime = 1f / 30;

    public static void Main(string[] args)
    {
        // The first argument names the scene; with none, or with any word but adtest, the main
        // scene is built.
        Run(args.Length > 0 ? args[0] : "main", Console.In);
    }

    /// <summary>
    /// Takes any TextReader, so commands can come from a string or a file. The quit flag is cleared
    /// first; otherwise a quit left by an earlier Run would end this one before its first command.
    /// </summary>
    public static void Run(string scene, TextReader input)
    {
        Application.quitRequested = false;
        if (scene == "adtest")
        {
            BuildAds();
            Make<AdTest>("AdTest");
        }
        else
        {
            BuildMain();
        }
        // One step before any command, so the new scene has been stepped once by the time the
        // first command acts on it.
        Engine.Step(FrameTime);

        string line;
        while (!Application.quitRequested && (line = input.ReadLine()) != null)
        {
            // Split on single spaces. An empty line gives one empty word, which matches no case
            // and only gets the step after the switch.
            string[] words = line.Trim().Split(' ');
            switch (words[0])
            {
                case "wait":
                    // Parsed with the invariant culture, so "0.5" reads the same on any locale.
                    // "wait 0.5" steps about 15 times, or fewer if a quit comes.
                    for (float t = 0; t < float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture) && !Application.quitRequested; t += FrameTime) Engine.Step(FrameTime);
                    break;
                case "send":
                    // Find returns null for an unknown name, so the call throws and Run ends.
                    GameObject.Find(words[1]).SendMessage(words[2]);
                    break;
                case "key":
                    // Case is ignored, so "space" gives KeyCode.Space. A key takes two steps: this
                    // one and the one after the switch.
                    Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                    Engine.Step(FrameTime);
                    break;
                case "center":
                    // In the main scene the only UICenterOnChild is the Photos strip built for the
                    // guide.
                    Object.FindObjectsOfType<UICenterOnChild>()[0].CenterOn(GameObject.Find(words[1]).transform);
                    break;
                case "drop":
                    // First throws when no Piece has that Code.
                    GameObject piece = Object.FindObjectsOfType<Piece>().First(p => p.Code == words[1]).gameObject;
                    // Like NGUI, only a piece with an enabled collider takes the touch.
                    if (piece.GetComponent<Collider>()?.enabled != true) break;
                    // The check above also stops a piece with no collider, since null is not true.
                    // Drag start, hover on the named target, then drag end: the drop handler sees
                    // that target under the pointer.
                    piece.SendMessage("OnDragStart");
                    UICamera.hoveredObject = GameObject.Find(words[2]);
                    piece.SendMessage("OnDragEnd");
                    break;
                case "gui":
                    // Everything after "gui " is the text to click, spaces included.
                    GUI.Click(line.Trim().Substring(4));
                    break;
                case "look":
                    // Prints each root tree, then each drawn GUI line; the blank line closes one
                    // look's output.
                    foreach (Transform root in Object.FindObjectsOfType<Transform>().Where(t => t.parent == null)) Look(root, "");
                    GUI.drawn.ForEach(d => Console.WriteLine("gui " + d));
                    Console.WriteLine();
                    break;
            }
            // Every other command, an unknown one included, gets one step. Wait has stepped
            // already and look only reads, so two looks in a row print the same state.
            if (words[0] != "wait" && words[0] != "look") Engine.Step(FrameTime);
        }
    }

    /// <summary>Prints an active object and its children: position, scale, rotation, alpha, text, sprite, texture.</summary>
    private static void Look(Transform t, string indent)
    {
        // A false activeSelf ends the walk for the whole subtree, so the inactive Prefabs root and
        // every prefab under it are never printed.
        if (!t.gameObject.activeSelf) return;
        var parts = new List<string> { indent + t.name, "pos " + t.localPosition, "scale " + t.localScale };
        if (t.eulerAngles.y != 0) parts.Add("rot " + t.eulerAngles);
        foreach (UIRect rect in t.GetComponents<UIRect>())
        {
            // At most two decimals, with a dot: 1 prints "1", 0.5 prints "0.5" and 0.333 prints
            // "0.33". Each UIRect on the object adds its own alpha.
            parts.Add("alpha " + rect.alpha.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
            if (rect is UILabel label) parts.Add("text \"" + label.text + "\"");
            if (rect is UISprite sprite) parts.Add("sprite " + sprite.spriteName);
            if (rect is UITexture texture && texture.mainTexture != null) parts.Add("texture " + texture.mainTexture.width + "x" + texture.mainTexture.height);
        }
        Console.WriteLine(string.Join("  ", parts));
        foreach (Transform child in t) Look(child, indent + "  ");
    }

    /// <summary>
    /// The object goes under the parent component's object, or to the root when parent is null.
    /// Callers use the returned component's gameObject or transform.
    /// </summary>
    private static T Make<T>(string name, Component parent = null) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.parent = parent == null ? null : parent.transform;
        return go.AddComponent<T>();
    }

    private static T Panel<T>(string name) where T : PanelEffect, new()
    {
        T panel = Make<T>(name);
        panel.effectTime = 0.5f;
        panel.typeEffect = PanelEffect.TypeEffect.Transition;
        return panel;
    }

    /// <summary>
    /// CodeAds.Start matches these IDs, 1 to 6, with the first field of each AdsSettings line, and
    /// each Type picks the Initialize overload used there.
    /// </summary>
    private static void BuildAds()
    {
        CodeAds ads = Make<CodeAds>("CodeAds");
        AddManager<AdMobManager>(ads, 1, AdsPlataformManager.AdsPlataformsType.Banners_Interestial);
        AddManager<FacebookManager>(ads, 2, AdsPlataformManager.AdsPlataformsType.Banners_Interestial_Native);
        AddManager<StartAppManager>(ads, 3, AdsPlataformManager.AdsPlataformsType.AppCode);
        AddManager<UnityAdsManager>(ads, 4, AdsPlataformManager.AdsPlataformsType.AppCode);
        AddManager<AdColonyManager>(ads, 5, AdsPlataformManager.AdsPlataformsType.AppCode);
        AddManager<CodeNativeManager>(ads, 6, AdsPlataformManager.AdsPlataformsType.PriledexNative);
    }

    private static void AddManager<T>(CodeAds ads, int id, AdsPlataformManager.AdsPlataformsType type) where T : AdsPlataformManager, new()
    {
        // Added to the CodeAds object itself, because CodeAds.Start collects managers with
        // GetComponents on its own object.
        T manager = ads.gameObject.AddComponent<T>();
        manager.ID = id;
        manager.Type = type;
    }

    private static void BuildMain()
    {
        Make<SoundManager>("SoundManager");
        BuildAds();

        GameDirector director = Make<GameDirector>("GameDirector");
        director.panelLoading = Panel<PanelLoading>("Loading");
        Make<Rotate>("Spinner", director.panelLoading);

        PanelShareButtons share = director.panelShareButtons = Panel<PanelShareButtons>("ShareButtons");
        share.ButtonMusic = Make<UISprite>("ButtonMusic", share);
        share.ButtonSound = Make<UISprite>("ButtonSound", share);
        share.ButtonNoAds = Make<UISprite>("ButtonNoAds", share).gameObject;

        director.panelBackground = Panel<PanelBackground>("Background");

        PanelMainMenu menu = director.panelMainMenu = Panel<PanelMainMenu>("MainMenu");
        menu.LabTittle = Make<UILabel>("LabTittle", menu);
        menu.DifficultyContainer = Make<UISprite>("DifficultyContainer", menu).gameObject;

        director.panelSelectPuzzle = BuildSelectPuzzle();

        Make<Reporter>("Reporter").gameObject.AddComponent<ReporterGUI>();
        Make<HiResScreenShots>("ScreenShots").directory = ".";
        Make<StartAppBackPlugin>("StartAppBack");
    }

    private static PanelSelectPuzzle BuildSelectPuzzle()
    {
        PanelSelectPuzzle select = Panel<PanelSelectPuzzle>("SelectPuzzle");
        select.ScrollLeftPieces = Make<UIScrollView>("ScrollLeft", select);
        select.ScrollLeftPieces.transform.localPosition = new Vector3(-500, 300, 0);
        select.GridLeftPieces = Make<UIGrid>("GridLeft", select.ScrollLeftPieces);
        select.ScrollRightPieces = Make<UIScrollView>("ScrollRight", select);
        select.ScrollRightPieces.transform.localPosition = new Vector3(500, 300, 0);
        select.GridRightPieces = Make<UIGrid>("GridRight", select.ScrollRightPieces);

        PanelGuide guide = select.panelGuide = Make<PanelGuide>("Guide", select);
        guide.gameObject.AddComponent<UIPanel>();
        guide.LabPuzzleName = Make<UILabel>("LabPuzzleName", guide);
        guide.centerOnChild = Make<UICenterOnChild>("Photos", select);
        guide.listPuzzlesTransform = new List<Transform>();

        // The prefabs sit under an inactive object, outside the running scene.
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        // Make takes a Component as parent and Prefabs is a bare GameObject, so the piece is made
        // at the root and then moved under it.
        Piece piece = Make<Piece>("Piece");
        piece.transform.parent = prefabs.transform;
        // The drop command checks this collider before dragging.
        piece.gameObject.AddComponent<BoxCollider>();
        DragDropPiece drag = piece.gameObject.AddComponent<DragDropPiece>();
        piece.CurrentTexture = Make<UITexture>("Texture", piece);
        piece.CurrentContainer = Make<UIWidget>("Container", piece);
        drag.StarsParticles = Make<ParticleSystem>("Stars", piece);
        drag.CorrectParticles = Make<ParticleSystem>("Correct", piece);
        drag.ErrorParticles = Make<ParticleSystem>("Error", piece);
        drag.CorrectSound = Resources.Load("Puzzle/Correct") as AudioClip;
        drag.ErrorSound = Resources.Load("Puzzle/Error") as AudioClip;

        PieceContainer container = Make<PieceContainer>("PieceContainer");
        container.transform.parent = prefabs.transform;
        container.tag = "PieceContainer";
        container.Widget = container.gameObject.AddComponent<UIWidget>();
        container.gameObject.AddComponent<BoxCollider>();

        Texture2D photo = Resources.Load("Puzzle/Photo") as Texture2D;
        // Counts the newline-separated parts minus one: "A\nB\nC\n" splits into four parts and
        // gives three photos, so the last name needs a newline after it to count.
        int photos = (Resources.Load("Puzzle/PuzzleNamesEN") as TextAsset).text.Split('\n').Length - 1;
        for (int i = 0; i < photos; i++)
        {
            CreatePuzzleManager manager = Make<CreatePuzzleManager>("Photo" + i, guide.centerOnChild);
            manager.transform.localPosition = new Vector3(600 * i, 0, 0);
            manager.BackgroundTexture = manager.gameObject.AddComponent<UITexture>();
            manager.BackgroundTexture.mainTexture = photo;
            manager.gameObject.AddComponent<BoxCollider>();
            manager.PiecePrefab = piece;
            manager.PieceContainerPrefab = container;
            guide.listPuzzlesTransform.Add(manager.transform);
        }

        // Blank joint masks, each no larger than a cell of its difficulty (3, 5 and 8 pieces a side).
        Func<int, List<Texture2D>> masks = size => new List<Texture2D> { new Texture2D(size, size) };
        // Integer division: a photo 600 pixels wide gives 600/3/3 = 66, 600/5/3 = 40 and 600/8/3 =
        // 25. One mask per list keeps the six lists the same length.
        select.ListJointMaskRightEasy = masks(photo.width / 3 / 3);
        select.ListJointMaskUpEasy = masks(photo.width / 3 / 3);
        select.ListJointMaskRightMedium = masks(photo.width / 5 / 3);
        select.ListJointMaskUpMedium = masks(photo.width / 5 / 3);
        select.ListJointMaskRightHard = masks(photo.width / 8 / 3);
        select.ListJointMaskUpHard = masks(photo.width / 8 / 3);

        PanelFinish finish = select.panelFinish = Make<PanelFinish>("Finish", select);
        finish.listMessages = new List<UISprite> { Make<UISprite>("MessageWell", finish), Make<UISprite>("MessageGreat", finish) };
        finish.listMessages.ForEach(m => m.transform.localScale = Vector3.zero);
        return select;
    }
}
