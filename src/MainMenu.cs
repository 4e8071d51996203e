/*
 * Drives the main menu panels and writes the player's choices into GameManager's static fields
 * before the gameplay scene loads. Start resets the grid to 3x3 each time the menu opens. The row
 * and column dropdowns map their selected index through gridSizes into those fields.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    //make it singleton
    public static MainMenu instance;

    public GameObject optionsPanel;

    public GameObject sizeSelectionPanel;

    public Text titleText;

    public Dropdown dropDownRow;
    public Dropdown dropDownColumn;

    public int[] gridSizes;

    public Toggle soundToggleButton;

    void Awake()
    {
        instance = this;
    }


    void Start()
    {
        Input.multiTouchEnabled = false;

        sizeSelectionPanel.SetActive(false);
        optionsPanel.SetActive(false);

        // Resetting here means a size chosen for an earlier puzzle does not carry over into the
        // next visit.
        GameManager.noOfRows = 3;
        GameManager.noOfColumns = 3;



    }

    public void HomeButtonClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        ScrollViewManager.instance.ShowHomeContent();
    }

    public void OptionsButtonClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        optionsPanel.SetActive(true);
    }

    public void ShowAdsClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        AdManager.instance.ShowInterstialAd();
    }

    public void OptionsPanelClosedButtonClicked()
    {
        optionsPanel.SetActive(false);
    }

    public void ShowSizeSelectionPanel()
    {
        sizeSelectionPanel.SetActive(true);
    }

    public void CloseSizeSelectionPanel()
    {
        sizeSelectionPanel.SetActive(false);
    }

    public void OnRowSelectionChanged()
    {
        // The dropdown index is used directly as an index into gridSizes, so gridSizes needs at
        // least as many entries as the dropdown has options.
        GameManager.noOfRows = gridSizes[dropDownRow.value];
        print(GameManager.noOfRows);
    }

    public void OnColumnSelectionChanged()
    {
        GameManager.noOfColumns = gridSizes[dropDownColumn.value];
        print(GameManager.noOfColumns);
    }

    public void StartGamePlayClicked()
    {
        //open the scene
        SceneManager.LoadScene("GamePlay");
    }

    public void SoundOnOffButtonClicked()
    {
        // Sound is muted globally through the AudioListener volume rather than per audio source.
        if (soundToggleButton.isOn)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
    }
}
