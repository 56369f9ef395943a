/*
 * Builds each scene's object tree in code and attaches components with their field values. Build
 * picks one of three builders by scene number, and BuildSdk is called on its own before the first
 * scene. Builders create objects through Make, then add components and set their fields; small
 * helpers add colliders, trigger handlers, labels, placeholder sprites and animation clips, and
 * flag templates as prefabs. Platforms, enemies, coins, breakables and bonus stages come from
 * shared helpers, so every platform has the same layout.
 */
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using UnityEngine.UI;

// The scenes as the game had them: the objects that the scripts look up, by the names, tags, layers, child
// order and inspector values that the scripts use. Art is blank placeholders.
public static class Scenes
{
    /// <summary>
    /// Host's load command accepts only Home to TankDemo, and its Status treats any number other
    /// than Run and Home as the tank demo.
    /// </summary>
    public const int Home = 1, Run = 2, TankDemo = 3;

    public static void Build(int n)
    {
        // Any other number builds nothing.
        if (n == Home) BuildHome();
        else if (n == Run) BuildRun();
        else if (n == TankDemo) BuildTank();
    }

    // Made once before the first scene; SlotMachine keeps it across loads.
    public static void BuildSdk()
    {
        GameObject sdk = Make("SDKManeger");
        // SlotMachine is handed the GoogleAnalyticsV3 component on the same object.
        sdk.AddComponent<SlotMachine>().googleAnalytics = sdk.AddComponent<GoogleAnalyticsV3>();
        SoundManeger sound = sdk.AddComponent<SoundManeger>();
        sound.MainSource = sdk.AddComponent<AudioSource>();
        sound.SFXSource = sdk.AddComponent<AudioSource>();
        // Clips are named sfx0 to sfx15 and music0 to music3; SoundManeger indexes these arrays
        // directly, so SFX takes 0 to 15 and Music 0 to 3.
        sound.SFXClips = Clips("sfx", 16);
        sound.MusicClips = Clips("music", 4);
        sdk.AddComponent<ADManeger>();
        IAPPurchaser store = sdk.AddComponent<IAPPurchaser>();
        // Three consumable ids in this order, and one non-consumable id taken from IAPPurchaser's
        // own constant.
        store.ProductIDConsumable = new[] { "coins_5000", "coins_15000", "coins_25000" };
        store.ProductIDNonConsumable = new[] { IAPPurchaser.kProductIDNonConsumable };
        sdk.AddComponent<DataManeger>();
    }

    private static void BuildHome()
    {
        GameObject camera = Make("Main Camera");
        camera.AddComponent<AudioSource>();
        // Host.Status reads this label through StarUp.CoinText.
        camera.AddComponent<StarUp>().CoinText = Label("CoinText", camera);
    }

