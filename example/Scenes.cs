// The host's part of Unity's scene files: it builds the "menu" and "game" scenes in code, every
// object, component and field that the scripts read, with blank placeholder art.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Both scenes are built by callbacks handed to EngineLoop. The prefabs table is shared with Host's
/// spawn command.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Filled by Prefab and cleared at the start of each build, so spawn only offers the current
    /// scene's prefabs. A second prefab with the same name replaces the first.
    /// </summary>
    public static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

    public static void Register()
    {
        EngineLoop.RegisterScene(0, "menu", BuildMenu);
        // The indices are the ones Host.Start loads by.
        EngineLoop.RegisterScene(1, "game", BuildGame);
    }

    // ---------------------------------------------------------------- helpers
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        // Parenting comes before the local position is zeroed, so a child starts exactly on its
        // parent. Activation comes last.
        var g = new GameObject(name) { tag = tag };
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = Vector3.zero;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Sets the world position and returns the object for chaining. Called after parenting, it
    /// places children in world space.
    /// </summary>
    static GameObject At(this GameObject g, float x, float y, float z)
    {
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(this GameObject g) where T : Component, new() => g.AddComponent<T>();

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        // Each text gets its own object, with the text as a component on it.
        Text t = Obj(name, parent, active).Add<Text>();
        t.text = text;
        return t;
    }

    static Image Img(string name, GameObject parent, bool active = true) => Obj(name, parent, active).Add<Image>();

    static Collider Body(this GameObject g, float radius, bool trigger = false)
    {
        // Every Body is a Collider with the given radius; trigger is off unless asked for.
        Collider c = g.Add<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
        return c;
    }

    // Sets a field as the serializer does, private [SerializeField] ones included.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Art and sounds are blank objects that carry only a name.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };
    static AudioClip Sound(string name) => new AudioClip { name = name };

    static Sprite[] Arts(string name, int count)
    {
        var s = new Sprite[count];
        // Numbering starts at 1: Arts("Star", 4) gives Star1 to Star4.
        for (int i = 0; i < count; i++) s[i] = Art(name + (i + 1));
        return s;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        // Every prefab is listed by name, so spawn can find it.
        GameObject g = EngineLoop.MakePrefab(Obj(name, null, true, tag));
        prefabs[name] = g;
        return g;
    }

    static RuntimeAnimatorController Controller(params string[] triggerEvents)
    {
        var c = new RuntimeAnimatorController();
        // The arguments come in pairs of trigger and event. ("Hide", "HideThisWeapon", "Reload",
        // null) maps Hide to HideThisWeapon and Reload to null, so the count must be even.
        for (int i = 0; i < triggerEvents.Length; i += 2) c.triggers[triggerEvents[i]] = triggerEvents[i + 1];
        return c;
    }

    // ---------------------------------------------------------------- menu
    static void BuildMenu()
    {
        prefabs.Clear();
        GameObject canvas = Obj("Canvas");
        // Screens are made with a RectTransform so the casts into MenuManager's fields hold.
        var mainMenu = new GameObject("MainMenu", typeof(RectTransform));
        mainMenu.transform.parent = canvas.transform;
        var locations = new GameObject("LocationsMenu", typeof(RectTransform));
        locations.transform.parent = canvas.transform;
        // Only MainMenu starts active; the locations and level screens start switched off.
        locations.SetActive(false);
        var levels = new GameObject("LevelMenu", typeof(RectTransform));
        levels.transform.parent = canvas.transform;
        levels.SetActive(false);
        Obj("Play", mainMenu).Add<LevelLoader>();

        MenuManager menu = Obj("MenuManager").Add<MenuManager>();
        menu.MainMenu = (RectTransform)mainMenu.transform;
        menu.LocationsMenu = (RectTransform)locations.transform;
        menu.LevelMenu = (RectTransform)levels.transform;
        menu.blocked = Art("Blocked");
        menu.unlocked = Art("Unlocked");
        menu.star = Arts("Star", 4);
        menu.ScoreText = Label("ScoreText", mainMenu);
        // The loading text is built inactive.
        menu.textLoading = Label("Loading", canvas, "Loading...", false).gameObject;
        menu.Buybtn = new GameObject[3];
        menu.CloseImage = new GameObject[3];
        menu.locationButtons = new GameObject[3];
        menu.lvlButtons = new GameObject[5];
        // Each location has a buy button and a lock image as children, for example Location1 with
        // BuyLocation1 and Lock1.
        for (int i = 0; i < 3; i++)
        {
            menu.locationButtons[i] = Obj("Location" + (i + 1), locations);
            menu.Buybtn[i] = Obj("BuyLocation" + (i + 1), menu.locationButtons[i]);
            menu.CloseImage[i] = Img("Lock" + (i + 1), menu.locationButtons[i]).gameObject;
        }
        for (int i = 0; i < menu.lvlButtons.Length; i++)
        {
            // The five level buttons, Level1 to Level5, each carry a LevelLoader.
            menu.lvlButtons[i] = Obj("Level" + (i + 1), levels);
            menu.lvlButtons[i].Add<LevelLoader>();
        }
    }

    // ---------------------------------------------------------------- game
    static void BuildGame()
    {
        prefabs.Clear();
        GameObject canvas = Obj("Canvas");
        // GAME and SHOP start active; the win, lose, revive, pause and tutor screens start
        // inactive.
        GameObject hud = Obj("GAME", canvas);
        GameObject shopPanel = Obj("SHOP", canvas);
        GameObject win = Obj("ScreenWin", canvas, false);
        GameObject lose = Obj("ScreenLose", canvas, false);
        GameObject revive = Obj("ScreenRessurect", canvas, false);
        GameObject pause = Obj("Pause", canvas, false);
        GameObject tutor = Obj("Tutor", canvas, false);
        Label("TutorText", tutor, "Guard the girls from the alligators!");
        tutor.Add<HideByTimer>().timer = 5;
        Label("LoseText", lose, "Mission failed");
        Label("RessurectText", revive, "Revive?");
        // The object named "Image" under the win screen goes to GameController's private
        // starsImage further down.
        Image starsImage = Img("Image", win);

        // Managers first: GameManager's Start runs before GameController's, whose pause wins.
        GameManager manager = Obj("GameManager").Add<GameManager>();
        manager.screenGame = hud;
        manager.screenPause = pause;
        manager.screenWin = win;
        manager.screenLose = lose;
        manager.star = Arts("Star", 4);

        // The AudioController script and its AudioSource share one object.
        Obj("AudioController").Add<AudioController>().gameObject.Add<AudioSource>();
        Obj("sndHealthPack").Add<AudioSource>();
        Obj("sndDie").Add<AudioSource>();
        Obj("F3DPool").Add<F3DPool>();

        // Effects
        GameObject blood = Prefab("Blood");
        GameObject explosion = Prefab("Explosion");
        explosion.Add<HideByTimer>().timer = 1;
        GameObject explosionSound = Prefab("ExplosionSound");
        explosionSound.Add<AudioSource>();
        // FireFlare is an inactive scene object, not a prefab.
        GameObject fireFlare = Obj("FireFlare", null, false);
        // Grenade and rocket differ only in isBullet, and through it in delay: 2 against 5.
        WGranade grenade = Grenade("Grenade", false, explosion, explosionSound);
        WGranade rocket = Grenade("Rocket", true, explosion, explosionSound);
        Transform beam = Prefab("SniperBeam").transform;
        beam.gameObject.Add<HideByTimer>().timer = 1;
        Transform muzzle = Prefab("SniperMuzzle").transform;
        Transform impact = Prefab("SniperImpact").transform;

        // Player
        GameObject fps = Obj("FPSController", null, true, "Player");
        fps.Body(0.5f);
        // Host.Frame looks for the child named "Camera" under FPSController to aim. It sits at 1.6
        // height.
        GameObject cam = Obj("Camera", fps, true, "MainCamera").At(0, 1.6f, 0);
        cam.Add<Camera>();
        Player player = fps.Add<Player>();
        player.maxHealth = 500;
        player.maxArmorHealth = 100;
        player.armorValue = 5;
        player.speed = 2;
        player.hpCount = 2;
        player.hpPower = 100;
        player.damageMulti = 1;
        player.painHud = cam.Add<vp_PainHUD>();
        PlayerController pc = fps.Add<PlayerController>();
        WeaponController wc = fps.Add<WeaponController>();
        fps.Add<OnTrigger>().attackpower = 50;
        fps.Add<FPSMoveController>();
        fps.Add<CharacterAnimator>();
        // Arm is at the same height as the camera, and every weapon is a child of it.
        GameObject arm = Obj("Arm", fps).At(0, 1.6f, 0);
        wc.arm = arm.transform;
        wc.armRotator = cam.transform;
        wc.blood = blood;
        wc.fireFlare = fireFlare;
        wc.blinkerAnimator = Obj("Blinker", fps).Add<Animator>();
        // The blinker's two triggers map to no event.
        wc.blinkerAnimator.runtimeAnimatorController = Controller("AddHealth", null, "RemHealth", null);

        // Weapons, in the shop's five classes
        Weapon pistol = MakeWeapon(arm, wc, "Pistol", WeaponFireType.usual, 12, 25, 0.3f);
        Weapon revolver = MakeWeapon(arm, wc, "Revolver", WeaponFireType.usual, 6, 60, 0.6f);
        Weapon flareGun = MakeWeapon(arm, wc, "FlareGun", WeaponFireType.usual, 4, 30, 0.8f);
        flareGun.isFlare = true;
        Weapon shotgun = MakeWeapon(arm, wc, "Shotgun", WeaponFireType.shotgun, 8, 40, 0.8f);
        shotgun.radius = 1;
        shotgun.range = 20;
        shotgun.energy = 40;
        Weapon uzi = MakeWeapon(arm, wc, "Uzi", WeaponFireType.usual, 30, 15, 0.1f);
        Weapon flamer = MakeWeapon(arm, wc, "Flamer", WeaponFireType.usual, 50, 10, 0.1f);
        flamer.fireBall = true;
        flamer.fireP = Obj("Flame", flamer.gameObject, false);
        Weapon rifle = MakeWeapon(arm, wc, "AK", WeaponFireType.usual, 30, 30, 0.15f);
        Weapon minigun = MakeWeapon(arm, wc, "Minigun", WeaponFireType.usual, 100, 20, 0.05f);
        minigun.isMiniGun = true;
        minigun.MiniGun_gun = Obj("Barrel", minigun.gameObject).transform;
        minigun.MiniGun_speed = 20;
        // The launcher holds one round with no damage of its own, and fires the rocket prefab.
        Weapon launcher = MakeWeapon(arm, wc, "Launcher", WeaponFireType.grenede, 1, 0, 1);
        launcher.bulletPrefab = rocket.gameObject;
        launcher.weaponGranade_force = 2000;
        // The last argument adds the ZoomIn and ZoomOut triggers to this weapon's controller.
        Weapon sniper = MakeWeapon(arm, wc, "Sniper", WeaponFireType.usual, 5, 100, 1, true);
        sniper.useSnipe = true;
        sniper.sniperBeam = beam;
        sniper.sniperMuzzle = muzzle;
        sniper.sniperImpact = impact;
        Weapon bomb = MakeWeapon(arm, wc, "Bomb", WeaponFireType.grenede, 1, 0, 1);
        bomb.bulletPrefab = grenade.gameObject;
        bomb.weaponGranade_force = 500;
        bomb.weaponGranade_forceH = 400;
        // Only the pistol is held at the start; the other weapons reach the player through the
        // shop's lists.
        wc.weapons = new[] { pistol };

        // HUD
        pc.player = player;
        pc.money = 0;
        pc.missionFlag_Kills = true;
        pc.missionFlag_KillsNeed = 10;
        // The three W labels and three Back images line up one-to-one.
        pc.wtxt = new[] { Label("W1", hud), Label("W2", hud), Label("W3", hud) };
        pc.weapontxt = Label("WeaponText", hud);
        pc.weaponimage = Img("WeaponImage", hud);
        pc.WeaponBack = new[] { Img("Back1", hud), Img("Back2", hud), Img("Back3", hud) };
        pc.score1 = Label("Score1", hud);
        pc.score2 = Label("Score2", hud);
        // The health labels, reward text, ammo warning and zoom controls start hidden.
        pc.health1 = Label("Health1", hud, "", false);
        pc.health2 = Label("Health2", hud, "", false);
        pc.hpBar = Img("HpBar", hud);
        pc.armorBar = Img("ArmorBar", hud);
        pc.Time1 = Label("Time1", hud);
        pc.Time2 = Label("Time2", hud);
        pc.Kills1 = Label("Kills1", hud);
        pc.Kills2 = Label("Kills2", hud);
        pc.Destroy1 = Label("Destroy1", hud);
        pc.Destroy2 = Label("Destroy2", hud);
        pc.Reward = Label("Reward", hud, "", false);
        pc.Ammoout = Obj("AmmoOut", hud, false);
        Label("AmmoOutText", pc.Ammoout, "Out of ammo!");
        pc.Ammoout.Add<HideByTimer>().timer = 2;
        pc.targetText = Label("Target", hud, "Kill the alligators");
        pc.hpCountText = Label("HpCount", hud);
        pc.bombCountText = Label("BombCount", hud);
        pc.btnZoom = Obj("ZoomButton", hud, false);
        pc.zoomUI = Obj("ZoomUI", hud, false);
        pc.cameraZoomValue = 20;
        pc.cameraNormalValue = 60;
        pc.wBomb = bomb;

        // Pickups, hazards and small scene parts
        GameObject healthPack = Obj("HealthPack").At(0, 0, -4);
        healthPack.Body(0.5f, true);
        HealthPack pack = healthPack.Add<HealthPack>();
        pack.addH = 200;
        pack.player = player;
        healthPack.Add<rotate>();
        GameObject moneyCase = Obj("MoneyCase").At(4, 0, -4);
        moneyCase.Body(0.5f, true);
        moneyCase.Add<MoneyCase>();
        moneyCase.Add<rotate>();
        GameObject gunUp = Obj("gunUP").At(-4, 0, -4);
        gunUp.Body(0.5f, true);
        gunUP up = gunUp.Add<gunUP>();
        // The magazine marks in the HUD and the shop start hidden.
        up.Weaponsmag = new[] { Obj("Magazine1", hud, false), Obj("Magazine2", hud, false) };
        up.Weaponsmagshop = new[] { Obj("ShopMagazine1", shopPanel, false), Obj("ShopMagazine2", shopPanel, false) };
        // Zombi and Bos are tagged objects with trigger bodies only.
        Obj("Zombi", null, true, "Zombi").At(0, 0, -12).Body(0.5f, true);
        Obj("Bos", null, true, "Bos").At(-8, 0, -12).Body(0.5f, true);
        RandomSound randomSound = Obj("RandomSound").Add<RandomSound>();
        randomSound.snd = randomSound.gameObject.Add<AudioSource>();
        randomSound.sounds = new[] { Sound("Bird1"), Sound("Bird2"), Sound("Bird3") };
        Prefab("Fx");
        // Looks up "Fx", which the line above has just registered.
        Obj("Spawner").Add<initiate>().prefab = prefabs["Fx"];
        Obj("Sign").Add<changecolor>();
        GameObject outfit = Obj("Outfit").At(10, 0, 10);
        // The outfit has a red Top and an inactive Hat. The mannequin below has a Plain Top and an
        // active Hat.
        Obj("Top", outfit).Add<SkinnedMeshRenderer>().material = new Material { name = "Red" };
        Obj("Hat", outfit, false);
        GameObject model = Obj("Mannequin");
        Obj("Top", model).Add<SkinnedMeshRenderer>().material = new Material { name = "Plain" };
        Obj("Hat", model);
        MaterialChanger changer = Obj("Wardrobe").Add<MaterialChanger>();
        changer.parentObj = model;
        // Finds the mannequin's child by the name "Top", so that name must stay.
        changer.meshObj = model.transform.Find("Top").GetComponent<SkinnedMeshRenderer>();

        // Girls, alligators, bots and the plane
        var waypoints = new Transform[4];
        // Two rows of two. i=0 gives (-6,0,8), i=1 (6,0,8), i=2 (-6,0,16) and i=3 (6,0,16).
        for (int i = 0; i < 4; i++) waypoints[i] = Obj("Waypoint" + (i + 1)).At(i % 2 == 0 ? -6 : 6, 0, i < 2 ? 8 : 16).transform;
        var spawnPoints = new Transform[3];
        // i=0 gives (-20,0,30), i=1 (0,0,35) and i=2 (20,0,30).
        for (int i = 0; i < 3; i++) spawnPoints[i] = Obj("SpawnPoint" + (i + 1)).At(-20 + 20 * i, 0, i == 1 ? 35 : 30).transform;
        Prefab("Girl").Add<GirlBot>();
        Prefab("Girl2").Add<GirlBot>();
        // Health rises as speed falls: 50 at 5, 100 at 4.5, 150 at 4.
        GameObject[] alligators = { Alligator("Alligator", 50, 5), Alligator("Crocodile", 100, 4.5f), Alligator("Caiman", 150, 4) };
        // The bot prefab is tagged "bot" and carries a Player marked isBot.
        GameObject bot = Prefab("Bot", "bot");
        bot.Body(0.5f);
        bot.Add<Player>().isBot = true;
        bot.Add<BotController>();
        GameObject path = Obj("PlainPath", null, true, "PlainPath");
        // P1 to P4 are children of PlainPath, placed in world coordinates.
        Obj("P1", path).At(-30, 20, 20);
        Obj("P2", path).At(0, 15, 10);
        Obj("P3", path).At(30, 20, 20);
        Obj("P4", path).At(60, 20, 40);
        // A prefab's position is where Host's spawn places its copy, so a spawned plane starts at
        // (-60,20,20).
        GameObject plane = Prefab("Plane", "bot").At(-60, 20, 20);
        plane.Body(2);
        plane.Add<Player>().isBot = true;
        PlainController plain = plane.Add<PlainController>();
        plain.speed = 10;
        plain.speedRot = 1;
        plain.speedVintRotate = 720;
        plain.distance = 900;
        plain.countspawnbot = 2;
        // The BotAdder sits on the plane itself.
        plain.botSpawner = plane.Add<BotAdder>();
        plain.vint = new[] { Obj("Rotor", plane) };
        plain.explosion = explosion;
        plain.weapon = Obj("PlaneGun", plane).Add<Weapon>();
        plain.weapon.isBot = true;
        plain.weapon.energy = 20;

        // Shop
        Shop shop = Obj("Shop").Add<Shop>();
        shop.namePistol = new[] { "Pistol", "Revolver", "FlareGun" };
        shop.pricePistol = new[] { 0, 300, 400 };
        shop.priceBulletPistol = new[] { 10, 30, 40 };
        shop.imagePistol = Arts("Pistol", 3);
        shop.weaponsPistol = new[] { pistol, revolver, flareGun };
        shop.nameShotGun = new[] { "Shotgun" };
        shop.priceShotGun = new[] { 600 };
        shop.priceBulletShotGun = new[] { 60 };
        shop.imageShotGun = Arts("Shotgun", 1);
        shop.weaponsShotGun = new[] { shotgun };
        shop.namePP = new[] { "Uzi", "Flamer" };
        shop.pricePP = new[] { 500, 700 };
        shop.priceBulletPP = new[] { 40, 60 };
        shop.imagePP = Arts("PP", 2);
        shop.weaponsPP = new[] { uzi, flamer };
        shop.nameRifle = new[] { "AK", "Minigun", "Launcher" };
        shop.priceRifle = new[] { 800, 1500, 1200 };
        shop.priceBulletRifle = new[] { 50, 100, 150 };
        shop.imageRifle = Arts("Rifle", 3);
        shop.weaponsRifle = new[] { rifle, minigun, launcher };
        shop.nameSRifle = new[] { "Sniper" };
        shop.priceSRifle = new[] { 1000 };
        shop.priceSBulletRifle = new[] { 80 };
        shop.imageSRifle = Arts("Sniper", 1);
        shop.weaponsSRifle = new[] { sniper };
        // The list of shop items starts empty; each item is made from the ShopItem prefab under
        // WeaponList.
        shop.weapons = new List<ShopWeaponItem>();
        shop.parentInstance = Obj("WeaponList", shopPanel);
        shop.weaponPrefab = ShopItem();
        shop.shopStats = new[] { Stat(shopPanel, "Health"), Stat(shopPanel, "Armor"), Stat(shopPanel, "Speed") };
        // Boosters take a count step and a maximum: Armor 10 and 50, Granede 1 and 5, x2 1 and 3.
        shop.shopBoosters = new[] { Booster(shopPanel, "Armor", 10, 50), Booster(shopPanel, "Granede", 1, 5), Booster(shopPanel, "x2", 1, 3) };
        shop.selectedWeapon = new ShopWeaponItem[3];
        for (int i = 0; i < 3; i++)
        {
            // Each of the three selected slots has its Name label under its BulletButton.
            ShopWeaponItem slot = Obj("Selected" + (i + 1), shopPanel).Add<ShopWeaponItem>();
            slot.imageWeapon = Img("Image", slot.gameObject);
            slot.bulletText = Label("Bullets", slot.gameObject);
            slot.btnBullet = Obj("BulletButton", slot.gameObject);
            slot.Name = Label("Name", slot.btnBullet);
            shop.selectedWeapon[i] = slot;
        }

        // Game controller
        GameController gc = Obj("GameController").Add<GameController>();
        pc.gameController = gc;
        gc.player = fps.transform;
        gc.playerController = pc;
        gc.playerWeapons = wc;
        gc.botMax = 3;
        gc.radius = 6;
        gc.bot = new[] { bot };
        gc.ScreenWin = win;
        gc.ScreenLose = lose;
        gc.ScreenRessurect = revive;
        gc.rewardText = Label("RewardText", win);
        gc.MissionInfo = Label("MissionInfo", hud);
        gc.tutor = tutor;
        gc.GAME = hud;
        gc.SHOP = shopPanel;
        gc.joy1 = Obj("MoveJoystick", hud);
        gc.joy1.Add<Canvas>();
        gc.joy2 = Obj("LookJoystick", hud);
        gc.joy2.Add<Canvas>();
        gc.miss = Obj("Mission", hud);
        gc.miss1 = Label("Mission1", gc.miss);
        gc.miss2 = Label("Mission2", gc.miss);
        gc.fireButton = Img("FireButton", hud).gameObject;
        gc.rechargeButton = Img("ReloadButton", hud).gameObject;
        // Private fields are set by name, so renaming one on GameController makes Set throw.
        Set(gc, "aliveText", Label("GirlsAlive", hud));
        Set(gc, "starsImage", starsImage);
        Set(gc, "starsSprites", Arts("Stars", 3));
        Set(gc, "infoMessage", Label("Info", hud, "Not enough money", false).gameObject);
        Set(gc, "waypoints", waypoints);
        Set(gc, "spawnPoints", spawnPoints);
        Set(gc, "girlsArmor", 10f);
        Set(gc, "girlPrefabs", new[] { prefabs["Girl"], prefabs["Girl2"] });
        Set(gc, "alligatorPrefabs", alligators);
        // The LevelLoader is added to the GameController object itself.
        Set(gc, "levelLoader", gc.gameObject.Add<LevelLoader>());
        Set(gc, "gameMusic", Sound("GameMusic"));
    }

    /// <summary>
    /// Each weapon is a child of Arm named after it. "Pistol" gives Pistol/Hands/Model and the
    /// sounds PistolFire and PistolReload.
    /// </summary>
    static Weapon MakeWeapon(GameObject arm, WeaponController wc, string name, WeaponFireType type, int magSize, float damage, float delay, bool zoom = false)
    {
        GameObject g = Obj(name, arm);
        Weapon w = g.Add<Weapon>();
        w.weaponName = name;
        w.weaponFireType = type;
        w.bulletsMagSize = magSize;
        w.damage = damage;
        // Every weapon starts with energy 20 and a 1 s reload, and the shotgun's energy is raised
        // after.
        w.energy = 20;
        w.shootDelay = delay;
        w.rechargeDelay = 1;
        w.wp = wc;
        w.soundFire = Sound(name + "Fire");
        w.soundRecharge = Sound(name + "Reload");
        w.hasSound = true;
        g.Add<AudioSource>().clip = w.soundFire;
        // Hands and Model start inactive.
        GameObject hands = Obj("Hands", g, false);
        w.animator = hands.Add<Animator>();
        w.animator.runtimeAnimatorController = zoom
            ? Controller("Hide", "HideThisWeapon", "Reload", null, "ZoomIn", "ZoomIn", "ZoomOut", null)
            : Controller("Hide", "HideThisWeapon", "Reload", null);
        hands.Add<HideWeapon>();
        hands.Add<ZoomSnipe>();
        w.weaponObject = Obj("Model", hands, false);
        return w;
    }

    static WGranade Grenade(string name, bool isBullet, GameObject explosion, GameObject sound)
    {
        // A registered prefab with a Rigidbody and a 0.2 body; both kinds get radius 6 and energy
        // 20.
        GameObject g = Prefab(name);
        g.Add<Rigidbody>();
        g.Body(0.2f);
        WGranade w = g.Add<WGranade>();
        w.delay = isBullet ? 5 : 2;
        w.radius = 6;
        w.energy = 20;
        w.isBullet = isBullet;
        w.postEffect = explosion;
        w.explSnd = sound;
        return w;
    }

    static GameObject Alligator(string name, float health, float speed)
    {
        // Every alligator kind is tagged "Enemy" with a 0.8 body.
        GameObject g = Prefab(name, "Enemy");
        g.Body(0.8f);
        AlligatorBot a = g.Add<AlligatorBot>();
        a.health = health;
        a.speed = speed;
        return g;
    }

    static GameObject ShopItem()
    {
        GameObject g = Prefab("ShopItem");
        // The Button lets Host's click stop at this item when it is not interactable.
        g.Add<Button>();
        ShopWeaponItem item = g.Add<ShopWeaponItem>();
        item.imageWeapon = Img("Image", g);
        item.fon = Img("Fon", g);
        item.fonActive = new Color(0, 1, 0);
        item.fonInActive = new Color(0.5f, 0.5f, 0.5f);
        item.Name = Label("Name", g);
        item.weaponCostText = Label("Cost", g);
        item.bulletCostText = Label("BulletCost", g);
        item.bulletText = Label("Bullets", g);
        item.btnWeapon = Obj("BuyWeapon", g);
        item.btnBullet = Obj("BuyBullets", g);
        item.btnSelect = Obj("Select", g);
        return g;
    }

    static ShopStats Stat(GameObject panel, string statName)
    {
        // The object is named "Stat" plus the stat, for example StatHealth.
        GameObject g = Obj("Stat" + statName, panel);
        ShopStats s = g.Add<ShopStats>();
        s.name = statName;
        s.price = 100;
        s.priceUP = 50;
        s.slider = Obj("Slider", g).Add<Slider>();
        // Every stat slider runs up to 5, and each stat costs 100 plus 50 per step.
        s.slider.maxValue = 5;
        s.costText = Label("Cost", g);
        s.btnBuy = Obj("BuyButton", g);
        s.btnBuyImage = s.btnBuy.Add<Image>();
        s.btnBuyText = Label("Text", s.btnBuy);
        s.activeColor = new Color(0, 1, 0);
        s.disableColor = new Color(0.5f, 0.5f, 0.5f);
        return s;
    }

    static ShopBooster Booster(GameObject panel, string boosterName, int countDelay, int maxCount)
    {
        GameObject g = Obj("Boost" + boosterName, panel);
        ShopBooster b = g.Add<ShopBooster>();
        b.name = boosterName;
        b.price = 100;
        b.priceUP = 50;
        b.countDelay = countDelay;
        b.maxCount = maxCount;
        b.icon = Img("Icon", g);
        // The cost and count texts are private fields, so they are set through reflection.
        Set(b, "textCost", Label("Cost", g));
        Set(b, "textCount", Label("Count", g));
        b.btnBuyImage = Img("BuyButton", g);
        b.activeColor = new Color(0, 1, 0);
        b.disableColor = new Color(0.5f, 0.5f, 0.5f);
        return b;
    }
}
