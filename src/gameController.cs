/*
 * Runs a level's pause menu and audio settings, and reloads the scene when the player object is
 * gone or R is pressed. Awake hides the pause menu and restores saved music and sound volumes from
 * PlayerPrefs into the sliders and audio sources, storing a default of 1 on the first run. The
 * paused flag and Time.timeScale change together, in pauseGame for Escape or in pause and unpause
 * for buttons, so the next Escape press toggles the right way. The Show methods switch which
 * option panels are active, and the volume methods save each slider change and apply it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gameController : MonoBehaviour
{
    // Start is called before the first frame update
    private GameObject obj;
    public GameObject mainPanel, menu, options, optionsMain, controls, controls1, controls2;
    private bool sceneActive;
    private bool paused;
    public Slider musicSlider;
    public Slider sfxSlider;
    private GameObject musicPlayer;
    private GameObject sfx;
    private AudioSource onPauseSFX;

    void Awake(){
        // Time.timeScale is global and survives scene loads, so this clears a 0 left by pausing
        // before mainMenu or a restart.
        Time.timeScale = 1;
        onPauseSFX = GameObject.Find("click").GetComponent<AudioSource>();
        menu.SetActive(false);
        mainPanel.SetActive(true);
        options.SetActive(false);
        
        //load volume for music
        musicPlayer = GameObject.Find("musicPlayer");
        sfx = GameObject.Find("sfx");
        // On the first run the key is only created with 1, leaving slider and sources at their
        // scene values; later runs copy the saved value into both.
        if (!PlayerPrefs.HasKey("musicVolume")){
            PlayerPrefs.SetFloat("musicVolume", 1f);
        }
        else{
            musicSlider.value = PlayerPrefs.GetFloat("musicVolume");
            foreach (AudioSource audio_s in musicPlayer.GetComponents<AudioSource>()){
                audio_s.volume = PlayerPrefs.GetFloat("musicVolume");
            }
        }

        //sfx load volume
        if (!PlayerPrefs.HasKey("soundVolume")){
            PlayerPrefs.SetFloat("soundVolume", 1f);
        }
        else{
            sfxSlider.value = PlayerPrefs.GetFloat("soundVolume");
            // Also set here, as the slider calls no handler when the saved value equals its own.
            foreach (Transform child in sfx.transform){
                foreach (AudioSource audio_s in child.GetComponents<AudioSource>()){
                audio_s.volume = PlayerPrefs.GetFloat("soundVolume");
            }
            }
            
        }
    }
    void Start()
    {
        // Set only once Start runs, so a value change made while Awake restores the sliders plays
        // no bullet preview in changeSFXVolume.
        sceneActive = true;
    }

    // Update is called once per frame
    void Update()
    {
        //debug functions for easily testing levels, reset and pause
        hardRestartGame();
        pauseGame();
        
        //if player character is gone, restart level
        //delay to differentiate from not existing intentionally
        //like in games
        obj = GameObject.Find("PlayerCharacter");
        if (obj == null){
            
            // A new Invoke is queued every frame while the player is missing; the first to fire
            // reloads the scene. Invoke runs on scaled time, so while paused the reload waits.
            Invoke("restart", 0.8f);
        }
    }

    //r to hard restart game
    void hardRestartGame(){
        if (Input.GetKeyDown("r")){
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    //restart function (character)
    void restart (){
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    //esc functionality to pause in level
    void pauseGame(){
        //if not paused, pause
        if (Input.GetKeyDown(KeyCode.Escape) && paused == false){
            Time.timeScale = 0;
            paused = true;
            Debug.Log("paused");
            menu.SetActive(true);
            options.SetActive(false);
            optionsMain.SetActive(false);
            controls.SetActive(false);
            controls1.SetActive(false);
            controls2.SetActive(false);
            onPauseSFX.Play();
        }
        //if paused, unpause
        else if (Input.GetKeyDown(KeyCode.Escape) && paused == true){
            Time.timeScale = 1;
            paused = false;
            menu.SetActive(false);
            options.SetActive(false);
            optionsMain.SetActive(false);
            mainPanel.SetActive(true);
            controls.SetActive(false);
            controls1.SetActive(false);
            controls2.SetActive(false);
            Debug.Log("unpaused");
            onPauseSFX.Play();
        }
    }

    //methods to show the options panels

    public void ShowOptionsPanel() {

        mainPanel.SetActive(false);
        options.SetActive(true);
        optionsMain.SetActive(true);
        controls.SetActive(false);
        controls1.SetActive(false);
        controls2.SetActive(false);
    }

    /// <summary>
    /// options stays active for every sub-page, and controls is active together with exactly one of
    /// controls1 or controls2.
    /// </summary>
    public void ShowControl1Panel(){
        mainPanel.SetActive(false);
        options.SetActive(true);
        optionsMain.SetActive(false);
        controls.SetActive(true);
        controls1.SetActive(true);
        controls2.SetActive(false);
    }

    public void ShowControl2Panel(){
        mainPanel.SetActive(false);
        options.SetActive(true);
        optionsMain.SetActive(false);
        controls.SetActive(true);
        controls1.SetActive(false);
        controls2.SetActive(true);
    }

    public void ShowMainPanel() {

        mainPanel.SetActive(true);
        options.SetActive(false);
        optionsMain.SetActive(false);
        controls.SetActive(false);
        controls1.SetActive(false);
        controls2.SetActive(false);
    }

    //onClick funcs for pause menu

    public void pause(){
        // Unlike the Escape pause, this leaves mainPanel and options active; it sets the same
        // paused flag so a later Escape press unpauses.
        Time.timeScale = 0;
            paused = true;
            Debug.Log("paused");
            menu.SetActive(true);
            mainPanel.SetActive(true);
            options.SetActive(true);
            optionsMain.SetActive(false);
            controls.SetActive(false);
            controls1.SetActive(false);
            controls2.SetActive(false);
    }
    public void unpause(){
        Time.timeScale = 1;
            paused = false;
            menu.SetActive(false);
            options.SetActive(false);
            optionsMain.SetActive(false);
            mainPanel.SetActive(true);
            controls.SetActive(false);
            controls1.SetActive(false);
            controls2.SetActive(false);
    }

    public void mainMenu(){
        SceneManager.LoadScene("Main menu");
    }

    //music functionality

    public void changeMusicVolume(){
        
        // The value is saved before it is applied, so the next Awake in any scene restores it.
        PlayerPrefs.SetFloat("musicVolume", musicSlider.value);
        foreach (AudioSource audio_s in musicPlayer.GetComponents<AudioSource>()){
                audio_s.volume = musicSlider.value;
            }
    }

    //sfx functionality

    public void changeSFXVolume(){
        PlayerPrefs.SetFloat("soundVolume", sfxSlider.value);

        foreach (Transform child in sfx.transform){
                foreach (AudioSource audio_s in child.GetComponents<AudioSource>()){
                audio_s.volume = PlayerPrefs.GetFloat("soundVolume");
            }


            //bullet sounds has 8 children! play in options change SFX Volume to change what sound plays!
            if (child.name == "bulletSounds" && sceneActive == true){
                // GetComponent gives one AudioSource on bulletSounds itself, so the preview is
                // that single clip, played on each volume change.
                child.GetComponent<AudioSource>().Play();
            }
            

        }
            
    }
}
