using UnityEngine;

/// <summary>
/// Drives a meteor's velocity every frame from the Animator colour flags. Other scripts set those
/// flags; this one only reads them.
/// </summary>
public class meteor : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;
    private Collider2D phys;
    private GameObject obj;
    public bool active = true;
    private float up;
    private float side;
    private float addSide;
    private float speedDecr=1;
    private float dontMove = 1;
    private bool holding;
    private bool yellowFirstTime = true;
    public float speedVal = 2;
    private int count;
    public Transform sourceForYellow;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();

        //objects to ignore collision with (ie player)
        int deathLayer = LayerMask.NameToLayer("death");
        // These ignores apply to this object's whole layer, so every object on that layer stops
        // colliding with the death and 3-5 layers.
        int ignoreLayer = LayerMask.NameToLayer("3-5");
        //ignores all physics collision regardless of if it's on the list or not
        Physics2D.IgnoreLayerCollision(gameObject.layer, ignoreLayer);
        Physics2D.IgnoreLayerCollision(gameObject.layer, deathLayer);
    }

    // Update is called once per frame
    void Update()
    {
        if (active == true) { 
        

        

        //saw moves based on velocity 
        //because i never change the velocity of the saw, the saw
        //will always move in the same direction, i.e straight lines
        side = rb.velocity.x;

        //change speed of saw based on colour
        
        //red goes up
        if (anim.GetBool("isRed")){
            // Red rises at speedVal and anything else falls at it, so before blue scaling the
            // vertical speed is always plus or minus speedVal.
            up = speedVal;
        }
        else{
            up = -speedVal;
        }
        //blue decreases speed, based on how much we want it to decelerate
        if (anim.GetBool("isBlue")){
            // Blue divides the whole velocity by 12. For example, speedVal 2 gives a rise of about
            // 0.17 per second.
            speedDecr = 12;
        }
        else{
            speedDecr = 1;
        }
        //yellow targets player at initial speed
        if (anim.GetBool("isYellow")){
            if (!(anim.GetBool("isRed")) || !(anim.GetBool("isBlue"))){
                rb.constraints = ~RigidbodyConstraints2D.FreezePositionX;
            }
            else{
                rb.constraints = RigidbodyConstraints2D.FreezeRotation;
            }
             // The side is picked once per yellow period, away from sourceForYellow. A meteor left
             // of the source moves left. Losing yellow resets the flag, so the next yellow shot
             // picks again.
             if (yellowFirstTime){
                yellowFirstTime = false;
                //source is bullet spawn point
                if (transform.position.x - sourceForYellow.position.x < 0){
                    addSide = -speedVal;
                }
                else{
                    addSide = speedVal;
                }
            }
        }
        else{
            addSide = 0;
            rb.constraints = RigidbodyConstraints2D.FreezePositionX | RigidbodyConstraints2D.FreezeRotation;
            yellowFirstTime = true;
        }


        
        
        if (!anim.GetBool("destroy")){
            // The velocity is overwritten every frame, so outside pushes never last while the
            // meteor is active.
            rb.velocity = new Vector2(addSide,up)/speedDecr;
        }
        //freeze saw when it is destroyed, so it stays. Saw persists in scene, but not collider.
        else{
            rb.constraints = RigidbodyConstraints2D.FreezeRotation | RigidbodyConstraints2D.FreezePosition;
        }
        }

        
    }
}
