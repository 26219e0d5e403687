using UnityEngine;

public class isRed : MonoBehaviour
{

    private Animator anim; 
    // Start is called before the first frame update
    void Start()
    {
        // Runs in Start, after box Awake, so it forces red on even when the inspector flag is
        // false.
        anim = GetComponent<Animator>();
        anim.SetBool("isRed", true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
