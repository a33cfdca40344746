// The host's part that the Unity engine plays: it builds the game's scenes when they are loaded
// by name, starts with the intro and runs one typed command a line from standard input.
using System;
using PlatformerPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The static fields hold the level objects that State reads. Only BuildLevel assigns them, so they
/// stay null until a level scene has been built.
/// </summary>
public static class Host
{
    /// <summary>
    /// Build matches this exact name, and the intro's video is given it as its next scene, so the
    /// two must stay equal.
    /// </summary>
    public const string Menu = "000 - DreamAlone-MainMenu";
    public static GameObject player, clone, characterLight, mainWorld, alternativeWorld;

    public static void Main(string[] args)
    {
        // An optional first argument picks the platform by its enum name. A name that does not
        // parse makes Enum.Parse throw before any scene loads.
        if (args.Length > 0) Application.platform = Enum.Parse<RuntimePlatform>(args[0]);
        // The loader has to be registered before the first Load, because Load calls it to build
        // every scene.
        Engine.Loader = Build;
        Engine.Load("Intro");
        // Commands run until standard input ends. Between commands no frame runs, except for the
        // frames that the commands themselves step.
        for (string line; (line = Console.ReadLine()) != null; ) Do(line);
    }

    public static void Do(string line)
    {
        // The line splits at the first space only, so the rest keeps its own spaces: "send Golem
        // Head Die" gives the command "send" and the rest "Golem Head Die". A command that matches
        // no case, including an empty line, does nothing.
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            // After a press, one frame is stepped. Hold and release step none, so their effect
            // shows only when a later command runs frames.
            case "press": UnityEngine.Input.Press(rest); Engine.Step(); break;
            case "hold": UnityEngine.Input.Hold(rest); break;
            case "release": UnityEngine.Input.Release(rest); break;
            case "wait": Engine.Run(float.Parse(rest)); break;
            case "send":
                // The last space divides the object's name, which may contain spaces, from the
                // method name. "Main Camera Shake" sends Shake to "Main Camera". With no space,
                // cut is -1 and Substring throws.
                int cut = rest.LastIndexOf(' ');
                // Find returns only an active object with that exact name. When none matches, it
                // returns null and the call fails.
                GameObject.Find(rest.Substring(0, cut)).SendMessage(rest.Substring(cut + 1));
                break;
            // The click invokes the listeners of the first Button on the named object, then steps
            // one frame.
            case "click": GameObject.Find(rest).GetComponent<Button>().onClick.Invoke(); Engine.Step(); break;
            // This flips the shared pause flag and steps no frame. While it is set,
            // TimeManager.FrameTime is 0.
            case "pause": TimeManager.Instance.Paused = !TimeManager.Instance.Paused; break;
            // Load builds the scene and wakes it at once, but Start runs only inside a frame,
            // hence the single Step afterwards.
            case "load": Engine.Load(rest); Engine.Step(); break;
            case "state": Console.WriteLine(State()); break;
        }
    }

    /// <summary>
    /// The output is one line, for example "scene Level x 1.25 vx 0.50 anim WALK health 5 clone 0
    /// green 3 light 3 active MainWorld True …", with positions and speeds to two decimals.
    /// </summary>
    public static string State()
    {
        string state = "scene " + Engine.SceneName;
        // The intro and the menu have no player, so only the scene name is reported. Any other
        // scene name is built by BuildLevel, which sets the player and world fields read below.
        if (Engine.SceneName == "Intro" || Engine.SceneName == Menu) return state;
        // Before Character.Start has run, movement is still null, and the animation prints as "-".
        Character c = player.GetComponent<Character>();
        ItemManager items = player.GetComponent<ItemManager>();
        return state + string.Format(" x {0:0.00} vx {1:0.00} anim {2} health {3} clone {4} green {5} light {6}",
            player.transform.position.x, c.Velocity.x, c.movement == null ? "-" : c.movement.AnimationState.ToString(),
            player.GetComponent<CharacterHealth>().health, items.ItemCount("ENERGY_CLONE"),
            items.ItemCount("ENERGY_GREEN"), items.ItemCount("ENERGY_LIGHT"))
            + " active MainWorld " + mainWorld.activeSelf + " AlternativeWorld " + alternativeWorld.activeSelf
            + " clone " + clone.activeSelf + " light " + characterLight.activeSelf;
    }

    /// <summary>
    /// New objects begin as roots. Assigning a parent moves them under it, and the position is set
    /// after that, so x is an offset from the parent's world position. For example, a child at 1
    /// under a golem at 44 sits at 45, and a root at 8 sits at 8.
    /// </summary>
    static GameObject Make(string name, float x = 0, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        go.transform.position = (parent == null ? Vector3.zero : parent.position) + new Vector3(x, 0, 0);
        // An inactive object is skipped by Find and is not woken when the scene loads, until
        // something activates it.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static AudioClip Clip(string name) { return new AudioClip(name); }

    /// <summary>
    /// Every box is 2 high. Engine sends trigger messages only for pairs in which at least one box
    /// is a trigger, so the player's solid box meets the trigger boxes of the hazards.
    /// </summary>
    static Collider2D Box(GameObject go, float width, bool trigger)
    {
        Collider2D box = Add<Collider2D>(go);
        box.size = new Vector2(width, 2);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>The engine's scene loader: objects named and wired as the scripts look them up.</summary>
    public static void Build(string scene)
    {
        // Any name other than the intro and the menu builds the level, so "load" with an unknown
        // name also gives the level.
        if (scene == "Intro")
        {
            GameObject intro = Make("Intro");
            Add<Renderer>(intro);
            PlayVideo video = Add<PlayVideo>(intro);
            video.video = new MovieTexture("intro film", 3f, Clip("intro music"));
            // The intro's video component is given the menu as the scene to load.
            video.sceneToLoad = Menu;
        }
        else if (scene == Menu)
        {
            Add<SteamManager>(Make("SteamManager"));
            Add<SimpleSaveManager>(Make("SaveManager")).GuiElementToHide = Make("Continue");
            GameObject newGame = Make("NewGame");
            MainMenu menu = Add<MainMenu>(newGame);
            menu.newGame = Add<Button>(newGame);
            // "click NewGame" reaches StartLevel through this listener.
            menu.newGame.onClick.AddListener(menu.StartLevel);
        }
        else BuildLevel();
    }

    /// <summary>
    /// BuildLevel runs inside Engine.Load while loading is set. Components therefore get no Awake
    /// here, and Load wakes all active roots once building ends.
    /// </summary>
    static void BuildLevel()
    {
        Add<SteamManager>(Make("SteamManager"));
        player = Make("MainCharacter_v1");
        player.tag = "Player";
        Add<Character>(player);
        Ground_FauxPhysics move = Add<Ground_FauxPhysics>(player);
        move.acceleration = Ground_FauxPhysics.DefaultAcceleration;
        move.runningThreshold = Ground_FauxPhysics.DefaultRunningThreshold;
        move.maxSpeed = Ground_FauxPhysics.DefaultMaxSpeed;
        move.friction = Ground_FauxPhysics.DefaultFriction;
        ItemManager items = Add<ItemManager>(player);
        foreach (string item in new[] { "ENERGY_CLONE", "ENERGY_GREEN", "ENERGY_LIGHT" })
        {
            // The clone energy starts empty with a maximum of 1. Green and light energy each start
            // at 3 with a maximum of 5.
            items.SetItemCount(item, item == "ENERGY_CLONE" ? 0 : 3);
            items.maxima[item] = item == "ENERGY_CLONE" ? 1 : 5;
        }
        // This overrides CharacterHealth's default of 3.
        Add<CharacterHealth>(player).health = 5;
        Add<CharacterHurtBox>(player);
        Box(player, 1, false);

        // The clone is a separate root at the origin, not a child of the player, and it starts
        // active.
        clone = Make("Clone");
        CloneTimer timer = Add<CloneTimer>(clone);
        timer.lifeTime = 5;
        timer.spriteGO = Make("CloneSprite", 0, clone.transform);
        timer.cloneParticle = Make("CloneGlow", 0, clone.transform);
        // Only the dissolve child starts inactive. The sprite and glow children are active.
        timer.particleGO = Make("CloneDissolve", 0, clone.transform, false);
        // Engine.Prefab removes the object from the scene, so it gets no messages and Find cannot
        // return it. Only copies made by Instantiate take part.
        timer.clonePrefab = Engine.Prefab(Make("CloneFading"));
        timer.destroyEffects = Clip("clone gone");
        // The tag is set on the object that holds the AudioSource, so a tag lookup for
        // "CloneDestroyAudio" finds that object.
        Make("CloneDestroyAudio").AddComponent<AudioSource>().gameObject.tag = "CloneDestroyAudio";

        Clone summon = Add<Clone>(player);
        summon.clone = clone;
        summon.clonePrefab = Engine.Prefab(Make("CloneDouble"));
        summon.startEffects = Clip("clone summon");
        summon.counter = Make("cloneCounter");
        Add<Text>(summon.counter);
        summon.forceGUIObj = Make("cloneIcon");
        Add<Image>(summon.forceGUIObj);
        summon.ActiveImage = new Sprite("clone ready");
        summon.InactiveImage = new Sprite("clone spent");

        LightForce light = Add<LightForce>(player);
        // The same light object is stored in the static field for State. As an inactive child of
        // the player, it follows the player's position.
        light.characterLight = characterLight = Make("CharacterLight", 0, player.transform, false);
        light.counter = Make("lightCounter");
        // The text starts at "3", the same as the starting ENERGY_LIGHT count set above.
        Add<Text>(light.counter).text = "3";
        light.startEffects = Clip("light on");

        EnvironmentScript environment = Add<EnvironmentScript>(player);
        environment.startEffects = Clip("enter other world");
        environment.stopEffects = Clip("leave other world");

        MainCharacterSounds sounds = Add<MainCharacterSounds>(player);
        sounds.steps = new[] { Clip("step stone"), Clip("step grass") };
        sounds.jump = new[] { Clip("jump 1"), Clip("jump 2") };
        sounds.Screams = new[] { Clip("scream 1"), Clip("scream 2") };
        sounds.death = Clip("death");
        sounds.ledgeClimbing = Clip("ledge climb");

        GameObject camera = Make("Main Camera");
        // Each filter type is added by Type, in the order listed.
        foreach (Type filter in new[] { typeof(CameraFilterPack_Distortion_ShockWave), typeof(CameraFilterPack_TV_Old_Movie_2),
            typeof(CameraFilterPack_FX_Drunk2), typeof(CameraFilterPack_TV_Horror), typeof(CameraFilterPack_Color_GrayScale),
            typeof(CameraFilterPack_FX_Drunk), typeof(CameraPlay_Thermavision), typeof(CameraPlay_WidescreenH) })
            camera.AddComponent(filter);
        // Both static switches on CameraPlay are turned on when the level is built.
        CameraPlay.Thermavision_Switch = CameraPlay.WidescreenH_Switch = true;
        mainWorld = Make("MainWorld");
        alternativeWorld = Make("AlternativeWorld");
        Make("MagicEnviro");
        Add<AudioSource>(Make("ghostSound"));
        Add<Text>(Make("alternativeCounter")).text = "3";
        Make("Empty");

        // Spikes at x 8 with a 2-wide trigger; oneShot is set on their hazard.
        GameObject spikes = Make("Spikes", 8);
        Box(spikes, 2, true);
        DAHazard hazard = Add<DAHazard>(spikes);
        hazard.damageAmount = 1;
        hazard.oneShot = true;

        // The gas cloud sits at x 25 with a 10-wide trigger.
        GameObject gas = Make("GasCloud", 25);
        Box(gas, 10, true);
        WGGasRegion region = Add<WGGasRegion>(gas);
        region.TimerValue = 1;
        region.damageAmount = 1;

        // The golem sits at x 44. Its dead-body and limb children start inactive, while the living
        // body, stone and dust children stay active.
        GameObject enemy = Make("StoneGolem", 44);
        EnemyHurtBoxWithBody hurtBox = Add<EnemyHurtBoxWithBody>(enemy);
        hurtBox.audiosource = Add<AudioSource>(enemy);
        hurtBox.audiosource.clip = Clip("stone breaks");
        hurtBox.particle = Add<ParticleSystem>(Make("GolemDust", 0, enemy.transform));
        hurtBox.livingBody = Make("GolemBody", 1, enemy.transform);
        hurtBox.stoneToDeactivate = Make("GolemStone", 0, enemy.transform);
        hurtBox.deadBody = Make("GolemDeadBody", 0, enemy.transform, false);
        hurtBox.head = Make("GolemHead", 0, enemy.transform, false);
        hurtBox.torso = Make("GolemTorso", 0, enemy.transform, false);
        hurtBox.armLeft = Make("GolemArmLeft", 0, enemy.transform, false);
        hurtBox.armRight = Make("GolemArmRight", 0, enemy.transform, false);
        hurtBox.legLeft = Make("GolemLegLeft", 0, enemy.transform, false);
        hurtBox.legRight = Make("GolemLegRight", 0, enemy.transform, false);
        GameObject crusher = Make("Crusher", 40);
        Box(crusher, 2, true);
        DA_Hazard enemyHazard = Add<DA_Hazard>(crusher);
        enemyHazard.damageAmount = 1;
        enemyHazard.oneShot = true;
        // The golem's Enemy component is added here and handed straight to the crusher's hazard,
        // together with the golem's hurt box.
        enemyHazard.enemyTarget = Add<Enemy>(enemy);
        enemyHazard.enemyHurtBox = hurtBox;

        GameObject streamer = Make("LevelStreamer", 50);
        Box(streamer, 2, true);
        WGloadLevelPrefab loader = Add<WGloadLevelPrefab>(streamer);
        loader.prefabToDelete = Engine.Prefab(Make("LevelPiece1"));
        // Both level pieces are prefabs. LevelPiece2 keeps its x of 60, so a copy made by
        // Instantiate starts there as well.
        loader.prefabToLoad = Engine.Prefab(Make("LevelPiece2", 60));
        // The prefab itself is out of the scene, so this copy, named "LevelPiece1(Clone)", is the
        // piece that is actually present.
        UnityEngine.Object.Instantiate(loader.prefabToDelete);

        // The bear trap gets sounds but no collider.
        TrapsSounds trap = Add<TrapsSounds>(Make("BearTrap", 55));
        trap.bearTrapSound = Clip("bear trap");
        trap.swingWooshSound = Clip("whoosh");

        GameObject manager = Make("GameManager");
        Add<SimpleSaveManager>(manager);
        Add<HideCursor>(manager);
    }
}
