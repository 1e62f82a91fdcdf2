/*
 * Tracks the player's health, updates the slider and colour bar every frame, and handles death.
 * TakeDamage lowers health, plays a red flash, and on the first drop to zero or below calls Die
 * while no game-over is set. Die freezes movement and weapons, slows time, and later shows the
 * fail panel. A static instance is set in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour, IDamageableI
{
	public int startingHealth;
	public Image damageImage;                                  
	public Slider healthSlider;                                
	public Image healthImage;                                  
	public MachineGunController[] shootControl;


	public bool dead;
    #region IDamageableI

    public static PlayerHealth instance;    
    private int currentHealth;
    private Color maxColor = Color.green;
    private Color zeroColor = Color.red;

	

    void Start()
    {
        instance = this;                        
        currentHealth = startingHealth;        
        UpdateHealth();
    }   

    void Update()
    {
        // The colour moves from red to green by the fraction left, so 40 of 100 gives a blend 40%
        // toward green.
        healthImage.color = Color.Lerp(zeroColor, maxColor, (float)currentHealth / startingHealth);      
        UpdateHealth();
    }



    public void TakeDamage(int damageAmount)
    {
        currentHealth -= damageAmount;
		if (!dead && currentHealth<=0 && !GameManager.Instance.gameOver)
		{

            Die();

		}

        
        StopAllCoroutines();
        StartCoroutine(DamageEffect());
    }

    /// <summary>
    /// This overload only lowers health; it neither triggers death nor plays the flash.
    /// </summary>
    public void TakeDamage(int damageAmount, Vector3 hitPoint)
    {
        currentHealth -= damageAmount;
    }

	public void IncrementHealth()
	{
		currentHealth+= 15;

		// On a saved unlocked level of exactly 11, a pickup gives 45 in total.
		if (PlayerPrefs.GetInt("UnlockedLevel") == 11)
		{
			currentHealth += 30;
		}
	}
	#endregion

	void Die()
    {
		dead = true;
		GameManager.Instance.gameOver = true;
		GameManager.Instance.pauseBtn.interactable = false;
		GetComponentInParent<FirstPersonController>().enabled = false;
		foreach (var weapon in shootControl)
		{
			weapon.enabled = false;
		}

		Time.timeScale = .1f;
		// Invoke uses scaled time, so at 0.1 scale EndGame fires about 4 real seconds later.
		Invoke("EndGame", .4f);
	}

	void EndGame()
	{
		AdsController.instance.ShowIntertestial();
		GameManager.Instance.failLevelPanel.transform.GetChild(2).gameObject.SetActive(false);
		GameManager.Instance.failLevelPanel.SetActive(true);
	}



    IEnumerator DamageEffect()
    {
        
        Color col = damageImage.color;
        col.a = 1f;
        damageImage.color = col;

        // Alpha steps from 1 through 0.8, 0.6, 0.4 and 0.2 to about 0, one step every 0.1 scaled
        // seconds.
        for (int i = 0; i < 5; i++)
        {
            yield return new WaitForSeconds(.1f);
            col.a -= .2f;
            damageImage.color = col;

        }
    }


    void UpdateHealth()
    {

        // Eases the slider toward currentHealth rather than jumping, covering 8×deltaTime of the
        // gap each frame.
        healthSlider.value = Mathf.Lerp(healthSlider.value, currentHealth, 8f * Time.deltaTime);


       
    }
    
}
