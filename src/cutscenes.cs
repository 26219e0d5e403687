/*
 * Steps through a cutscene made of panels 10 units apart in y. The object moves toward a target y,
 * shows nPanel when it arrives, and each left click raises the target by 10. After numClicks
 * clicks, a click fires the fade trigger named by nextScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class cutscenes : MonoBehaviour {

    public float speed = 10;
    private float moveTo, y;
    private Vector2 target;
    public int numClicks = 4;
    public GameObject nPanel;
    public Animator fade;
    private int clicks;
    public string nextScene;
    private AudioSource audClick;

    void Awake() {
        Cursor.visible = false;
        GameObject.Find("cutsceneMusic").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicVolume");
        audClick = GameObject.Find("click").GetComponent<AudioSource>();
        audClick.volume = PlayerPrefs.GetFloat("soundVolume");
    }

    // Use this for initialization
    void Start(){
        // y is still 0 here, so the first target is y 0.
        target = new Vector2(0, y);
    }

    // Update is called once per frame
    void Update () {
        float step = speed * Time.deltaTime;
        transform.position = Vector2.MoveTowards(transform.position, target, step);
        Debug.Log(transform.position);
        Debug.Log(y);

        if (transform.position.y == y && clicks < numClicks) {
            nPanel.SetActive(true);

            if (Input.GetMouseButtonDown(0)) {
                // The last click does not move the target; with numClicks 4 the stops are y 0, 10,
                // 20 and 30, and the fourth click only adds to the count.
                if (clicks < numClicks-1) {
                    y += 10;
                }
                target = new Vector2(0, y);
                audClick.Play();
                clicks++;
            }
        }
        else {
            nPanel.SetActive(false);
        }

        // The click that brings clicks up to numClicks also passes this check in the same frame,
        // so it plays the sound again and fires the fade at once.
        if (clicks == numClicks && Input.GetMouseButtonDown(0)) {
            audClick.Play();

            fade.SetTrigger(nextScene);
        }
    }
}
