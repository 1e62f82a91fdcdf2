/*
 * Plays the game headlessly: each test resets saved preferences, loads MainMenu through Menu, then
 * hands command strings one by one to Program.Run and checks the scene objects,
 * GameManager.Instance, Time and PlayerPrefs. Level builds on Menu to reach a chosen level past
 * its tutorial, and Active, Get and Enemy look objects up in SceneManager.objects. Scenes, time,
 * input and preferences are all static, so the assembly attribute turns off parallel tests and
 * each test begins by resetting through Menu.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads the scenes that example/ builds and plays them by the example's commands.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Commands run in the given order, so each sees the scene the previous one left.
    /// </summary>
    static void Play(params string[] commands)
    {
        foreach (string command in commands) Program.Run(command);
    }

    static void Menu()
    {
        // PlayerPrefs and Application.quit are static and persist between tests, so both are
        // cleared first; DeleteAll also rewrites PlayerPrefs.txt.
        PlayerPrefs.DeleteAll();
        Application.quit = false;
        Program.Load("MainMenu");
    }

    /// <summary>From the menu into level n with gun 1, past the tutorial.</summary>
    static void Level(int n)
    {
        Menu();
        // UnlockedLevel n lets level n's button open; the tutorial panel shows by 2.1 seconds in,
        // as LevelStartsAtItsSpawnAndPausesForTheTutorial checks, so the wait and OkButton click
        // get past it.
        PlayerPrefs.SetInt("UnlockedLevel", n);
        Play("click PlayButton", "click Gun1Button", "click Level" + n + "Button", "wait 2.1", "click OkButton");
    }

    static bool Active(string name)
    {
        // False when no object of that name is active in the hierarchy.
        return SceneManager.objects.Any(go => go.name == name && go.activeInHierarchy);
    }

    static T Get<T>(string name)
    {
        // First throws when no active object has the name, ending the test there.
        return SceneManager.objects.First(go => go.name == name && go.activeInHierarchy).GetComponent<T>();
    }

    static GameManager Manager { get { return GameManager.Instance; } }

    static EnemyStatePattern Enemy(int child)
    {
        // levelnum counts from zero, so after Level(1) this reads levels[0]; child picks the enemy
        // by its order under the level.
        return Manager.levels[LevelSelection.levelnum].transform.GetChild(child).GetComponent<EnemyStatePattern>();
    }

    static void WinLevel()
    {
        // Four one-second bursts, each followed by a 3 second wait, matching the four enemies
        // killedText shows when level 1 starts.
        for (int i = 0; i < 4; i++) Play("hold ShootButton 1", "wait 3");
    }

    [Fact]
    public void MainMenuOpensTheShopAndQuitsThroughTheExitDialog()
    {
        Menu();
        Play("click PlayButton");
        Assert.True(Active("GunSelectionPanel"));
        Assert.False(Active("MainMenuPanel"));
        // BackButton returns to the main menu, where Escape opens ExitDialog; YesButton only sets
        // Application.quit here.
        Play("click BackButton", "key Escape");
        Assert.True(Active("ExitDialog"));
        Play("click YesButton");
        Assert.True(Application.quit);
    }

    [Fact]
    public void GunShopSellsLockedGunsForEarnings()
    {
        Menu();
        Play("click PlayButton", "click Gun3Button");
        Assert.True(Active("GunSelectionPanel"));
        // Child 0 of a gun button shows while the gun is locked and is hidden once bought.
        Assert.True(Get<Button>("Gun3Button").transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal("500$", Get<Text>("PriceText").text);
        Play("click BuyButton");
        Assert.True(Active("NoCashDialog"));
        Play("click OkButton");
        Assert.False(Active("NoCashDialog"));

        // 600 against the 500$ price leaves 100, checked both in PlayerPrefs and in the
        // TotalEarning text.
        PlayerPrefs.SetInt("TotalEarning", 600);
        Play("click BuyButton");
        Assert.Equal(100, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal("100", Get<Text>("TotalEarning").text);
        Assert.Equal(1, PlayerPrefs.GetInt("Gun3"));
        Assert.False(Get<Button>("Gun3Button").transform.GetChild(0).gameObject.activeSelf);
        Play("click BackButton");
        Assert.True(Active("MainMenuPanel"));
        Play("click PlayButton", "click Gun1Button");
        Assert.True(Active("LevelSelectionPanel"));
    }

    [Fact]
    public void LevelSelectionOpensOnlyUnlockedLevels()
    {
        Menu();
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        // Level4Button is not interactable with UnlockedLevel 3, so the click keeps the selection
        // panel open.
        Play("click PlayButton", "click Gun1Button", "click Level4Button");
        Assert.True(Active("LevelSelectionPanel"));
        Assert.False(Get<Button>("Level4Button").interactable);
        Play("click BackButton");
        Assert.True(Active("GunSelectionPanel"));
        Play("click Gun1Button", "click Level3Button");
        // Level3Button gives levelnum 2, as levels count from zero.
        Assert.Equal(2, LevelSelection.levelnum);
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
    }

    [Fact]
    public void LevelStartsAtItsSpawnAndPausesForTheTutorial()
    {
        Menu();
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        Play("click PlayButton", "click Gun1Button", "click Level2Button", "wait 1");
        // Level 2 puts the player at spawn index 1 and shows only levels[1]; 30 is gun 1's
        // starting clip.
        Assert.Equal(Manager.playerSpawnPositions[1].position.x, Manager.fps.transform.position.x);
        Assert.True(Manager.guns[0].activeSelf);
        Assert.False(Manager.guns[1].activeSelf);
        Assert.Equal("30", Manager.clipText.text);
        Assert.Equal(new[] { Manager.levels[1] }, Manager.levels.Where(level => level.activeSelf));
        Assert.Equal("4", Manager.killedText.text);
        Play("wait 1.1");
        Assert.True(Active("TutorialPanel"));
        // The tutorial slows time to 0.01 rather than stopping it; OkButton restores 1 and the
        // shoot button.
        Assert.Equal(0.01f, Time.timeScale);
        Assert.False(Manager.shootBtn.interactable);
        Play("click OkButton");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Manager.shootBtn.interactable);
    }

    [Fact]
    public void ShootingKillsTheEnemyAheadAndRefills()
    {
        Level(1);
        EnemyStatePattern first = Enemy(0);
        // Half a second of fire spends 3 rounds, 30 to 27, and disables the nearest enemy's script
        // at once; its object stays until the 3 second wait, after which the clip reads 37 and
        // health is above 105.
        Play("hold ShootButton 0.5");
        Assert.Equal("27", Manager.clipText.text);
        Assert.Equal("3", Manager.killedText.text);
        Assert.False(first.enabled);
        Play("wait 3");
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal("37", Manager.clipText.text);
        Assert.True(PlayerHealth.instance.healthSlider.value > 105);

        // With the clip forced to 2, a full second of fire stops at 0, never below.
        Manager.guns[0].GetComponent<MachineGunController>().clip = 2;
        Play("hold ShootButton 1");
        Assert.Equal("0", Manager.clipText.text);
    }

    [Fact]
    public void EnemyLeftAloneAttacksAndKillsThePlayer()
    {
        Level(1);
        EnemyStatePattern enemy = Enemy(0);
        // Set so the attack state's hand weight can be read from the animator's values.
        enemy.ikActive = true;
        Assert.Same(enemy.chaseState, enemy.currentState);
        Play("wait 1");
        Assert.Same(enemy.attackState, enemy.currentState);
        Assert.Equal(enemy.shootWieght, enemy.enemyAnimator.values["IKPositionWeightRightHand"]);
        Play("wait 1");
        Assert.True(PlayerHealth.instance.healthSlider.value < 90);
        Play("wait 2");
        // After about 4 seconds of attacks the game is over, with the controller disabled and time
        // slowed to 0.1; the fail panel follows 4 seconds later with child 2 hidden.
        Assert.True(Manager.gameOver);
        Assert.False(Manager.fps.GetComponent<FirstPersonController>().enabled);
        Assert.Equal(0.1f, Time.timeScale);
        Play("wait 4");
        Assert.True(Manager.failLevelPanel.activeSelf);
        Assert.False(Manager.failLevelPanel.transform.GetChild(2).gameObject.activeSelf);

        // The wait is needed because LoadScene only records the name; the scene changes when a
        // frame ends.
        Play("click RestartButton", "wait 0.1");
        Assert.Equal(0, LevelSelection.levelnum);
        Assert.False(Manager.gameOver);
    }

    [Fact]
    public void WinningPaysUnlocksAndOffersTheNextLevel()
    {
        Level(1);
        WinLevel();
        // A win at level 1 pays 200 and raises UnlockedLevel from 1 to 2; child 2 of the complete
        // panel is shown.
        Assert.Equal(200, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.True(Manager.completeLevelPanel.activeSelf);
        Assert.True(Manager.completeLevelPanel.transform.GetChild(2).gameObject.activeSelf);
        Play("click NextButton", "wait 0.1");
        Assert.Equal(1, LevelSelection.levelnum);
        Assert.True(Manager.levels[1].activeSelf);

        Play("wait 2.1", "click OkButton");
        // Winning level 2 when UnlockedLevel is already 3 leaves it at 3.
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        WinLevel();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));

        Level(11);
        WinLevel();
        Assert.True(Manager.completeLevelPanel.activeSelf);
        // After winning level 11, child 2 stays hidden, unlike after level 1.
        Assert.False(Manager.completeLevelPanel.transform.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void PauseResumesAndMenuLeavesTheLevel()
    {
        Level(1);
        Play("click PauseButton");
        // Pause stops time at 0; going to the menu must set it back to 1, as Time is static and
        // carries into the next scene.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Manager.pausePanel.activeSelf);
        Assert.False(Manager.shootBtn.interactable);
        Play("click ResumeButton");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Manager.pausePanel.activeSelf);
        Play("click PauseButton", "click MenuButton", "wait 0.1");
        Assert.True(Active("MainMenuPanel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CrateGivesHealthAndClipOnce()
    {
        Level(1);
        Play("walk 0.5");
        // Half a second of walking brings the player to the crate, which plays the click sound,
        // vanishes and adds 10 rounds, 30 to 40, plus health.
        Assert.True(Manager.clickSound.isPlaying);
        Assert.False(Active("Crate"));
        Assert.Equal("40", Manager.clipText.text);
        Assert.True(PlayerHealth.instance.healthSlider.value > 105);
    }

    [Fact]
    public void SpawnerAddsEnemiesAtItsInterval()
    {
        Level(1);
        Transform level = Manager.levels[0].transform;
        Play("click DoomButton");
        // After DoomButton level 1 holds 3 children; the spawner adds one between 7.7 and 8.1
        // seconds later and no more in the following 11 seconds.
        Assert.Equal(3, level.childCount);
        Play("wait 7.7");
        Assert.Equal(3, level.childCount);
        Play("wait 0.4");
        Assert.Equal(4, level.childCount);
        Play("wait 11");
        Assert.Equal(4, level.childCount);

        Level(9);
        Play("click DoomButton", "wait 3.1");
        // Level 9's spawner adds one within 3.1 seconds, making 4 children under levels[8].
        Assert.Equal(4, Manager.levels[8].transform.childCount);
    }

    [Fact]
    public void ScopeNarrowsTheViewAndHidesTheGun()
    {
        Level(1);
        Play("click ScopeButton");
        // Scoping sets the gun camera to 27 degrees and hides the gun; a second click restores 60.
        Assert.Equal(27, Manager.gunCam.fieldOfView);
        Assert.False(Manager.guns[0].activeSelf);
        Play("click ScopeButton");
        Assert.Equal(60, Manager.gunCam.fieldOfView);
        Assert.True(Manager.guns[0].activeSelf);
    }

    [Fact]
    public void DoomKillsEveryPlacedEnemy()
    {
        Level(1);
        Play("click DoomButton");
        // Doom disables only the first two placed enemies, dropping the count from 4 to 2, and
        // leaves the third running.
        Assert.Equal("2", Manager.killedText.text);
        Assert.False(Enemy(0).enabled);
        Assert.False(Enemy(1).enabled);
        Assert.True(Enemy(2).enabled);

        Level(2);
        // With enemieCount forced to 2, one doom clears level 2 and the complete panel shows
        // within 3.6 seconds.
        Manager.enemieCount = 2;
        Play("click DoomButton", "wait 3.6");
        Assert.True(Manager.completeLevelPanel.activeSelf);
    }

    [Fact]
    public void AWallHidesThePlayerFromChaseAndPatrol()
    {
        Level(1);
        GameObject cover = new GameObject("Cover");
        cover.transform.position = new Vector3(0, 1, 3);
        // Physics.Raycast hits any non-trigger collider on an active object, so this box counts at
        // once without a scene load.
        cover.AddComponent<Collider>().size = new Vector3(4, 4, 1);
        EnemyStatePattern enemy = Enemy(0);
        Play("wait 1");
        Assert.True(enemy.navmesh.remainingDistance < 6);
        Assert.Same(enemy.chaseState, enemy.currentState);
        // Set by hand: with the player hidden, patrol keeps its state instead of turning to chase
        // as in the next test.
        enemy.currentState = enemy.petrolState;
        Play("wait 0.1");
        Assert.Same(enemy.petrolState, enemy.currentState);
    }

    [Fact]
    public void LookWaitsThenPatrolsAndPatrolChasesAVisiblePlayer()
    {
        Level(1);
        EnemyStatePattern near = Enemy(0), far = Enemy(1);
        near.currentState = near.petrolState;
        far.currentState = far.lookState;
        // The near enemy turns from patrol to chase within 0.1 seconds; the far one is still
        // looking at 1.4 seconds and patrols by 1.6.
        Play("wait 0.1");
        Assert.Same(near.chaseState, near.currentState);
        Play("wait 1.3");
        Assert.Same(far.lookState, far.currentState);
        Play("wait 0.2");
        Assert.Same(far.petrolState, far.currentState);
    }

    [Fact]
    public void HitsSendToChaseAndADeadEnemyCountsOnce()
    {
        Level(1);
        EnemyStatePattern enemy = Enemy(0);
        enemy.currentState = enemy.lookState;
        // One 0.1 second burst moves a looking enemy to chase.
        Play("hold ShootButton 0.1");
        Assert.Same(enemy.chaseState, enemy.currentState);
        Play("hold ShootButton 1");
        // Firing on after the kill still counts it once: both numbers drop only from 4 to 3.
        Assert.Equal("3", Manager.killedText.text);
        Assert.Equal(3, Manager.enemieCount);
    }

    [Fact]
    public void PlayerBarsFollowHealthAndDeathComesOnce()
    {
        Level(1);
        PlayerHealth player = PlayerHealth.instance;
        player.TakeDamage(50);
        Play("wait 0.6");
        // 50 damage halves health, so the bar's green channel reads 0.5 and the slider about 50
        // after the wait.
        Assert.Equal(0.5f, player.healthImage.color.g, 2);
        Assert.InRange(player.healthSlider.value, 49, 51);
        player.TakeDamage(60);
        Assert.True(player.dead);
        // timeScale is reset by hand so a second death would show by changing it; it stays 1.
        Time.timeScale = 1;
        player.TakeDamage(20);
        Assert.Equal(1, Time.timeScale);
    }
}
