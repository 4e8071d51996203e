/*
 * Highlights one of three main-menu tabs. Each click handler first resets all three buttons to the
 * normal colours with DeSelectAll, then paints its own button's image and text in the highlight
 * colours, leaving just that tab highlighted. Start selects the category tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeTabs : MonoBehaviour
{

    public Color normalImageColor;
    public Color highlightImageColor;
    public Color normalTextColor;
    public Color highlightTextColor;

    public Image categoryBtnImage;
    public Text categoryBtnText;

    public Image progressBtnImage;
    public Text progressBtnText;

    public Image ownPuzzleBtnImage;
    public Text ownPuzzleBtnText;


    void Start()
    {
        CategoryTabClicked();
    }
    public void DeSelectAll()
    {
        categoryBtnImage.color = normalImageColor;
        categoryBtnText.color = normalTextColor;

        progressBtnImage.color = normalImageColor;
        progressBtnText.color = normalTextColor;

        ownPuzzleBtnImage.color = normalImageColor;
        ownPuzzleBtnText.color = normalTextColor;
    }

    public void CategoryTabClicked()
    {
        DeSelectAll();
        categoryBtnImage.color = highlightImageColor;
        categoryBtnText.color = highlightTextColor;
    }

    public void InProgressTabClicked()
    {
        DeSelectAll();
        progressBtnImage.color = highlightImageColor;
        progressBtnText.color = highlightTextColor;
    }

    public void OwnPuzzleTabClicked()
    {
        DeSelectAll();
        ownPuzzleBtnImage.color = highlightImageColor;
        ownPuzzleBtnText.color = highlightTextColor;
    }
}
