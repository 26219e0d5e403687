/*
 * Sets the cutscene music to the saved musicVolume and lets Escape skip ahead by firing a fade
 * trigger chosen by the active scene: firstLevel in cutscene1, creditsFade in cutscene2, and
 * mainMenuFade in any other scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class cutscene : MonoBehaviour {

    public string nextScene;
    public Animator fade;
    
	// Use this for initialization
	void Start () {
        // GetFloat returns 0 if musicVolume has never been saved.
        GameObject.Find("cutsceneMusic").GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("musicVolume");
    }

    // Update is called once per frame
    void Update () {

        if (Input.GetKeyDown(KeyCode.Escape)) {
            if(SceneManager.GetActiveScene().name == "cutscene1") {
                fade.SetTrigger("firstLevel");
            }
            else if (SceneManager.GetActiveScene().name == "cutscene2"){
                fade.SetTrigger("creditsFade");
            }
            else {
                fade.SetTrigger("mainMenuFade");
            }
        }
	}
}
