/*
 * Movement, jumping, flying, platforms, the gun pickup and level keys, each test on ground
 * spanning x −20…20 with top 0. The constructor puts an unarmed player at (0, 1), and tests drive
 * input axes and keys, then check position, velocity and animator flags. A grounded player's
 * centre rests at y 0.5, half its one-unit height above the ground.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Movement, the gun pickup, and the level end and debug keys.
public class PlayerTests
{
    Rigidbody2D player;

    public PlayerTests()
    {
        Host.Reset();
        Play.LevelSounds();
        Play.Ground(0, 0, 40);
        // Unarmed, so the pickup test can see the gun being switched on.
        player = Play.Player(new Vector3(0, 1), gun: false);
    }

    Animator Anim => player.GetComponent<Animator>();

    [Fact]
    public void WalksAndJumpsOnTheGround()
    {
        Play.Seconds(0.5f);
        Assert.Equal(0.5f, player.transform.position.y, 3);
        Assert.True(Anim.GetBool("isGrounded"));

        Input.SetAxis("Horizontal", 1);
        Play.Seconds(0.5f);
        // About 5 units in half a second means walking at 10 units per second.
        Assert.Equal(5, player.transform.position.x, 1);
        Assert.True(Anim.GetBool("isWalking"));

        Input.SetAxis("Horizontal", 0);
        Play.Tap(KeyCode.Space);
        Play.Seconds(0.2f);
        Assert.True(player.transform.position.y > 1.2f);
        Assert.False(Anim.GetBool("isWalking"));
        Play.Seconds(1.5f);
        Assert.Equal(0.5f, player.transform.position.y, 3);
    }

    [Fact]
    public void JumpsOnlyWhenGroundedAndNotAgainWithinAThirdOfASecond()
    {
        Play.Seconds(0.5f);
        // A jump gives an upward speed between 5 and 6.1. The Space tap one frame later must not
        // add to it.
        Play.Tap(KeyCode.W);
        Play.Tap(KeyCode.Space);
        Assert.InRange(player.velocity.y, 5, 6.1f);

        Play.Seconds(0.2f);
        float rising = player.velocity.y;
        // At 0.2 s the player is airborne, so W has no effect and only gravity lowers the speed.
        Play.Tap(KeyCode.W);
        Assert.True(player.velocity.y < rising);

        Play.Seconds(1);
        Play.Tap(KeyCode.W);
        Assert.InRange(player.velocity.y, 5, 6.1f);
    }

    [Fact]
    public void FliesWhenGravityIsNotOne()
    {
        // Any gravity scale other than 1 switches to flying. A vertical axis of 1 for half a
        // second lifts the player from 1 to 6, which is 10 units per second.
        player.gravityScale = 0;
        Input.SetAxis("Vertical", 1);
        Play.Seconds(0.5f);
        Assert.Equal(6, player.transform.position.y, 1);
    }

    [Fact]
    public void RidesAMovingPlatform()
    {
        // A four-wide platform with top 5 at x 20, moving right at 2 units per second. After one
        // second both it and the player on it sit at x 22, and the player stays at y 5.5.
        var platform = Play.Ground(20, 5, 4, "platform").gameObject.AddComponent<Rigidbody2D>();
        platform.gravityScale = 0;
        platform.velocity = new Vector2(2, 0);
        player.transform.position = new Vector3(20, 5.5f);
        Play.Seconds(1);
        Assert.Equal(22, platform.transform.position.x, 1);
        Assert.Equal(22, player.transform.position.x, 1);
        Assert.Equal(5.5f, player.transform.position.y, 2);
    }

    [Fact]
    public void PickingUpTheGunEnablesShooting()
    {
        var pickup = Play.Add<gunPickup>("gunPickup", new Vector3(3, 0.5f));
        pickup.newHighestGun = 1;
        pickup.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        var arm = player.GetComponentInChildren<gunAndArm>();
        arm.highestGun = 0;
        Input.SetAxis("Horizontal", 1);
        Play.Seconds(0.5f);

        // Unity's equality treats a destroyed object as null, so this checks that the pickup was
        // removed on contact.
        Assert.True(pickup == null);
        Assert.True(arm.isGun);
        Assert.Equal(1, arm.highestGun);
        Assert.True(player.GetComponentInChildren<bulletSpawn>().shoot);
        Assert.True(GameObject.Find("changeGunSounds").GetComponent<AudioSource>().isPlaying);
        Assert.True(arm.GetComponent<Animator>().GetBool("isGun"));
    }

    [Fact]
    public void EndTriggerLoadsTheNextLevel()
    {
        var end = Play.Add<endtrigger>("end", new Vector3(3, 0.5f));
        end.nextLevel = "1-2";
        end.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        Input.SetAxis("Horizontal", 1);
        Play.Seconds(0.5f);
        Assert.Equal("1-2", Play.Scene);
    }

    [Fact]
    public void DebugKeysSkipLeaveAndToggleGravity()
    {
        Play.Load("1-1", () =>
        {
            Play.LevelSounds();
            player = Play.Player(default);
            Play.Add<endtrigger>("end", new Vector3(30, 0)).nextLevel = "1-2";
        });
        Play.Frames(1);
        // F7 and F8 held together flip gravityScale to 0 and back. F3 alone leaves the scene
        // unchanged.
        Play.Tap(KeyCode.F7, KeyCode.F8);
        Assert.Equal(0, player.gravityScale);
        Play.Tap(KeyCode.F7, KeyCode.F8);
        Assert.Equal(1, player.gravityScale);
        Play.Tap(KeyCode.F3);
        Assert.Equal("1-1", Play.Scene);

        // F2 with F3 jumps to the next level named by the end trigger, and F2 with F1 goes to the
        // main menu.
        Play.Tap(KeyCode.F2, KeyCode.F3);
        Assert.Equal("1-2", Play.Scene);
        SceneManager.LoadScene("1-1");
        Play.Frames(2);
        Play.Tap(KeyCode.F2, KeyCode.F1);
        Assert.Equal("Main menu", Play.Scene);
    }
}
