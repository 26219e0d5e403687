/*
 * Sets this object's local y to one of three values based on the saved highestLevel: begin up to
 * 9, mid above 9 up to 17, and end above 17; x is kept.
 */
using UnityEngine;

public class levelCheckControls : MonoBehaviour {

    public float begin, mid, end;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        // Rechecked on every frame; with no saved key, GetFloat gives 0, which picks begin.
        if (PlayerPrefs.GetFloat("highestLevel") <= 9) {
            transform.localPosition = new Vector3(transform.localPosition.x, begin);
        }

        if (PlayerPrefs.GetFloat("highestLevel") > 9 && PlayerPrefs.GetFloat("highestLevel") <= 17) {
            transform.localPosition = new Vector3(transform.localPosition.x, mid);
        }

        if (PlayerPrefs.GetFloat("highestLevel") > 17) {
            transform.localPosition = new Vector3(transform.localPosition.x, end);
        }
    }
}