    private static void BuildRun()
    {
        // The managers come first, so that PetManeger has picked the pet before the runner starts.
        GameObject managers = Make("GameManeger");
        managers.AddComponent<PetManeger>().PetIcon = new[] { Art("TigerIcon"), Art("BlackTigerIcon"), Art("WolfIcon") };
        managers.AddComponent<PlayerManeger>();
        managers.AddComponent<Statemachine>();
        GameManeger game = managers.AddComponent<GameManeger>();

        GameObject canvas = Make("Canvas");
        // Every popup starts inactive.
        GameObject pause = Make("PausePopUp", canvas, active: false);
        Make("PauseMenu", pause);
        // Pause and revive share the 3-2-1 countdown; its clip switches child 1 off when it ends.
        GameObject countdown = Make("CountDown", canvas, active: false);
        Make("Shade", countdown);
        GameObject number = Make("Number", countdown);
        number.AddComponent<Image>();
        number.AddComponent<RectTransform>();
        Animator countdownClip = countdown.AddComponent<Animator>();
        // A single event at 3 seconds sets Number inactive; each tuple is a time in seconds, an
        // object and the active state it gets.
        Clip(countdownClip, "Countdown", (3f, number, false));
        countdownClip.defaultState = "Countdown";
        GameObject tutorial = Make("TutorialPopUp", canvas, active: false);
        GameObject revive = Make("RevivePopUp", canvas, active: false);
        Make("Title", revive);
        // The revive panel holds, in order, Label, Balance with a Text child, Price with a Text
        // child, and Ring with a Fill image.
        GameObject offer = Make("Panel", revive);
        Make("Label", offer);
        Label("Text", Make("Balance", offer));
        Label("Text", Make("Price", offer));
        Make("Fill", Make("Ring", offer)).AddComponent<Image>();
        GameObject buyCoins = Make("BuyCoinsPopup", canvas, active: false);
        GameObject shop = Make("Shop", canvas, active: false);
        GameObject shelf = Make("Panel", shop);
        Make("Title", shelf);
        Make("Pets", shelf);
        Label("Text", Make("Coins", shelf));
        GameObject gameOver = Make("GameOverPopUp", canvas, active: false);
        // Score, Coins and Kills labels, then a hidden NewHighScore marker.
        GameObject results = Make("Panel", gameOver);
        Label("Score", results);
        Label("Coins", results);
        Label("Kills", results);
        Make("NewHighScore", results, active: false);
        game.PausePopUp = pause;
        game.CountDownPopup = countdown;
        game.TutorialPopUp = tutorial;

        // Contact with a single name looks for objects called Player, so this object is the
        // runner's side.
        GameObject player = Make("Player", tag: "Hero", layer: 10);
        player.AddComponent<BoxCollider2D>();
        player.AddComponent<CapsuleCollider2D>();
        player.AddComponent<Rigidbody2D>();
        Animator anim = player.AddComponent<Animator>();
        GameObject powers = Make("PowerUps", player);
        Make("ShieldEffect", powers, active: false);
        Make("MagnetEffect", powers, active: false);
        Make("2xEffect", powers, active: false);
        // The three effect children and the three canvas icons are in the same order: shield,
        // magnet, 2x.
        Collider(powers, true);
        PowerUps powerUps = powers.AddComponent<PowerUps>();
        powerUps.PowerUpIcon = new[] { Make("ShieldIcon", canvas, active: false), Make("MagnetIcon", canvas, active: false), Make("2xIcon", canvas, active: false) };
        powerUps.MagnetPower = 15;
        // Of the four collider children, only NormalCollider starts active.
        GameObject colliders = Make("Colliders", player);
        Make("NormalCollider", colliders);
        Make("SlideCollider", colliders, active: false);
        GameObject slideDetector = Make("SlideDetector", colliders, active: false);
        Make("CoinPowerCollider", colliders, active: false);
        Make("MagnetTarget", player);
        GameObject wallDetector = Make("WallDetector", player, active: false);
        // Each slide state switches SlideDetector on at its start and off at 0.6 s; Wall_Dash does
        // the same for WallDetector over 0.5 s.
        foreach (string slide in new[] { "Slide_2(Side-pass)", "Slide_3(flat)", "Tiger_slide", "B-TigerSlide", "Wolf_slide" })
            Clip(anim, slide, (0f, slideDetector, true), (0.6f, slideDetector, false));
        Clip(anim, "Wall_Dash", (0f, wallDetector, true), (0.5f, wallDetector, false));

        PlayerMovement runner = player.AddComponent<PlayerMovement>();
        runner.Speed = 10;
        runner.JumpForce = 20;
        runner.SwipeThreshold = 40;
        runner.Health = 3;
        runner.DieTime = 2;
        runner.ReviveY = 4;
        runner.ReviveX = 3;
        runner.Alive = true;
        runner.PowerThreshold = 20;
        // Body and Head become Player's children 4 and 5, after PowerUps, Colliders, MagnetTarget
        // and WallDetector.
        runner.SpritesParts = new[] { Make("Body", player).AddComponent<Anima2D.SpriteMeshInstance>(), Make("Head", player).AddComponent<Anima2D.SpriteMeshInstance>() };
        runner.CoinsText = Label("CoinsText", canvas);
        runner.ScoreText = Label("ScoreText", canvas);
        runner.PowerBar = Make("PowerBar", canvas).AddComponent<Image>();
        // Fill starts at 0, so a fresh run's status shows "bar 0.00".
        runner.PowerBar.fillAmount = 0;
        runner.HealthBar = Make("HealthBar", canvas).AddComponent<Image>();
        runner.PowerupIcon = Make("PowerupIcon", canvas).AddComponent<Image>();
        runner.FlyingIcon = Art("FlyingIcon");
        runner.SlideDetector = slideDetector;
        runner.WallDetector = wallDetector;
        runner.BonusLevelFlying = Bonus("BonusLevelFlying");
        runner.BonusLevelFlying2 = Bonus("BonusLevelFlying2");
        runner.Sun = Make("Sun", active: false);
        runner.TutorialPopUp = tutorial;
        runner.PauseCountDown = countdown;
        runner.RevivePopUp = revive;
        runner.BuyCoinsPopup = buyCoins;
        runner.Shop = shop;
        runner.TapToStartText = Make("TapToStartText", canvas, active: false);

        // The camera starts at (6, 2): the player's (0, 0) less the follow offsets PlayerPosX -6
        // and PlayerPosY -2.
        GameObject camera = Make("Main Camera", 6, 2);
        camera.AddComponent<AudioSource>().clip = new AudioClip { name = "ambience" };
        Make("Clouds", camera);
        Make("Rain", camera);
        // 40 ahead of the camera, so at x 46 while the camera is at 6.
        GameObject generationPoint = Make("GenerationPoint", camera, 40);
        GameObject background = Make("BG");
        // The two tiles are 40.6 apart, the same distance as BGMoveLimit; each has an Edge child.
        Make("Edge", Make("Tile1", background));
        Make("Edge", Make("Tile2", background, 40.6f));
        CameraMovement follow = camera.AddComponent<CameraMovement>();
        follow.Player = player;
        follow.PlayerPosX = -6;
        follow.PlayerPosY = -2;
        follow.SmoothTimeX = 0.1f;
        follow.SmoothTimeY = 0.3f;
        follow.PushBackDistance = -8;
        follow.PushBackDistanceTime = 0.2f;
        follow.BGmoveSpeed = -3;
        follow.BGMoveLimit = -40.6f;
        follow.BG = background;
        follow.FarBG = Make("FarBG");
        follow.GameOverPopUp = gameOver;
        follow.CountdownImage = new[] { Art("Count3"), Art("Count2"), Art("Count1"), Art("Go") };
        // Both fields share one transform under the camera.
        follow.CoinTarget = follow.CoinParticleTarget = Make("CoinTarget", camera).transform;
        follow.GreenDestroyParticle = Prefab("GreenEnemyParticle");
        follow.PurpleDestroyParticle = Prefab("PurpleEnemyParticle");
        follow.BarrelParticle = Prefab("BarrelParticle");
        follow.PotParticle = Prefab("PotParticle");
        follow.CrateParticle = Prefab("CrateParticle");
        follow.CoinParticle = Prefab("CoinParticle");
        follow.CoinParticleCollect = Prefab("CoinParticleCollect");

        // Two live platforms at x 0 and 60; Platform2 becomes LastPlateForm, and the generator
        // also sits at 60.
        Platform("Platform1", 0);
        GameObject last = Platform("Platform2", 60);
        GameObject generator = Make("PlatformGenrator", 60);
        PlatformGenrator next = generator.AddComponent<PlatformGenrator>();
        // The generator's one template is a platform with the same layout, flagged as a prefab.
        next.Platforms = new[] { Platform("Platform", 0, true) };
        next.PlatformGenrationPoint = generationPoint.transform;
        next.PlatformGenrationFrequency = 1;
        next.LastPlateForm = last;
        // A solid box at (30, -30).
        GameObject destroyer = Make("PlatformDestroyer", 30, -30);
        Collider(destroyer);
        destroyer.AddComponent<PlatformDestroyer>();
    }

