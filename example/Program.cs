// Plays Unity's part: builds each scene in code, as Unity would load it, and plays every feature with keys.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

// Runs every feature of the game once in a single session, building each level's objects in code
// and driving frames through Host with chosen keys held. Scenes.Open starts the menu level. Each
// public static method of Features then plays a few frames and returns a line describing what
// changed, and the loop prints that line. Scenes rebuilds a level on the first frame after
// Application.loadedLevel changes, so a feature that loads a level sees its objects from the next
// frame on. All features share one running scene, so each starts from whatever the features run
// before it left.
Scenes.Open(0);
// IsStatic drops the instance methods inherited from object, and the getters below are private, so
// they are not returned at all; the features run in the order reflection gives.
foreach (var feature in typeof(Features).GetMethods().Where(m => m.IsStatic))
{
    WriteLine(feature.Invoke(null, null));
}

public static class Features
{
    /// <summary>
    /// Each of these looks its object up by name on every use, so after a level is rebuilt it
    /// returns the new object; Scenes.Find throws when no active object has the name.
    /// </summary>
    static Player player => Scenes.Find<Player>("Player");
    static Rigidbody2D rig => Scenes.Find<Rigidbody2D>("Player");
    static AudioSource source => Scenes.Find<AudioSource>("AudioManager");
    static string clip => source.clip.name;
    static GameManager game => GameManager.Instance;

    public static string Menu()
    {
        Scenes.Find<LevelLoader>("Menu").StartButton();
        // This frame lets Scenes.Play see a changed loadedLevel and build that level before
        // running; the tests expect level 1 here.
        Scenes.Play(1);
        return $"Menu: level {Application.loadedLevel} loaded";
    }

    public static string Walk()
    {
        // Each key is held for one frame only; with moveSpeed 5 from Scenes.Build the tests expect
        // D 5 and A -5.
        Scenes.Play(1, KeyCode.D);
        float right = rig.velocity.x;
        Scenes.Play(1, KeyCode.A);
        return $"Walk: D {right}, A {rig.velocity.x}";
    }

    public static string Jump()
    {
        // The player starts with its ground check inside Ground, so this first frame can already
        // count as grounded; the tests expect 7 up, the jumpHeight Build sets, and the Jump clip.
        Scenes.Play(1, KeyCode.Space);
        return $"Jump: {rig.velocity.y} up, {clip}";
    }

    /// <summary>
    /// Pitch is rounded for printing; the tests only check that it lies between 0.8 and 1.2.
    /// </summary>
    public static string Sound() => $"Sound: {clip} at volume {source.volume}, pitch {source.pitch:0.00}";

    public static string Coins()
    {
        // The coin is fetched before the frame: a destroyed object leaves GameObject.all, so Find
        // would no longer return it, while the kept reference converts to false for "left".
        var coin = GameObject.Find("Coin");
        Scenes.PlayAt(3, 0);
        return $"Coins: spun {coin.transform.eulerAngles.y}, {clip}, text {game.Cointext.text}, player {player.coinsPlayer}, left {(bool)coin}";
    }

    public static string Hazard()
    {
        Scenes.PlayAt(8, 0);
        // The spikes at x 8 have a solid collider, so standing there starts a collision; the tests
        // expect SpikesHit, health 4 and the Damage clip.
        return $"Hazard: {Scenes.Find<SpriteRenderer>("Spikes").sprite.name}, health {game.playerHealth}, {clip}";
    }

    /// <summary>
    /// No frame runs here; straight after Open the tests expect Hearts5 for health 5.
    /// </summary>
    public static string Hearts() => $"Hearts: {Scenes.Find<Image>("HUD").sprite.name} for health {game.playerHealth}";

    public static string EnergyDrink()
    {
        Scenes.PlayAt(6, 0);
        return $"Energy drink: health {game.playerHealth}, left {(bool)GameObject.Find("EnergyDrink")}";
    }

    public static string Checkpoint()
    {
        var bar = ProgressBar.Instance.slider;
        Scenes.PlayAt(10, 0);
        string shown = $"respawn {game.SpawnPointPosition.x} {game.SpawnPointPosition.y}, bar {bar.value} {bar.gameObject.activeSelf}";
        // Host counts 0.02 s per frame, so the label's 3 s are 150 frames: the one PlayAt ran plus
        // these 149.
        Scenes.Play(149);
        return $"Checkpoint: {shown}, 3 s later {bar.gameObject.activeSelf}";
    }

    public static string Fall()
    {
        // The FallZone collider spans x -100 to 100 at y -20, so this lands inside it; the tests
        // expect the player back at its start (-0.3, -4.582) with the Spawn clip.
        Scenes.PlayAt(0, -20);
        return $"Fall: at {player.transform.position.x} {player.transform.position.y}, {clip}";
    }

