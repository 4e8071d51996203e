using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

//the game, played through the scenes that the start builds (one class: the tests run one at a time)
public class GameTests
{
    StringWriter output = new StringWriter();

    public GameTests()
    {
        Startup.Register();
        Console.SetOut(output);
        AudioListener.volume = 1;
        InAppPurchaseManager.paid = false;
        SceneManager.LoadScene("MainMenu");
        // Settle runs frames until nothing is pending, so when the constructor ends the menu is
        // built, awake and started, and Player.usable is numbered.
        Player.Settle();
    }

    //types a command on the usable thing of that name (a category or a picture by its name)
    string Do(string command, string name, string value = "")
    {
        // Numbers are 1-based and only active objects are listed, so the first visible match wins;
        // no match gives FindIndex -1, hence number 0, which Command rejects with "no such thing".
        int number = Player.usable.FindIndex(o => o.name == name || o.GetComponent<ScrollViewFolderItem>()?.myFolderName == name
            || o.GetComponent<ScrollViewImageItem>()?.myImageName == name) + 1;
        output.GetStringBuilder().Clear();
        // With no value the command ends in a space, which RemoveEmptyEntries drops, so click and
        // toggle still get exactly two words.
        Player.Do($"{command} {number} {value}");
        return output.ToString();
    }

    /// <summary>
    /// Searches every live object, active or not; a destroyed object is gone from Engine.all, so
    /// Find then gives null.
    /// </summary>
    static GameObject Find(string name) => Engine.all.Find(o => o.name == name);

    /// <summary>
    /// Only active objects count, so the inactive item templates are left out.
    /// </summary>
    static T[] All<T>() => Engine.all.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();

    /// <summary>
    /// Picks picture "2" of Animals by its name, then chooses rows and columns by option text, so
    /// Play(4, 5) selects "4" and "5".
    /// </summary>
    void Play(int rows, int columns)
    {
        Do("click", "Animals");
        Do("click", "2");
        Do("select", "Rows", rows.ToString());
        Do("select", "Columns", columns.ToString());
        Do("click", "StartButton");
    }

    /// <summary>
    /// Formats with the invariant culture so the numbers use a dot, as Command parses them.
    /// </summary>
    string Drop(PuzzlePiece piece, float x, float y) => Do("drag", piece.gameObject.name, FormattableString.Invariant($"{x} {y}"));

    /// <summary>
    /// True when a piece lies in one of the side strips: |x| from 1.15 to 1.35 and y from -0.7 to
    /// 0.6.
    /// </summary>
    static bool Scattered(PuzzlePiece piece) => Math.Abs(piece.transform.position.x) is >= 1.15f and <= 1.35f
        && piece.transform.position.y is >= -0.7f and <= 0.6f;

    [Fact]
    public void MenuShowsEachCategoryWithItsFirstPictureAndLocksTheOneNotFree()
    {
        Assert.Equal("Categories", MainMenu.instance.titleText.text);
        var items = All<ScrollViewFolderItem>();
        Assert.Equal(new[] { "Animals", "Scenery", "Cars" }, items.Select(i => i.folderNameText.text));
        Assert.All(items, i => Assert.Equal("PuzzleCategories/" + i.myFolderName + "/1", i.itemImage.texture.name));
        Assert.Equal(new[] { false, false, true }, items.Select(i => i.lockImage.activeSelf));
    }

    [Fact]
    public void CategoryListsItsPicturesAndHomeReturns()
    {
        Do("click", "Scenery");
        Assert.Equal("Scenery", MainMenu.instance.titleText.text);
        Assert.Equal(new[] { "1", "2" }, All<ScrollViewImageItem>().Select(i => i.myImageName));
        Assert.Empty(All<ScrollViewFolderItem>());

        Do("click", "HomeButton");
        Assert.Equal("Categories", MainMenu.instance.titleText.text);
        Assert.Empty(All<ScrollViewImageItem>());
        Assert.Equal(3, All<ScrollViewFolderItem>().Length);
    }

    [Fact]
    public void PictureOpensTheSizePanelAndTheDropdownsSetTheGrid()
    {
        Do("click", "Animals");
        Do("click", "3");
        Assert.Equal("3", GameManager.currentImage);
        Assert.True(Find("SizePanel").activeSelf);
        Do("select", "Rows", "5");
        Do("select", "Columns", "4");
        Assert.Equal((5, 4), (GameManager.noOfRows, GameManager.noOfColumns));
        Do("click", "CloseButton");
        Assert.False(Find("SizePanel").activeSelf);
    }

