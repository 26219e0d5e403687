/*
 * Runs the main menu. Awake shows the title and main panel. Start applies the saved music and
 * sound volumes to the audio sources on menumusicPlayer and on the children of sfx. The Show
 * methods each set all four top-level objects (MenuPanel, title, LevelSelectPanel, options), so
 * any one of them leaves a single view shown. The other public methods save slider volumes, fire
 * fade triggers or load scenes. Volumes are kept in PlayerPrefs under musicVolume and soundVolume,
 * defaulting to 0.5 when missing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems; // for current selected object

public class menuButtons : MonoBehaviour {

    public GameObject MenuPanel, LevelSelectPanel, redLevels, blueLevels, yellowLevels, title, options,
        optionsPanelMain, optionsPanelControls, optionsPanelHelp1, optionsPanelHelp2;
    public Slider musicSlider, sfxSlider;
    public Animator fade;

    /// <summary>
    /// Found by name in Start and used by both volume methods.
    /// </summary>
    private GameObject musicPlayer, sfx;
    /// <summary>
    /// False until Start finishes; changeSFXVolume plays sounds only once it is true.
    /// </summary>
    private bool sceneActive;

    void Awake()
    {
        Cursor.visible = true;
        // Resets the time scale to 1, so the menu runs at normal speed whatever value it held
        // before.
        Time.timeScale = 1;
        title.SetActive(true);
        MenuPanel.SetActive(true);
        LevelSelectPanel.SetActive(false);
        options.SetActive(false);
    }

    // Use this for initialization
    void Start () {

        musicPlayer = GameObject.Find("menumusicPlayer");
        sfx = GameObject.Find("sfx");

        // On a first run only the default is saved; the slider and sources are left as they are,
        // and later runs copy the stored value onto them.
        if (!PlayerPrefs.HasKey("musicVolume")) {
            PlayerPrefs.SetFloat("musicVolume", 0.5f);
        }
        else{
            musicSlider.value = PlayerPrefs.GetFloat("musicVolume");

            // loops through AudioSources in this case through the musicPlayer gameobject
            foreach (AudioSource aud in musicPlayer.GetComponents<AudioSource>()) {
                Debug.Log("hi");
                aud.volume = PlayerPrefs.GetFloat("musicVolume");
            }
        }

        if (!PlayerPrefs.HasKey("soundVolume")) {
            PlayerPrefs.SetFloat("soundVolume", 0.5f);
        }
        else{
            sfxSlider.value = PlayerPrefs.GetFloat("soundVolume");

            // Only direct children of sfx are visited; sources on deeper descendants keep their
            // volume.
            foreach (Transform child in sfx.transform) {
                foreach(AudioSource aud in child.GetComponents<AudioSource>()){
                    aud.volume = PlayerPrefs.GetFloat("soundVolume");
                }
            }
        }

        sceneActive = true;
    }
	
	// Update is called once per frame
	void Update () {}


    public void ShowLevelPanel()
    {
        MenuPanel.SetActive(false);
        title.SetActive(false);
        LevelSelectPanel.SetActive(true);
        options.SetActive(false);

        // Opening level select always starts on the red group.
        redLevels.SetActive(true);
        blueLevels.SetActive(false);
        yellowLevels.SetActive(false);
    }

    public void ShowMenuPanel(){
        MenuPanel.SetActive(true);
        title.SetActive(true);
        LevelSelectPanel.SetActive(false);
        options.SetActive(false);
    }
    
    public void ShowOptionsPanel()
    {
        MenuPanel.SetActive(false);
        title.SetActive(false);
        LevelSelectPanel.SetActive(false);
        options.SetActive(true);

        // Options always open on the main options page.
        optionsPanelMain.SetActive(true);
        optionsPanelControls.SetActive(false);
        optionsPanelHelp1.SetActive(false);
        optionsPanelHelp2.SetActive(false);
    }

    public void ShowHelpPanel1()
    {
        MenuPanel.SetActive(false);
        title.SetActive(false);
        LevelSelectPanel.SetActive(false);
        options.SetActive(true);

        // Help pages are shown with optionsPanelControls on and optionsPanelMain hidden.
        optionsPanelControls.SetActive(true);

        optionsPanelMain.SetActive(false);
        optionsPanelHelp1.SetActive(true);
        optionsPanelHelp2.SetActive(false);
    }

    public void ShowHelpPanel2()
    {
        MenuPanel.SetActive(false);
        title.SetActive(false);
        LevelSelectPanel.SetActive(false);
        options.SetActive(true);

        optionsPanelControls.SetActive(true);


        optionsPanelMain.SetActive(false);
        optionsPanelHelp1.SetActive(false);
        optionsPanelHelp2.SetActive(true);
    }

    public void changeMusicVolume() {
        // Saves the value first, so the stored preference matches what the sources receive.
        PlayerPrefs.SetFloat("musicVolume", musicSlider.value);
        foreach (AudioSource aud in musicPlayer.GetComponents<AudioSource>()) {
            aud.volume = musicSlider.value;
        }
    }

    public void changeSFXVolume(){
        PlayerPrefs.SetFloat("soundVolume", sfxSlider.value);
        
        // loops through all gameObjects in sfx folder and sets volume of their audioSources
        foreach (Transform child in sfx.transform) {
            Debug.Log(child.name);
            foreach (AudioSource aud in child.GetComponents<AudioSource>()) {
                // Every source under each child is set and, once Start has finished, also played,
                // so each slider change plays every one of those sounds.
                aud.volume = PlayerPrefs.GetFloat("soundVolume");

                // sceneActive meant to prevent click sound played when the volume is set equal to the preference
                if (sceneActive) {
                    aud.Play();
                }
            }
        }
    }

    //go to cutscene1
    public void startGame()
    {
        // Loads cutscene1 at once, with no fade.
        SceneManager.LoadScene("cutscene1");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void fadeOut(){
        // This method and the next two only set triggers on the fade animator and load nothing
        // themselves.
        fade.SetTrigger("fade");
    }

    public void fadeOut_start()
    {
        fade.SetTrigger("startFade");
    }

    public void loadCredits()
    {
        fade.SetTrigger("creditsFade");
    }

    public void loadScene1_3(){
        // This method and the four after it load a fixed scene by name, from 1-3 to 1-7.
        SceneManager.LoadScene("1-3");
    }

    public void loadScene1_4()
    {
        SceneManager.LoadScene("1-4");
    }

    public void loadScene1_5()
    {
        SceneManager.LoadScene("1-5");
    }

    public void loadScene1_6()
    {
        SceneManager.LoadScene("1-6");
    }

    public void loadScene1_7()
    {
        SceneManager.LoadScene("1-7");
    }

    public void loadScene(){
        // The scene name is taken from the currently selected UI object, so each button's
        // GameObject must be named exactly like its scene.
        string nextScene = EventSystem.current.currentSelectedGameObject.name;
        SceneManager.LoadScene(nextScene); 
    }

    public void gotoBlueLevels(){
        // This method and the two after it switch only the level groups; the other panels stay as
        // they are.
        redLevels.SetActive(false);
        blueLevels.SetActive(true);
        yellowLevels.SetActive(false);
    }

    public void gotoRedLevels()
    {
        redLevels.SetActive(true);
        blueLevels.SetActive(false);
        yellowLevels.SetActive(false);
    }

    public void gotoYellowLevels()
    {
        redLevels.SetActive(false);
        blueLevels.SetActive(false);
        yellowLevels.SetActive(true);
    }
}
