/*
 * Runs a level: it places the player, enables the chosen gun and the level object, sets the enemy
 * counter, and handles pause, tutorial, firing and the end-of-level flow. Instance is assigned in
 * Start, so it is null for any code that reads it before this Start runs. Shoot sets the shooting
 * flag and OnPointerAP clears it, and Update calls the gun every frame while the flag is set.
 * EnemyHealth lowers enemieCount and then raises OnKilled; when the count reaches zero the next
 * level is unlocked, earnings grow, and GameOver shows the completion panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class GameManager : MonoBehaviour
{
    public GameObject fps;
    public GameObject[] guns;
    public GameObject[] levels;
    public Transform[] playerSpawnPositions;
    public Text clipText;
    public Text killedText;
    public Button pauseBtn, shootBtn;
    public int enemieCount;
    public bool gameOver;
    public GameObject pausePanel;
    public bool shooting;
    public GameObject failLevelPanel, completeLevelPanel;
    public AudioSource clickSound;
    public GameObject loading;
    public Camera gunCam;
    public GameObject tutorialPanel;

	//Enemy Spawn

	public GameObject[] wayPoints;
	public int[] enemiesNumber;
    public GameObject enemyToSpawn;
    public Transform[] enemywayPoints;
	float time;

    private PlayerHealth playerHealth;
    private GameObject[] enemies;

    private int levelID;
    private MachineGunController gun;
    private bool pause;
    int number;

    private static GameManager _instance;
    public static GameManager Instance
    {
        get { return _instance; }
    }

     
    void Awake() {
        
        playerHealth = FindObjectOfType<PlayerHealth>();
    }

    void OnEnable() {
        // The events are static and outlive this object, so the matching removal in OnDisable
        // stops them from calling a disabled or destroyed manager.
        EnemyHealth.OnKilled += OnKilled;
        Crate.OnPicked += OnPicked;
	
    }

    void OnDisable() {
        EnemyHealth.OnKilled -= OnKilled;
        Crate.OnPicked -= OnPicked;
    }

    void Start() {
        AdmobScript.instance.HideBannerView();
        AdsController.instance.ShowBannerTC();

        Time.timeScale = 1;
       
        _instance = this;
        // Invoke uses scaled time, so the tutorial opens two game seconds after the level starts.
        Invoke("Tutorial", 2f);

        levelID = LevelSelection.levelnum;
        Debug.Log("Level ID: " + levelID);

        // levelID indexes playerSpawnPositions, levels and enemiesNumber, so each array needs an
        // entry for every level number.
        fps.transform.position = playerSpawnPositions[levelID].position;
        SetupGuns();
        SetupLevel();
        GetAllEnemies();


        enemieCount = enemiesNumber[levelID];


        Debug.Log("Enemies Count: " + enemieCount);



        killedText.text = enemieCount.ToString();



    }

    void Update() {

        if (shooting)
        {
            gun.ShootBTN();
        }

    }

    public void Pause() {
       
       
        AdsController.instance.ShowIntertestial();
        // Each call flips between paused and running; a time scale of 0 freezes scaled-time
        // movement and Invokes while the panel is up.
        pause = !pause;
        if (pause)
        {
            Time.timeScale = 0;
            pausePanel.SetActive(true);
            pauseBtn.interactable = false;
            shootBtn.interactable = false;
        }
        else {
            Time.timeScale = 1;
            pausePanel.SetActive(false);
            pauseBtn.interactable = true;
            shootBtn.interactable = true;
        }
    }

    void SetupGuns() {
        // GunSelection.gunNumber counts from 1, so 1 selects guns[0].
        guns[GunSelection.gunNumber - 1].SetActive(true);
        clipText.text = guns[GunSelection.gunNumber - 1].GetComponent<MachineGunController>().clip.ToString();
        gun = guns[GunSelection.gunNumber - 1].GetComponent<MachineGunController>();


    }
    public void UpdateBullets()
    {
        clipText.text = guns[GunSelection.gunNumber - 1].GetComponent<MachineGunController>().clip.ToString();
    }

    public void Shoot() {
        shooting = true;


    }
    public void OnPointerAP() {
        shooting = false;

    }

    void SetupLevel() {
        levels[levelID].SetActive(true);
    }
    void GetAllEnemies() {
        // Only direct children of the level object are collected; EnemyDoom works on this array.
        enemies = new GameObject[levels[levelID].transform.childCount];
        for (int i = 0; i < levels[levelID].transform.childCount; i++)
        {
            enemies[i] = levels[levelID].transform.GetChild(i).gameObject;
        }
    }

    void OnKilled() {
        if (enemieCount <= 0 && !gameOver)
        {
            int unlockedLevels = GetLevels();


            // Unlocks only when this is the newest unlocked level and the cap of 11 is not
            // reached; for example, levelnum 3 with UnlockedLevel 4 stores 5. GameOver repeats the
            // check later, but by then levelnum + 1 is 4, not 5, so the level is not unlocked
            // twice.
            if (unlockedLevels < 11)
            {
                if (LevelSelection.levelnum + 1 == unlockedLevels)
                {
                    unlockedLevels++;
                    PlayerPrefs.SetInt("UnlockedLevel", unlockedLevels);
                }
            }

            
            playerHealth.GetComponentInParent<FirstPersonController>().enabled = false;
            foreach (MachineGunController item in playerHealth.shootControl)
            {
                item.enabled = false;
            }
            int _totalEarning = PlayerPrefs.GetInt("TotalEarning");
            _totalEarning += 200;

            StartCoroutine(wait());

            PlayerPrefs.SetInt("TotalEarning", _totalEarning);
            
        }

    }
    IEnumerator wait()
    {
        yield return new WaitForSeconds(1.5f);
        Time.timeScale = 0.2f;
        pauseBtn.interactable = false;
        shootBtn.interactable = false;
        // WaitForSeconds and Invoke both use scaled time, so at a time scale of 0.2 this 0.4
        // second Invoke takes about 2 real seconds.
        Invoke("GameOver", 0.4f);


        StopCoroutine(wait());
    }
    public void GameOver() {
        AdsController.instance.ShowIntertestial();
        if (LevelSelection.levelnum + 1 == PlayerPrefs.GetInt("UnlockedLevel") && PlayerPrefs.GetInt("UnlockedLevel") < 11)
        {
            PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
        }
        
        completeLevelPanel.SetActive(true);
        // For level 10 and above, the panel's third child is hidden.
        if (LevelSelection.levelnum >= 10)
        {
            completeLevelPanel.transform.GetChild(2).gameObject.SetActive(false);
        }
    }

    public void Restart() {
        AdsController.instance.ShowIntertestial();
        loading.SetActive(true);
        SceneManager.LoadScene("_Level");
    }

    public void Menu() {
        loading.SetActive(true);
        SceneManager.LoadScene("MainMenu");
    }
    public void Next()
    {
        AdsController.instance.ShowIntertestial();
        // levelnum stops growing at 12; the reloaded scene reads it in Start to pick the next
        // level.
        if (LevelSelection.levelnum < 12)
        {

            LevelSelection.levelnum++;
           
        }

            SceneManager.LoadScene("_Level");

    }

    public void EnemyDoom()
    {
        foreach (var item in enemies)
        {

            // Deals 200 damage through the two-argument overload, so each enemy also enters
            // ChaseState and dies if it has 200 or fewer points left; every child needs an
            // EnemyHealth.
            item.GetComponent<EnemyHealth>().TakeDamage(200, item.transform.position);
        }
    }

    int GetLevels()
    {
        int levelNumber = 0;
        if (PlayerPrefs.HasKey("UnlockedLevel"))
        {
            levelNumber = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else 
        {
            // With no saved value, only the first level counts as unlocked.
            levelNumber = 1;
        }

        return levelNumber;

    }

    public void Tutorial()
    {
        playerHealth.GetComponentInParent<FirstPersonController>().enabled = false;

        foreach (MachineGunController item in playerHealth.shootControl)
        {
            item.enabled = false;

        }
        // Time is slowed to 0.01 rather than stopped, and player movement and guns stay disabled
        // until HideTutorial restores them.
        Time.timeScale = 0.01f;
        shootBtn.interactable = false;
        pauseBtn.interactable = false;
        tutorialPanel.SetActive(true);


    }

    public void HideTutorial()
    {
        playerHealth.GetComponentInParent<FirstPersonController>().enabled = true;
        foreach (MachineGunController item in playerHealth.shootControl)
        {
            item.enabled = true;

        }
        Time.timeScale = 1f;
        pauseBtn.interactable = true;
        shootBtn.interactable = true;
        tutorialPanel.SetActive(false);
    }

    void OnPicked() {
        clickSound.Play();

    }

}
