/*
 * Runs the level-select panel. Each time it is enabled, it reads the saved unlocked count,
 * treating a missing value as 1, and opens that many buttons from the start of the array. A click
 * stores the chosen level and loads the shared level scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{

    public Button[] levelButttons;
    public GameObject loading;
    public GameObject gunSelectinPanel;
    public static int levelnum;
    int unLockedlevels;

    private void OnEnable()
    {
        Time.timeScale = 1;

        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run 1 is stored and only
        // the first button opens.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);

        }
        if (PlayerPrefs.GetInt("UnlockedLevel") == 1)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);

        }

        unLockedlevels = PlayerPrefs.GetInt("UnlockedLevel");


        SetLocks();

    }
    private void SetLocks()
    {
        for (int i = 0; i < unLockedlevels; i++)
        {
            // A button with no children is skipped and keeps its designer-set interactable state.
            if (levelButttons[i].transform.childCount > 0)
            {
                levelButttons[i].transform.GetChild(0).gameObject.SetActive(false);
                levelButttons[i].interactable = true;
            }


        }
    }
    public void ButtonClick(int Levelnum)
    {
        // Buttons pass one-based numbers, while the static levelnum keeps a zero-based index, so
        // button 3 stores 2.
        levelnum = Levelnum - 1;
        loading.SetActive(true);
        SceneManager.LoadScene("_Level");
    }



    public void BackButtonClick()
    {        
        gunSelectinPanel.SetActive(true);

        gameObject.SetActive(false);
    }
}