    [Fact]
    public void StartCutsThePictureIntoItsPiecesAndScattersThem()
    {
        Play(4, 5);
        var pieces = GameManager.instance.allPieces;
        // For 4 rows by 5 columns the pieces come row by row from the top: corner meshes at the
        // ends of the first and last rows, edge meshes along the border, centre meshes inside.
        Assert.Equal("TL T1 T2 T1 TR L1 C1 C2 C1 R1 L2 C2 C1 C2 R2 BL B2 B1 B2 BR",
            string.Join(" ", pieces.Select(p => p.GetComponent<MeshFilter>().mesh.name)));
        for (int i = 0; i < pieces.Length; i++)
        {
            var material = pieces[i].GetComponent<Renderer>().material;
            Assert.Equal("PuzzleCategories/Animals/2", material.mainTexture.name);
            // Columns step by a fifth and rows by a quarter counted from the bottom: piece 7 is
            // column 2 of row 1 from the top, so its offset is (0.4, 0.5).
            Assert.Equal((i % 5 * 0.2f, (3 - i / 5) * 0.25f), (material.offset.x, material.offset.y));
            Assert.Equal((0.2f, 0.25f), (material.scale.x, material.scale.y));
            Assert.True(Scattered(pieces[i]));
        }
    }

    [Fact]
    public void PieceLocksInNearItsPlaceStaysWhereDroppedElsewhereAndKeepsInBounds()
    {
        Play(3, 3);
        var piece = GameManager.instance.allPieces[0];
        // A drop far from the final place leaves the piece where it was dropped.
        Drop(piece, 0.3f, -0.2f);
        Assert.Equal(0.3f, piece.transform.position.x, 0.001f);
        Assert.Equal(-0.2f, piece.transform.position.y, 0.001f);
        Drop(piece, 5, -5);
        Assert.Equal((1.4f, -0.8f), (piece.transform.position.x, piece.transform.position.y));
        Assert.False(piece.isPlaced);

        // A drop 0.06 off on each axis is near enough: the piece goes to its place at z 0.5, its
        // collider turns off so it is no longer numbered, and PiecePlaced sounds.
        string said = Drop(piece, piece.finalPosition.x + 0.06f, piece.finalPosition.y - 0.06f);
        Assert.True(piece.isPlaced);
        Assert.Equal((piece.finalPosition.x, piece.finalPosition.y, 0.5f), (piece.transform.position.x, piece.transform.position.y, piece.transform.position.z));
        Assert.False(piece.GetComponent<Collider>().enabled);
        Assert.Contains("sound: PiecePlaced", said);
    }

    [Fact]
    public void LastPieceShowsTheDoneScreenWithAnAdAndReplayStartsAnew()
    {
        Play(3, 3);
        // Every piece but the first goes in first, so the done screen can be checked still hidden
        // before the last one.
        foreach (var piece in GameManager.instance.allPieces.Skip(1))
            Drop(piece, piece.finalPosition.x, piece.finalPosition.y);
        Assert.False(Find("DoneScreen").activeSelf);
        var last = GameManager.instance.allPieces[0];
        string said = Drop(last, last.finalPosition.x, last.finalPosition.y);
        Assert.True(Find("DoneScreen").activeSelf);
        Assert.Contains("ad: ", said);

        Do("click", "ReplayButton");
        Assert.False(Find("DoneScreen").activeSelf);
        // Replay keeps the same picture and starts every piece unplaced and scattered again.
        Assert.Equal("PuzzleCategories/Animals/2", GameManager.instance.image.name);
        Assert.All(GameManager.instance.allPieces, p => Assert.True(!p.isPlaced && Scattered(p)));
    }

    [Fact]
    public void ShowEdgesHidesTheInnerPiecesAndShowAllBringsThemBack()
    {
        Play(3, 3);
        Do("click", "EdgesButton");
        Assert.Equal("Show All", GamePlayGUI.instance.edgeButtonText.text);
        // In a 3 by 3 grid only the centre piece has no border edge, so it is the one hidden.
        Assert.Equal(new[] { "Piece 11" }, GameManager.instance.allPieces.Where(p => !p.gameObject.activeSelf).Select(p => p.gameObject.name));
        Do("click", "EdgesButton");
        Assert.Equal("Show Edges", GamePlayGUI.instance.edgeButtonText.text);
        Assert.All(GameManager.instance.allPieces, p => Assert.True(p.gameObject.activeSelf));
    }