    // One stretch of level: child 0 marks its start and end (for PlatformGenrator), child 1 holds the enemies
    // (revive hides it), then one of each thing the runner can meet.
    private static GameObject Platform(string name, float x, bool prefab = false)
    {
        // Tagged Platform and made at the root, which is what Status lists as the level.
        GameObject platform = Make(name, x, tag: "Platform");
        platform.IsPrefab = prefab;
        GameObject bounds = Make("Bounds", platform);
        Make("Start", bounds);
        Make("End", bounds, 55);
        GameObject enemies = Make("enemies", platform);
        // GreenEnemy jumps; PurpleEnemy walks at speed -2.
        Enemy green = AddEnemy("GreenEnemy", enemies, 20, "Shadow");
        green.SelectedAnim = Enemy.AnimType.Jump;
        Enemy walker = AddEnemy("PurpleEnemy", enemies, 30, "EnemyTrigger");
        walker.SelectedAnim = Enemy.AnimType.Walk;
        walker.EnemySpeed = -2;
        // EnemyTrigger is the enemy's only child, so GetChild(0) finds it.
        GameObject trigger = walker.transform.GetChild(0).gameObject;
        Collider(trigger, true);
        trigger.AddComponent<TriggerHandler>();
        // Ground at (27, -1) is on layer 8 and DieCollider at (50, -3) on layer 9, the enemies'
        // layer.
        Collider(Make("Ground", platform, 27, -1, "JumpingPlatform", 8));
        Collider(Make("DieCollider", platform, 50, -3, "DieCollider", 9));
        Collider(Make("SlopeGround", Make("Slope", platform, 40, 0, "SlopUp"), 0, -1, "JumpingPlatform", 8));
        // Coins at x 3 to 7, 10 each, so a platform holds 50 in coins.
        for (int i = 0; i < 5; i++) AddCoin(platform, 3 + i);
        // Pickups at 10, 12, 14 and 16 are tagged with their own names.
        foreach ((string pickup, float at) in new[] { ("Shield", 10f), ("Magnet", 12f), ("2x", 14f), ("Health", 16f) })
            Trigger(Make(pickup, platform, at, 0, pickup));
        // Barrel, pot and crate get object types 1, 2 and 3.
        Breakable(platform, "Barrel", 1, 22);
        Breakable(platform, "Pot", 2, 24);
        Breakable(platform, "Crate", 3, 26);
        GameObject wall = Make("Wall", platform, 34, 0, "Wall");
        GameObject wallBody = Make("WallBody", wall);
        wallBody.AddComponent<Animator>();
        Collider(wallBody);
        // LeftCollider sits one unit before the wall, at 33 in platform terms, as a trigger with
        // its own rigidbody.
        GameObject leftCollider = Make("LeftCollider", wall, -1, 0, "LeftCollider");
        leftCollider.AddComponent<Rigidbody2D>();
        Trigger(leftCollider);
        GameObject spring = Make("Spring", platform, 38, -1, "Spring");
        spring.AddComponent<Animator>();
        Trigger(spring);
        GameObject lift = Make("Lift", platform, 44);
        GameObject movingPlatform = Make("MovingPlatform", lift);
        movingPlatform.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        Collider(movingPlatform, true);
        movingPlatform.AddComponent<CapsuleCollider2D>();
        Make("LiftSprite", movingPlatform);
        MovingPlatform ride = movingPlatform.AddComponent<MovingPlatform>();
        ride.Speed = 3;
        ride.DropDownTime = 2;
        ride.DropDown = true;
        // Point0 is at the lift's origin and Point1 8 further, x 44 and 52 in platform terms.
        ride.CheckPoints = new[] { Make("Point0", lift).transform, Make("Point1", lift, 8).transform };
        return platform;
    }