    public static string Jetpack()
    {
        var sprite = player.GetComponent<SpriteRenderer>();
        Scenes.PlayAt(33, 0);
        string worn = $"left {(bool)GameObject.Find("Backpack")}, {sprite.sprite.name}";
        // C is held for this one frame only, so on the next frame, which holds no key,
        // Input.GetKeyUp(C) is true.
        Scenes.Play(1, KeyCode.C);
        string flying = $"gravity {rig.gravityScale}, {rig.velocity.y:0.00} up, {clip}";
        // With physicsStep off, that frame sends only Start and Update and checks no contacts, so
        // the reading afterwards shows what releasing C does in Update alone.
        Host.physicsStep = false;
        Scenes.Play(1);
        Host.physicsStep = true;
        return $"Jetpack: {worn}; C: {flying}; no C: gravity {rig.gravityScale}, {sprite.sprite.name}";
    }

    public static string BouncyGround()
    {
        Scenes.PlayAt(13, 0);
        // Bouncy ground is solid, so standing on it sends OnCollisionEnter2D; the tests expect the
        // Bounce clip.
        return $"Bouncy ground: {clip}";
    }

    public static string MovingPlatform()
    {
        var platform = Scenes.Find<MovingPlatform>("MovingPlatform");
        string moved = "turns at";
        // Each pass plays frames until moveSpeed changes, which the tests expect at x 24.95 and
        // then 21.05; the 100-frame cap ends a pass if the speed never changes.
        for (int turns = 0; turns < 2; turns++)
        {
            float speed = platform.moveSpeed;
            for (int frames = 0; frames < 100 && platform.moveSpeed == speed; frames++)
            {
                Scenes.Play(1);
            }
            moved += $" {platform.transform.position.x:0.00}";
        }
        // After ten more frames the player is put on the platform's x, overlapping it, and x is
        // read after that frame, so the difference spans only the frame of stepping off to (50,
        // 5); the tests expect -0.20.
        Scenes.Play(10);
        Scenes.PlayAt(platform.transform.position.x, 0);
        float x = platform.transform.position.x;
        Scenes.PlayAt(50, 5);
        return $"Moving platform: {moved}, {platform.transform.position.x - x:0.00} as the player steps off";
    }

    public static string FallingPlatform()
    {
        var falling = Scenes.Find<Rigidbody2D>("FallingPlatform");
        // 35 frames of 0.02 s make 0.7 s: the one PlayAt ran plus the 34 after it.
        Scenes.PlayAt(30, 0);
        bool landed = falling.isKinematic;
        Scenes.Play(34);
        return $"Falling platform: kinematic {landed}, 0.7 s later {falling.isKinematic}";
    }

    public static string Camera()
    {
        var camera = GameObject.Find("Camera").transform;
        // Nothing stands near (50, 5), so the player touches no collider there; Build puts the
        // camera 1 above the player (-3.582 against -4.582), and the tests expect 1.00 after the
        // move.
        Scenes.PlayAt(50, 5);
        return $"Camera: {camera.position.y - player.transform.position.y:0.00} above the player";
    }

    public static string Finish()
    {
        Scenes.PlayAt(40, 0);
        // This frame builds level 2 if the checkpoint loaded it; LoadScene destroys every object
        // not marked by DontDestroyOnLoad, and the test expects Player and FallZone to still be
        // found.
        Scenes.Play(1);
        return $"Finish: level {Application.loadedLevel}, player kept with {player.coinsPlayer} coins, {Scenes.Find<GameManager>("FallZone").coinsGame} in GameManager";
    }

    public static string EndScreen()
    {
        bool quit = false;
        // Application.Quit only raises quitting, so the flag shows whether ExitGame called it; the
        // tests expect True.
        Application.quitting += () => quit = true;
        Scenes.Find<EndHUBManager>("EndHUB").ExitGame();
        return $"End screen: quit {quit}";
    }
}

public static class Scenes
{
    /// <summary>
    /// Level whose objects were last built; -1 makes the next frame build whatever level is loaded.
    /// </summary>
    static int built = -1;

    public static void Open(int level)
    {
        // Host.Clear empties all objects, including those kept across loads, plus timers, contacts
        // and keys, so each Open starts from nothing.
        Host.Clear();
        built = -1;
        Application.LoadLevel(level);
        Play(1);
    }

