using UnityEngine;

public class gunPickup : MonoBehaviour
{
    // Start is called before the first frame update
    public int newHighestGun = 1;
    void Start()
    {
        
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision != null && collision.tag == "Player"){
            // Overwrites highestGun, so a pickup with a lower value reduces the unlocked colours.
            collision.GetComponentInChildren<gunAndArm>().highestGun = newHighestGun;
            collision.GetComponentInChildren<gunAndArm>().isGun = true;

            //change SFX of colour to pickup SFX
            GameObject.Find("changeGunSounds").GetComponentInChildren<AudioSource>().Play();

            // The player needs gunAndArm and bulletSpawn on itself or its children.
            collision.GetComponentInChildren<bulletSpawn>().shoot = true;

            Destroy(gameObject);
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
