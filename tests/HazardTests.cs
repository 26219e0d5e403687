/*
 * Plays a level with ground and a player and checks what hazards and kill zones do to it. The
 * constructor loads 1-1 through a builder that counts its runs in loads, so a restart shows as
 * loads going from 1 to 2.
 */
using UnityEngine;
using Xunit;

// Hazards, death and destroyObjects zones.
public class HazardTests
{
    Rigidbody2D player;
    int loads;

    public HazardTests()
    {
        Host.Reset();
        Play.Load("1-1", () =>
        {
            loads++;
            Play.Controller();
            Play.Ground(0, 0, 40);
            player = Play.Player(new Vector3(0, 0.5f));
        });
    }

    static AudioSource[] Sounds(string name) => GameObject.Find(name).GetComponents<AudioSource>();

    static Animator Anim(Component c) => c.GetComponent<Animator>();

    /// <summary>
    /// Walking right into the spikes freezes the player, sets isDead, leaves animDeath reading null
    /// and plays exactly one death sound. Death runs once: stopped sounds stay stopped and the
    /// player keeps its x. The player is gone by 0.6 seconds, and the level reloads within the next
    /// second.
    /// </summary>
    [Fact]
    public void HazardKillsThePlayerAndTheLevelRestarts()
    {
        var spikes = Play.Add<death>("spikes", new Vector3(3, 0.5f));
        spikes.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
        spikes.animDeath = new GameObject("deathAnimation");
        Input.SetAxis("Horizontal", 1);
        Play.Seconds(0.3f);

        Assert.Equal(RigidbodyConstraints2D.FreezeAll, player.constraints);
        Assert.True(player.GetComponent<Animator>().GetBool("isDead"));
        Assert.True(spikes.animDeath == null);
        Assert.Single(Sounds("death sounds"), s => s.isPlaying);
        Vector3 at = player.transform.position;
        foreach (AudioSource s in Sounds("death sounds")) s.Stop();
        Play.Frames(5);
        Assert.DoesNotContain(Sounds("death sounds"), s => s.isPlaying);
        Assert.Equal(at.x, player.transform.position.x, 3);

        Play.Seconds(0.3f);
        Assert.True(player == null);
        Assert.Equal(1, loads);
        Play.Seconds(1);
        Assert.Equal(2, loads);
    }

    /// <summary>
    /// An overlapping bullet leaves the destructible meteor whole. Within 1.2 seconds something
    /// else has hit it, disabling its collider and starting the destroy animation and sound. It is
    /// destroyed by 2.1 seconds, and the player five units away lives.
    /// </summary>
    [Fact]
    public void DestructibleHazardBreaksOnAnythingButABullet()
    {
        var m = Play.Meteor(new Vector3(-5, 3));
        m.gameObject.AddComponent<death>().destrucatable = true;
        var shot = Play.Add<BoxCollider2D>("shot", new Vector3(-5, 3));
        shot.isTrigger = true;
        shot.tag = "bullet";
        Play.Frames(5);
        Assert.True(m.GetComponent<Collider2D>().enabled);

        Play.Seconds(1.2f);
        Assert.False(m.GetComponent<Collider2D>().enabled);
        Assert.True(Anim(m).GetBool("destroy"));
        Assert.True(GameObject.Find("meteor sound").GetComponent<AudioSource>().isPlaying);
        Play.Seconds(0.9f);
        Assert.True(m == null);
        Assert.True(player);
    }

    [Fact]
    public void FallingIntoADestroyZoneRestartsTheLevel()
    {
        var zone = Play.Add<destroyObjects>("zone", new Vector3(30, -5));
        zone.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(20, 1);
        zone.GetComponent<BoxCollider2D>().isTrigger = true;
        player.transform.position = new Vector3(30, 0.5f);
        // The player placed above the zone is removed within 1.5 seconds.
        Play.Seconds(1.5f);
        Assert.True(player == null);
        Play.Seconds(1);
        Assert.Equal(2, loads);
    }
}
