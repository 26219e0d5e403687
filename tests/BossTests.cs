/*
 * Plays the boss level's cannons and boss through simulated frames and checks their shot timing,
 * colours, velocities, phases and the end-of-fight sequence. Each test resets the host and
 * rebuilds the level's sounds and player. Cannons and the boss are built from helpers that attach
 * shot prefabs and spawn points. Next runs frames until a shot clone appears, times it and
 * destroys it, so consecutive calls measure the gap between shots. Hit puts a tagged trigger on
 * the boss for one frame, and each call raises the phase by one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Cannons and the boss fight.
public class BossTests
{
    public BossTests()
    {
        Host.Reset();
        Level();
    }

    // The sounds and player that the boss level's scripts look up.
    static void Level()
    {
        Play.Sound("canonFireSounds");
        Play.Sound("spit");
        Play.Sound("explode");
        // Three sources for the hit sound; the fight test needs only one of them playing.
        Play.Sound("bossHit", 3);
        // Zero gravity keeps the player where it is placed.
        Play.Add<Rigidbody2D>("PlayerCharacter").gravityScale = 0;
    }

    static Rigidbody2D Shot(string name)
    {
        var shot = Play.Add<Rigidbody2D>(name);
        // Without gravity, a shot's velocity still equals the speed it was fired with when the
        // test reads it.
        shot.gravityScale = 0;
        // Fired copies are found by this name plus (Clone), the name Unity gives instantiated
        // objects.
        Host.MakePrefab(shot.gameObject);
        return shot;
    }

    static Transform SpawnPoint(Component owner, float y)
    {
        var spawn = new GameObject("spawnpoint").transform;
        spawn.parent = owner.transform;
        spawn.localPosition = new Vector3(0, y);
        return spawn;
    }

    static greyCannon Cannon(string name, float blackshot)
    {
        var cannon = Play.Add<greyCannon>(name);
        cannon.gameObject.AddComponent<Animator>();
        // One unit above the cannon, where the tests expect its shots to appear.
        cannon.spawnpoint = SpawnPoint(cannon, 1);
        cannon.interObjectGrey = Shot(name + "Grey");
        cannon.interObjectBlack = Shot(name + "Black");
        // The tests expect 0 to fire only grey, -1 only black, and 3 to give Grey, Grey, Black,
        // Grey.
        cannon.blackshot = blackshot;
        cannon.timeTillSpawn = 1;
        return cannon;
    }

    static boss Boss(Vector3 position)
    {
        var b = Play.Add<boss>("boss", position);
        b.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        // A 2 by 2 trigger that the collider from Hit overlaps.
        b.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        b.GetComponent<BoxCollider2D>().isTrigger = true;
        b.gameObject.AddComponent<Animator>();
        // Below the boss, the side its shots leave from.
        b.spawnpoint = SpawnPoint(b, -1.5f);
        b.interObjectGrey = Shot("bossGrey");
        b.interObjectBlack = Shot("bossBlack");
        b.timeTillSpawn = 1;
        return b;
    }

    // Runs frames until one of the named shots appears; it is gone after the next frame.
    static (GameObject shot, float seconds) Next(params string[] names)
    {
        float start = Time.time;
        GameObject shot = null;
        // The cap is ten seconds of game time, so a cannon that has stopped gives a null shot
        // instead of looping forever.
        while (shot == null && Time.time - start < 10)
        {
            Play.Frames(1);
            shot = names.Select(GameObject.Find).FirstOrDefault(s => s != null);
        }
        // Destroying the shot makes the next call wait for a new clone rather than find this one
        // again.
        Object.Destroy(shot);
        return (shot, Time.time - start);
    }

    static void Hit(boss b)
    {
        // Tagged interact and placed on the boss, so it overlaps the boss's trigger.
        var hit = Play.Add<BoxCollider2D>("hit", b.transform.position);
        hit.isTrigger = true;
        hit.tag = "interact";
        Play.Frames(1);
        // Removed after one frame, so each call counts as a single hit.
        Object.Destroy(hit.gameObject);
    }

    /// <summary>
    /// With timeTillSpawn 1, the fire flag turns on between 0.9 and 1.02 seconds. The grey shot
    /// follows 0.02 to 0.1 seconds later with the fire sound, at y 1 and 30 units per second
    /// upward, and the flag drops. The black shot comes about a second after that.
    /// </summary>
    [Fact]
    public void CannonFiresGreyThenBlackAlongUp()
    {
        var cannon = Cannon("cannon", 2);
        cannon.gameObject.AddComponent<reverseFire>().reverse = true;
        var anim = cannon.GetComponent<Animator>();
        Play.Seconds(0.9f);
        Assert.False(anim.GetBool("fire"));
        Assert.True(anim.GetBool("reverse"));
        Play.Seconds(0.12f);
        Assert.True(anim.GetBool("fire"));
        Assert.Null(GameObject.Find("cannonGrey(Clone)"));

        var (shot, seconds) = Next("cannonGrey(Clone)", "cannonBlack(Clone)");
        Assert.Equal("cannonGrey(Clone)", shot.name);
        Assert.True(GameObject.Find("canonFireSounds").GetComponent<AudioSource>().isPlaying);
        Assert.InRange(seconds, 0.02f, 0.1f);
        Assert.Equal(1, shot.transform.position.y, 3);
        Assert.Equal(30, shot.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.False(anim.GetBool("fire"));
        (shot, seconds) = Next("cannonGrey(Clone)", "cannonBlack(Clone)");
        Assert.Equal("cannonBlack(Clone)", shot.name);
        Assert.InRange(seconds, 1.04f, 1.1f);
    }

    [Fact]
    public void CannonsFireOnlyGreyOrOnlyBlack()
    {
        Cannon("grey", 0);
        var black = Cannon("black", -1);
        Play.Frames(1);
        // The black-only cannon shows black from its first frame.
        Assert.True(black.GetComponent<Animator>().GetBool("isBlack"));
        for (int i = 0; i < 3; i++)
        {
            Assert.Equal("greyGrey(Clone)", Next("greyGrey(Clone)", "greyBlack(Clone)").shot.name);
            Assert.Equal("blackBlack(Clone)", Next("blackGrey(Clone)", "blackBlack(Clone)").shot.name);
        }
    }

    [Fact]
    public void CannonShowsTheColourOfItsNextShot()
    {
        var anim = Cannon("cannon", 3).GetComponent<Animator>();
        // Before each shot, isBlack already shows the colour that shot will have.
        foreach (string colour in new[] { "Grey", "Grey", "Black", "Grey" })
        {
            Assert.Equal(colour == "Black", anim.GetBool("isBlack"));
            Assert.Equal("cannon" + colour + "(Clone)", Next("cannonGrey(Clone)", "cannonBlack(Clone)").shot.name);
        }
    }

    /// <summary>
    /// The phase reaches 2 in steps a frame apart. The first shot keeps its 3 second wait, then the
    /// gaps fall to about 2–3 and then 0.85–1.45 seconds. Destroying the boss stops firing and
    /// leaves both fire flags false.
    /// </summary>
    [Fact]
    public void RandomIntervalsShrinkPerBossPhaseAndStopWithTheBoss()
    {
        var b = Boss(new Vector3(0, 5));
        b.timeTillSpawn = 100;
        var cannon = Cannon("cannon", 0);
        cannon.random = cannon.bossLevel = true;
        cannon.timeTillSpawn = 3;
        Play.Frames(1);
        b.GetComponent<Animator>().SetInteger("phase", 1);
        Play.Frames(1);
        b.GetComponent<Animator>().SetInteger("phase", 2);

        Assert.InRange(Next("cannonGrey(Clone)").seconds, 2.9f, 3.1f);
        Assert.InRange(Next("cannonGrey(Clone)").seconds, 2, 3.1f);
        Assert.InRange(Next("cannonGrey(Clone)").seconds, 0.85f, 1.45f);

        Object.Destroy(b.gameObject);
        Assert.Null(Next("cannonGrey(Clone)").shot);
        Assert.False(cannon.fire);
        Assert.False(cannon.GetComponent<Animator>().GetBool("fire"));
    }

    /// <summary>
    /// Each hit raises the phase and the speed by one from 30, and the third freezes the boss and
    /// plays the explosion. Counted from then, the boss is gone between 0.6 and 0.8 seconds and the
    /// fire object has moved by 1.4. The fade flag turns on between 1.4 and 1.9, and credits loads
    /// between 5.7 and 5.9.
    /// </summary>
    [Fact]
    public void BossFightPlaysOutToTheNextScene()
    {
        var b = Boss(new Vector3(0, 3));
        var fade = Play.Add<fadeout>("fade");
        fade.gameObject.AddComponent<Animator>();
        fade.delayFade = 1;
        fade.nextScene = "credits";
        var fire = Play.Add<phase1TestingComplete>("fire");
        fire.delay = 0.5f;

        var (shot, _) = Next("bossGrey(Clone)");
        Assert.Equal(-30, shot.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(GameObject.Find("spit").GetComponent<AudioSource>().isPlaying);

        Hit(b);
        Assert.Equal(1, b.phase);
        Assert.Equal(31, b.speed);
        Assert.Contains(GameObject.Find("bossHit").GetComponents<AudioSource>(), s => s.isPlaying);
        Hit(b);
        Assert.Equal(2, b.GetComponent<Animator>().GetInteger("phase"));
        Assert.Equal(32, b.speed);
        Hit(b);
        Assert.Equal(3, b.GetComponent<Animator>().GetInteger("phase"));
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, b.GetComponent<Rigidbody2D>().constraints);
        Assert.True(GameObject.Find("explode").GetComponent<AudioSource>().isPlaying);

        Play.Seconds(0.6f);
        // A Unity object converts to true while it exists.
        Assert.True(b);
        Assert.Equal(0, fire.transform.position.x);
        Play.Seconds(0.2f);
        Assert.True(b == null);
        Play.Seconds(0.6f);
        Assert.True(fire.transform.position.x >= 1);
        Assert.False(fade.GetComponent<Animator>().GetBool("fade"));
        Play.Seconds(0.5f);
        Assert.True(fade.GetComponent<Animator>().GetBool("fade"));
        Play.Seconds(3.8f);
        Assert.Equal("", Play.Scene);
        Play.Seconds(0.2f);
        Assert.Equal("credits", Play.Scene);
    }

    /// <summary>
    /// Shots alternate grey then black. In phase 0 the gap is 0.6 to 1.1 seconds; after two hits it
    /// is 0.06 to 0.25 seconds.
    /// </summary>
    [Fact]
    public void BossAlternatesShotsAndFiresFasterPerPhase()
    {
        var b = Boss(new Vector3(0, 3));
        Assert.Equal("bossGrey(Clone)", Next("bossGrey(Clone)", "bossBlack(Clone)").shot.name);
        var (shot, seconds) = Next("bossGrey(Clone)", "bossBlack(Clone)");
        Assert.Equal("bossBlack(Clone)", shot.name);
        Assert.InRange(seconds, 0.6f, 1.1f);

        Hit(b);
        Hit(b);
        // One shot is skipped before the gap is timed.
        Next("bossGrey(Clone)", "bossBlack(Clone)");
        Assert.InRange(Next("bossGrey(Clone)", "bossBlack(Clone)").seconds, 0.06f, 0.25f);
    }

    /// <summary>
    /// At 5 units per second, the boss starting at x 6 goes right and has turned back left by 0.3
    /// seconds, then turns again at the left bound. With levelSet3 and a -90 degree turn it moves
    /// along y: down from 0, back up by 0.7 seconds, and down again near y 3 by 2 seconds.
    /// </summary>
    [Fact]
    public void BossTurnsAtItsBounds()
    {
        var b = Boss(new Vector3(6, 3));
        b.timeTillSpawn = 100;
        var body = b.GetComponent<Rigidbody2D>();
        Play.Seconds(0.3f);
        Assert.Equal(-5, body.velocity.x, 3);
        Assert.InRange(b.transform.position.x, 6.5f, 7.2f);
        Play.Seconds(3);
        Assert.Equal(5, body.velocity.x, 3);
        Assert.InRange(b.transform.position.x, -7.2f, -6);

        Object.Destroy(b.gameObject);
        b = Boss(new Vector3(0, 0));
        b.levelSet3 = true;
        b.timeTillSpawn = 100;
        b.transform.rotation = Quaternion.AngleAxis(-90, Vector3.forward);
        body = b.GetComponent<Rigidbody2D>();
        Play.Seconds(0.7f);
        Assert.Equal(5, body.velocity.y, 3);
        Assert.InRange(b.transform.position.y, -3, -2);
        Play.Seconds(1.3f);
        Assert.Equal(-5, body.velocity.y, 3);
        Assert.InRange(b.transform.position.y, 3, 3.4f);
    }

    /// <summary>
    /// In scene 1-10, F7 with F8 toggles the player's gravity between 1 and 0, F2 with F3 loads the
    /// next scene, and F2 with F1 loads the main menu.
    /// </summary>
    [Fact]
    public void FadeoutDebugKeys()
    {
        Play.Load("1-10", () =>
        {
            Level();
            Boss(new Vector3(0, 3)).timeTillSpawn = 100;
            var fade = Play.Add<fadeout>("fade");
            fade.gameObject.AddComponent<Animator>();
            fade.nextScene = "credits";
        });
        Play.Frames(1);
        var player = GameObject.Find("PlayerCharacter").GetComponent<Rigidbody2D>();
        player.gravityScale = 0.5f;
        Play.Tap(KeyCode.F7, KeyCode.F8);
        Assert.Equal(1, player.gravityScale);
        Play.Tap(KeyCode.F7, KeyCode.F8);
        Assert.Equal(0, player.gravityScale);
        Play.Tap(KeyCode.F2, KeyCode.F3);
        Assert.Equal("credits", Play.Scene);
        // Reloads 1-10 so the last key pair starts from a fresh level.
        UnityEngine.SceneManagement.SceneManager.LoadScene("1-10");
        Play.Frames(2);
        Play.Tap(KeyCode.F2, KeyCode.F1);
        Assert.Equal("Main menu", Play.Scene);
    }
}
