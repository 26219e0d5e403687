/*
 * Builds the main menu the way its scene would: panels, volume sliders, sounds and a fade animator
 * on a menuButtons object. Each test then checks one group of handlers. The constructor loads Main
 * menu with Build as its builder, so a reload rebuilds every object and runs Start again, which is
 * how saved volumes are read back. Shown lists the active panels by name in array order. One test
 * loads level 1-1 instead to check the same volume rules in gameController.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Main menu panels, volume settings, and start, level load, quit and fades.
public class MenuTests
{
    menuButtons menu;
    GameObject[] panels;

    public MenuTests()
    {
        Host.Reset();
        Play.Load("Main menu", Build);
    }

    void Build()
    {
        // Two music sources; volume changes are checked on all of them.
        Play.Sound("menumusicPlayer", 2);
        var sfx = new GameObject("sfx");
        Play.Sound("click", 1, sfx);
        Play.Sound("hover", 1, sfx);
        menu = Play.Add<menuButtons>("menu");
        panels = new[] { "title", "MenuPanel", "LevelSelectPanel", "redLevels", "blueLevels", "yellowLevels", "options",
            "optionsPanelMain", "optionsPanelControls", "optionsPanelHelp1", "optionsPanelHelp2" }.Select(n => new GameObject(n)).ToArray();
        menu.title = panels[0];
        menu.MenuPanel = panels[1];
        menu.LevelSelectPanel = panels[2];
        menu.redLevels = panels[3];
        menu.blueLevels = panels[4];
        menu.yellowLevels = panels[5];
        menu.options = panels[6];
        menu.optionsPanelMain = panels[7];
        menu.optionsPanelControls = panels[8];
        menu.optionsPanelHelp1 = panels[9];
        menu.optionsPanelHelp2 = panels[10];
        menu.musicSlider = Play.Add<Slider>("musicSlider");
        menu.sfxSlider = Play.Add<Slider>("sfxSlider");
        // The music slider's 0.8 differs from the 0.5 saved on a first run, so tests can see
        // whether a load moved it.
        menu.musicSlider.value = 0.8f;
        menu.sfxSlider.value = 0.5f;
        // Wired as the scene's UI would be, so setting a slider runs its handler only when the
        // value changes.
        menu.musicSlider.onValueChanged += v => menu.changeMusicVolume();
        menu.sfxSlider.onValueChanged += v => menu.changeSFXVolume();
        menu.fade = menu.gameObject.AddComponent<Animator>();
    }

    string Shown => Play.Active(panels);

    /// <summary>
    /// Start shows every panel except LevelSelectPanel and options. Each colour button swaps which
    /// level list shows beside LevelSelectPanel. Options hides the title and MenuPanel but leaves
    /// redLevels on. Returning to the menu leaves the last controls and help panels shown.
    /// </summary>
    [Fact]
    public void EachHandlerShowsItsPanels()
    {
        Play.Frames(1);
        Assert.Equal("title MenuPanel redLevels blueLevels yellowLevels optionsPanelMain optionsPanelControls optionsPanelHelp1 optionsPanelHelp2", Shown);
        menu.ShowLevelPanel();
        Assert.StartsWith("LevelSelectPanel redLevels ", Shown);
        menu.gotoBlueLevels();
        Assert.StartsWith("LevelSelectPanel blueLevels ", Shown);
        menu.gotoYellowLevels();
        Assert.StartsWith("LevelSelectPanel yellowLevels ", Shown);
        menu.gotoRedLevels();
        Assert.StartsWith("LevelSelectPanel redLevels ", Shown);
        menu.ShowOptionsPanel();
        Assert.Equal("redLevels options optionsPanelMain", Shown);
        menu.ShowHelpPanel1();
        Assert.Equal("redLevels options optionsPanelControls optionsPanelHelp1", Shown);
        menu.ShowHelpPanel2();
        Assert.Equal("redLevels options optionsPanelControls optionsPanelHelp2", Shown);
        menu.ShowMenuPanel();
        Assert.Equal("title MenuPanel redLevels optionsPanelControls optionsPanelHelp2", Shown);
    }

    /// <summary>
    /// With nothing saved, the first frame saves 0.5 for both volumes but leaves the music slider
    /// at 0.8. Moving a slider saves its value and sets the volumes, and the sfx change plays hover
    /// as a preview. A reload restores both sliders and volumes without the preview.
    /// </summary>
    [Fact]
    public void MenuSavesDefaultsThenLoadsSavedVolumes()
    {
        Play.Frames(1);
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.Equal(0.5f, PlayerPrefs.GetFloat("soundVolume"));
        Assert.Equal(0.8f, menu.musicSlider.value);

        menu.musicSlider.value = 0.3f;
        menu.sfxSlider.value = 0.2f;
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.All(GameObject.Find("menumusicPlayer").GetComponents<AudioSource>(), s => Assert.Equal(0.3f, s.volume));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("soundVolume"));
        Assert.Equal(0.2f, GameObject.Find("hover").GetComponent<AudioSource>().volume);
        Assert.True(GameObject.Find("hover").GetComponent<AudioSource>().isPlaying);

        SceneManager.LoadScene("Main menu");
        Play.Frames(2);
        Assert.Equal(0.3f, menu.musicSlider.value);
        Assert.Equal(0.2f, menu.sfxSlider.value);
        Assert.All(GameObject.Find("menumusicPlayer").GetComponents<AudioSource>(), s => Assert.Equal(0.3f, s.volume));
        Assert.Equal(0.2f, GameObject.Find("click").GetComponent<AudioSource>().volume);
        Assert.False(GameObject.Find("hover").GetComponent<AudioSource>().isPlaying);

        // A saved volume equal to the slider's own value calls no handler, but still applies.
        PlayerPrefs.SetFloat("soundVolume", 0.5f);
        SceneManager.LoadScene("Main menu");
        Play.Frames(2);
        Assert.Equal(0.5f, GameObject.Find("click").GetComponent<AudioSource>().volume);
    }

    /// <summary>
    /// In a level both defaults are 1. A saved sound volume of 0 sets the preview sound to silent
    /// without playing it; moving the slider saves the value, applies it and plays the preview.
    /// </summary>
    [Fact]
    public void LevelSavesDefaultsThenLoadsSavedVolumesAndPreviewsAfterStart()
    {
        gameController game = null;
        Host.Reset();
        Play.Load("1-1", () => game = Play.Controller());
        Play.Frames(1);
        Assert.Equal(1, PlayerPrefs.GetFloat("musicVolume"));
        Assert.Equal(1, PlayerPrefs.GetFloat("soundVolume"));

        PlayerPrefs.SetFloat("musicVolume", 0.4f);
        // Muted, which equals the slider's own value, so only the load applies it.
        PlayerPrefs.SetFloat("soundVolume", 0);
        SceneManager.LoadScene("1-1");
        Play.Frames(2);
        var preview = GameObject.Find("bulletSounds").GetComponent<AudioSource>();
        Assert.Equal(0.4f, game.musicSlider.value);
        Assert.All(GameObject.Find("musicPlayer").GetComponents<AudioSource>(), s => Assert.Equal(0.4f, s.volume));
        Assert.Equal(0, preview.volume);
        Assert.False(preview.isPlaying);

        game.sfxSlider.value = 0.7f;
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("soundVolume"));
        Assert.Equal(0.7f, preview.volume);
        Assert.True(preview.isPlaying);
    }

    /// <summary>
    /// Each handler's scene is loaded by the next frame. loadScene takes the scene name from the
    /// object the event system has selected.
    /// </summary>
    [Fact]
    public void ButtonsLoadTheirScenes()
    {
        Play.Frames(1);
        menu.startGame();
        Play.Frames(1);
        Assert.Equal("cutscene1", Play.Scene);

        var handlers = new (System.Action load, string scene)[] { (menu.loadScene1_3, "1-3"), (menu.loadScene1_4, "1-4"),
            (menu.loadScene1_5, "1-5"), (menu.loadScene1_6, "1-6"), (menu.loadScene1_7, "1-7") };
        foreach (var (load, scene) in handlers)
        {
            load();
            Play.Frames(1);
            Assert.Equal(scene, Play.Scene);
        }

        EventSystem.current = Play.Add<EventSystem>("EventSystem");
        EventSystem.current.currentSelectedGameObject = new GameObject("2-4");
        menu.loadScene();
        Play.Frames(1);
        Assert.Equal("2-4", Play.Scene);
    }

    /// <summary>
    /// Quitting and the three fades only set flags: hasQuit, and the fade, startFade and
    /// creditsFade bools.
    /// </summary>
    [Fact]
    public void QuitAndFades()
    {
        Play.Frames(1);
        menu.QuitGame();
        Assert.True(Application.hasQuit);
        menu.fadeOut();
        menu.fadeOut_start();
        menu.loadCredits();
        Assert.True(menu.fade.GetBool("fade"));
        Assert.True(menu.fade.GetBool("startFade"));
        Assert.True(menu.fade.GetBool("creditsFade"));
    }
}