    private static Enemy AddEnemy(string name, GameObject parent, float x, string lastChild)
    {
        // Enemies are tagged Enemy on layer 9, with a solid box; lastChild becomes their only
        // child.
        GameObject enemy = Make(name, parent, x, 0, "Enemy", 9);
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Animator>();
        Collider(enemy);
        Make(lastChild, enemy);
        return enemy.AddComponent<Enemy>();
    }

    private static void AddCoin(GameObject parent, float x)
    {
        // Coins are tagged Coins on layer 12 and have a trigger box.
        GameObject coin = Make("Coin", parent, x, 0, "Coins", 12);
        coin.AddComponent<Animator>();
        Collider(coin, true);
        coin.AddComponent<Coin>().Value = 10;
    }

    // A breakable thing on its own "Static" group: child 0 is the body (ObjectsScript), child 1 the trigger
    // in front of it that stops the runner.
    private static void Breakable(GameObject parent, string name, int type, float x)
    {
        GameObject group = Make(name, parent, x, 0, "Static");
        GameObject body = Make(name + "Body", group);
        Make("Sprite", body);
        Collider(body);
        body.AddComponent<Animator>();
        body.AddComponent<ObjectsScript>().ObjectType = type;
        Trigger(Make(name + "Trigger", group));
    }

