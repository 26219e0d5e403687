/*
 * Checks the player's gun arm and the crosshair by driving input and frames, then reading the
 * arm's rotation, sprite flips, child offsets, animator colour and the gun-change sound. Aim
 * places the mouse relative to the arm and runs one frame so the arm's per-frame code sees it.
 */
using UnityEngine;
using Xunit;

// Aim and gun colour, and the crosshair.
public class AimTests
{
    Rigidbody2D player;
    gunAndArm arm;
    AudioSource sound;

    public AimTests()
    {
        player = Play.ArmedPlayer();
        arm = player.GetComponentInChildren<gunAndArm>();
        sound = GameObject.Find("changeGunSounds").GetComponent<AudioSource>();
    }

    /// <summary>
    /// Colour index that the arm writes to its animator; it starts at 0.
    /// </summary>
    int Colour => arm.GetComponent<Animator>().GetInteger("colour");

    void Aim(float dx, float dy)
    {
        Play.AimAt(arm.transform.position + new Vector3(dx, dy));
        Play.Frames(1);
    }

    [Fact]
    public void ArmFollowsTheMouseAndFlipsTheBody()
    {
        var body = player.GetComponent<SpriteRenderer>();
        Aim(1, 1);
        // Aiming at (1, 1) turns the arm 45 degrees, and a quaternion's z is sin(45° / 2) ≈
        // 0.3827.
        Assert.Equal(0.3827f, arm.transform.rotation.z, 3);
        Assert.False(arm.GetComponent<SpriteRenderer>().flipY);
        Assert.Equal(-1, arm.transform.localPosition.x);
        Assert.Equal(1, arm.transform.GetChild(0).localPosition.y);

        // About 169 degrees gives z = sin(84.3°) ≈ 0.995. Aiming left flips both sprites and swaps
        // the arm and its child to mirrored offsets.
        Aim(-1, 0.2f);
        Assert.True(arm.transform.rotation.z > 0.7f);
        Assert.True(arm.GetComponent<SpriteRenderer>().flipY);
        Assert.True(body.flipX);
        Assert.Equal(1, arm.transform.localPosition.x);
        Assert.Equal(-1, arm.transform.GetChild(0).localPosition.y);

        Aim(1, -0.2f);
        Assert.False(body.flipX);
        Assert.False(arm.GetComponent<SpriteRenderer>().flipY);
    }

    [Fact]
    public void KeysAndRightClickChooseUnlockedColoursWithASound()
    {
        // With highestGun 1 only colours 0 and 1 are open, so the key for colour 2 changes nothing
        // and plays no sound.
        arm.highestGun = 1;
        Play.Tap(KeyCode.Alpha3);
        Assert.Equal(0, Colour);
        Assert.False(sound.isPlaying);
        Play.Tap(KeyCode.Alpha2);
        Assert.Equal(1, Colour);
        Assert.True(sound.isPlaying);
        Play.Tap(KeyCode.Mouse3);
        Assert.Equal(0, Colour);
        Play.Tap(KeyCode.Mouse4);
        Assert.Equal(1, Colour);
        // Right click alternates between the open colours.
        Play.Tap(KeyCode.Mouse1);
        Assert.Equal(0, Colour);
        Play.Tap(KeyCode.Mouse1);
        Assert.Equal(1, Colour);

        arm.highestGun = 2;
        Play.Tap(KeyCode.Mouse2);
        Assert.Equal(2, Colour);
        Play.Tap(KeyCode.Alpha1);
        Assert.Equal(0, Colour);
    }

    [Fact]
    public void NothingWhilePausedOrWithoutAGun()
    {
        // While paused, aiming, colour keys and firing all do nothing, so no bullet clone exists.
        Time.timeScale = 0;
        Aim(-1, 0);
        Play.Tap(KeyCode.Alpha2);
        Play.Tap(KeyCode.Mouse0);
        Assert.Equal(0, arm.transform.rotation.z, 3);
        Assert.Equal(0, Colour);
        Assert.False(sound.isPlaying);
        Assert.Null(GameObject.Find("bullet(Clone)"));

        Time.timeScale = 1;
        arm.isGun = false;
        Play.Tap(KeyCode.Alpha2);
        Play.Tap(KeyCode.Mouse1);
        Assert.Equal(0, Colour);
        Assert.False(sound.isPlaying);
        Assert.False(arm.GetComponent<Animator>().GetBool("isGun"));
    }

    [Fact]
    public void CrosshairDrawsAtTheMouseUnlessPaused()
    {
        var cross = Play.Add<crosshairs>("crosshairs");
        cross.crosshairImage = new Texture2D(100, 100);
        Input.mousePosition = new Vector3(500, 300);
        Play.Frames(1);
        var (rect, image) = Assert.Single(GUI.drawn);
        Assert.Same(cross.crosshairImage, image);
        // The 20 by 20 square is centred on the mouse, 500 − 10 = 490 across. GUI rectangles count
        // y from the top, so y is not 300 − 10.
        Assert.Equal((490f, 770f, 20f, 20f), (rect.x, rect.y, rect.width, rect.height));
        Assert.False(Cursor.visible);

        // Pausing stops the drawing and shows the system cursor.
        Time.timeScale = 0;
        Play.Frames(1);
        Assert.Empty(GUI.drawn);
        Assert.True(Cursor.visible);
    }
}
