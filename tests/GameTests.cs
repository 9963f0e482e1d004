/*
 * Drives the game's scenes through Host by opening a scene, pressing or holding named inputs,
 * advancing frames or seconds, and then checking scene changes, object state, animator states,
 * audio and material values. The static constructor registers the scenes once, and each test calls
 * Host.Open before it looks anything up. The helpers wrap lookups by object name and the two
 * player walks that several obstacle tests share. GameManager.instance and SoundManager.instance
 * are read across scene reloads to check which objects outlive them.
 */
using System;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time, each from a freshly opened scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// A static constructor runs before the class is first used, so Scenes.Register has run before
    /// any test calls Host.Open.
    /// </summary>
    static GameTests() => Scenes.Register();

    /// <summary>
    /// Lookups go by object name, so the tests rely on the registered scenes using names such as
    /// "Player" or "Tronco trigger".
    /// </summary>
    static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    static string ActiveScene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Indexed by the integer value of an ActionSong's actionToDo, so this order must match that
    /// enum's member order: a value of 2, for example, is answered with "R".
    /// </summary>
    static readonly string[] AnswerKeys = { "Q", "E", "R", "W" };

    /// <summary>Opens Level1 and walks the player from the obstacle's respawn point into its trigger.</summary>
    static MovePlayer WalkInto(GameEnums.Obstaculos kind)
    {
        Host.Open("Level1");
        var player = Find<MovePlayer>("Player");
        // The obstacle's name builds the lookup, so Tronco starts the player at "Tronco respawn".
        player.transform.position = GameObject.Find(kind + " respawn").transform.position;
        // Press takes an input name, an axis value and a hold time in seconds, as the later DPADX
        // call with -1 walking left shows. Here it walks right for 1.1 seconds.
        Host.Press("RightArrow", 1, 1.1f);
        return player;
    }

    static void WalkRightUntilALifeIsLost(MovePlayer player)
    {
        var lives = player.lifePlayer;
        Host.Hold("RightArrow");
        // The loop stops when the life count changes, when the player object is destroyed (its
        // bool conversion is false), or after 200 frames so that a test which never loses a life
        // still ends.
        for (var frames = 0; frames < 200 && player && player.lifePlayer == lives; frames++) Host.Frame();
        // Releasing the key keeps it from staying held into the next walk.
        Host.Release("RightArrow");
    }

    [Fact]
    public void MainMenuButtonsOpenLevelOpenCreditsAndQuit()
    {
        Host.Open("MainMenu");
        Find<MainMenu>("MainMenu").loadScene();
        Host.Frame();
        Assert.Equal("Level1", ActiveScene);

        // Each button is tried from a freshly opened MainMenu because the previous button has left
        // that scene.
        Host.Open("MainMenu");
        Find<MainMenu>("MainMenu").credits();
        Host.Frame();
        Assert.Equal("Credits", ActiveScene);

        Host.Open("MainMenu");
        Find<MainMenu>("MainMenu").quitGame();
        // Quitting changes no scene, so it is seen only through the Host.quit flag.
        Assert.True(Host.quit);
    }

    [Fact]
    public void CreditsShowTheTextScrollItUpAndClose()
    {
        Host.Open("Credits");
        var credits = Find<Credits>("Credits");
        // The starting height is read before any frame runs. After one second the text must have
        // risen by more than 90 units, so it scrolls faster than 90 units per second.
        var start = credits.text.rectTransform.anchoredPosition.y;
        Host.Frame();
        Assert.Contains("Thanks for playing", credits.text.text);
        Host.Run(1);
        Assert.True(credits.text.rectTransform.anchoredPosition.y > start + 90);

        credits.closeCredits();
        // Closing must put the text back at its starting height, hide the object and play the
        // "click" clip.
        Assert.Equal(start, credits.text.rectTransform.anchoredPosition.y);
        Assert.False(credits.gameObject.activeSelf);
        Assert.Equal("click", credits.GetComponent<AudioSource>().playing.name);

        Host.Open("Credits");
        // A hold time of 0 gives a single press of Escape.
        Host.Press("Escape", 1, 0);
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void WalkingMovesThePlayerAndTheCameraFollowsOutsideTheFogZone()
    {
        Host.Open("Level1");
        var player = GameObject.Find("Player").transform;
        var camera = GameObject.Find("Main Camera");
        var cameraX = camera.transform.position.x;
        Host.Press("RightArrow", 1, 0.5f);
        Assert.True(player.position.x > 2);
        Assert.True(camera.transform.position.x > cameraX);

        // Two more seconds of walking bring the player into the fog zone. There the camera stays
        // at the same x while the player moves, and the animator's DisableFog flag is set.
        Host.Press("RightArrow", 1, 2);
        cameraX = camera.transform.position.x;
        Host.Press("RightArrow", 1, 0.3f);
        Assert.Equal(cameraX, camera.transform.position.x);
        Assert.True(camera.GetComponent<Animator>().GetBool("DisableFog"));

        var playerX = player.position.x;
        // The gamepad axis also moves the player, and a value of -1 moves it left.
        Host.Press("DPADX", -1, 0.3f);
        Assert.True(player.position.x < playerX);
    }

    [Fact]
    public void AnAnsweredObstacleReactsAndSetsTheCheckpoint()
    {
        var player = WalkInto(GameEnums.Obstaculos.Tronco);
        var trigger = GameObject.Find("Tronco trigger");
        // Entering the Tronco trigger shows the button prompt with the attack sprite and plays
        // motiveAttack.
        Assert.True(player.botonera.enabled);
        Assert.Equal("Attack button", player.botonera.sprite.name);
        Assert.Equal(SoundManager.instance.motiveAttack, SoundManager.instance.motivoSong.playing);

        Host.Press("Q", 1, 0);
        // The 1.1 seconds give the answered obstacle time to finish its reaction before the
        // checks.
        Host.Run(1.1f);
        Assert.Equal("attack", player.GetComponent<Animator>().state);
        Assert.Null(Find<SpriteRenderer>("Tronco visual").sprite);
        Assert.Equal(trigger.GetComponent<ActionSong>().aud, SoundManager.instance.musicSongs.playing);
        Assert.False(trigger.activeSelf);
        Assert.Equal(trigger.GetComponent<ActionSong>().checkPoint, GameManager.instance.CheckPointToGo);
    }

    [Fact]
    public void EachObstacleTypeReactsToItsAnswer()
    {
        foreach (GameEnums.Obstaculos kind in Enum.GetValues(typeof(GameEnums.Obstaculos)))
        {
            // WalkInto reopens Level1 for every kind, so no state carries over from one obstacle
            // to the next.
            WalkInto(kind);
            var song = Find<ActionSong>(kind + " trigger");
            var visual = GameObject.Find(kind + " visual");
            Assert.Equal(kind == GameEnums.Obstaculos.Fire, visual.GetComponent<ParticleSystem>().isPlaying);
            // ?. and ?? false count a trigger without an AudioSource as not playing. Only Agua's
            // trigger is expected to be playing before it is answered.
            Assert.Equal(kind == GameEnums.Obstaculos.Agua, song.GetComponent<AudioSource>()?.isPlaying ?? false);

            Host.Press(AnswerKeys[(int)song.actionToDo], 1, 0);
            Host.Run(3.1f);
            // Fire, Fall, Rama and Agua keep their sprite after being answered. Every other kind
            // has its sprite cleared.
            var cleared = kind != GameEnums.Obstaculos.Fire && kind != GameEnums.Obstaculos.Fall &&
                          kind != GameEnums.Obstaculos.Rama && kind != GameEnums.Obstaculos.Agua;
            Assert.Equal(cleared, visual.GetComponent<SpriteRenderer>().sprite == null);
            Assert.False(visual.GetComponent<ParticleSystem>().isPlaying);
            // Rama's visual plays the ActionTramp animator state instead of losing its sprite.
            if (kind == GameEnums.Obstaculos.Rama) Assert.Equal("ActionTramp", visual.GetComponent<Animator>().state);
        }
    }

    [Fact]
    public void AMissedObstacleCostsALifeAndTheLastOneReloadsTheLevel()
    {
        var player = WalkInto(GameEnums.Obstaculos.Charco);
        WalkRightUntilALifeIsLost(player);
        Assert.Equal(2, player.lifePlayer);
        // A missed obstacle takes the player from 3 lives to 2 and puts it back at the obstacle's
        // respawn point.
        Assert.Equal(GameObject.Find("Charco respawn").transform.position, player.transform.position);

        WalkRightUntilALifeIsLost(player);
        Assert.Equal(1, player.lifePlayer);
        WalkRightUntilALifeIsLost(player);
        // On the last life the old player is destroyed, and a new Player with 3 lives shows that
        // the level was reloaded.
        Assert.True(player == null);
        Assert.Equal(3, Find<MovePlayer>("Player").lifePlayer);
    }

    [Fact]
    public void LeavingAnObstacleBackwardsOrPressingTheWrongButtonChangesNothing()
    {
        var player = WalkInto(GameEnums.Obstaculos.Tronco);
        // E is the wrong answer for Tronco, so the trigger stays and no checkpoint is set.
        Host.Press("E", 1, 0);
        Host.Run(1.1f);
        Assert.True(GameObject.Find("Tronco trigger"));
        Assert.Null(GameManager.instance.CheckPointToGo);

        // Walking left out of the trigger costs no life, hides the prompt and sets the action back
        // to Stop.
        Host.Press("LeftArrow", 1, 1);
        Assert.Equal(3, player.lifePlayer);
        Assert.False(player.botonera.enabled);
        Assert.Equal(GameEnums.Actions.Stop, player.currentActionToPlay);
    }

    [Fact]
    public void GameManagerShowsLoadingThenEscapeKAndLoadLevelBossChangeTheScene()
    {
        Host.Open("Level1");
        // Loading is still shown at 2.9 seconds and gone by 3.1 seconds.
        Host.Run(2.9f);
        Assert.True(GameManager.instance.UILoading.activeSelf);
        Host.Run(0.2f);
        Assert.False(GameManager.instance.UILoading.activeSelf);

        var player = GameObject.Find("Player");
        // K reloads the same scene: the old Player is destroyed and a new one exists.
        Host.Press("K", 1, 0);
        Assert.Equal("Level1", ActiveScene);
        Assert.True(player == null);
        Assert.True(GameObject.Find("Player"));
        Host.Frame();
        Assert.True(GameManager.instance.UILoading.activeSelf);
        // The right arrow is pressed while loading is shown, yet the player ends at SpawnPosition,
        // so input during loading does not move it.
        Host.Press("RightArrow", 1, 1);
        Host.Run(2.1f);
        Assert.False(GameManager.instance.UILoading.activeSelf);
        Assert.Equal(GameObject.Find("SpawnPosition").transform.position, GameObject.Find("Player").transform.position);

        GameManager.instance.LoadLevelBoss();
        Host.Frame();
        Assert.Equal("BossLevel", ActiveScene);

        Host.Press("Escape", 1, 0);
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void ASecondGameManagerOrSoundManagerDestroysItselfAndTheFirstStays()
    {
        Host.Open("Level1");
        Host.Frame();
        var manager = GameManager.instance;
        var sound = SoundManager.instance;

        Host.Press("K", 1, 0);
        Host.Frame();
        Assert.Same(manager, GameManager.instance);
        Assert.Same(sound, SoundManager.instance);
        Assert.True(manager && sound);
        // After the reload exactly one object of each manager name exists, and the original
        // instances are the ones kept.
        Assert.Single(Host.objects, g => g.name == "GameManager");
        Assert.Single(Host.objects, g => g.name == "SoundManager");
    }

    [Fact]
    public void TheBossLosesALifeToAnAnsweredWaitAndReturnsToTheMenuAtNone()
    {
        DragonAI dragon = null;
        // The boss level is reopened until the dragon's current movement is Espera, with 200 tries
        // as a cap, because the movement after one frame can differ between openings.
        for (var tries = 0; tries < 200 && dragon?.currentMovement != GameEnums.DragonMovements.Espera; tries++)
        {
            Host.Open("BossLevel");
            Host.Frame();
            dragon = Find<DragonAI>("Dragon");
        }
        Assert.Equal(GameEnums.Actions.Attack, Find<MovePlayer>("Player").currentActionToPlay);
        // With one life left, a single answered Espera ends the fight.
        dragon.DragonLife = 1;

        Host.Press("Q", 1, 0);
        Host.Run(1.1f);
        Assert.Equal(0, dragon.DragonLife);
        Assert.Equal("hurt", dragon.GetComponent<Animator>().state);
        Host.Frame();
        Assert.Equal("MainMenu", ActiveScene);
    }

    [Fact]
    public void AnUnansweredBossMoveCostsALifeAndReturnsThePlayerToTheSpawn()
    {
        DragonAI dragon = null;
        // This loop is the reverse of the one above: it accepts any movement except Espera.
        for (var tries = 0; tries < 200 && (dragon == null || dragon.currentMovement == GameEnums.DragonMovements.Espera); tries++)
        {
            Host.Open("BossLevel");
            Host.Frame();
            dragon = Find<DragonAI>("Dragon");
        }
        var player = Find<MovePlayer>("Player");
        // Moving the player away from the spawn point lets the return to SpawnPosition be seen.
        player.transform.position = new Vector3(3, 0);

        Host.Run(6.1f);
        Assert.Equal(2, player.lifePlayer);
        Assert.Equal(GameObject.Find("SpawnPosition").transform.position, player.transform.position);
        // The unanswered move costs the player a life (3 to 2) and leaves the dragon at 5.
        Assert.Equal(5, dragon.DragonLife);
    }

    [Fact]
    public void AStopCueHasNoClipButItsWindowStillEndsWithTheLifeCheck()
    {
        Host.Open("BossLevel");
        Host.Frame();
        Find<DragonAI>("Dragon").currentMovement = GameEnums.DragonMovements.Fuego;
        // The running motive is stopped and a Stop cue is started by hand. After 4.1 seconds the
        // player still loses a life.
        SoundManager.instance.motivoSong.Stop();
        SoundManager.instance.StartCoroutine(SoundManager.instance.PlayMotiveSong(GameEnums.Actions.Stop));

        Host.Run(4.1f);
        Assert.Equal(2, Find<MovePlayer>("Player").lifePlayer);
    }

    [Fact]
    public void TheMusicZonePlaysItsClipAndAClipAskedForWhileItPlaysIsDropped()
    {
        Host.Open("Level1");
        Host.Press("RightArrow", 1, 1.2f);
        var zoneSong = Find<PlaySong>("Music zone").clipToPlay;
        Assert.Equal(zoneSong, SoundManager.instance.musicSongs.playing);

        // Another clip is asked for while the zone's clip is playing, and it must not replace that
        // clip.
        SoundManager.instance.StartCoroutine(SoundManager.instance.PlayClipSong(new AudioClip("other", 2)));
        Assert.Equal(zoneSong, SoundManager.instance.musicSongs.playing);
    }

    [Fact]
    public void ManejoPostProWritesTheIntensityIntoTheVignette()
    {
        Host.Open("Level1");
        var post = Find<ManejoPostPro>("Main Camera");
        post.currentIntensity = 0.3f;
        // The vignette value is checked after a frame runs.
        Host.Frame();
        Assert.Equal(0.3f, post.postProfile.vignette.settings.intensity);
    }

    [Fact]
    public void ShowFireMakesAFireThatIsGoneHalfASecondLater()
    {
        Host.Open("BossLevel");
        Find<throwFire>("Dragon").ShowFire();
        // The clone exists at 0.4 seconds and is gone by 0.5 seconds, while the "Fire" object it
        // was made from remains.
        Host.Run(0.4f);
        Assert.NotNull(GameObject.Find("Fire(Clone)"));
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("Fire(Clone)"));
        Assert.NotNull(GameObject.Find("Fire"));
    }

    [Fact]
    public void TheWheelSpinsUnderTheArrowsAndTheMotionAmountStaysWithinAQuarter()
    {
        Host.Open("Wheel");
        var material = Find<Renderer>("Wheel").material;
        Host.Press("UpArrow", 1, 0.5f);
        // After half a second the amount is between 0.1 and 0.2. It stops at 0.25 when held
        // longer, and at -0.25 for the down arrow.
        Assert.InRange(material.floats["_MotionAmount"], 0.1f, 0.2f);
        Host.Press("UpArrow", 1, 5);
        Assert.Equal(0.25f, material.floats["_MotionAmount"]);
        // The third argument compares to 3 decimal places.
        Assert.Equal(-100f, Find<Rigidbody>("Wheel").angularVelocity.x, 3);
        Host.Press("DownArrow", 1, 10);
        Assert.Equal(-0.25f, material.floats["_MotionAmount"]);
    }

    [Fact]
    public void MaterialFactoryMakesOneNamedMaterialPerShaderAndDisposesThem()
    {
        Host.Open("MainMenu");
        // The shader is created first so that Get can find it by name. The material name comes
        // from the text after the last slash: "Bloom" becomes "PostFX - Bloom".
        new Shader("Hidden/Post FX/Bloom");
        var factory = new MaterialFactory();
        var bloom = factory.Get("Hidden/Post FX/Bloom");
        Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
        Assert.Equal("PostFX - Bloom", bloom.name);
        Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
        Assert.Throws<ArgumentException>(() => factory.Get("Hidden/Post FX/Missing"));

        factory.Dispose();
        // The disposed material compares equal to null only after a frame has run.
        Host.Frame();
        Assert.True(bloom == null);
    }
}
