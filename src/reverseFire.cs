using UnityEngine;

public class reverseFire : MonoBehaviour
{
    private Animator anim;

    public bool reverse;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // The flag is only ever set here, never cleared, so the Animator default holds when
        // reverse is false.
        if (reverse){
            anim.SetBool("reverse", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
