using UnityEngine;

public class gunAndArm : MonoBehaviour
{
    // Start is called before the first frame update
    private SpriteRenderer sr;
    private Transform tr;
    private Animator anim;
    public bool isGun = true;
    private AudioSource aud;
    //number based on how many colours are choosable
    public int highestGun = 2;
    public SpriteRenderer charSr;
    private bool right = true;
    void Awake()
    {
        sr = GetComponent<SpriteRenderer>();
        anim = GetComponent<Animator>();
        anim.SetBool("isGun", isGun);
        aud = GameObject.Find("changeGunSounds").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Aiming and colour input are skipped while paused, because timeScale 0 makes deltaTime 0.
        if (Time.deltaTime != 0){
            //code from https://answers.unity.com/questions/1176696/gun-rotation-aiming-with-the-mouse.html
            Vector3 screenPos = Camera.main.WorldToScreenPoint(transform.position);
            Vector3 dir = Input.mousePosition - screenPos;
            // The angle in degrees from the arm's screen position to the mouse, with 0 pointing
            // right.
            float angle = Mathf.Atan2(dir.y, dir.x)*Mathf.Rad2Deg;
            transform.rotation=Quaternion.AngleAxis(angle, Vector3.forward);

            /*gun is mirrored for left side direction
            arm is moved and mirrored; its position is moved from hand as it flips
            the model looked better at a higher position
            */

            if ((transform.rotation.z > 0.7) || (transform.rotation.z < -0.7)){
                //gun mirrors.

                sr.flipY = true;
                // rotation.z is a quaternion component, sin(angle/2). A value past 0.7 (about sin
                // 45°) means the aim is beyond roughly ±90°, so it is treated as facing left.
                transform.localPosition = new Vector3(1, 0, 0);
                //character flips; this was for the graphics to look decent
                if (right){
                    // The right flag makes the body flip happen only when the facing changes, not
                    // every frame.
                    charSr.flipX = true;
                    right = false;
                }
                //the head for the left and right is farther on left and right
                transform.GetChild(0).localPosition = new Vector3(4, -1, 0);
            }
            else{
                // Flips the body back only when it is currently facing left.
                if (right == false){
                    charSr.flipX = false;
                    right = true;
                }
                sr.flipY = false;
                transform.localPosition = new Vector3(-1, 0, 0);
                transform.GetChild(0).localPosition = new Vector3(4, 1, 0);
            }

            // The Animator copy is refreshed every frame so a pickup that sets isGun shows up.
            anim.SetBool("isGun", isGun);
            //limiting this until prototyping of the levels works. this ensures that players
            //who get a colour WITHOUT the previous pieces (i.e. player barely clears the anvil)
            //later will still be able to have it. i.e., if you don't cycle through, you can have
            //all 3 colours
            //by default, the level designer decides which colours are unlockable and when. 
            //putting the code below outside of this if will make it work as first intended. 
            if (isGun == true){if (Input.GetKeyDown("1") || Input.GetKeyDown(KeyCode.Mouse3)){
                anim.SetInteger("colour", 0);
                aud.Play();
            }
            if (Input.GetKeyDown("2") || Input.GetKeyDown(KeyCode.Mouse4)){
                // highestGun is the highest unlocked colour index: 0 allows only colour 0, and 2
                // allows all three.
                if (highestGun >= 1){
                anim.SetInteger("colour", 1);
                aud.Play();
                }
                
            }
            if (Input.GetKeyDown("3") || Input.GetKeyDown(KeyCode.Mouse2)){
                if (highestGun >= 2){
                anim.SetInteger("colour", 2);
                aud.Play();
                }
            }

            //right click to cycle through unlocked colours

            if (Input.GetMouseButtonDown(1)){
                // Cycling wraps to 0 after highestGun; with highestGun 1 it goes 0, 1, 0. A colour
                // already above highestGun also drops to 0.
                int colour = anim.GetInteger("colour");
                if (colour+1 > highestGun){
                    colour = 0;
                }else{
                colour++;}
                anim.SetInteger("colour", colour);
                aud.Play();
            }}
        }
    }
}
