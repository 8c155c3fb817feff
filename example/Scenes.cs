// The scenes that the scripts load, built as object trees and wired as the Unity scenes wire them:
// buttons' onClick to their handlers, references in the components' public fields.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register puts one builder per scene name into Engine.scenes, and each builder creates its
/// scene's objects through a few helpers. Add makes a named, possibly inactive object, and AddText,
/// AddButton and Place build on it, with PathOf and Enemy built on Place; each returns what the
/// caller then stores in a component's field. MainMenu hangs its panels on one Canvas and fills the
/// fields of a single mainmenucontroller, routing most buttons to its MainMenuButtonClick. Gameplay
/// does the same for GameController, then builds the player and fifteen level objects under an
/// inactive Prefabs root that a LevelHandler holds in order. The tags and names set here, such as
/// GC, MC, Flesh and LevelHandler, are what CharacterDamage and FPSPlayer search for at run time.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["splash"] = Splash;
        Engine.scenes["mainmenu"] = MainMenu;
        // Both the cutscene name and the first gameplay name map to the same Gameplay builder, so
        // loading either one builds the same tree.
        Engine.scenes["Cutscene"] = Gameplay;
        Engine.scenes["gameplay 1"] = Gameplay;
    }

    /// <summary>
    /// A null parent puts the object at the root; the active flag is set on the new object itself,
    /// after it is parented.
    /// </summary>
    static GameObject Add(GameObject parent, string name, bool active = true)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.parent = parent == null ? null : parent.transform;
        gameObject.SetActive(active);
        return gameObject;
    }

    static Text AddText(GameObject parent, string name, string text, bool active = true)
    {
        Text component = Add(parent, name, active).AddComponent<Text>();
        component.text = text;
        return component;
    }

    /// <summary>
    /// Returns the button's GameObject, not the Button; the listener hands the pressed Button to
    /// onClick, so one shared handler learns which button fired.
    /// </summary>
    static GameObject AddButton(GameObject parent, string name, Action<Button> onClick, bool active = true)
    {
        Button button = Add(parent, name, active).AddComponent<Button>();
        button.onClick.AddListener(() => onClick(button));
        return button.gameObject;
    }

    /// <summary>
    /// The buttons made here are all active and share one handler, and none is returned, so none of
    /// them can be stored in a field.
    /// </summary>
    static void AddButtons(GameObject parent, Action<Button> onClick, params string[] names)
    {
        foreach (string name in names)
        {
            AddButton(parent, name, onClick);
        }
    }

    /// <summary>
    /// The position is local to the parent. A radius of zero or less, the default, adds no
    /// Collider.
    /// </summary>
    static GameObject Place(GameObject parent, string name, Vector3 position, float colliderRadius = 0)
    {
        GameObject gameObject = Add(parent, name);
        gameObject.transform.localPosition = position;
        if (colliderRadius > 0)
        {
            gameObject.AddComponent<Collider>().radius = colliderRadius;
        }
        return gameObject;
    }

    /// <summary>A path: its object holds its points as children, named point1, point2, ...</summary>
    static GameObject PathOf(GameObject parent, string name, Vector3 start, params Vector3[] points)
    {
        // The start places the path object itself, so each point is relative to it: BannerPath at
        // the origin with (100,0,0) puts point1 100 units along x from the path.
        GameObject path = Place(parent, name, start);
        for (int i = 0; i < points.Length; i++)
        {
            Place(path, "point" + (i + 1), points[i]);
        }
        return path;
    }

    /// <summary>
    /// Every enemy gets a Collider of radius 1, the tag Flesh, layer 13 and a CharacterDamage with
    /// the given hit points, 100 by default.
    /// </summary>
    static GameObject Enemy(GameObject parent, string name, Vector3 position, float hitPoints = 100)
    {
        GameObject enemy = Place(parent, name, position, 1);
        enemy.tag = "Flesh";
        enemy.layer = 13;
        enemy.AddComponent<CharacterDamage>().hitPoints = hitPoints;
        return enemy;
    }

    /// <summary>A place on a circle around PlayerPOS, at the camera's height.</summary>
    static Vector3 Around(float degrees, float distance)
    {
        // The angle is measured from +z toward +x, so 0 gives (0, 0.5, d) and 90 gives (d, 0.5,
        // 0); for example, Around(-125, 10) gives about (-8.19, 0.5, -5.74).
        return new Vector3(distance * MathF.Sin(degrees * Mathf.Deg2Rad), 0.5f, distance * MathF.Cos(degrees * Mathf.Deg2Rad));
    }

    static void Splash()
    {
        // The menu tests expect mainmenu to load two seconds after this scene starts.
        Add(null, "Splash").AddComponent<Splashes>();
    }

    static void MainMenu()
    {
        GameObject canvas = Add(null, "Canvas");
        mainmenucontroller menu = Add(null, "MenuController").AddComponent<mainmenucontroller>();
        // Buttons wired with their own lambdas, such as privacy, buy and storenext, ignore the
        // Button they are passed.
        Action<Button> click = menu.MainMenuButtonClick;
        menu.menuPanel = Add(canvas, "menu");
        AddButton(menu.menuPanel, "mplay", click);
        // Only the menu panel and the cash text start active; the other panels start hidden.
        menu.mainMenuPanel = Add(canvas, "mainmenu", false);
        AddButtons(menu.mainMenuPanel, click, "play", "store", "settings", "freecash", "exit", "rateus", "more", "Button");
        AddButton(menu.mainMenuPanel, "privacy", b => menu.pricacypolicty());
        // Starts empty; after mplay the menu test reads 0 here.
        menu.cashText = AddText(canvas, "cash", "");

        menu.settingsPanel = Add(canvas, "settings", false);
        GameObject dialogue = Add(menu.settingsPanel, "Dialogue");
        AddText(dialogue, "Text", "Music");
        AddText(dialogue, "Text (1)", "Sound");
        // The controller keeps the on and off buttons of each setting; after soundon the menu test
        // sees soundoff and musicon among the buttons.
        menu.soundOn = AddButton(dialogue, "soundon", click);
        menu.soundOff = AddButton(dialogue, "soundoff", click);
        menu.musicOn = AddButton(dialogue, "musicon", click);
        menu.musicOff = AddButton(dialogue, "musicoff", click);
        AddButton(dialogue, "settingsclose", click);

        menu.exitPanel = Add(canvas, "exitpanel", false);
        AddText(menu.exitPanel, "Text", "Exit the game?");
        AddButtons(menu.exitPanel, click, "exityes", "exitno");

        menu.levelSeletionPanel = Add(canvas, "levels", false);
        menu.levelsGameObject = Add(menu.levelSeletionPanel, "Levels");
        // Fifteen level buttons named 1 to 15, each with a disabled Button, a hidden Text and a
        // Lock text. With eight levels unlocked, the menu test sees buttons 1 to 8, Levels/8/Text
        // as 8 and Levels/9/Lock as locked.
        for (int i = 1; i <= 15; i++)
        {
            // Level buttons go to levelsButtonClick, not to click; with only level 1 unlocked, the
            // menu test expects a click on 2 to throw.
            GameObject level = AddButton(menu.levelsGameObject, i.ToString(), menu.levelsButtonClick);
            level.GetComponent<Button>().enabled = false;
            AddText(level, "Text", "", false);
            AddText(level, "Lock", "locked");
        }
        AddButton(menu.levelSeletionPanel, "levelback", click);

        menu.storePanel = Add(canvas, "store", false);
        // StoreObjects is an inactive root object, apart from the canvas, that holds the four gun
        // objects.
        menu.storeGameObjects = Add(null, "StoreObjects", false);
        // Prices are indexed by gun number minus one, so gun 1 costs 0 and gun 2 costs 500; the
        // store test buys gun 2 with 600 and is left with 100.
        menu.gunPrices = new[] { 0, 500, 1000, 2000 };
        menu.guns = new GameObject[4];
        menu.gunsproperties = new GameObject[4];
        // Store button i, object Gun i and the text properties i share one index; for example, gun
        // 3 reads damage 60 and range 150.
        for (int i = 1; i <= 4; i++)
        {
            AddButton(menu.storePanel, i.ToString(), menu.storeGunsButtonClick);
            menu.guns[i - 1] = Add(menu.storeGameObjects, "Gun" + i, false);
            menu.gunsproperties[i - 1] = AddText(menu.storePanel, "properties" + i, "Gun " + i + ": damage " + 20 * i + ", range " + 50 * i, false).gameObject;
        }
        menu.lockGameObject = AddText(menu.storePanel, "lock", "locked", false).gameObject;
        menu.priceText = AddText(menu.storePanel, "price", "");
        menu.buyButtonGameObject = AddButton(menu.storePanel, "buy", b => menu.buyButtonClick());
        menu.equippButtonGameObject = AddButton(menu.storePanel, "gunequip", click);
        menu.notEnoughCashText = AddText(menu.storePanel, "message", "", false).gameObject;
        AddButton(menu.storePanel, "storeback", click);
        AddButton(menu.storePanel, "storenext", b => menu.storenext());

        // Both loading texts read Loading... here, but the menu test finds another string in
        // Loading/Text after mplay, so it is replaced at run time.
        menu.loadingScreen = Add(canvas, "Loading", false);
        AddText(menu.loadingScreen, "Text", "Loading...");
        menu.loadingScreen2 = Add(canvas, "Loading2", false);
        AddText(menu.loadingScreen2, "Text", "Loading...");
        // The menu test reads Sound: ButtonClick while sound is on.
        menu.buttonClickGameObject = Add(null, "ButtonClick");
        menu.buttonClickGameObject.AddComponent<AudioSource>();
        GameObject music = Add(null, "Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<SManager>();
        Add(null, "Map").AddComponent<RotatingMap>();
        // The banner's path is a sibling on the canvas, not a child of the banner, so moving the
        // banner leaves its points in place.
        uiPathMovement banner = AddText(menu.menuPanel, "banner", "New guns in the store!").gameObject.AddComponent<uiPathMovement>();
        banner.pathGameObject = PathOf(canvas, "BannerPath", new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(100, 50, 0));
    }

    static void Gameplay()
    {
        // FPSPlayer sends ShowGameLoseDialogue to the object with this tag.
        GameObject controllerObject = Add(null, "GC");
        controllerObject.tag = "GC";
        GameController game = controllerObject.AddComponent<GameController>();
        // Buttons made through AddButtons below share this handler, including replay and mainmenu,
        // which appear on more than one panel.
        Action<Button> click = game.gamePlayButtonClick;
        GameObject canvas = Add(null, "CF2-Canvas");
        game.loadingScreen = Add(canvas, "Loading", false);
        AddText(game.loadingScreen, "Text", "Loading...");
        game.winPanel = Add(canvas, "WinPanel", false);
        // The label texts start empty. The win test reads 2 kills with killcash 200 and 1 headshot
        // with headshotcash 50, for cash 250, which is 100 per kill and 50 per headshot.
        AddText(game.winPanel, "total kill", "");
        game.Totalkill = AddText(game.winPanel, "kills", "");
        game.totalkillcash = AddText(game.winPanel, "killcash", "");
        AddText(game.winPanel, "headshot", "");
        game.headshot = AddText(game.winPanel, "headshots", "");
        game.headshotcash = AddText(game.winPanel, "headshotcash", "");
        game.totalcash = AddText(game.winPanel, "cash", "");
        game.losePanel = Add(canvas, "LosePanel", false);
        AddText(game.losePanel, "Text", "You died");
        game.pausePanel = Add(canvas, "PausePanel", false);
        AddButtons(game.winPanel, click, "cnext", "replay", "mainmenu");
        AddButtons(game.losePanel, click, "loserevive", "fnext", "replay", "mainmenu");
        AddButtons(game.pausePanel, click, "resume", "replay", "mainmenu");
        game.pausePanel1 = Add(canvas, "PausePanel1", false);
        AddButton(game.pausePanel1, "resume1", b => game.Resume1());
        game.tutorialPanel = Add(canvas, "Tutorial", false);
        AddText(game.tutorialPanel, "Text", "Aim at a dinosaur and shoot.");
        AddButton(game.tutorialPanel, "hideTutorial", b => game.hideTutorial());
        game.message = Add(canvas, "Message", false);
        game.message.tag = "MessageDialogue";
        brefingText briefing = game.message.AddComponent<brefingText>();
        briefing.messageText = AddText(game.message, "Text", "");
        // Four numbers and four messages, paired by index.
        briefing.messageNumbers = new[] { 111111, 111110, 120000, 150000 };
        briefing.messages = new[] { "Find the gun, then reach the base.", "Objective done. Go on.", "Survive until the time runs out.", "Kill the boss zombie." };
        AddButton(game.message, "messagehide", b => game.messagehide());
        game.autoshoot = AddButton(canvas, "autoshoot", b => game.AutoShooting());
        game.manualshoot = AddButton(canvas, "manualshoot", b => game.ManualShooting());
        // The fire button skips GameController and calls Host.Shoot with false.
        game.firebutton = AddButton(canvas, "fire", b => Host.Shoot(false));
        AddButtons(canvas, click, "pause", "torch");
        AddButton(canvas, "pause1", b => game.Pause1());
        // Starts empty; after one shot from the 30 bullets set below, the gameplay test reads 29.
        game.leftbullet = AddText(canvas, "bullets", "");
        GameObject timer = Add(canvas, "Timer");
        timer.tag = "TBG";
        AddText(timer, "Text", "").gameObject.tag = "TT";
        GameObject bossBar = Add(canvas, "BossBar");
        bossBar.tag = "BZH";
        bossBar.AddComponent<Image>();
        GameObject aim = Add(canvas, "Aim");
        aim.AddComponent<Image>();
        Text levelText = AddText(canvas, "LevelText", "");
        levelText.gameObject.AddComponent<HideMeText>().timeToHide = 5;
        GameObject headShotText = AddText(canvas, "HeadShot", "爆头!").gameObject;
        // The hideMe component points at its own object.
        headShotText.AddComponent<hideMe>().headShotText = headShotText;
        Text counter = AddText(game.winPanel, "zombieKilled", "");
        counter.gameObject.AddComponent<AudioSource>();
        counter.gameObject.AddComponent<textCountingScript>().NumberToReach = 10;

        GameObject player = Add(null, "FPS Player");
        player.tag = "Player";
        player.AddComponent<Collider>().radius = 1;
        player.AddComponent<FPSPlayer>();
        player.AddComponent<InputControl>();
        // GoodWolf is placed like an enemy but has no Flesh tag and no CharacterDamage; the aim
        // test expects neither the red aim nor autoFire on it.
        Place(null, "GoodWolf", new Vector3(20, 0.5f, -20), 1);
        GameObject camera = Add(player, "Camera");
        // At height 0.5, the same height that Around gives.
        camera.transform.localPosition = new Vector3(0, 0.5f, 0);
        camera.AddComponent<Pointer>().gunAimImage = aim;
        Shake shake = camera.AddComponent<Shake>();
        shake.shakeDuration = 0.1f;
        shake.shakeAmount = 0.2f;
        game.headTorchLight = Add(camera, "HeadTorch");
        game.headTorchLight.AddComponent<Light>();
        game.playerGameobject = player;
        // These statics are reset each time a gameplay scene is built: weapon 2 and 30 bullets.
        PlayerWeapons.currentSelectedWeapon = 2;
        GameController.bulletremaining = 30;

        LevelHandler handler = Add(null, "LevelHandler").AddComponent<LevelHandler>();
        handler.Playerobj = player;
        handler.levelStartText = levelText;
        // Prefabs starts inactive, so the levels and zombie prefabs under it are inactive in the
        // hierarchy.
        GameObject prefabs = Add(null, "Prefabs", false);
        // One entry per level, giving its dino count: dino1 sits at (0, 0.5, -2), and dino2 to
        // dinoK sit 10 units out at 25*i-175 degrees. Level 3 (2) adds dino2 at -125 degrees;
        // level 1 (1) adds none.
        int[] kills = { 1, 1, 2, 4, 4, 6, 6, 7, 7, 7, 11, 10, 6, 12, 7 };
        handler.Levels = new GameObject[15];
        for (int n = 1; n <= 15; n++)
        {
            GameObject level = handler.Levels[n - 1] = Add(prefabs, "Level" + n);
            // An empty marker at the level's origin; the first gameplay test expects the player at
            // its position, and the Find calls below rely on it being added here.
            Add(level, "PlayerPOS");
            Enemy(level, "dino1", new Vector3(0, 0.5f, -2));
            for (int i = 2; i <= kills[n - 1]; i++)
            {
                Enemy(level, "dino" + i, Around(25 * i - 175, 10));
            }
        }
        // The tutorial zone exists only in level 1; entering it shows the Tutorial text in the
        // gameplay test.
        Place(handler.Levels[0], "tutorial", new Vector3(30, 0, 0), 1).AddComponent<MessageSenderToGameController>().messageToSend = "hideBanner";

        // Unlike the missions of levels 12 and 14, this MC object has no MC tag, so
        // CharacterDamage's lookup by tag does not reach it.
        Level1 objectiveMission = Add(handler.Levels[0], "MC").AddComponent<Level1>();
        objectiveMission.initialPositionOfPlayer = handler.Levels[0].transform.Find("PlayerPOS").gameObject;
        objectiveMission.objectives = new GameObject[3];
        string[] objectives = { "Find the gun", "Cross the river", "Reach the base" };
        for (int i = 0; i < 3; i++)
        {
            objectiveMission.objectives[i] = AddText(handler.Levels[0], "Objective" + (i + 1), objectives[i], false).gameObject;
        }
        // The up and down markers sit 1.5 units above and below the arrow.
        Arrow arrow = Place(handler.Levels[0], "Arrow", new Vector3(-30, 2.5f, 0), 0.3f).AddComponent<Arrow>();
        arrow.upArrow = Place(handler.Levels[0], "Up", new Vector3(-30, 4, 0), 0.3f).transform;
        arrow.downArrow = Place(handler.Levels[0], "Down", new Vector3(-30, 1, 0), 0.3f).transform;

        PlayerPath car = Add(handler.Levels[1], "Car").AddComponent<PlayerPath>();
        car.moveInLoop = true;
        // Relative to CarPath's start, so point1 lies at (-40, 0, 10) in level 2.
        car.pathGameObject = PathOf(handler.Levels[1], "CarPath", new Vector3(-40, 0, 0), new Vector3(0, 0, 10), new Vector3(10, 0, 10), new Vector3(10, 0, 0));

        // Both missions share these two prefabs, each built with Enemy's default 100 hit points.
        GameObject[] zombies = { Enemy(prefabs, "Zombie1", new Vector3(0, 0, 0)), Enemy(prefabs, "Zombie2", new Vector3(0, 0, 0)) };
        // Level 12 runs a timer with 3 zombies; level 14 sends waves of 6. Spawn points lie 15
        // units out, for example Around(37.5, 15), which gives about (9.13, 0.5, 11.90).
        foreach (int n in new[] { 12, 14 })
        {
            GameObject missionObject = Add(handler.Levels[n - 1], "MC");
            missionObject.tag = "MC";
            Level2 zombieMission = missionObject.AddComponent<Level2>();
            zombieMission.initialPositionOfPlayer = handler.Levels[n - 1].transform.Find("PlayerPOS").gameObject;
            zombieMission.zombiePrefabs = zombies;
            zombieMission.enemyZombieHealth = 150;
            zombieMission.zombiePositionGameObject = PathOf(handler.Levels[n - 1], "SpawnPoints", new Vector3(0, 0, 0), Around(-12.5f, 15), Around(12.5f, 15), Around(37.5f, 15));
            zombieMission.timerActive = n == 12;
            zombieMission.CountDownTime = 5;
            zombieMission.sendWave = n == 14;
            zombieMission.totalZombiesToSpawn = n == 12 ? 3 : 6;
        }

        // Levels[14] is level 15; its boss has 400 hit points and joins the seven dinos from the
        // loop above.
        GameObject boss = Enemy(handler.Levels[14], "Boss", Around(12.5f, 15), 400);
        boss.AddComponent<LastLevelBossZombieHealthManager>();
    }
}
