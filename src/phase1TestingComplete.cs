using UnityEngine;

public class phase1TestingComplete : MonoBehaviour
{
    public float moveBy = 1;
    private GameObject boss;
    public float delay;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The search runs every frame. Once the boss is gone, a new delayed moveLeft is queued
        // each frame, so the object keeps stepping by moveBy.
        boss = GameObject.Find("boss");
        //move fire after boss died (end of level)
        if (boss == null){
            Invoke("moveLeft", delay);
        }
        
    }

    /// <summary>
    /// Shifts x by moveBy and forces z to 0.
    /// </summary>
    void moveLeft(){
        transform.position = new Vector3(transform.position.x + moveBy, transform.position.y, 0);
    }
}