    public static void Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            // Checked before every frame, so a level loaded during one frame is built before the
            // next one runs, and its new behaviours get Start in that frame.
            if (built != Application.loadedLevel)
            {
                built = Application.loadedLevel;
                Build(built);
            }
            Host.Frame(keys);
        }
    }

    /// <summary>
    /// Throws NullReferenceException when no active object has the name.
    /// </summary>
    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void PlayAt(float x, float y, params KeyCode[] keys)
    {
        var player = Find<Player>("Player");
        player.transform.position = new Vector3(x, y, 0);
        // The ground check is a separate object with no parent, so it moves too, kept 0.5 below
        // the player as Build placed it (-5.082 against -4.582); the frame then starts contacts
        // with whatever stands at (x, y).
        player.groundCheck.position = new Vector3(x, y - 0.5f, 0);
        Play(1, keys);
    }

    static void Build(int level)
    {
        // Levels 0 and 2 get only their menu object; only level 1 builds the play area.
        if (level == 0)
        {
            new GameObject("Menu").AddComponent<LevelLoader>();
        }
        if (level == 2)
        {
            new GameObject("EndHUB").AddComponent<EndHUBManager>();
        }
        if (level != 1)
        {
            return;
        }
        var player = Place("Player", -0.3f, -4.582f);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        var script = player.AddComponent<Player>();
        player.AddComponent<SpriteRenderer>().sprite = script.normalMode = Blank<Sprite>("Player");
        script.backpackMode = Blank<Sprite>("PlayerJetpack");
        script.groundCheck = new GameObject("GroundCheck").transform;
        script.groundCheck.position = new Vector3(-0.3f, -5.082f, 0);
        script.groundCheckRadius = 0.1f;
        // 1 << 8 matches only Ground's layer 8; Ground spans y -6 to -5, so the ground check at
        // -5.082 starts inside it and the player begins grounded.
        script.whatIsGround = 1 << 8;
        script.jumpHeight = 7;
        script.moveSpeed = 5;
        script.PlayerJump = Blank<AudioClip>("Jump");
        script.Backpack = Blank<AudioClip>("Jetpack");
        script.BouncyGround = Blank<AudioClip>("Bounce");

        new GameObject("AudioManager").AddComponent<AudioSource>().gameObject.AddComponent<AudioManager>();
        var fallZone = Place("FallZone", 0, -20);
        // 200 wide, it spans x -100 to 100, under every placed object.
        fallZone.GetComponent<BoxCollider2D>().size = new Vector2(200, 1);
        var game = fallZone.AddComponent<GameManager>();
        game.Cointext = new GameObject("CoinText").AddComponent<Text>();
        game.Spawn = Blank<AudioClip>("Spawn");
        var hud = new GameObject("HUD").AddComponent<HUD>();
        hud.HeartUI = hud.gameObject.AddComponent<Image>();
        // Six sprites, Hearts0 to Hearts5.
        hud.HeartSprites = Enumerable.Range(0, 6).Select(i => Blank<Sprite>("Hearts" + i)).ToArray();
        new GameObject("ProgressBar").AddComponent<ProgressBar>().slider = new GameObject("Slider").AddComponent<Slider>();
        var camera = new GameObject("Camera");
        camera.transform.position = new Vector3(-0.3f, -3.582f, -10);
        camera.AddComponent<CameraFollow>().player = player;

        var ground = Place("Ground", 0, -5.5f);
        ground.layer = 8;
        ground.GetComponent<BoxCollider2D>().size = new Vector2(4, 1);
        // From here on, objects stand at least 2 apart along x and colliders are 1 by 1 by
        // default, so PlayAt on one of these x values overlaps only the object there.
        Place("BouncyGround", 13, 0);
        Place("Coin", 3, 0, true).AddComponent<CoinControl>().Collect = Blank<AudioClip>("Coin");
        Place("EnergyDrink", 6, 0, true).AddComponent<EnergyDrink>();
        var hazard = Place("Spikes", 8, 0);
        hazard.AddComponent<SpriteRenderer>().sprite = Blank<Sprite>("Spikes");
        var change = hazard.AddComponent<ChangeSprite>();
        change.changedSprite = Blank<Sprite>("SpikesHit");
        change.Damaged = Blank<AudioClip>("Damage");
        Place("Checkpoint", 10, 0, true).tag = "Checkpoint";
        Place("WallLeft", 20, 0);
        Place("WallRight", 26, 0);
        Place("MovingPlatform", 23.05f, 0).AddComponent<MovingPlatform>();
        Place("FallingPlatform", 30, 0).AddComponent<Rigidbody2D>().gameObject.AddComponent<Trigger>();
        Place("Backpack", 33, 0, true).AddComponent<Backpack>();
        Place("BackpackCheck", 36, 0, true);
        Place("LastCheckPoint", 40, 0, true).tag = "Checkpoint";
    }

    /// <summary>
    /// trigger decides whether Host reports OnTriggerEnter2D or OnCollisionEnter2D for contacts
    /// with this object.
    /// </summary>
    static GameObject Place(string name, float x, float y, bool trigger = false)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, 0);
        gameObject.AddComponent<BoxCollider2D>().isTrigger = trigger;
        return gameObject;
    }

    /// <summary>
    /// Assets carry only a name, which is what the features print and the tests compare.
    /// </summary>
    static T Blank<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };
}
