/*
 * Bullet colours and how meteors and boxes react to them. Each test starts from ArmedPlayer, with
 * the player at (0, 0.5) aiming right. Shoot picks a colour with a number key, then clicks in a
 * later frame: Alpha1 gives red, Alpha2 blue and Alpha3 yellow. A hit sets the target's colour
 * flags and records the player as the source for yellow pushes.
 */
using UnityEngine;
using Xunit;

// Shooting colour, meteors and boxes.
public class ShootingTests
{
    Rigidbody2D player;

    public ShootingTests()
    {
        player = Play.ArmedPlayer();
    }

    static Animator Anim(Component c) => c.GetComponent<Animator>();

    void Shoot(KeyCode colour)
    {
        Play.Tap(colour);
        Play.Tap(KeyCode.Mouse0);
    }

    [Fact]
    public void ClickFiresABulletThatTogglesTheGunColour()
    {
        // Gravity is off so the box stays in the bullet's path at height 1.5.
        var target = Play.Box(new Vector3(9, 1.5f));
        target.GetComponent<Rigidbody2D>().gravityScale = 0;
        Shoot(KeyCode.Alpha2);

        var shot = GameObject.Find("bullet(Clone)");
        // The shot starts at x 3 moving at 30 units per second, so within 0.3 s it covers the 6
        // units to the box at x 9.
        Assert.Equal(3, shot.transform.position.x, 3);
        Assert.Equal(1.5f, shot.transform.position.y, 3);
        Assert.Equal(30, shot.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(1, Anim(shot.transform).GetInteger("colour"));
        Assert.Contains(GameObject.Find("bulletSounds").GetComponents<AudioSource>(), s => s.isPlaying);

        Play.Seconds(0.3f);
        Assert.True(shot == null);
        Assert.True(Anim(target).GetBool("isBlue"));
        Assert.False(Anim(target).GetBool("isRed"));
        // Even a blue hit records the shooter, ready for a later yellow hit.
        Assert.Equal(player.transform, target.sourceForYellow);
    }

    [Fact]
    public void SameColourTwiceClearsItAndOtherTriggersJustEndTheShot()
    {
        var target = Play.Meteor(new Vector3(9, 1.5f));
        // With speedVal at 0 the meteor holds still as a target.
        target.speedVal = 0;
        Shoot(KeyCode.Alpha3);
        Play.Seconds(0.3f);
        Assert.True(Anim(target).GetBool("isYellow"));
        Assert.Equal(player.transform, target.sourceForYellow);
        // A second yellow hit on a yellow target clears the colour instead of keeping it.
        Shoot(KeyCode.Alpha3);
        Play.Seconds(0.3f);
        Assert.False(Anim(target).GetBool("isYellow"));

        Object.Destroy(target.gameObject);
        // A solid block with y 1…2 at x 9 ends the shot without being destroyed. Unity's bool
        // conversion confirms it still exists.
        var wall = Play.Ground(9, 2, 1);
        Shoot(KeyCode.Alpha1);
        Play.Seconds(0.3f);
        Assert.Null(GameObject.Find("bullet(Clone)"));
        Assert.True(wall);
    }

    [Fact]
    public void MeteorFallsUntilShotRedThenRises()
    {
        var m = Play.Meteor(new Vector3(9, 1.9f));
        Play.Frames(2);
        // An uncoloured meteor falls at 2 units per second, and red makes it rise at the same
        // speed.
        Assert.Equal(-2, m.GetComponent<Rigidbody2D>().velocity.y, 3);
        Shoot(KeyCode.Alpha1);
        Play.Seconds(0.3f);
        Assert.True(Anim(m).GetBool("isRed"));
        Assert.Equal(2, m.GetComponent<Rigidbody2D>().velocity.y, 3);
    }

    [Fact]
    public void MeteorColourRules()
    {
        var m = Play.Meteor(new Vector3(-9, 8));
        m.sourceForYellow = player.transform;
        var body = m.GetComponent<Rigidbody2D>();
        Anim(m).SetBool("isBlue", true);
        Play.Frames(2);
        // Blue cuts the fall to 2/12 of normal, about −0.167.
        Assert.Equal(-2f / 12, body.velocity.y, 3);

        Anim(m).SetBool("isBlue", false);
        Anim(m).SetBool("isYellow", true);
        Play.Seconds(0.5f);
        // The meteor sits to the left of the player, so yellow pushes it further left at 2 units
        // per second: from x −9 to about −10 in half a second.
        Assert.Equal(-2, body.velocity.x, 3);
        Assert.Equal(-10, m.transform.position.x, 1);

        // Once the destroy flag is set, the meteor stays where it is.
        Anim(m).SetBool("destroy", true);
        Play.Frames(1);
        Vector3 at = m.transform.position;
        Play.Seconds(0.5f);
        Assert.Equal(at.x, m.transform.position.x, 3);
        Assert.Equal(at.y, m.transform.position.y, 3);
    }

    [Fact]
    public void BoxFallsUnlessRed()
    {
        var plain = Play.Box(new Vector3(-5, 5));
        var red = Play.Box(new Vector3(-8, 5));
        // Red comes from an added isRed component here. Red rises at 2 against gravity, blue falls
        // at half the plain box's speed, and the plain box lands with centre at 0.5.
        red.gameObject.AddComponent<isRed>();
        var blue = Play.Box(new Vector3(-11, 5));
        blue.isBlue = true;
        Play.Seconds(0.5f);
        Assert.True(plain.GetComponent<Rigidbody2D>().velocity.y < -4);
        Assert.Equal(plain.GetComponent<Rigidbody2D>().velocity.y / 2, blue.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Equal(2, red.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(red.transform.position.y > 5.8f);

        Play.Seconds(1);
        Assert.Equal(0.5f, plain.transform.position.y, 3);
    }

    [Fact]
    public void BoxBlueSlowsAndYellowPushesAwayFromTheShooter()
    {
        var b = Play.Box(new Vector3(5, 5));
        // Red and blue together rise at 1, which is red's 2 halved. Red and blue are set through
        // fields here, while yellow later comes from the animator flag.
        b.isRed = b.isBlue = true;
        b.sourceForYellow = player.transform;
        var yellow = Play.Box(new Vector3(-5, 5));
        yellow.isYellow = true;
        yellow.sourceForYellow = player.transform;
        Play.Frames(2);
        Assert.Equal(1, b.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.Equal(-2, yellow.GetComponent<Rigidbody2D>().velocity.x, 3);

        Anim(b).SetBool("isYellow", true);
        Play.Seconds(0.5f);
        // The box is right of the shooter, so yellow pushes it right at 1, again halved by blue.
        Assert.Equal(1, b.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.True(b.transform.position.x > 5.4f);
    }
}
