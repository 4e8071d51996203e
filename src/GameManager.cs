/*
 * Holds the chosen category, image and grid size in static fields so they survive the scene change
 * from the main menu. Awake loads the image from Resources, and Start asks CreatePuzzle to build
 * the board. It owns the allPieces array that CreatePuzzle fills, and it scatters, checks and
 * filters those pieces when the GUI and the pieces ask.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{

    public static GameManager instance;

    public static string baseFolderPath = "PuzzleCategories";

    public static string currentFolderName = "Animals";

    public static string currentImage = "1";

    public static int noOfRows = 3;
    public static int noOfColumns = 3;

    internal Texture image;

    void Awake()
    {
        instance = this;

        // Sized from the static grid size; CreatePuzzle reads the same statics, so the two agree
        // only if those statics stay unchanged between this Awake and board creation.
        allPieces = new PuzzlePiece[noOfRows * noOfColumns];

        // The path is base/category/image, for example "PuzzleCategories/Animals/1".
        image = Resources.Load(baseFolderPath + "/" + currentFolderName + "/" + currentImage) as Texture;
    }



    // Use this for initialization
    void Start()
    {
        CreatePuzzle.instance.CreatePuzzleBoard(image);
    }

    internal PuzzlePiece[] allPieces;

    // method to scatter the pieces
    internal void ScatterPieces()
    {
        for (int i = 0; i < allPieces.Length; i++)
        {
            if (allPieces[i].isPlaced)
                continue;

            // Pieces hidden by ShowEdges are left where they are.
            if (!allPieces[i].gameObject.activeSelf)
                continue;

            // generate random x,y
            Vector3 randPos = new Vector3(-1.25f + Random.Range(-0.1f, 0.1f), Random.Range(-0.7f, 0.6f), allPieces[i].transform.position.z);
            if (Random.value < 0.5)
                randPos.x = -randPos.x;

            // move piece to that place
            iTween.MoveTo(allPieces[i].gameObject, randPos, 0.5f);
        }


    }

    // method to check if all picees are placed
    internal void CheckForComplete()
    {
        bool isComplete = true;
        for (int k = 0; k < allPieces.Length; k++)
        {
            // Stops at the first unplaced piece; the done screen is shown one second later only
            // when every piece is placed.
            if (!allPieces[k].isPlaced)
            {
                isComplete = false;
                break;
            }
        }

        if (isComplete)
        {
            GamePlayGUI.instance.Invoke("ShowDoneScreen", 1f);
            // puzzle is done
        }

    }

    // method to show which pices are edge pieces
    internal void ShowEdges(bool showEdges)
    {
        for (int i = 0; i < allPieces.Length; i++)
        {
            if (allPieces[i].isPlaced)
                continue;

            // Turning edges off reactivates every unplaced piece. Turning them on hides only
            // unplaced non-edge pieces and leaves edge pieces untouched.
            if (!showEdges)
            {
                allPieces[i].gameObject.SetActive(true);
                continue;
            }

            if (!allPieces[i].isEdgePiece)
            {
                allPieces[i].gameObject.SetActive(false);
            }
        }
    }
}
