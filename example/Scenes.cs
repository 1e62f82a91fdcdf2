/*
 * Builds the two scenes in code. Register maps each scene name to a builder method, and each
 * builder creates the object tree, adds scripts and fills their public fields with the objects,
 * numbers and button callbacks they use. Obj, Btn and Txt are the shared helpers. Obj sets the
 * parent before the local position and deactivates last, so positions are relative to the parent,
 * and scripts added to an inactive object get no Awake yet. The menu scene links the menu, gun
 * shop and level list through shared panel references. The level scene builds the player rig, the
 * HUD, an inactive enemy template and eleven levels spaced 100 apart along x.
 */
using EZCameraShake;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Unity's part: builds the MainMenu and _Level scenes in code, wired as the scene files wire them.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.scenes["MainMenu"] = MainMenuScene;
        SceneManager.scenes["_Level"] = LevelScene;
    }

    static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Parenting comes first so the coordinates below are local: PlayerBody at (0, 1, 0) ends
        // up one unit above FPSController wherever that stands.
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        // This runs before any component is added, so a script added to an inactive object gets no
        // Awake until the object first becomes active in the hierarchy.
        go.SetActive(active);
        return go;
    }

    static Button Btn(string name, GameObject parent, System.Action click)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        // Assignment replaces any handler. A null click is allowed, as ShootButton uses, because
        // Program invokes onClick with ?.
        button.onClick = click;
        return button;
    }

    static Text Txt(string name, GameObject parent)
    {
        return Obj(name, parent).AddComponent<Text>();
    }

    static void MainMenuScene()
    {
        GameObject root = Obj("MainMenu", null);
        MainMenu menu = root.AddComponent<MainMenu>();
        menu.mainMenuPanel = Obj("MainMenuPanel", root);
        // These three panels start inactive, so Program's show and click ignore them and their
        // buttons until they are switched on.
        menu.exitDialog = Obj("ExitDialog", root, active: false);
        menu.gunSlectionPanel = Obj("GunSelectionPanel", root, active: false);
        GameObject levelPanel = Obj("LevelSelectionPanel", root, active: false);
        Btn("PlayButton", menu.mainMenuPanel, menu.playButtonClick);
        Btn("MoreGamesButton", menu.mainMenuPanel, () => menu.linkClick("https://example.com/more-games"));
        Btn("YesButton", menu.exitDialog, menu.exitDialogYesButton);
        Btn("NoButton", menu.exitDialog, () => menu.exitDialog.SetActive(false));

        GunSelection shop = menu.gunSlectionPanel.AddComponent<GunSelection>();
        shop.mainMenuPanel = menu.mainMenuPanel;
        shop.gunSlectinPanel = menu.gunSlectionPanel;
        shop.levelSelectionPanel = levelPanel;
        // The gun stand is a scene root, not under the menu, and starts inactive along with its
        // Rigidbody.
        shop.gunsObj = Obj("GunStand", null, active: false);
        shop.gunRigid = shop.gunsObj.AddComponent<Rigidbody>();
        // The arrays are filled in parallel: index i holds gun i + 1's price, model, specs,
        // picture and button, so gun 2 costs 200.
        shop.prices = new[] { 0, 200, 500 };
        shop.guns = new GameObject[3];
        shop.specs = new GameObject[3];
        shop.gunObjects = new GameObject[3];
        shop.gunButtons = new Button[3];
        for (int i = 0; i < 3; i++)
        {
            // Each pass gets its own copy. A lambda closing over i would see its final value 3,
            // and every button would pass 4.
            int gun = i + 1;
            shop.guns[i] = Obj("GunModel" + gun, shop.gunsObj);
            shop.specs[i] = Obj("Specs" + gun, shop.gunSlectinPanel);
            shop.gunObjects[i] = Obj("GunPicture" + gun, shop.gunSlectinPanel);
            shop.gunButtons[i] = Btn("Gun" + gun + "Button", shop.gunSlectinPanel, () => shop.GunButtonClick(gun));
            // Each button gets a child named Lock. Lock holds no Button, so Program's Find never
            // resolves that name.
            Obj("Lock", shop.gunButtons[i].gameObject);
        }
        shop.buyButton = Btn("BuyButton", shop.gunSlectinPanel, shop.BuyButton).gameObject;
        Btn("NextButton", shop.gunSlectinPanel, shop.NextButton);
        Btn("BackButton", shop.gunSlectinPanel, shop.BackButton);
        shop.noCash = Obj("NoCashDialog", shop.gunSlectinPanel, active: false);
        Btn("OkButton", shop.noCash, shop.NoCash);
        shop.lockedDialog = Obj("LockedDialog", shop.gunSlectinPanel, active: false);
        shop.totalEarning = Txt("TotalEarning", shop.gunSlectinPanel);
        shop.PriceText = Txt("PriceText", shop.gunSlectinPanel);
        shop.price = Txt("Price", shop.gunSlectinPanel);

        LevelSelection levels = levelPanel.AddComponent<LevelSelection>();
        levels.gunSelectinPanel = menu.gunSlectionPanel;
        levels.levelButttons = new Button[11];
        for (int i = 0; i < 11; i++)
        {
            int level = i + 1;
            levels.levelButttons[i] = Btn("Level" + level + "Button", levelPanel, () => levels.ButtonClick(level));
            // Every level button starts not interactable, so "click Level1Button" is refused until
            // something enables it.
            levels.levelButttons[i].interactable = false;
            Obj("Lock", levels.levelButttons[i].gameObject);
        }
        // This is a second BackButton. Find takes only active objects, so the name reaches this
        // one while the level list is open and the gun shop is hidden. If both panels are open,
        // the gun shop's button, created first, wins.
        Btn("BackButton", levelPanel, levels.BackButtonClick);
        levels.loading = Obj("Loading", levelPanel, active: false);
    }

    static GameObject EndPanel(string name, GameObject hud, GameManager manager)
    {
        // Both end panels use these same child names, and Program's Find picks the buttons of
        // whichever panel is active.
        GameObject panel = Obj(name, hud, active: false);
        Btn("RestartButton", panel, manager.Restart);
        Btn("MenuButton", panel, manager.Menu);
        Btn("NextButton", panel, manager.Next);
        return panel;
    }

    static void LevelScene()
    {
        GameObject hud = Obj("HUD", null);
        GameManager manager = Obj("GameManager", null).AddComponent<GameManager>();

        // The player: a walking root, a Player-tagged body and the camera holding the guns.
        manager.fps = Obj("FPSController", null);
        // The controller moves the root, and the body and camera follow it because they are
        // children with local positions.
        manager.fps.AddComponent<FirstPersonController>();
        GameObject body = Obj("PlayerBody", manager.fps, 0, 1, 0);
        // Only the body carries the Player tag; the walking root keeps the default Untagged.
        body.tag = "Player";
        body.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        PlayerHealth health = body.AddComponent<PlayerHealth>();
        health.startingHealth = 100;
        health.healthSlider = Obj("HealthSlider", hud).AddComponent<Slider>();
        health.healthImage = Obj("HealthBar", hud).AddComponent<Image>();
        health.damageImage = Obj("DamageFlash", hud).AddComponent<Image>();
        GameObject eye = Obj("FirstPersonCamera", manager.fps, 0, 1.6f, 0);
        manager.gunCam = eye.AddComponent<Camera>();
        // The shaker is added after the camera is placed, so CameraShaker's Awake stores (0, 1.6,
        // 0) as its rest point and each shake offsets from there.
        eye.AddComponent<CameraShaker>();
        SniperMode scope = eye.AddComponent<SniperMode>();
        scope.sniper = Obj("Scope", hud, active: false);
        // One hit particle system at the scene root is shared by all three guns.
        ParticleSystem hits = Obj("HitParticles", null).AddComponent<ParticleSystem>();
        // Index i configures gun i + 1: gun 1 gets a clip of 30, power 20 and fire rate 0.2, and
        // gun 3 gets 60, 50 and 0.1.
        int[] clips = { 30, 40, 60 }, powers = { 20, 35, 50 };
        float[] rates = { 0.2f, 0.15f, 0.1f };
        manager.guns = new GameObject[3];
        // PlayerHealth holds the same three controllers, paired by index with manager.guns.
        health.shootControl = new MachineGunController[3];
        for (int i = 0; i < 3; i++)
        {
            // The guns start inactive, offset right, down and forward of the camera, so their
            // controllers get no Awake until a gun is switched on.
            manager.guns[i] = Obj("Gun" + (i + 1), eye, 0.3f, -0.3f, 0.5f, false);
            MachineGunController gun = health.shootControl[i] = manager.guns[i].AddComponent<MachineGunController>();
            gun.firstPersonCamera = manager.gunCam;
            gun.clip = clips[i];
            gun.clipIncreament = 10;
            gun.gunPower = powers[i];
            gun.fireRate = rates[i];
            gun.shotRoughness = 1;
            gun.hitParticles = hits;
            gun.machineGunParticles = Obj("MuzzleFlash", manager.guns[i]).AddComponent<ParticleSystem>();
            manager.guns[i].AddComponent<AudioSource>();
            manager.guns[i].AddComponent<Animator>();
        }
        // This is the same array instance, so SniperMode and GameManager see the same three guns.
        scope.guns = manager.guns;

        // The HUD and its panels.
        manager.clipText = Txt("ClipText", hud);
        manager.killedText = Txt("KilledText", hud);
        manager.pauseBtn = Btn("PauseButton", hud, manager.Pause);
        // There is no click handler: shooting hangs on pointer down and up, so Program's hold
        // fires and a click only runs a frame.
        manager.shootBtn = Btn("ShootButton", hud, null);
        manager.shootBtn.onPointerDown = manager.Shoot;
        manager.shootBtn.onPointerUp = manager.OnPointerAP;
        Btn("DoomButton", hud, manager.EnemyDoom);
        Btn("ScopeButton", hud, scope.OnSnipe);
        manager.pausePanel = Obj("PausePanel", hud, active: false);
        // Resume calls the same Pause method as PauseButton.
        Btn("ResumeButton", manager.pausePanel, manager.Pause);
        Btn("MenuButton", manager.pausePanel, manager.Menu);
        manager.failLevelPanel = EndPanel("FailPanel", hud, manager);
        manager.completeLevelPanel = EndPanel("CompletePanel", hud, manager);
        manager.tutorialPanel = Obj("TutorialPanel", hud, active: false);
        Btn("OkButton", manager.tutorialPanel, manager.HideTutorial);
        manager.loading = Obj("Loading", hud, active: false);
        manager.clickSound = manager.gameObject.AddComponent<AudioSource>();

        // The enemy template, kept inactive like a prefab.
        GameObject enemy = Obj("Enemy", Obj("Prefabs", null, active: false));
        enemy.AddComponent<NavMeshAgent>();
        // With the Animator used here, ShootE is sent to the enemy's scripts every 0.5 seconds
        // while Attack is true and layer 1's weight, if set, is above zero.
        enemy.AddComponent<Animator>().clips = new[] { new Animator.Clip { layer = 1, parameter = "Attack", method = "ShootE", interval = 0.5f } };
        enemy.AddComponent<AudioSource>();
        EnemyStatePattern pattern = enemy.AddComponent<EnemyStatePattern>();
        pattern.gun = Obj("EnemyGun", enemy, 0.3f, 1.4f, 0.6f);
        Obj("Muzzle", pattern.gun, 0, 0, 0.3f);
        Obj("Flash", pattern.gun).AddComponent<ParticleSystem>();
        pattern.eyes = Obj("Eyes", enemy, 0, 1.6f, 0).transform;
        pattern.upperLayer = Obj("UpperBody", enemy, 0, 1.2f, 0).transform;
        pattern.shootWieght = 1;
        // Health lives on the enemy object itself, so Instantiate remaps pattern.health and each
        // copy points at its own health.
        pattern.health = enemy.AddComponent<EnemyHealth>();
        pattern.health.startingHealth = 40;
        pattern.health.bloodParticles = Obj("Blood", enemy).AddComponent<ParticleSystem>();
        enemy.AddComponent<bl_MiniMapItem>();
        // The enemy has two colliders: this 20 by 4 by 20 trigger on the enemy root, and a
        // non-trigger 1 by 2 by 1 CapsuleCollider on the EnemyBody child.
        Collider sight = enemy.AddComponent<Collider>();
        sight.isTrigger = true;
        sight.size = new Vector3(20, 4, 20);
        Obj("EnemyBody", enemy, 0, 1, 0).AddComponent<CapsuleCollider>().size = new Vector3(1, 2, 1);
        manager.enemyToSpawn = enemy;

        // Eleven levels side by side: the player faces +z, enemies come from ahead.
        manager.playerSpawnPositions = new Transform[11];
        manager.levels = new GameObject[11];
        manager.enemiesNumber = new int[11];
        manager.wayPoints = new GameObject[11];
        manager.enemywayPoints = new Transform[11];
        GameObject spawns = Obj("SpawnPositions", null), levels = Obj("Levels", null), wayPoints = Obj("WayPoints", null);
        for (int i = 0; i < 11; i++)
        {
            // Levels sit 100 apart along x, from level 1 at x 0 to level 11 at x 1000. Each
            // level's spawn is at z 0, its enemies at z 14 and 26, and its waypoint at z 40.
            float x = i * 100;
            manager.playerSpawnPositions[i] = Obj("Spawn" + (i + 1), spawns, x).transform;
            manager.levels[i] = Obj("Level" + (i + 1), levels, x, 0, 0, false);
            foreach (float z in new[] { 14f, 26f })
            {
                // LookRotation of -z turns each copy to face back toward the spawn at z 0.
                GameObject placed = Object.Instantiate(enemy, new Vector3(x, 0, z), Quaternion.LookRotation(-Vector3.forward));
                // Instantiate names each copy Enemy(Clone), so the plain name is restored here.
                placed.name = "Enemy";
                // Each copy is parented under its inactive level, so it is inactive in the
                // hierarchy until that level is switched on.
                placed.transform.parent = manager.levels[i].transform;
            }
            manager.wayPoints[i] = Obj("WayPoint" + (i + 1), wayPoints, x, 0, 40);
            manager.enemywayPoints[i] = manager.wayPoints[i].transform;
            EnemyNumbers spawner = manager.levels[i].AddComponent<EnemyNumbers>();
            spawner.enemy = new[] { enemy };
            spawner.noOfEnemiesKill = 2;
            spawner.wayPoints = new[] { manager.enemywayPoints[i] };
            manager.enemiesNumber[i] = 4;
        }

        // The crate stands 3 ahead of level 1's spawn at x 0 and has a Rigidbody and a trigger
        // collider.
        GameObject crate = Obj("Crate", null, 0, 0.5f, 3);
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Collider>().isTrigger = true;
        crate.AddComponent<Crate>();
        // The wall is placed at x 550, halfway across the levels' x of 0 to 1000, and at z 60,
        // beyond every level's waypoint at z 40.
        Obj("Wall", null, 550, 2, 60).AddComponent<Collider>().size = new Vector3(1300, 4, 1);
    }
}
