using UnityEngine;

/// <summary>
/// Jump input is read in Update, where GetKeyDown is caught every frame. Velocity is set in
/// FixedUpdate.
/// </summary>
public class playerCharacter : MonoBehaviour
{
    private Rigidbody2D rgbdy2D;
    private SpriteRenderer spR;
    public float speed = 10f;
    private Transform tr;
    public Transform groundCheck;
    public LayerMask groundLayer;
    public LayerMask platformLayer;
    private BoxCollider2D collider;
    public float jumpForce = 300;
    private Collider2D onPlatform;
    public float groundCheckRadius = 0.2f;
    private bool grounded;
    private Animator anim;
    private bool right = true;
    private float timestamp;
    private float timeBetweenJumps = 0.333333f;
    /// <summary>
    /// Starts huge so the first platform check never matches the platform's x, and a moving
    /// platform's speed is added at once.
    /// </summary>
    private float platformPrevX = 999999;
    private CircleCollider2D groundCollider;

    void Awake()
    {
        rgbdy2D = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        spR = GetComponent<SpriteRenderer>();
        collider = GetComponent<BoxCollider2D>();
    }

    //frame update
    void Update()
    {
        jump();
    }

    //physics update
    void FixedUpdate()
    {
        movement();
    }

    //function to move the player
    private void movement()
    {
        //simple circular bounds; if player is within the range (i.e at x y) then they are on the ground 
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer) || Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, platformLayer);
        // GetAxis is smoothed, so xVal ramps toward ±1 over a few frames instead of jumping.
        float xVal = Input.GetAxis("Horizontal");
        float yVal = Input.GetAxis("Vertical");
        //if standing on a platform
        onPlatform = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, platformLayer);

        //turn animation back even when no direction is pressed
        if (xVal == 0)
        {
            anim.SetBool("isWalking", false);
        }

        //when raw x input is below 0, go left
        if (xVal < 0)
        {
            anim.SetBool("isWalking", true);
            right = false;

        }
        //when raw x input is above 0, go right     
        if (xVal > 0)
        {
            anim.SetBool("isWalking", true);
            right = true;
        }
        
        Vector2 move;

        // Any collider on platformLayer must have a Rigidbody2D, which is read below.
        if (onPlatform){
            //only account for platform rate if the platform IS moving
            //however, the issue is if the player applies a force in an axis it stops it
            //check the difference between the platform's x position
            //round the decimals up, as their movement is slow (0.01 position difference)
            if (onPlatform.GetComponent<Rigidbody2D>().velocity.x != 0 && System.Math.Round(platformPrevX,2) != System.Math.Round(onPlatform.transform.position.x,2)){
                // The platform's x velocity is added only while it moves and its x, rounded to 2
                // decimals, differs from the last step.
                move = new Vector2(xVal * speed + onPlatform.GetComponent<Rigidbody2D>().velocity.x, rgbdy2D.velocity.y);
                Debug.Log("Platform speed at " + (onPlatform.GetComponent<Rigidbody2D>().velocity.x));
            }
            //otherwise, just allow the player to move 
            else{
                move = new Vector2(xVal * speed, rgbdy2D.velocity.y);
            }
            //set the current frame x as last frame x check the difference between them
            
            platformPrevX = onPlatform.transform.position.x;
        
        //else, just move normally
        }
        
        
        else {
            //if player isn't zero gravity, then just move normally
            if (rgbdy2D.gravityScale == 1){
                // Any gravity scale other than 1 switches to free vertical control; the F7+F8
                // toggle sets 0.
                move = new Vector2(xVal * speed, rgbdy2D.velocity.y);
            }
            //zero gravity section
            else{
                move = new Vector2(xVal * speed, yVal * speed);
            }   
        }
        //actual movement

        rgbdy2D.velocity = move;

    }

    //function to jump
    private void jump(){
        grounded = Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, groundLayer) || Physics2D.OverlapCircle(groundCheck.position, groundCheckRadius, platformLayer);
        //jump actual
        bool jump = Input.GetKeyDown("space") || Input.GetKeyDown("w");
        
        
        // The one-third-second cooldown stops a second jump before the ground circle clears the
        // ground.
        if (Time.time >= timestamp && jump && grounded)
        {
            // Uses the default Force mode, applied once per jump.
            rgbdy2D.AddForce(new Vector2(0, jumpForce));
            timestamp = Time.time + timeBetweenJumps;
        }
        anim.SetBool("isGrounded", grounded);
    }
}