    [Fact]
    public void ScatterSendsUnplacedPiecesToTheSidesAgain()
    {
        Play(3, 3);
        var piece = GameManager.instance.allPieces[0];
        Drop(piece, 0, 0);
        Do("click", "ScatterButton");
        Assert.True(Scattered(piece));
    }

    [Fact]
    public void ShowImageShowsAndHidesTheBoardPicture()
    {
        Play(3, 3);
        Do("click", "ImageButton");
        Assert.True(Find("BoardImage").activeSelf);
        Assert.Equal("PuzzleCategories/Animals/2", GamePlayGUI.instance.boardImageRenderer.material.mainTexture.name);
        Assert.Equal("Hide Image", GamePlayGUI.instance.showImageButtonText.text);
        Do("click", "ImageButton");
        Assert.False(Find("BoardImage").activeSelf);
        Assert.Equal("Show Image", GamePlayGUI.instance.showImageButtonText.text);
    }

    [Fact]
    public void PauseResumesAndGoesHome()
    {
        Play(3, 3);
        Do("click", "PauseButton");
        Assert.True(Find("PauseScreen").activeSelf);
        Do("click", "ResumeButton");
        Assert.False(Find("PauseScreen").activeSelf);
        Do("click", "PauseButton");
        Do("click", "HomeButton");
        // Going home loads the menu, which destroys the gameplay objects, so GameManager is no
        // longer found.
        Assert.Null(Find("GameManager"));
        Assert.Equal("Categories", MainMenu.instance.titleText.text);
    }

    [Fact]
    public void OptionsSoundToggleMutesClicksAndShowAdsWritesTheAd()
    {
        Do("click", "OptionsButton");
        Assert.True(Find("OptionsPanel").activeSelf);
        // One toggle mutes, so the click writes no sound line while the ad line still appears;
        // toggling back brings "sound: ButtonClick" again.
        Do("toggle", "SoundToggle");
        string muted = Do("click", "ShowAdsButton");
        Assert.DoesNotContain("sound:", muted);
        Assert.Contains("ad: ", muted);
        Do("toggle", "SoundToggle");
        Assert.Contains("sound: ButtonClick", Do("click", "ShowAdsButton"));
        Do("click", "CloseButton");
        Assert.False(Find("OptionsPanel").activeSelf);
    }

    [Fact]
    public void TabTakesTheHighlightAndTheOthersTheNormalColours()
    {
        var tabs = Find("HomeTabs").GetComponent<HomeTabs>();
        Do("click", "OwnPuzzleTab");
        Assert.Equal((tabs.highlightImageColor, tabs.highlightTextColor), (tabs.ownPuzzleBtnImage.color, tabs.ownPuzzleBtnText.color));
        Assert.Equal((tabs.normalImageColor, tabs.normalTextColor), (tabs.categoryBtnImage.color, tabs.categoryBtnText.color));
        Assert.Equal((tabs.normalImageColor, tabs.normalTextColor), (tabs.progressBtnImage.color, tabs.progressBtnText.color));
    }

    [Fact]
    public void WrongCommandSaysSoAndChangesNothing()
    {
        // An unknown verb on a real thing and a name that matches nothing both give a "no such"
        // message, and no frames run.
        Assert.StartsWith("no such", Do("jump", "Animals"));
        Assert.StartsWith("no such", Do("click", "NoSuchThing"));
        Assert.Equal("Categories", MainMenu.instance.titleText.text);
    }

    [Fact]
    public void LockedCategoryUnpaidStaysLocked()
    {
        // Unpaid, the store line is written, the menu stays on Categories and the lock stays
        // shown.
        Assert.Contains("store: Cars", Do("click", "Cars"));
        Assert.Equal("Categories", MainMenu.instance.titleText.text);
        Assert.True(All<ScrollViewFolderItem>().Last().lockImage.activeSelf);
    }

    [Fact]
    public void LockedCategoryPaidUnlocksAndOpens()
    {
        // Paid, the first click unlocks Cars and the second opens it.
        InAppPurchaseManager.paid = true;
        Do("click", "Cars");
        Assert.False(All<ScrollViewFolderItem>().Last().lockImage.activeSelf);
        Do("click", "Cars");
        Assert.Equal("Cars", MainMenu.instance.titleText.text);
    }
}
