/*
 * Watches for the object named boss to disappear, then fades the screen and loads nextScene. It
 * also handles key combinations: F2 with F3 skips to nextScene, F2 with F1 returns to the menu,
 * and F7 with F8 toggles the player's gravity.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class fadeout : MonoBehaviour {

    public float delayFade;
    public float delayNextLevel;
    public string nextScene = "Main menu";

    private GameObject boss;
    private Animator anim;
    private bool run;

    private Rigidbody2D player;

    // Use this for initialization
    void Start () {
        anim = GetComponent<Animator>();
        player = GameObject.Find("PlayerCharacter").GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update () {
        boss = GameObject.Find("boss");

        // Find returns null once the boss is gone; from then on Invoke is queued again on every
        // frame, and each call sets fade and schedules gotoScene four seconds later.
        if (boss == null) {
            Invoke("fadeoutScreen", delayFade);
        }

        // skip to next scene with F2 + F3, back to menu with F2 + F1
        if (Input.GetKeyDown(KeyCode.F3) && Input.GetKey(KeyCode.F2)) {
            SceneManager.LoadScene(nextScene);
        }

        if (Input.GetKeyDown(KeyCode.F1) && Input.GetKey(KeyCode.F2)) {
            SceneManager.LoadScene("Main menu");
        }

        // toggles gravity
        if (Input.GetKeyDown(KeyCode.F8) && Input.GetKey(KeyCode.F7)) {
            // Only an exact 1 switches to 0; any other scale is set to 1.
            if (player.gravityScale == 1) {
                player.gravityScale = 0;
            }
            else {
                player.gravityScale = 1;
            }
        }
    }

    void fadeoutScreen() {
        anim.SetBool("fade", true);
        Invoke("gotoScene", 4.0f);
    }

    void gotoScene() {
        SceneManager.LoadScene(nextScene);
    }
}
