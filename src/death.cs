using UnityEngine;

public class death : MonoBehaviour
{
    public GameObject animDeath;
    public float delayDeath = 0.3f;
    GameObject obj;
    public bool destrucatable;
    bool deathflag;

    GameObject aud;
    GameObject audDeath;
    AudioSource randDeathSound;

    // Start is called before the first frame update
    void Start()
    {
        aud = GameObject.Find("meteor sound");
        audDeath = GameObject.Find("death sounds");
        // The clip is chosen once at Start, so each hazard always plays the same death sound.
        randDeathSound = audDeath.GetComponents<AudioSource>()[Random.Range(0,audDeath.GetComponents<AudioSource>().Length)];
    }
    //upon collision of character with death thingy, character is destroyed
    //this is partly why the delay on destroying the death thingy is nice
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision != null){
        if (collision.tag == "Player"){
            // This runs every physics step while the player overlaps, so the freeze and isDead are
            // reapplied each time.
            collision.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            collision.GetComponent<Animator>().SetBool("isDead", true);
            // deathflag makes the animDeath removal and the sound happen only once per hazard.
            if (!deathflag){
                    Destroy(animDeath); 
                    randDeathSound.Play();
                deathflag = true;}
            if (collision.GetComponent<Animator>().GetBool("isDead") == true){
                // The delay lets the death animation play. gameController restarts the level once
                // PlayerCharacter is gone.
                Destroy(collision.gameObject, delayDeath);
            }
            
        }
        //if destructable is true, then destroy
        if (destrucatable == true && collision.tag != "bullet"){
            transform.GetComponent<Collider2D>().enabled = false;
            transform.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;
            aud.GetComponent<AudioSource>().Play();
            transform.GetComponent<Animator>().SetBool("destroy", true);
            Destroy(gameObject, 0.85f);
        }
        }
        
    }
    

    // Update is called once per frame
    void Update()
    {
        
    }
}
