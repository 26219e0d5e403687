/*
 * Drives a boss that moves back and forth and fires meteors until it has been hit three times.
 * Each frame Update calls shootMeteor, which counts down to a shot, runs a short wind-up delay and
 * then spawns a grey or black body. Update then calls move or moveUpDown, depending on levelSet3.
 * OnTriggerEnter2D raises phase on each hit by an "interact" object, shortening the interval
 * between shots and playing a random hit sound. At phase 3 Update stops firing and moving, and the
 * object is destroyed 0.7 seconds later.
 */
using UnityEngine;

public class boss : MonoBehaviour {

    public Rigidbody2D interObjectGrey;
    public Rigidbody2D interObjectBlack;
    public Transform spawnpoint;
    public float speed = 30;
    public float movSpeed = 5;
    public float blackshot = 2;
    public float delay = 0.06f;
    public float timeTillSpawn = 3; // before spawns
    /// <summary>
    /// Hit count; once it is 3, Update no longer fires or moves.
    /// </summary>
    public int phase;
    public bool levelSet3;

    Rigidbody2D copy;
    Rigidbody2D[] allRgbd;
    Animator anim;

    /// <summary>
    /// Starts at 1; with blackshot 2, shots 2, 4 and 6 spawn black and the odd-numbered shots spawn
    /// grey.
    /// </summary>
    float shotNum = 1;
    /// <summary>
    /// Upper bound for the random interval between shots; each of the first two hits divides it by
    /// 3.
    /// </summary>
    float spawnTimer;
    float delayTimer;
    AudioSource aud;

    private Rigidbody2D rgbd;
    private float direction;
    /// <summary>
    /// True while heading toward the positive bound; this stops flipDirection from running again on
    /// every frame that the boss stays past a bound.
    /// </summary>
    private bool right;

    private GameObject audHitSounds;
    private AudioSource explode;
    private AudioSource randHitSounds;

	// Use this for initialization
	void Start () {
        rgbd = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        aud = GameObject.Find("spit").GetComponent<AudioSource>();
        // Keeps the starting value, because timeTillSpawn itself is reused as the live countdown.
        spawnTimer = timeTillSpawn;
        delayTimer = delay;
        direction = 1;
        right = true;
        explode = GameObject.Find("explode").GetComponent<AudioSource>();
        audHitSounds = GameObject.Find("bossHit");
        // Picks one AudioSource on bossHit at random; Random.Range with int arguments excludes the
        // upper bound, so the index stays inside the array.
        randHitSounds = audHitSounds.GetComponents<AudioSource>()[Random.Range(0, audHitSounds.GetComponents<AudioSource>().Length)];
    }
	
	// Update is called once per frame
	void Update () {
        if (phase != 3) {
            shootMeteor();
            if (!levelSet3) {
                move();
            }
            else {
                moveUpDown();
            }
        }	
	}

    void shootMeteor() {

        // Once below zero, the countdown keeps falling while delay runs; only a spawned shot
        // resets it.
        timeTillSpawn -= Time.deltaTime;
        if (timeTillSpawn <= 0 && phase != 3) {

            anim.SetBool("fire", true);

            // The wind-up runs while the fire animation is on; with delay 0.06 at 60 fps, the shot
            // spawns on about the fourth frame after the countdown ends.
            delay -= Time.deltaTime;

            if (delay <= 0) {
                if (shotNum % blackshot != 0) {
                    anim.SetBool("isBlack", true);
                }
                else {
                    anim.SetBool("isBlack", false);
                }

                aud.Play();

                if (shotNum % blackshot != 0) {
                    copy = Instantiate(interObjectGrey, spawnpoint.position, spawnpoint.rotation);
                }
                else {
                    copy = Instantiate(interObjectBlack, spawnpoint.position, spawnpoint.rotation);
                }

                
                anim.SetBool("fire", false);
                // The next interval is random between spawnTimer/1.8 and spawnTimer; with
                // spawnTimer 3, that is about 1.67 to 3 seconds.
                timeTillSpawn = Random.Range(spawnTimer/1.8f, spawnTimer);
                delay = delayTimer;
                shotNum++;
            }
        }
        // Only the newest spawn is steered here, along its own down axis on every frame; earlier
        // spawns are no longer set.
        if (copy != null) {
            copy.velocity = -copy.transform.up * speed;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "interact") {
            // Phase rises by one per hit, so from a start of 0 the first hit lands in case 1.
            phase++;
            switch (phase) {
                case 0:
                    break;
                case 1:
                    speed++;
                    anim.SetInteger("phase", 1);
                    // With a start of 3 seconds, the upper bound becomes 1 after the first hit and
                    // about 0.33 after the second; a countdown already running is not shortened.
                    spawnTimer = spawnTimer / 3;
                    randHitSounds.Play();

                    // Plays the sound chosen earlier, then picks the sound for the next hit.
                    randHitSounds = audHitSounds.GetComponents<AudioSource>()[Random.Range(0, audHitSounds.GetComponents<AudioSource>().Length)];

                    break;
                case 2:
                    speed++;
                    anim.SetInteger("phase", 2);
                    spawnTimer = spawnTimer / 3;
                    randHitSounds.Play();

                    randHitSounds = audHitSounds.GetComponents<AudioSource>()[Random.Range(0, audHitSounds.GetComponents<AudioSource>().Length)];

                    break;
                case 3:
                    explode.Play();
                    // Freezes position and rotation, so the boss holds still for its final
                    // animation.
                    GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
                    anim.SetInteger("phase", 3);
                    // Delayed 0.7 seconds, leaving time for the phase 3 animation to play.
                    Destroy(gameObject, 0.7f);
                    break;
                default:
                    break;
            }
        }
    }

    void move() {
        // Velocity follows the local right axis; the sign of direction flips at x = 7 and x = -7.
        rgbd.velocity = direction * (transform.right) * movSpeed;
        if(transform.position.x >= 7 && right) {
            right = false;
            flipDirection();
        }
        else if (transform.position.x <= -7 && !right) {
            flipDirection();
            right = true;
        }
    }

    void moveUpDown() {
        // Velocity follows the local right axis as in move, but the bounds are checked on y,
        // turning at -2.8 and 3.3.
        rgbd.velocity = direction * (transform.right) * movSpeed;
        Debug.Log(rgbd.velocity);

        if (transform.position.y <= -2.8 && right) {
            right = false;
            flipDirection();
        }
        else if (transform.position.y >= 3.3 && !right) {
            flipDirection();
            right = true;
        }
    }
    
    float RandomTime() {
        return 0;
    }

    /// <summary>
    /// Toggles between 1 and -1; any other value becomes 1.
    /// </summary>
    void flipDirection() {
        if(direction == 1) {
            direction = -1;
        }
        else {
            direction = 1;
        }
    }
}
