using UnityEngine;

/// <summary>
/// Works like meteor, but the colours come from inspector flags, and a box that isn't red keeps its
/// own vertical velocity, so gravity still acts on it.
/// </summary>
public class box : MonoBehaviour
{
    private Rigidbody2D rb;
    private Animator anim;
    private Collider2D phys;
    private GameObject obj;
    public bool isRed, isBlue, isYellow;
    public bool active = true;
    private float up;
    private float side;
    private float addSide;
    private float speedDecr=1;
    private float dontMove = 1;
    private bool holding;
    private bool yellowFirstTime = true;
    public float decreaseSpeed = 2;
    public float speedVal = 2;
    private int count;
    public Transform sourceForYellow;
    // Start is called before the first frame update
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        //objects to ignore collision with (player, sawblade)
        anim.SetBool("isRed", isRed);
        anim.SetBool("isBlue", isBlue);
        anim.SetBool("isYellow", isYellow);
        int ignoreLayer = LayerMask.NameToLayer("3-5");
        // The false argument turns collisions with the 3-5 layer back on for this layer, undoing
        // an ignore such as the one meteor sets.
        Physics2D.IgnoreLayerCollision(gameObject.layer, ignoreLayer, false);

        // Only the first object named "saw" counts. If none is found, no layer is ignored.
        obj = GameObject.Find("saw");
        if (obj != null){
            Physics2D.IgnoreLayerCollision(gameObject.layer, obj.layer);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (active == true) {
        //box moves based on velocity only
        
        side = rb.velocity.x;
        //red goes UP not increase to the up velocity.
        if (anim.GetBool("isRed")){
            up = speedVal;
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
        else{
       
            // Adding the change since last frame lets gravity keep working, and blue divides it
            // only once.
            up += rb.velocity.y - up / speedDecr;
        }

        
        //blue decreases velocity by decreaseSpeed
        if (anim.GetBool("isBlue")){
                // With decreaseSpeed 2 and speedVal 2, a red blue box rises at 1 per second.
                speedDecr = decreaseSpeed;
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
                rb.constraints = ~RigidbodyConstraints2D.FreezePositionY;
            }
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

        //constraints for combinations of colours
        if (anim.GetBool("isRed") && anim.GetBool("isBlue") && anim.GetBool("isYellow")){
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
        else if(anim.GetBool("isRed") && anim.GetBool("isBlue")){
            rb.constraints = ~RigidbodyConstraints2D.FreezePositionY;
        }
        else if(anim.GetBool("isRed") && anim.GetBool("isYellow")){
            rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        }
        
        // Blue divides both axes by the same value.
        rb.velocity = new Vector2(addSide/speedDecr,up/speedDecr);
        
    }
    
    }
}
