/*
 * Registers five scenes with Host, and the registration order is the build index that
 * SceneManager.LoadScene(int) uses. Each scene is a method that builds GameObjects and sets fields
 * on the game's scripts. Level1 and BossLevel both start from Common, which creates the player,
 * camera and managers. Level1 then adds a music zone, a fog zone and one obstacle per
 * GameEnums.Obstaculos value. Make, Zone and Sound build objects at world positions, trigger boxes
 * and two-second clips.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// What the engine's editor would hold: the scenes in build order, each a function that creates its
/// objects with the game's own classes and sets what the inspector would. Art and sound are blank
/// placeholders named for what they are.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // MainMenu is build index 0 and the scene opened when no argument is given; Wheel is index
        // 4.
        Host.AddScene("MainMenu", () => Make("MainMenu").AddComponent<MainMenu>());
        Host.AddScene("Level1", Level1);
        Host.AddScene("BossLevel", BossLevel);
        Host.AddScene("Credits", CreditsScene);
        Host.AddScene("Wheel", Wheel);
    }

    static void Level1()
    {
        Common();
        Zone("Music zone", 6, 2).AddComponent<PlaySong>().clipToPlay = Sound("zone song");
        Zone("Fog zone", 14, 4).AddComponent<EnterFondo>().disableFogWhenEnter = true;
        // The answer to each obstacle, in GameEnums.Obstaculos order.
        GameEnums.Actions[] answers =
        {
            GameEnums.Actions.Jump, GameEnums.Actions.Crouch, GameEnums.Actions.Attack, GameEnums.Actions.Attack,
            GameEnums.Actions.Defense, GameEnums.Actions.Jump, GameEnums.Actions.Crouch, GameEnums.Actions.Jump
        };
        // Obstacle x is 30 + 20 * index, so the first kind sits at 30 and the eighth at 170.
        // answers has eight entries indexed by the enum's value, so every Obstaculos value needs
        // one there.
        foreach (GameEnums.Obstaculos kind in Enum.GetValues(typeof(GameEnums.Obstaculos)))
            Obstacle(kind, answers[(int)kind], 30 + 20 * (int)kind);
    }

    static void BossLevel()
    {
        Common();
        // Dragon is tagged BossDragon and placed at (10, 0); Fire at x = 8 becomes its throwFire's
        // fireObj.
        var dragon = Make("Dragon", 10, 0, tag: "BossDragon");
        dragon.AddComponent<DragonAI>();
        dragon.AddComponent<Animator>();
        var fire = Make("Fire", 8);
        fire.AddComponent<ParticleSystem>();
        dragon.AddComponent<throwFire>().fireObj = fire;
    }

    static void CreditsScene()
    {
        var credits = Make("Credits").AddComponent<Credits>();
        credits.gameObject.AddComponent<AudioSource>().clip = new AudioClip("click", 1);
        var text = Make("Text");
        // Adding a RectTransform replaces the plain Transform and its parent link, so it must come
        // before the parent is set on the next line.
        text.AddComponent<RectTransform>();
        text.transform.parent = credits.transform;
        credits.text = text.AddComponent<Text>();
    }

    static void Wheel()
    {
        var wheel = Make("Wheel");
        wheel.AddComponent<Rigidbody>();
        var controller = wheel.AddComponent<ExampleWheelController>();
        controller.acceleration = 30;
        controller.motionVectorRenderer = wheel.AddComponent<Renderer>();
        // Creating the Shader also registers its name, so Shader.Find can return it later.
        controller.motionVectorRenderer.material = new Material(new Shader("Placeholder/Motion Vectors"));
    }

    /// <summary>Player, Main Camera, GameManager, SoundManager and SpawnPosition.</summary>
    static void Common()
    {
        var player = Make("Player", tag: "Player");
        var move = player.AddComponent<MovePlayer>();
        move.speed = 5;
        // Botonera is a child of the player at world position (0, 2); with these transforms it
        // does not follow the player.
        move.botonera = Make("Botonera", 0, 2, player.transform).AddComponent<SpriteRenderer>();
        // One named sprite per GameEnums.Actions value, in enum order.
        move.buttonList = Enum.GetNames(typeof(GameEnums.Actions)).Select(a => new Sprite { name = a + " button" }).ToArray();
        player.AddComponent<Animator>();
        // A gravity scale of 0 keeps Host physics from pulling the player down. The Rigidbody2D is
        // also what lets trigger zones detect the player.
        player.AddComponent<Rigidbody2D>().gravityScale = 0;
        player.AddComponent<BoxCollider2D>();

        var camera = Make("Main Camera", tag: "MainCamera");
        // Camera at (23, 0, 4), with z the only nonzero depth among the scene's objects.
        camera.transform.position = new Vector3(23, 0, 4);
        camera.AddComponent<CameraPlayer>();
        camera.AddComponent<ManejoPostPro>().postProfile = new PostProcessingProfile { name = "vignette profile" };
        camera.AddComponent<Animator>();

        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.UILoading = Make("Loading", parent: manager.transform);

        var sound = Make("SoundManager").AddComponent<SoundManager>();
        // Each of the three music fields gets its own AudioSource on the same object.
        sound.musicBackground = sound.gameObject.AddComponent<AudioSource>();
        sound.musicSongs = sound.gameObject.AddComponent<AudioSource>();
        sound.motivoSong = sound.gameObject.AddComponent<AudioSource>();
        sound.motiveAttack = Sound("attack cue");
        sound.motiveDefense = Sound("defense cue");
        sound.motiveJump = Sound("jump cue");
        sound.motiveCrouch = Sound("crouch cue");
        sound.clipBoss = Sound("boss music");

        Make("SpawnPosition", tag: "SpawnPosition");
    }

    /// <summary>A parent whose children hold the visuals, the trigger and its two points.</summary>
    static void Obstacle(GameEnums.Obstaculos kind, GameEnums.Actions answer, float x)
    {
        // An obstacle at x = 30 puts its trigger at 30, its checkpoint at 35 and its respawn point
        // at 25.
        var obstacle = Make(kind.ToString(), x);
        var visual = Make(kind + " visual", x, 0, obstacle.transform);
        visual.AddComponent<SpriteRenderer>().sprite = new Sprite { name = kind + " sprite" };
        visual.AddComponent<Animator>();
        visual.AddComponent<ParticleSystem>();

        var song = Zone(kind + " trigger", x, 2, obstacle.transform).AddComponent<ActionSong>();
        song.actionToDo = answer;
        song.obstaculoPrefab = kind;
        song.checkPoint = Make(kind + " checkpoint", x + 5, 0, obstacle.transform).transform;
        song.respawnPoint = Make(kind + " respawn", x - 5, 0, obstacle.transform).transform;
        song.aud = Sound(kind + " sound");
        // Only the Agua trigger gets an extra AudioSource, with the water clip.
        if (kind == GameEnums.Obstaculos.Agua)
            song.gameObject.AddComponent<AudioSource>().clip = Sound("water");
    }

    static GameObject Zone(string name, float x, float width, Transform parent = null)
    {
        var zone = Make(name, x, 0, parent);
        var box = zone.AddComponent<BoxCollider2D>();
        box.isTrigger = true;
        // The height of 10 makes the box catch the 1×1 player box when their centres differ by
        // less than 5.5 vertically. A width of 2 does so when they differ by less than 1.5
        // horizontally.
        box.size = new Vector2(width, 10);
        return zone;
    }

    static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.position = new Vector3(x, y);
        // The parent is set after the position; positions stay in world space either way.
        made.transform.parent = parent;
        return made;
    }

    /// <summary>
    /// Every placeholder clip is two seconds long, so a one-shot of it counts as playing for 100
    /// frames.
    /// </summary>
    static AudioClip Sound(string name) => new AudioClip(name, 2);
}
