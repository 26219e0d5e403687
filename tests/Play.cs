using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the host's part for the tests: builds scene objects and feeds frames.
static class Play
{
    public static void Load(string scene, Action build)
    {
        Host.AddScene(scene, build);
        SceneManager.LoadScene(scene);
        Frames(1);
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame(Host.fixedStep);
    }

    public static void Seconds(float seconds) => Frames((int)Math.Round(seconds / Host.fixedStep));

    public static void Tap(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys) Input.SetKey(key, true);
        Frames(1);
        foreach (KeyCode key in keys) Input.SetKey(key, false);
    }

    public static string Scene => SceneManager.GetActiveScene().name;

    public static string Active(params GameObject[] objects) => string.Join(" ", objects.Where(o => o.activeSelf).Select(o => o.name));

    public static AudioSource Sound(string name, int count = 1, GameObject parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent?.transform;
        for (int i = 0; i < count; i++) go.AddComponent<AudioSource>();
        return go.GetComponent<AudioSource>();
    }

    public static T Add<T>(string name, Vector3 position = default) where T : Component, new()
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    // A level's game controller with the panels, sliders and sounds it looks up.
    public static gameController Controller()
    {
        Sound("click");
        Sound("musicPlayer", 2);
        var sfx = new GameObject("sfx");
        Sound("bulletSounds", 8, sfx);
        Sound("changeGunSounds", 1, sfx);
        var game = Add<gameController>("gameController");
        Sound("pauseSound", 1, game.gameObject);
        game.mainPanel = new GameObject("mainPanel");
        game.menu = new GameObject("menu");
        game.options = new GameObject("options");
        game.optionsMain = new GameObject("optionsMain");
        game.controls = new GameObject("controls");
        game.controls1 = new GameObject("controls1");
        game.controls2 = new GameObject("controls2");
        game.musicSlider = Add<Slider>("musicSlider");
        game.sfxSlider = Add<Slider>("sfxSlider");
        game.musicSlider.onValueChanged += v => game.changeMusicVolume();
        game.sfxSlider.onValueChanged += v => game.changeSFXVolume();
        return game;
    }

    public static string Panels(gameController g) =>
        Active(g.mainPanel, g.menu, g.options, g.optionsMain, g.controls, g.controls1, g.controls2);
}
