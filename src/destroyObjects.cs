using UnityEngine;

public class destroyObjects : MonoBehaviour {

    void Start () {
    }

    // Update is called once per frame
    void Update () {
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision != null) {
            Destroy(collision.gameObject);
        }
    }
}
