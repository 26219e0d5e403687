/*
 * Scrolls the credits up toward y 13.5 at speed units per second with the cursor hidden, then
 * fires the fade animator's mainMenuFade trigger.
 */
using UnityEngine;

public class credits : MonoBehaviour {

    public Animator fade;

    public float speed = 10;
    private Vector2 target, position;
    private SpriteRenderer sr;

    // Use this for initialization
    void Start () {
        Cursor.visible = false;
        target = new Vector2(0, 13.5f);
        position = gameObject.transform.position;
    }

    // Update is called once per frame
    void Update () {
        float step = speed * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, target, step);
        // MoveTowards lands exactly on the target, so exact equality is reached; from then on the
        // trigger is set again on every frame.
        if (transform.position.y == target.y)
        {
            fade.SetTrigger("mainMenuFade");
        }
    }
}
