/*
 * Handles a player's coloured projectile. When created, it stops colliding with the player and, if
 * a saw exists, with the saw's layer, and it copies the arm animator's colour. When it enters any
 * trigger it is destroyed. If that trigger is tagged interact, it first activates any box or
 * meteor on the object and toggles the object's animator flag for the bullet's colour.
 */
using UnityEngine;

public class bullet : MonoBehaviour {

    public Animator gunAnimator;
    public Collider2D character;
    public LayerMask layerM;

    private GameObject obj;
    private Collider2D bulCollider;
    private Animator anim;
    private int colour;

    void Awake() {
        
        bulCollider = GetComponent<Collider2D>();
        obj = GameObject.Find("PlayerCharacter");
        character = obj.GetComponent<Collider2D>();
        
        // Without this, the bullet would hit the player's own collider as soon as it spawns.
        Physics2D.IgnoreCollision(character, bulCollider);
        
        obj = GameObject.Find("saw");
        if (obj != null) {
            // Ignores the whole pair of layers, so it affects every object on them, not just this
            // saw.
            Physics2D.IgnoreLayerCollision(gameObject.layer, obj.layer);
        }

        obj = GameObject.Find("arm");
        gunAnimator = obj.GetComponent<Animator>();
        // Colour is read only once; Update and FixedUpdate keep applying this stored value, so
        // later changes to the arm colour do not reach a bullet already in flight.
        colour = gunAnimator.GetInteger("colour");

        anim = GetComponent<Animator>();
        anim.SetInteger("colour", colour);
    }

    // Use this for initialization
    void Start () {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision != null){
            if (collision.tag == "interact") {

                // want to set speed but awake of boulder too slow
                if(collision.gameObject.GetComponent<box>() != null) {
                    collision.gameObject.GetComponent<box>().sourceForYellow = character.transform;
                    collision.gameObject.GetComponent<box>().active = true;
                }
                
                // want to set speed but awake of meteor too slow
                if (collision.gameObject.GetComponent<meteor>() != null) {
                    collision.gameObject.GetComponent<meteor>().sourceForYellow = character.transform;
                    collision.gameObject.GetComponent<meteor>().active = true;
                }
                
                // changes color of interactable object
                Animator anim = collision.GetComponent<Animator>();
                Debug.Log(collision);
                // Colours 0, 1 and 2 toggle isRed, isBlue and isYellow; a second hit of the same
                // colour switches the flag back off.
                if (colour == 0) {
                    anim.SetBool("isRed", !anim.GetBool("isRed"));
                }
                if (colour == 1) {
                    anim.SetBool("isBlue", !anim.GetBool("isBlue"));
                }
                if (colour == 2) {
                    anim.SetBool("isYellow", !anim.GetBool("isYellow"));
                }
            }
            // Any trigger, tagged or not, ends the bullet.
            Destroy(gameObject);
        }
    }
    
    // Update is called once per frame
    void Update () {
        anim.SetInteger("colour", colour);
    }

    private void FixedUpdate()
    {
        anim.SetInteger("colour", colour);
    }
}
