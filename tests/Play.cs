/*
 * Stands in for the engine host during tests. Scene builders are registered with Host, and frames
 * are advanced one fixed step at a time. Keys are pressed for a single frame. The objects that
 * game scripts look up are assembled by name. Most tests call Host.Reset first, then build their
 * objects: LevelSounds before Controller or Player, and Ground before a player placed on it. The
 * player's layer masks come from the "ground" and "platform" layer names, so Ground's layer
 * argument decides which of the two a block counts as.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's part for the tests: builds scene objects and feeds frames.
static class Play
{
    /// <summary>
    /// Host gets build as the builder for scene. The scene is then loaded through SceneManager, and
    /// one frame runs before the method returns.
    /// </summary>
    public static void Load(string scene, Action build)
    {
        Host.AddScene(scene, build);
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    /// <summary>
    /// Every frame advances by Host.fixedStep, so count frames simulate count × fixedStep seconds.
    /// </summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(Host.fixedStep);
    }

    /// <summary>
    /// Rounds to the nearest whole frame count. With a step of 0.02, Seconds(0.5f) runs 25 frames.
    /// A duration under half a step runs no frames.
    /// </summary>
    public static void Seconds(float seconds) => Frames((int)Math.Round(seconds / Host.fixedStep));

    /// <summary>
    /// All keys go down together and stay held for exactly one frame. They are released after that
    /// frame, so the release is only seen on the next frame the caller runs.
    /// </summary>
    public static void Tap(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Input.SetKey(key, true);
        Frames(1);
        foreach (KeyCode key in keys) Input.SetKey(key, false);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>
    /// Names of the given objects whose own active flag is set, joined by spaces in argument order.
    /// A parent's state is ignored, and the result is empty if none are active.
    /// </summary>
    public static string Active(params GameObject[] objects) => string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));

    /// <summary>
    /// Creates count AudioSources on one object and returns the first. A null parent leaves the
    /// object at the scene root.
    /// </summary>
    public static AudioSource Sound(string name, int count = 1, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        for (int i = 0; i < count; i++) go.AddComponent<AudioSource>();
        return go.GetComponent<AudioSource>();
    }

    public static T Add<T>(string name, Vector3 position = default) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    // The sound objects that a level's scripts look up.
    public static void LevelSounds()
    {
        // Scripts find these objects by name, so the names and source counts must match what they
        // expect. For example, bulletSounds has eight sources under sfx.
        Sound("click");
        Sound("musicPlayer", 2);
        var sfx = new GameObject("sfx");
        Sound("bulletSounds", 8, sfx);
        Sound("changeGunSounds", 1, sfx);
        Sound("death sounds", 3, sfx);
        Sound("meteor sound", 1, sfx);
    }

    // A level's game controller with the panels, sliders and sounds it looks up.
    public static gameController Controller()
    {
        LevelSounds();
        var game = Add<gameController>("gameController");
        game.mainPanel = new GameObject("mainPanel");
        game.menu = new GameObject("menu");
        game.options = new GameObject("options");
        game.optionsMain = new GameObject("optionsMain");
        game.controls = new GameObject("controls");
        game.controls1 = new GameObject("controls1");
        game.controls2 = new GameObject("controls2");
        game.musicSlider = Add<Slider>("musicSlider");
        game.sfxSlider = Add<Slider>("sfxSlider");
        // The listeners drop the new value and just call the controller's volume methods whenever
        // a slider changes.
        game.musicSlider.onValueChanged += v => game.changeMusicVolume();
        game.sfxSlider.onValueChanged += v => game.changeSFXVolume();
        return game;
    }

    // The player with its ground check, its arm and gun, and the gun's bullet spawn and bullet prefab.
    public static Rigidbody2D Player(Vector3 position, bool gun = true)
    {
        var body = Add<Rigidbody2D>("PlayerCharacter", position);
        GameObject go = body.gameObject;
        go.tag = "Player";
        go.AddComponent<BoxCollider2D>();
        go.AddComponent<Animator>();
        var player = go.AddComponent<playerCharacter>();
        player.groundCheck = new GameObject("groundCheck").transform;
        player.groundCheck.parent = go.transform;
        // Half a unit below the player's centre, at the bottom edge of a one-unit-tall body.
        player.groundCheck.localPosition = new Vector3(0, -0.5f);
        // Each mask has one bit set, at the index of the named layer.
        player.groundLayer = 1 << LayerMask.NameToLayer("ground");
        player.platformLayer = 1 << LayerMask.NameToLayer("platform");

        var arm = Add<gunAndArm>("arm");
        arm.transform.parent = go.transform;
        arm.gameObject.AddComponent<Animator>();
        arm.gameObject.AddComponent<SpriteRenderer>();
        // The character's SpriteRenderer sits on the player object, not on the arm.
        arm.charSr = go.AddComponent<SpriteRenderer>();
        // The gun flag goes to both the arm and the bullet spawn, so an unarmed player can neither
        // show the gun nor shoot.
        arm.isGun = gun;
        var spawn = Add<bulletSpawn>("bulletSpawn");
        spawn.transform.parent = arm.transform;
        spawn.arm = arm.gameObject;
        spawn.shoot = gun;

        spawn.bullet = Add<Rigidbody2D>("bullet");
        spawn.bullet.gravityScale = 0;
        spawn.bullet.tag = "bullet";
        spawn.bullet.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        spawn.bullet.GetComponent<BoxCollider2D>().isTrigger = true;
        spawn.bullet.gameObject.AddComponent<Animator>();
        spawn.bullet.gameObject.AddComponent<bullet>();
        // The bullet becomes a prefab for the spawn to copy. Fired copies are found by the name
        // "bullet(Clone)".
        Host.MakePrefab(spawn.bullet.gameObject);
        return body;
    }

    // A level's ground with the armed player standing on it, aiming to the right.
    public static Rigidbody2D ArmedPlayer()
    {
        // A fresh world with ground from x −20 to 20 and top at 0. The player stands at (0, 0.5)
        // with the mouse aimed along its height to x 20, and two frames let it settle.
        Host.Reset();
        LevelSounds();
        Ground(0, 0, 40);
        var player = Player(new Vector3(0, 0.5f));
        AimAt(new Vector3(20, 0.5f));
        Frames(2);
        return player;
    }

    // A solid block whose top is at top.
    public static BoxCollider2D Ground(float x, float top, float width, string layer = "ground")
    {
        // The centre is half a unit below top and the height is 1, so the upper face lies exactly
        // at top. Ground(0, 0, 40) spans x −20…20 and y −1…0. The object is named after its layer.
        var ground = Add<BoxCollider2D>(layer, new Vector3(x, top - 0.5f));
        ground.size = new Vector2(width, 1);
        ground.gameObject.layer = LayerMask.NameToLayer(layer);
        return ground;
    }

    public static meteor Meteor(Vector3 position)
    {
        var body = Add<Rigidbody2D>("meteor", position);
        // A meteor has no gravity and a trigger collider, so only its own script moves it. A box
        // keeps gravity and a solid collider.
        body.gravityScale = 0;
        body.tag = "interact";
        body.gameObject.AddComponent<CircleCollider2D>().isTrigger = true;
        body.gameObject.AddComponent<Animator>();
        return body.gameObject.AddComponent<meteor>();
    }

    public static box Box(Vector3 position)
    {
        var body = Add<Rigidbody2D>("box", position);
        body.tag = "interact";
        body.gameObject.AddComponent<BoxCollider2D>();
        body.gameObject.AddComponent<Animator>();
        return body.gameObject.AddComponent<box>();
    }

    // Points the mouse at a place in the world.
    public static void AimAt(Vector3 world) => Input.mousePosition = Camera.main.WorldToScreenPoint(world);

    /// <summary>
    /// Active panel names in a fixed order, so one string comparison checks the whole menu state.
    /// </summary>
    public static string Panels(gameController g) =>
        Active(g.mainPanel, g.menu, g.options, g.optionsMain, g.controls, g.controls1, g.controls2);
}
