using UnityEngine;

public class bulletSpawn : MonoBehaviour
{
    public Rigidbody2D bullet;
    public GameObject arm;
    public float speed = 30f;
    private Rigidbody2D copy;
    public bool shoot = true;

    private AudioSource[] audio;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //make player unable to shoot bullets when they don't find a gun in the levels
        //left click to shoot
        if (Input.GetMouseButtonDown(0) && shoot==true && Time.deltaTime > 0 && GameObject.Find("arm")){
            copy = Instantiate(bullet, transform.position, transform.rotation);
            // Each shot plays one randomly chosen AudioSource from bulletSounds.
            audio = GameObject.Find("bulletSounds").GetComponents<AudioSource>();
            audio[Random.Range(0, audio.Length)].Play();
        }
        //sets velocity
        //velocity of bullet based on rotation of spawn point

        if (copy != null)
        {
            // Only the newest bullet is steered. Its speed is reapplied every frame along its
            // right axis, so speed 30 means 30 units per second.
            copy.velocity = copy.transform.right * speed;
        }
    }
}
