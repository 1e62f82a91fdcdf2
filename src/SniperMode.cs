/*
 * Switches the camera on this object between scope view and normal view. Entering sets field of
 * view to 27, then stores and hides the active gun. Leaving sets field of view back to 60 and
 * shows the stored gun again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SniperMode : MonoBehaviour
{
    public GameObject sniper;
    public GameObject[] guns;
    GameObject activeGun;

    public void OnSnipe()
    {
        if (!sniper.activeInHierarchy)
        {
            sniper.SetActive(true);
            GetComponent<Camera>().fieldOfView = 27;
            for (int i = 0; i < guns.Length; i++)
            {
                // If several guns are active, the last one in the array is stored and hidden.
                if (guns[i].activeInHierarchy)
                {
                    activeGun = guns[i];
                }
            }
            activeGun.SetActive(false);
        }

        else
        {
            sniper.SetActive(false);
            GetComponent<Camera>().fieldOfView = 60;
            activeGun.SetActive(true);
        }
    }
}
