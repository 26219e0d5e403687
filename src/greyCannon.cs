/*
 * Fires grey and black bodies from a spawn point on a timer, with the mix set by blackshot: -1 for
 * only black, 0 for only grey, or n for every nth shot black. While fire is true, the countdown
 * runs, then a short wind-up with the fire animation on. One body is then spawned and pushed along
 * its up axis. With random set, each interval is drawn between originalTime/1.5 and originalTime.
 * When a boss exists, each change in its animator phase shortens originalTime. On a boss level,
 * firing stops once the boss is gone.
 */
using UnityEngine;

public class greyCannon : MonoBehaviour {

    public Rigidbody2D interObjectGrey;
    public Rigidbody2D interObjectBlack;
    public Transform spawnpoint;

    public float speed = 30;
    public float blackshot = 2;
    public float delay = 0.06f;
    public float timeTillSpawn = 3; // before spawns
    /// <summary>
    /// When set, intervals are random; otherwise every interval equals the starting timeTillSpawn.
    /// </summary>
    public bool random;
    public bool bossLevel;

    Rigidbody2D copy;
    Animator anim;

    public bool fire = true;

    float shotNum = 1;
    float spawnTimer;
    float delayTimer;
    /// <summary>
    /// Base for random intervals; it is set only when random is true and stays 0 otherwise.
    /// </summary>
    float originalTime;
    AudioSource aud;
    Animator boss;
    int phase;

	void Start () {
        anim = GetComponent<Animator>();

        if (!random) {
            spawnTimer = timeTillSpawn;
        }
        else {
            // With timeTillSpawn 3, the first reused interval is between 2 and 3 seconds; the very
            // first shot still waits the full timeTillSpawn.
            spawnTimer = Random.Range(timeTillSpawn/1.5f, timeTillSpawn);
            originalTime = timeTillSpawn;
        }
        
        delayTimer = delay;
        aud = GameObject.Find("canonFireSounds").GetComponent<AudioSource>();

        if (GameObject.Find("boss") != null) {
            boss = GameObject.Find("boss").GetComponent<Animator>();
            // Records the starting phase, so Update reacts only to later changes.
            phase = boss.GetInteger("phase");
        }

        // Shows black from the start for a black-only cannon.
        if(blackshot == -1) {
            anim.SetBool("isBlack", true);
        }
    }

    // Update is called once per frame
    void Update () {

        if (fire) {
            Debug.Log("asdf");

            if (GameObject.Find("boss") != null) {
                if (phase != boss.GetInteger("phase")) {
                    // Each phase change divides the base by 1.5: 3 becomes 2, then about 1.33.
                    originalTime = originalTime / 1.5f;
                    phase = boss.GetInteger("phase");
                }
            }
            else if(bossLevel){
                fire = false;
            }

            // As with the boss, the countdown keeps falling below zero until a shot resets it.
            timeTillSpawn -= Time.deltaTime;
            if (timeTillSpawn <= 0) {

                anim.SetBool("fire", true);

                delay -= Time.deltaTime;
                
                if (delay <= 0)
                {
                    // high blackshot number means mainly grey, 0 means only grey, -1 means only black
                    
                    // only black
                    if (blackshot == -1) {
                        anim.SetBool("isBlack", true);
                        copy = Instantiate(interObjectBlack, spawnpoint.position, spawnpoint.rotation);
                        anim.SetBool("fire", false);
                        // Resets to the interval drawn on the previous shot.
                        timeTillSpawn = spawnTimer;
                        delay = delayTimer;
                        shotNum++;
                    }

                    // mix of black & grey
                    else if (blackshot != 0) {
                        // With blackshot 3, shots 3, 6, 9 are black and the rest grey. The animator
                        // shows the colour of the next shot through its wait and wind-up.
                        if ((shotNum + 1) % blackshot == 0) {
                            anim.SetBool("isBlack", true);
                        }
                        else {
                            anim.SetBool("isBlack", false);
                        }

                        if (shotNum % blackshot != 0) {
                            copy = Instantiate(interObjectGrey, spawnpoint.position, spawnpoint.rotation);
                        }
                        else {
                            copy = Instantiate(interObjectBlack, spawnpoint.position, spawnpoint.rotation);
                        }


                        anim.SetBool("fire", false);
                        timeTillSpawn = spawnTimer;
                        delay = delayTimer;
                        shotNum++;
                    }

                    // only grey
                    else{
                        copy = Instantiate(interObjectGrey, spawnpoint.position, spawnpoint.rotation);
                        anim.SetBool("fire", false);
                        timeTillSpawn = spawnTimer;
                        delay = delayTimer;
                        shotNum++;
                    }

                    // Drawn after the reset above, so each new random interval takes effect one
                    // shot later.
                    if (random) {
                        spawnTimer = Random.Range(originalTime / 1.5f, originalTime);
                        
                    }

                    // Plays once a shot, on the spawn frame.
                    aud.Play();
                }
            }
            if (copy != null) {
                // Only the newest body is set here, along its own up axis, on every frame while
                // fire stays true.
                copy.velocity = copy.transform.up * speed;
            }
        }
        else {
            // Clears the wind-up pose while stopped; the countdown is paused and resumes where it
            // stopped if fire is set again.
            anim.SetBool("fire", false);
        }
    }
}
