using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the menu scroll view with category folders or with the images of one folder.
/// </summary>
public class ScrollViewManager : MonoBehaviour
{
    public static ScrollViewManager instance;

    public GameObject scrollViewImageItemPrefab;
    public GameObject scrollViewFolderItemPrefab;

    public RectTransform scrollViewContentTransform;

    void Awake()
    {
        instance = this;
    }


    void Start()
    {
        ShowHomeContent();
    }

    //method to display home content
    internal void ShowHomeContent()
    {
        MainMenu.instance.titleText.text = "Categories";
        ClearScrollList();
        PopulateScrollListWithFolders();
    }

    //method to show all the folders
    private void PopulateScrollListWithFolders()
    {
        for (int i = 0; i < PuzzleImagesData.instance.foldersInfo.Length; i++)
        {
            GameObject scrollItem = (GameObject)Instantiate(scrollViewFolderItemPrefab,
                  Vector3.zero, Quaternion.identity);

            //reset the scale
            scrollItem.transform.parent = scrollViewContentTransform;
            // Reparenting can change the scale, so it is reset to 1.
            scrollItem.transform.localScale = Vector3.one;

            // Ask the item to apply settings
            scrollItem.GetComponent<ScrollViewFolderItem>().ApplySettings(
                PuzzleImagesData.instance.foldersInfo[i]);
        }

        // Items sit three per row, so rows = ceil(count / 3). 7 items give 3 rows, and 6 give 2.
        int noOfRows = (PuzzleImagesData.instance.foldersInfo.Length / 3) + 1;

        if (PuzzleImagesData.instance.foldersInfo.Length % 3 == 0)
            noOfRows--;

        // Each row is 225 units tall, so 3 rows give -675.
        scrollViewContentTransform.offsetMin = new Vector2(0, -225 * noOfRows);
    }

    //method to show images in a folder
    public void PopulateScrollListWithImagesInFolder(string folderPath)
    {
        int numberOfImagesFound = 0;
        // Images must be named 1, 2, 3 and so on without gaps. Loading stops at the first missing
        // name or after 100.
        for (int i = 0; i < 100; i++)
        {
            // folder path = "PuzzleCategories/Scenery/"
            // full path = "PuzzleCategories/Scenery/(1 ++)"

            Object resource = Resources.Load(folderPath + (i + 1).ToString());

            // create scrollview items here
            if (resource == null)
            {
                break;
            }

            GameObject scrollItem = (GameObject)Instantiate(scrollViewImageItemPrefab,
                Vector3.zero, Quaternion.identity);

            //reset the scale
            scrollItem.transform.parent = scrollViewContentTransform;
            scrollItem.transform.localScale = Vector3.one;

            // Ask the item to apply settings
            scrollItem.GetComponent<ScrollViewImageItem>().ApplySettings(folderPath, (i + 1).ToString());

            numberOfImagesFound++;
        }

        int noOfRows = (numberOfImagesFound / 3) + 1;

        if (numberOfImagesFound % 3 == 0)
            noOfRows--;

        scrollViewContentTransform.offsetMin = new Vector2(0, -225 * noOfRows);
    }

    //callback to be called when user clicks on an item
    public void OnFolderClicked(string folderName)
    {
        MainMenu.instance.titleText.text = folderName;
        ClearScrollList();
        // The trailing slash is needed because the image name is appended directly.
        PopulateScrollListWithImagesInFolder(GameManager.baseFolderPath + "/" + folderName + "/");
    }

    // method to clear scroll list
    private void ClearScrollList()
    {
        for (int i = 0; i < scrollViewContentTransform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount stays fixed and index
            // looping reaches every child.
            Destroy(scrollViewContentTransform.GetChild(i).gameObject);
        }
    }
}
