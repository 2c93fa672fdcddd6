/*
 * Plays the easy 3 by 3 puzzle in Host processes and checks the selection, the cutting, the drag
 * and drop, and the finish. PlaceAll builds the script that drops each of the nine pieces on its
 * own container and looks at the finish twice. The finish test runs two processes in one dir, so
 * PlayerPrefs.txt carries the completed count from one run to the next.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class PuzzleTests
{
    private static string PlaceAll(string photo)
    {
        // This is the same path as Host.ToEasyPuzzle, with the photo chosen by the caller.
        string input = "wait 4\nsend MainMenu OnEasy\nwait 1\nsend " + photo + " OnClick\nwait 1.2";
        for (int x = 0; x < 3; x++)
            for (int y = 0; y < 3; y++)
                input += "\ndrop " + x + "_" + y + " PieceContainer_" + x + "_" + y;
        // The look 1 s after the last drop must show the message; the look 3 s later must show the
        // cleared board.
        return input + "\nwait 1\nlook\nwait 3\nlook";
    }

    [Fact]
    public void Selection_NextAndPriorWrap_CenteringShowsTheName()
    {
        // Prior followed by Next returns to the starting puzzle, so Mountain Lake is where the
        // selection starts. Centering Photo1 shows Old Town and moves Photos to x -600.
        string[] looks = Host.Looks(Host.Run(Host.ToMenu + "\nsend MainMenu OnEasy\nwait 1\nsend Guide PriorPuzzle\nlook\nsend Guide NextPuzzle\nlook\ncenter Photo1\nlook"));
        Assert.EndsWith("text \"Flower Field\"", Host.Line(looks[0], "LabPuzzleName"));
        Assert.EndsWith("text \"Mountain Lake\"", Host.Line(looks[1], "LabPuzzleName"));
        Assert.EndsWith("text \"Old Town\"", Host.Line(looks[2], "LabPuzzleName"));
        Assert.Contains("pos (-600, 0, 0)", Host.Line(looks[2], "Photos"));
    }

    [Fact]
    public void StartPuzzle_CutsPiecesIntoBothGrids_PlacesContainers_FadesThePicture()
    {
        string look = Host.Looks(Host.Run(Host.ToEasyPuzzle + "\nlook")).Single();
        // These slices depend on the print order GridLeft, ScrollRight, GridRight, Guide. If a
        // name is missing, IndexOf gives -1 and Substring throws.
        string left = look.Substring(look.IndexOf("GridLeft"), look.IndexOf("ScrollRight") - look.IndexOf("GridLeft"));
        string right = look.Substring(look.IndexOf("GridRight"), look.IndexOf("Guide") - look.IndexOf("GridRight"));
        // 5 pieces on the left and 4 on the right make the 9 pieces, each at scale 0.4.
        Assert.Equal(5, Regex.Matches(left, @"Piece_\S+  pos \S+ \S+ \S+  scale \(0\.4, 0\.4, 0\.4\)").Count);
        Assert.Equal(4, Regex.Matches(right, @"Piece_\S+  pos \S+ \S+ \S+  scale \(0\.4, 0\.4, 0\.4\)").Count);
        Assert.Contains("texture 177x177", right);
        Assert.Equal(9, Regex.Matches(look, "PieceContainer_").Count);
        Assert.Contains("pos (132, 132, 0)", Host.Line(look, "PieceContainer_2_2"));
        Assert.Contains("alpha 0.5", Host.Line(look, "Photo0"));
        Assert.EndsWith("alpha 0", Host.Line(look, "Guide"));
    }

    [Fact]
    public void DragAndDrop_WrongPlacePlaysErrorAndCanBeDraggedAgain_OwnContainerSnapsIn()
    {
        // The drops on Nowhere and on the wrong container each play Error. The own container snaps
        // the piece in, and dropping it there again adds no second Correct.
        string output = Host.Run(Host.ToEasyPuzzle + "\ndrop 0_1 Nowhere\ndrop 0_1 PieceContainer_0_0\nwait 0.5\nlook\ndrop 0_1 PieceContainer_0_1\nwait 1\nlook\ndrop 0_1 PieceContainer_0_1");
        string[] looks = Host.Looks(output);
        Assert.Equal(2, Regex.Matches(looks[0], "Play Error").Count);
        Assert.DoesNotContain("Play Correct", looks[0]);
        Assert.Contains("Play Correct", looks[1]);
        // The snapped piece becomes a child of its container at (0, 0, 0).
        Assert.Matches(@"PieceContainer_0_1 .*\n +Piece_\S+  pos \(0, 0, 0\)", looks[1]);
        Assert.Equal(1, Regex.Matches(output, "Play Correct").Count);
    }

    [Fact]
    public void Finish_ShowsMessage_KeepsTheCount_ClearsTheBoardForTheNextPuzzle()
    {
        string dir = Host.NewDir();
        string[] looks = Host.Looks(Host.Run(PlaceAll("Photo0"), dir: dir));
        // Message\w+ matches whichever message object was shown.
        Assert.Matches(@"Message\w+  pos \(0, 0, 0\)  scale \(1, 1, 1\)", looks[0]);
        Assert.DoesNotContain("Piece", looks[1]);
        Assert.Contains("alpha 1", Host.Line(looks[1], "Photo0"));
        Assert.Contains("alpha 1", Host.Line(looks[1], "Guide"));
        // PlayerPrefs.txt is written to the run's working directory.
        Assert.Contains("NUM_PUZZLES_COMPLETED=1", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));

        // The second run in the same dir finishes Photo1 and raises the count to 2.
        Host.Run(PlaceAll("Photo1"), dir: dir);
        Assert.Contains("NUM_PUZZLES_COMPLETED=2", File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")));
    }
}
