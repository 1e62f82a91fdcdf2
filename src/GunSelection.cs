/*
 * Runs the gun selection menu. Ownership of guns 1 to 3 lives in PlayerPrefs keys Gun1 to Gun3,
 * where 1 means owned and 0 or a missing key means locked, and purchases are paid from
 * TotalEarning. The static gunNumber is 1-based, and GameManager later uses it to activate the
 * chosen gun in a level. Picking a gun shows its model, specs and price, refreshes its lock and
 * buy button, and moves straight on to level selection if the gun is already owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunSelection : MonoBehaviour {

    public GameObject[] guns;
    public GameObject[] specs;
    public GameObject[] gunObjects;
    public Button[] gunButtons;
    public Rigidbody gunRigid;
    public int[] prices;
    public GameObject gunsObj;
    public GameObject mainMenuPanel;
    public GameObject gunSlectinPanel, levelSelectionPanel, buyButton, lockedDialog;
    public Text totalEarning, price;

    public static int gunNumber;
    public GameObject noCash;
    public Text PriceText;



    void OnEnable()
    {
        // Spins the preview at 3 radians per second about the vertical axis.
        gunRigid.angularVelocity = Vector3.up * 3;
        gunNumber = 1;
        foreach (GameObject item in gunObjects)
        {
            item.SetActive(false);
        
        }
        // The first gun is always owned, and each opening resets the selection to it.
        PlayerPrefs.SetInt("Gun1", 1);
		Locks ();
        SetSpecsAndGun();
        gunsObj.SetActive(true);

    }


    void OnDisable()
    {
        gunsObj.SetActive(false);
    }

	void Locks()
	{
		// Only the values 0 and 1 change a lock overlay; any other stored value leaves it as it
		// is.
		for (int i = 0; i < 3; i++) {
			if (PlayerPrefs.GetInt ("Gun" + (i + 1)) == 0) {
				gunButtons [i].transform.GetChild (0).gameObject.SetActive (true);
                buyButton.SetActive(true);
            } else if (PlayerPrefs.GetInt ("Gun"+(i+1)) == 1) {
                Debug.Log(PlayerPrefs.GetInt("Gun" + (i + 1)));
				gunButtons [i].transform.GetChild (0).gameObject.SetActive (false);
                buyButton.SetActive(false);
            }
		}
        // This overrides the buyButton writes made inside the loop, so only the selected gun
        // decides whether the button shows.
        buyButton.SetActive(PlayerPrefs.GetInt("Gun" + gunNumber) == 0);
        gunObjects[gunNumber - 1].SetActive(true);

        totalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
		
	}

    void SetLock()
    {
        if (PlayerPrefs.GetInt("Gun"+gunNumber) == 1)
        {
            gunButtons[gunNumber-1].transform.GetChild(0).gameObject.SetActive(false);
            buyButton.SetActive(false);
        }
        else if (PlayerPrefs.GetInt("Gun" + gunNumber) == 0)
        {
            gunButtons[gunNumber - 1].transform.GetChild(0).gameObject.SetActive(true);
            buyButton.SetActive(true);
        }
        totalEarning.text = PlayerPrefs.GetInt("TotalEarning").ToString();
    }

    public void GunButtonClick(int GunNumber)
    {
        gunNumber = GunNumber;
        DisableGuns();
        gunObjects[gunNumber - 1].SetActive(true);
        SetLock();
        SetSpecsAndGun();
        NextButton();

    }


    void DisableGuns()
    {
        foreach (GameObject item in gunObjects)
        {
            item.SetActive(false);
        }
    }

    void SetSpecsAndGun()
    {
        for (int i = 0; i < 3; i++)
        {
            guns[i].SetActive(false);
            specs[i].SetActive(false);
        }
        guns[gunNumber-1].SetActive(true);
        specs[gunNumber-1].SetActive(true);
        // The price appears as the number followed by a dollar sign, for example 300$.
        PriceText.text = prices[gunNumber - 1]+ "$";

    }

    public void BackButton()
    {
      
        gunSlectinPanel.SetActive(false);
        mainMenuPanel.SetActive(true);
        gunsObj.SetActive(false);

    }

    public void BuyButton()
    {
        // For example, with 500 earned and a price of 300, the gun is unlocked and 200 is kept;
        // otherwise, including for a gun already owned, the no-cash dialog opens.
        if (PlayerPrefs.GetInt("TotalEarning") >= prices[gunNumber-1] && PlayerPrefs.GetInt("Gun" + gunNumber) == 0)
        {
                
                buyButton.SetActive(false);
            PlayerPrefs.SetInt("TotalEarning", PlayerPrefs.GetInt("TotalEarning") - prices[gunNumber - 1]);
                PlayerPrefs.SetInt("Gun" + gunNumber, 1);
                SetLock();

        }

        else
        {
            noCash.SetActive(true);
        }

    }

    public void NextButton()
    {
        if (PlayerPrefs.GetInt("Gun"+gunNumber) == 1)
        {
        levelSelectionPanel.SetActive(true);
        gunSlectinPanel.SetActive(false);
        gunsObj.SetActive(false);
        }
        else
        Debug.Log("Please buy the Gun first");
    }

    public void NoCash()
    {
        if (noCash.activeInHierarchy)
        {
            noCash.SetActive(false);
        }
    }
}
