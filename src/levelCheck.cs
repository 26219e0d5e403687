/*
 * Enables a level-select button only when its levelNum is at or below the saved highestLevel,
 * checking in Awake and again on every frame. It plays click or hover sounds only for enabled
 * buttons. F12 resets highestLevel to 0, and holding F12 with F11 sets it to 25.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelCheck : MonoBehaviour {

    public float levelNum;

    AudioSource click;
    AudioSource hover;

    private Button button;

    void Awake()
    {
        click = GameObject.Find("click").GetComponent<AudioSource>();
        hover = GameObject.Find("hover").GetComponent<AudioSource>();
        button = GetComponent<Button>();
        
        if (!PlayerPrefs.HasKey("highestLevel")){
            // Creates the key at 0, so on a first run only buttons with levelNum 0 or less are
            // enabled.
            PlayerPrefs.SetFloat("highestLevel", 0);
        }

        if (levelNum <= PlayerPrefs.GetFloat("highestLevel")){
            button.interactable = true;
        }
        else{
            button.interactable = false;
        }

        Debug.Log(PlayerPrefs.GetFloat("highestLevel"));
        Debug.Log(button.interactable);
    }

    // Update is called once per frame
    void Update () {

        // reset highest level
        if (Input.GetKeyDown(KeyCode.F12)) {
            // Pressing F12 while F11 is already held also triggers this reset, but the unlock
            // check below runs later in the same frame and wins.
            PlayerPrefs.SetFloat("highestLevel", 0);
        }

        // set highest level to 25 (unlock all levels)
        if (Input.GetKey(KeyCode.F12) && Input.GetKey(KeyCode.F11)) {
            PlayerPrefs.SetFloat("highestLevel", 25);
        }

        // Rechecked on every frame, so the reset and unlock keys show up on the buttons without a
        // reload.
        if (levelNum <= PlayerPrefs.GetFloat("highestLevel")) {
            button.interactable = true;
        }
        else {
            button.interactable = false;
        }
    }

    public void playClick()
    {
        if (button.interactable)
        {
            click.Play();
        }
    }

    public void playHover()
    {
        if (button.interactable)
        {
            hover.Play();
        }
    }
}
