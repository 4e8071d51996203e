// The start: builds each scene from the game's classes, wiring what Unity's scene files would,
// registers both scenes by name and runs the player from MainMenu on typed commands.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Startup
{
    static void Main()
    {
        // Register has to come first, because Run only stores the scene name, and the frame that
        // loads it looks the builder up in SceneManager.scenes, where an unregistered name throws.
        Register();
        Player.Run("MainMenu", Console.In);
    }

    /// <summary>
    /// Maps each scene name to the method that builds it; the tests call this too, and calling it
    /// again only overwrites the same two entries.
    /// </summary>
    internal static void Register()
    {
        SceneManager.scenes["MainMenu"] = BuildMainMenu;
        SceneManager.scenes["GamePlay"] = BuildGamePlay;
    }

    /// <summary>
    /// Creates an object, which the engine lists and gives a Transform, and hangs it under the
    /// parent; with no parent it stays at the root, where scene loading and printing start.
    /// </summary>
    static GameObject Add(string name, Transform parent = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent;
        return o;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var label = Add(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Returns the button's Text rather than the Button, so a caller can keep the label and change
    /// its text later.
    /// </summary>
    static Text AddButton(string name, Transform parent, string text, Action onClick)
    {
        var label = Label(name, parent, text);
        label.gameObject.AddComponent<Button>().onClick = onClick;
        return label;
    }

    /// <summary>
    /// The options are the sizes as text in the same order, so option index i stands for sizes[i]:
    /// with 3, 4, 5, 6, selecting "5" sets the value to 2.
    /// </summary>
    static Dropdown AddDropdown(string name, Transform parent, int[] sizes, Action onValueChanged)
    {
        var dropdown = Add(name, parent).AddComponent<Dropdown>();
        dropdown.options = Array.ConvertAll(sizes, size => size.ToString());
        dropdown.onValueChanged = onValueChanged;
        return dropdown;
    }

    /// <summary>
    /// A tab is a labelled button with an Image added; the image is returned and the label leaves
    /// through the out parameter, so one call fills both of a tab's fields on HomeTabs.
    /// </summary>
    static Image AddTab(HomeTabs tabs, string name, string text, Action onClick, out Text label)
    {
        label = AddButton(name, tabs.transform, text, onClick);
        return label.gameObject.AddComponent<Image>();
    }

    /// <summary>
    /// Each scene builds its own AudioManager and AdManager, because loading a scene destroys every
    /// root object; the only clip is named ButtonClick, so only a request for that name finds a
    /// clip.
    /// </summary>
    static void AddServices()
    {
        var audio = Add("AudioManager").AddComponent<AudioManager>();
        audio.audioSource = audio.gameObject.AddComponent<AudioSource>();
        audio.clips = new[] { new AudioClip { name = "ButtonClick" } };
        Add("AdManager").AddComponent<AdManager>();
    }

    static void BuildMainMenu()
    {
        var canvas = Add("Canvas").transform;
        var menu = canvas.gameObject.AddComponent<MainMenu>();
        menu.titleText = Label("Title", canvas, "");
        AddButton("HomeButton", canvas, "Home", menu.HomeButtonClicked);
        AddButton("OptionsButton", canvas, "Options", menu.OptionsButtonClicked);

        var tabs = Add("HomeTabs", canvas).AddComponent<HomeTabs>();
        tabs.normalImageColor = new Color(1, 1, 1);
        tabs.highlightImageColor = new Color(0.2f, 0.5f, 1);
        tabs.normalTextColor = new Color(0.3f, 0.3f, 0.3f);
        tabs.highlightTextColor = new Color(1, 1, 1);
        tabs.categoryBtnImage = AddTab(tabs, "CategoryTab", "Categories", tabs.CategoryTabClicked, out tabs.categoryBtnText);
        tabs.progressBtnImage = AddTab(tabs, "InProgressTab", "In Progress", tabs.InProgressTabClicked, out tabs.progressBtnText);
        tabs.ownPuzzleBtnImage = AddTab(tabs, "OwnPuzzleTab", "Own Puzzle", tabs.OwnPuzzleTabClicked, out tabs.ownPuzzleBtnText);

        var scroll = canvas.gameObject.AddComponent<ScrollViewManager>();
        // AddComponent<RectTransform> replaces the object's plain Transform, so the parent is set
        // afterwards on the new transform; set before, it would sit on the discarded one.
        scroll.scrollViewContentTransform = new GameObject("Content").AddComponent<RectTransform>();
        scroll.scrollViewContentTransform.parent = canvas;

        var folder = Add("FolderItem").AddComponent<ScrollViewFolderItem>();
        // The handler is bound to this template's component; Instantiate rebinds a delegate whose
        // target was copied, so each clone's button calls its own item.
        folder.gameObject.AddComponent<Button>().onClick = folder.OnItemClicked;
        folder.itemImage = folder.gameObject.AddComponent<RawImage>();
        folder.folderNameText = Label("Name", folder.transform, "");
        folder.lockImage = Add("Lock", folder.transform);
        // Templates stay inactive and at the root: they are not printed or numbered, Engine.Awake
        // skips them, and Instantiate makes each copy active.
        folder.gameObject.SetActive(false);
        scroll.scrollViewFolderItemPrefab = folder.gameObject;

        var image = Add("ImageItem").AddComponent<ScrollViewImageItem>();
        image.gameObject.AddComponent<Button>().onClick = image.OnItemClicked;
        image.itemImage = image.gameObject.AddComponent<RawImage>();
        image.gameObject.SetActive(false);
        scroll.scrollViewImageItemPrefab = image.gameObject;

        canvas.gameObject.AddComponent<PuzzleImagesData>().foldersInfo = new[]
        {
            new PuzzleFolder { folderName = "Animals", isFree = true },
            new PuzzleFolder { folderName = "Scenery", isFree = true },
            new PuzzleFolder { folderName = "Cars", isFree = false },
        };

        menu.optionsPanel = Add("OptionsPanel", canvas);
        menu.soundToggleButton = Add("SoundToggle", menu.optionsPanel.transform).AddComponent<Toggle>();
        menu.soundToggleButton.onValueChanged = menu.SoundOnOffButtonClicked;
        AddButton("ShowAdsButton", menu.optionsPanel.transform, "Show Ads", menu.ShowAdsClicked);
        AddButton("CloseButton", menu.optionsPanel.transform, "Close", menu.OptionsPanelClosedButtonClicked);

        menu.sizeSelectionPanel = Add("SizePanel", canvas);
        menu.gridSizes = new[] { 3, 4, 5, 6 };
        menu.dropDownRow = AddDropdown("Rows", menu.sizeSelectionPanel.transform, menu.gridSizes, menu.OnRowSelectionChanged);
        menu.dropDownColumn = AddDropdown("Columns", menu.sizeSelectionPanel.transform, menu.gridSizes, menu.OnColumnSelectionChanged);
        AddButton("StartButton", menu.sizeSelectionPanel.transform, "Start", menu.StartGamePlayClicked);
        AddButton("CloseButton", menu.sizeSelectionPanel.transform, "Close", menu.CloseSizeSelectionPanel);
        AddServices();
    }

    static void BuildGamePlay()
    {
        Add("GameManager").AddComponent<GameManager>();

        var puzzle = Add("Puzzle").AddComponent<CreatePuzzle>();
        // Gives every public Mesh field of CreatePuzzle a mesh named after the field, so a piece's
        // printed mesh name tells which field its mesh came from.
        foreach (var field in typeof(CreatePuzzle).GetFields())
        {
            if (field.FieldType == typeof(Mesh))
                field.SetValue(puzzle, new Mesh { name = field.Name });
        }
        // The corners mark a board area from (-0.8, 0.6) at top left to (0.8, -0.6) at bottom
        // right, 1.6 wide and 1.2 high.
        puzzle.leftTop = Add("LeftTop", puzzle.transform).transform;
        puzzle.leftTop.position = new Vector3(-0.8f, 0.6f);
        puzzle.rightBottom = Add("RightBottom", puzzle.transform).transform;
        puzzle.rightBottom.position = new Vector3(0.8f, -0.6f);
        puzzle.actualPieceWidth = puzzle.actualPieceHeight = 1;

        var piece = Add("Piece");
        piece.AddComponent<MeshFilter>();
        piece.AddComponent<MeshRenderer>();
        piece.AddComponent<BoxCollider>();
        // The first AudioSource holds PickPiece, so GetComponent<AudioSource> on a piece finds it;
        // the PiecePlaced source is handed over through PuzzlePiece.placedSound.
        piece.AddComponent<AudioSource>().clip = new AudioClip { name = "PickPiece" };
        var drag = piece.AddComponent<MakeObjectDraggable>();
        // Drag bounds are x from -1.4 to 1.4 and y from -0.8 to 0.7; the tests drop a piece at (5,
        // -5) and find it at (1.4, -0.8).
        drag.minX = -1.4f;
        drag.maxX = 1.4f;
        drag.minY = -0.8f;
        drag.maxY = 0.7f;
        var placedSound = piece.AddComponent<AudioSource>();
        placedSound.clip = new AudioClip { name = "PiecePlaced" };
        piece.AddComponent<PuzzlePiece>().placedSound = placedSound;
        piece.SetActive(false);
        puzzle.puzzlePiecePrefab = piece;

        var board = Add("BoardImage");
        board.transform.position = new Vector3(0, 0, 1);
        var gui = Add("Canvas").AddComponent<GamePlayGUI>();
        gui.boardImageRenderer = board.AddComponent<MeshRenderer>();
        board.SetActive(false);

        var canvas = gui.transform;
        AddButton("PauseButton", canvas, "Pause", gui.OnPauseClicked);
        gui.edgeButtonText = AddButton("EdgesButton", canvas, "Show Edges", gui.ShowEdgesButtonClicked);
        AddButton("ScatterButton", canvas, "Scatter", gui.ScatterButtonClicked);
        gui.showImageButtonText = AddButton("ImageButton", canvas, "Show Image", gui.ShowImageButtonClicked);
        // Both screens are built active; the tests expect them hidden once play starts and shown
        // only by Pause or by the last piece.
        gui.pauseScreen = Add("PauseScreen", canvas);
        AddButton("ResumeButton", gui.pauseScreen.transform, "Resume", gui.ResumeButtonClicked);
        AddButton("HomeButton", gui.pauseScreen.transform, "Home", gui.HomeButtonClicked);
        gui.doneScreen = Add("DoneScreen", canvas);
        Label("Title", gui.doneScreen.transform, "Puzzle done!");
        AddButton("ReplayButton", gui.doneScreen.transform, "Replay", gui.ReplayButtonClicked);
        AddButton("HomeButton", gui.doneScreen.transform, "Home", gui.HomeButtonClicked);
        AddServices();
    }
}
