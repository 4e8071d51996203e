/*
 * An image tile. ApplySettings loads folderPath plus the image name as the thumbnail. A click
 * stores that name in GameManager.currentImage and opens the grid size panel.
 */
using UnityEngine;
using UnityEngine.UI;


public class ScrollViewImageItem : MonoBehaviour
{

    public RawImage itemImage;

    internal string myImageName = string.Empty;

    void Start()
    {
    }

    public void OnItemClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        GameManager.currentImage = myImageName;
        MainMenu.instance.ShowSizeSelectionPanel();
    }

    internal void ApplySettings(string folderPath, string imageName)
    {
        myImageName = imageName;
        // folderPath must end with "/", for example "PuzzleCategories/Animals/" + "2".
        Texture image = Resources.Load(folderPath + imageName) as Texture;
        itemImage.texture = image;
    }
}
