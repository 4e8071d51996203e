/*
 * Handles the gameplay scene's buttons: pause and resume, edge filtering, scattering, toggling the
 * reference image, and scene loads for home and replay. Start copies the texture that
 * GameManager's Awake loaded onto the board renderer. ShowDoneScreen is called by name from
 * GameManager.CheckForComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GamePlayGUI : MonoBehaviour
{
    //make it singleton
    public static GamePlayGUI instance;

    public Renderer boardImageRenderer;

    public Text edgeButtonText;
    public Text showImageButtonText;

    public GameObject pauseScreen;
    public GameObject doneScreen;
    /// <summary>
    /// Starts false, which matches the "Show Edges" label. Each click flips it and passes the new
    /// state to GameManager.ShowEdges.
    /// </summary>
    bool showEdges;



    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        doneScreen.SetActive(false);

        pauseScreen.SetActive(false);

        boardImageRenderer.material.mainTexture = GameManager.instance.image;
    }

    /*-------Show the Pause Screen---------*/
    public void OnPauseClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        pauseScreen.SetActive(true);
    }

    public void ShowEdgesButtonClicked()
    {
        showEdges = !showEdges;
        if (showEdges)
        {
            edgeButtonText.text = "Show All";
        }
        else
        {
            edgeButtonText.text = "Show Edges";
        }
        GameManager.instance.ShowEdges(showEdges);
    }

    public void ScatterButtonClicked()
    {
        GameManager.instance.ScatterPieces();
    }

    public void ShowImageButtonClicked()
    {
        // Toggles visibility first, then sets the label from the resulting state so the label
        // names the opposite action.
        boardImageRenderer.gameObject.SetActive(!boardImageRenderer.gameObject.activeSelf);

        if (boardImageRenderer.gameObject.activeSelf)
            showImageButtonText.text = "Hide Image";
        else
            showImageButtonText.text = "Show Image";

    }

    public void HomeButtonClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        SceneManager.LoadScene("MainMenu");
    }

    public void ResumeButtonClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        pauseScreen.SetActive(false);
    }

    //show victory screen
    public void ShowDoneScreen()
    {
        doneScreen.SetActive(true);
        // The interstitial is shown only when an AdManager instance exists in the scene.
        if (AdManager.instance)
        {
            AdManager.instance.ShowInterstialAd();
        }
    }

    public void ReplayButtonClicked()
    {
        AudioManager.Play("ButtonClick", 1f);
        SceneManager.LoadScene("GamePlay");
    }
}
