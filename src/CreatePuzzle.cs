/*
 * Builds the puzzle board. CreatePuzzleBoard is called from GameManager.Start, after both Awake
 * calls have set the singletons. It reads the grid size from GameManager's static fields, splits
 * the rectangle between the leftTop and rightBottom markers into equal cells, and spawns one
 * prefab per cell through CreatePiece. Each piece gets a mesh that GetMesh picks from its border
 * position and row/column parity, plus a texture scale and offset so it shows only its own cell of
 * the image. Pieces are written into GameManager.allPieces, which must already hold rows*columns
 * slots, and scattering is scheduled once all pieces exist.
 */
using UnityEngine;

public class CreatePuzzle : MonoBehaviour
{
    //singleton
    public static CreatePuzzle instance;

    //prefab
    public GameObject puzzlePiecePrefab;

    //meshes
    public Mesh TL,
         T1,
        T2,
        TR,
        L1,
        L2,
        C1,
        C2,
        BL,
        B1,
        B2,
        BR,
        R1,
        R2;

    // left top reference
    public Transform leftTop;

    // right bottom reference 
    public Transform rightBottom;

    // actual peice height (as in image)
    public float actualPieceHeight;

    // actual peice width (as in image)
    public float actualPieceWidth;

    // image
    Texture image;

    // piece width
    float pieceWidth;

    // piece height
    float pieceheight;

    //position of first piece
    Vector2 firstPiecePosition;

    // number of rows
    int noOfRows = 2;

    // number of columns
    int noOfColumns = 2;

    void Awake()
    {
        instance = this;
    }

    


    // Use this for initialization
    void Start()
    {
    }

    internal void CreatePuzzleBoard(Texture _image)
    {
        noOfRows = GameManager.noOfRows;
        noOfColumns = GameManager.noOfColumns;

        image = _image;

        // calculate piece height and width
        float totalHeight = leftTop.position.y - rightBottom.position.y;
        float totalWidth = rightBottom.position.x - leftTop.position.x;

        // These are still world-unit cell sizes; for example, a board 3 units wide with 3 columns
        // gives pieceWidth 1. The first piece position below depends on them before they are
        // rescaled.
        pieceheight = totalHeight / noOfRows;
        pieceWidth = totalWidth / noOfColumns;

        // calculate position of very first piece i.e. topleft
        firstPiecePosition = leftTop.position + new Vector3(pieceWidth * 0.5f, -pieceheight * 0.5f);

        // From here on pieceWidth and pieceheight are scale factors relative to the mesh's own
        // size, used as localScale in CreatePiece. CreatePiece multiplies them back by
        // actualPieceWidth/Height to get world spacing.
        pieceheight = pieceheight / actualPieceHeight;
        pieceWidth = pieceWidth / actualPieceWidth;

        // count runs row by row from 0 to rows*columns-1. It doubles as the allPieces index and a
        // small per-piece z stagger.
        int count = 0;

        // for creating pieces
        for (int i = 0; i < noOfRows; i++)
        {
            for (int j = 0; j < noOfColumns; j++)
            {
                CreatePiece(i, j, count);
                count++;
            }
        }

        // Invoked by name after 0.8 seconds, so the pieces first appear at their solved positions
        // before being moved away.
        GameManager.instance.Invoke("ScatterPieces", 0.8f);

    }

    //method to create a single piece
    private void CreatePiece(int rowNo, int columnNo, int count)
    {
        // calculate position of this piece
        Vector3 piecePosition = (Vector3)firstPiecePosition + new Vector3(columnNo * pieceWidth * actualPieceWidth, -rowNo * pieceheight * actualPieceHeight, -count * 0.005f);

        // create piece
        GameObject newPiece = (GameObject)Instantiate(puzzlePiecePrefab, piecePosition, Quaternion.identity);

        // assign actualwidth /height of the piece
        newPiece.transform.localScale = new Vector3(pieceWidth, pieceheight, 1);
        newPiece.transform.localEulerAngles = new Vector3(0, 180, 0);

        // assign correct mesh
        newPiece.name = "Piece " + columnNo + rowNo;
        newPiece.GetComponent<MeshFilter>().mesh = GetMesh(rowNo, columnNo);

        // assign texture to this piece
        newPiece.GetComponent<MeshRenderer>().material.mainTexture = image;

        // Only x and y are kept, since finalPosition is a Vector2; PuzzlePiece snaps to it when
        // released within 0.1 units.
        newPiece.GetComponent<PuzzlePiece>().finalPosition = piecePosition;
        GameManager.instance.allPieces[count] = newPiece.GetComponent<PuzzlePiece>();

        newPiece.transform.parent = transform;

        // Any piece in the first or last row or column is flagged as an edge;
        // GameManager.ShowEdges hides all the others.
        if (rowNo == 0 || rowNo == noOfRows - 1 || columnNo == 0 || columnNo == noOfColumns - 1)
        {
            newPiece.GetComponent<PuzzlePiece>().isEdgePiece = true;
        }


        // Each piece samples 1/columns by 1/rows of the texture. The V offset is flipped because
        // texture V runs bottom-up while rows count top-down: with 3 rows, row 0 gets offset 2/3
        // and row 2 gets 0.
        Vector2 newUvScale = new Vector2(1f/noOfColumns, 1f/noOfRows);

        float xoffset = columnNo * (1f/noOfColumns);
        float yoffset = (noOfRows - rowNo-1) * (1f/noOfRows);
        Vector2 newUvOffset = new Vector2(xoffset, yoffset);
        newPiece.GetComponent<Renderer>().material.SetTextureScale("_MainTex", newUvScale);
        newPiece.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", newUvOffset);
    }

    /// <summary>
    /// Corners are tested first, then the four edges, then the interior, so each earlier branch
    /// takes priority. Along each edge the mesh alternates by column or row parity.
    /// </summary>
    private Mesh GetMesh(int rowNo, int columnNo)
    {
        if (rowNo == 0 && columnNo == 0)
        {
            return TL;
        }

        if (rowNo == noOfRows - 1 && columnNo == 0)
        {
            return BL;
        }

        if (rowNo == noOfRows - 1 && columnNo == noOfColumns - 1)
        {
            return BR;
        }

        if (rowNo == 0 && columnNo == noOfColumns - 1)
        {
            return TR;
        }

        if (rowNo == 0)
        {
            if (columnNo % 2 == 0)
                return T2;
            else
                return T1;
        }

        if (rowNo == noOfRows - 1)
        {
            if (columnNo % 2 == 0)
                return B1;
            else
                return B2;
        }

        if (columnNo == 0)
        {
            if (rowNo % 2 == 0)
                return L2;
            else
                return L1;
        }

        if (columnNo == noOfColumns - 1)
        {
            if (rowNo % 2 == 0)
                return R2;
            else
                return R1;
        }

        // Interior pieces form a checkerboard: C1 where row and column parity match and C2 where
        // they differ. For example, (1,1) gets C1 and (1,2) gets C2.
        if (rowNo % 2 == 0)
        {
            if (columnNo % 2 == 0)
                return C1;
            else
                return C2;
        }

        if (rowNo % 2 == 1)
        {
            if (columnNo % 2 == 0)
                return C2;
            else
                return C1;
        }

        // Reached only when rowNo % 2 is neither 0 nor 1, which happens only for a negative odd
        // row.
        return TL;
    }

    
}
