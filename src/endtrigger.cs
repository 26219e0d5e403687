using UnityEngine;
using UnityEngine.SceneManagement;

public class endtrigger : MonoBehaviour
{
    public string nextLevel;

    private Rigidbody2D player;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object named PlayerCharacter with a Rigidbody2D when the scene starts.
        player = GameObject.Find("PlayerCharacter").GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // Debug keys: hold F2 and press F3 for the next level, or F1 for the main menu.
        if (Input.GetKeyDown(KeyCode.F3) && Input.GetKey(KeyCode.F2)){
            SceneManager.LoadScene(nextLevel);
        }
        if (Input.GetKeyDown(KeyCode.F1) && Input.GetKey(KeyCode.F2)){
            SceneManager.LoadScene("Main menu");
        }
        //toggle 0 g
        if (Input.GetKeyDown(KeyCode.F8) && Input.GetKey(KeyCode.F7)){
            // Hold F7 and press F8 to toggle gravity between 0 and 1. playerCharacter treats any
            // value other than 1 as zero g.
            if (player.gravityScale == 1){
                player.gravityScale = 0;
            }
            else{
                player.gravityScale = 1;
            }
        }
    }

    //trigger so to move to next level, send player collider into the trigger (by calling new scene)
    void OnTriggerEnter2D (Collider2D collision)
    {
        // nextLevel must be a scene name that can be loaded.
        if (collision.tag == "Player"){
            SceneManager.LoadScene(nextLevel);
        }
    }
}
