/*
 * A category tile in the menu list. ApplySettings shows the folder name, uses the folder's image
 * "1" as the thumbnail, and shows a lock overlay for folders that are not free. Clicking a locked
 * tile calls InAppPurchaseManager.BuyCategory and removes the lock if that returns true. Clicking
 * an unlocked tile stores the folder in GameManager and opens its image list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ScrollViewFolderItem : MonoBehaviour
{

    public GameObject lockImage;

    public RawImage itemImage;
    public Text folderNameText;

    internal string myFolderName = string.Empty;

    void Start()
    {
    }

    public void OnItemClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        if (lockImage.activeSelf)
        {
            ShowInAppPurchasePopup();
        }
        else
        {
            GameManager.currentFolderName = myFolderName;
            ScrollViewManager.instance.OnFolderClicked(myFolderName);
        }
    }

    //method to show inapp purchase popup
    private void ShowInAppPurchasePopup()
    {
        if (InAppPurchaseManager.BuyCategory(myFolderName))
            lockImage.SetActive(false);
    }

    internal void ApplySettings(PuzzleFolder folderData)
    {
        myFolderName = folderData.folderName;

        folderNameText.text = myFolderName;

        Texture image = Resources.Load(GameManager.baseFolderPath + "/" + myFolderName + "/1") as Texture;
        itemImage.texture = image;

        lockImage.SetActive(!folderData.isFree);
    }
}
