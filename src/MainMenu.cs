/*
 * Controls the main menu. On start it asks the shared AdsController for a banner and an
 * interstitial, then moves to the gun-selection panel when Play is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
    public GameObject gunSlectionPanel;
    public GameObject mainMenuPanel;
    public GameObject exitDialog;
    AudioSource audioSource;




    private void Start()
    {
        AdsController.instance.ShowBannerTL();
        AdsController.instance.ShowIntertestial();
        // Restores normal speed, since PlayerHealth.Die leaves time scale at 0.1.
        Time.timeScale = 1;


    }
    public void playButtonClick()
    {
        AdsController.instance.ShowIntertestial();
        
        mainMenuPanel.SetActive(false);

        gunSlectionPanel.SetActive(true);
    }

    public void linkClick(string link)
    {
        Application.OpenURL(link);

    }

    // Update is called once per frame
    void Update()
    {
        // Escape only opens the confirmation dialog, and quitting waits for exitDialogYesButton.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            exitDialog.SetActive(true);
        }
    }


    public void exitDialogYesButton()
    {
        Application.Quit();
    }
}