    // The bonus stage: child 0 is where the flight starts, the last two children follow the runner's height.
    private static GameObject Bonus(string name)
    {
        // Children in order: StartPoint at (2, 5), coins at 10 and 14, BonusLevelEnd at (80, 5),
        // then Ceiling and Floor.
        GameObject bonus = Make(name, 0, 40);
        bonus.IsPrefab = true;
        Make("StartPoint", bonus, 2, 5);
        AddCoin(bonus, 10);
        AddCoin(bonus, 14);
        Collider(Make("BonusLevelEnd", bonus, 80, 5, "BonusLevelEnd"));
        Make("Ceiling", bonus);
        Make("Floor", bonus);
        return bonus;
    }

    private static void BuildTank()
    {
        Make("Main Camera", 0, 5);
        GameObject shell = Prefab("Shell");
        TankProjectile projectile = shell.AddComponent<TankProjectile>();
        projectile.Speed = 20;
        projectile.Lifetime = 2;
        GameObject tank = Make("Tank");
        TankAlwaysForward engine = tank.AddComponent<TankAlwaysForward>();
        engine.TrailMaterial = new Material { name = "Tracks" };
        engine.Speed = 0.05f;
        engine.TrailSpeed = 0.01f;
        TankTranslator translator = tank.AddComponent<TankTranslator>();
        translator.TranslateDistance = 2;
        translator.TrailTranslationEnabled = true;
        tank.AddComponent<Animation>().length = 0.5f;
        TankWeaponController weapon = tank.AddComponent<TankWeaponController>();
        // The weapon receives the shell prefab's TankProjectile component.
        weapon.ProjectilePrefab = projectile;
        weapon.Nozzle = Make("Nozzle", tank, 0, 1).transform;
        Make("LeftTrack", tank, -1).AddComponent<TrailRenderer_Base>();
        Make("RightTrack", tank, 1).AddComponent<TrailRenderer_Base>();
        // Each new exhaust point is a SmokeTrailPoint with RandomVec (0, 0.5, 0); Status reads
        // this trail by the name Exhaust.
        Make("Exhaust", tank, 0, 1).AddComponent<TrailRenderer_Base>().NewPoint =
            () => new SmokeTrailPoint { RandomVec = new Vector3(0, 0.5f, 0) };
    }

    private static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", int layer = 0, bool active = true)
    {
        GameObject g = new GameObject(name) { tag = tag, layer = layer, activeSelf = active };
        if (parent != null) g.transform.parent = parent.transform;
        // Set after the parent is attached, so x and y are offsets from the parent.
        g.transform.localPosition = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// A call with a name and no x resolves to the overload above, since x has no default here.
    /// </summary>
    private static GameObject Make(string name, float x, float y = 0, string tag = "Untagged", int layer = 0, bool active = true) =>
        Make(name, null, x, y, tag, layer, active);

    private static GameObject Prefab(string name)
    {
        GameObject g = Make(name);
        g.IsPrefab = true;
        return g;
    }

    /// <summary>
    /// With trigger false, the box is solid.
    /// </summary>
    private static void Collider(GameObject g, bool trigger = false) => g.AddComponent<BoxCollider2D>().isTrigger = trigger;

    private static void Trigger(GameObject g)
    {
        Collider(g, true);
        g.AddComponent<TriggerHandler>();
    }

    private static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    private static Sprite Art(string name) => new Sprite { name = name, rect = new Rect { size = new Vector2(100, 100) } };

    private static AudioClip[] Clips(string kind, int count)
    {
        AudioClip[] clips = new AudioClip[count];
        // Names run from kind0 to kind(count - 1), for example sfx0 to sfx15.
        for (int i = 0; i < count; i++) clips[i] = new AudioClip { name = kind + i };
        return clips;
    }

    private static void Clip(Animator animator, string state, params (float, GameObject, bool)[] events)
    {
        Animator.Clip clip = new Animator.Clip();
        // Events are kept in argument order, and the clip is stored under the state name.
        clip.events.AddRange(events);
        animator.clips[state] = clip;
    }
}
