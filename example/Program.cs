using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the host's part: builds the main menu and one level, then feeds input frame by frame
// through the stand-in engine and prints what the scripts do, one line a step.
public static class Program
{
    static menuButtons menu;
    static levelCheck firstLevel, secondLevel;
    static gameController game;
    static Rigidbody2D player;
    static meteor rock;

    public static void Main()
    {
        Host.AddScene("Main menu", BuildMenu);
        Host.AddScene("1-1", BuildLevel);
        SceneManager.LoadScene("Main menu");
        Run(0.1f);
        Step($"scene {Scene}: title shown {menu.title.activeSelf}, level select shown {menu.LevelSelectPanel.activeSelf}");

        menu.ShowLevelPanel();
        Run(0.1f);
        Step($"level select opened: shown {menu.LevelSelectPanel.activeSelf}, red levels shown {menu.redLevels.activeSelf}");
        Step($"buttons: 1-1 unlocked {firstLevel.GetComponent<Button>().interactable}, 1-2 unlocked {secondLevel.GetComponent<Button>().interactable}");
        EventSystem.current.currentSelectedGameObject = firstLevel.gameObject;
        menu.loadScene();
        Run(0.5f);
        Step($"button 1-1 clicked: scene {Scene}, player at {player.transform.position}, highest level {PlayerPrefs.GetFloat("highestLevel")}");

        Input.SetAxis("Horizontal", 1);
        Run(0.2f);
        Step($"walking right: player at {player.transform.position}, isWalking {Anim(player).GetBool("isWalking")}");
        Input.SetAxis("Horizontal", 0);
        Tap(KeyCode.Space);
        Run(0.3f);
        Step($"space: jumped to {player.transform.position}");
        Run(1);
        Step($"landed at {player.transform.position}, grounded {Anim(player).GetBool("isGrounded")}");

        var arm = player.GetComponentInChildren<gunAndArm>();
        Input.SetAxis("Horizontal", 1);
        Run(0.3f);
        Input.SetAxis("Horizontal", 0);
        Run(0.1f);
        Step($"walked over the gun: isGun {arm.isGun}, highestGun {arm.highestGun}, pickup gone {GameObject.Find("gunPickup") == null}");

        Input.mousePosition = Camera.main.WorldToScreenPoint(rock.transform.position);
        Run(0.1f);
        Step($"aiming at the meteor: arm angle {2 * Mathf.Rad2Deg * MathF.Asin(arm.transform.rotation.z):F1} degrees, meteor falling at {-rock.GetComponent<Rigidbody2D>().velocity.y:F2}");
        Tap(KeyCode.Mouse0);
        Step($"left click: bullet at {GameObject.Find("bullet(Clone)").transform.position}");
        Run(0.5f);
        Step($"bullet gone {GameObject.Find("bullet(Clone)") == null}: meteor isRed {Anim(rock).GetBool("isRed")}, rising at {rock.GetComponent<Rigidbody2D>().velocity.y:F2}");

        Tap(KeyCode.Escape);
        Step($"escape: timeScale {Time.timeScale}, pause menu shown {game.menu.activeSelf}");
        Tap(KeyCode.Escape);
        Step($"escape: timeScale {Time.timeScale}, pause menu shown {game.menu.activeSelf}");

        Input.SetAxis("Horizontal", 1);
        Run(2);
        Step($"walked into the end trigger: scene {Scene}");
    }

    static string Scene => SceneManager.GetActiveScene().name;

    static Animator Anim(Component c) => c.GetComponent<Animator>();

    static void Step(string line) => Console.WriteLine(line);

    static void Run(float seconds)
    {
        for (float t = 0; t < seconds - 0.001f; t += Host.fixedStep) Host.Frame(Host.fixedStep);
    }

    static void Tap(KeyCode key)
    {
        Input.SetKey(key, true);
        Input.SetKey(key, false);
        Host.Frame(Host.fixedStep);
    }

    static GameObject Object(string name, Vector3 position = default, Transform parent = null)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    static void Sound(string name, int count = 1, Transform parent = null)
    {
        var go = Object(name, default, parent);
        for (int i = 0; i < count; i++) go.AddComponent<AudioSource>();
    }

    static Slider Slider(string name, Action changed)
    {
        var slider = Object(name).AddComponent<Slider>();
        slider.value = 1;
        slider.onValueChanged += value => changed();
        return slider;
    }

    static void BuildMenu()
    {
        Sound("menumusicPlayer", 2);
        var sfx = Object("sfx").transform;
        Sound("click", 1, sfx);
        Sound("hover", 1, sfx);
        menu = Object("menu").AddComponent<menuButtons>();
        menu.title = Object("title");
        menu.MenuPanel = Object("MenuPanel");
        menu.LevelSelectPanel = Object("LevelSelectPanel");
        menu.redLevels = Object("redLevels", default, menu.LevelSelectPanel.transform);
        menu.blueLevels = Object("blueLevels", default, menu.LevelSelectPanel.transform);
        menu.yellowLevels = Object("yellowLevels", default, menu.LevelSelectPanel.transform);
        menu.options = Object("options");
        menu.optionsPanelMain = Object("optionsPanelMain", default, menu.options.transform);
        menu.optionsPanelControls = Object("optionsPanelControls", default, menu.options.transform);
        menu.optionsPanelHelp1 = Object("optionsPanelHelp1", default, menu.options.transform);
        menu.optionsPanelHelp2 = Object("optionsPanelHelp2", default, menu.options.transform);
        menu.musicSlider = Slider("musicSlider", menu.changeMusicVolume);
        menu.sfxSlider = Slider("sfxSlider", menu.changeSFXVolume);
        menu.fade = menu.gameObject.AddComponent<Animator>();
        firstLevel = LevelButton("1-1", 0);
        secondLevel = LevelButton("1-2", 1);
        EventSystem.current = Object("EventSystem").AddComponent<EventSystem>();
    }

    static levelCheck LevelButton(string scene, float levelNum)
    {
        var button = Object(scene, default, menu.redLevels.transform);
        button.AddComponent<Button>();
        var check = button.AddComponent<levelCheck>();
        check.levelNum = levelNum;
        return check;
    }

    static void BuildLevel()
    {
        Object("levelManager").AddComponent<levelManager>().levelNum = 0;
        Sound("click");
        Sound("musicPlayer", 2);
        var sfx = Object("sfx").transform;
        Sound("bulletSounds", 8, sfx);
        Sound("changeGunSounds", 1, sfx);
        game = Object("gameController").AddComponent<gameController>();
        game.mainPanel = Object("mainPanel");
        game.menu = Object("menu");
        game.options = Object("options");
        game.optionsMain = Object("optionsMain");
        game.controls = Object("controls");
        game.controls1 = Object("controls1");
        game.controls2 = Object("controls2");
        game.musicSlider = Slider("musicSlider", game.changeMusicVolume);
        game.sfxSlider = Slider("sfxSlider", game.changeSFXVolume);

        var ground = Object("ground", new Vector3(10, -0.5f)).AddComponent<BoxCollider2D>();
        ground.size = new Vector2(40, 1);
        ground.gameObject.layer = LayerMask.NameToLayer("ground");

        player = Object("PlayerCharacter", new Vector3(0, 0.5f)).AddComponent<Rigidbody2D>();
        player.tag = "Player";
        player.gameObject.AddComponent<BoxCollider2D>();
        player.gameObject.AddComponent<Animator>();
        var body = player.gameObject.AddComponent<playerCharacter>();
        body.groundCheck = Object("groundCheck", new Vector3(0, 0), player.transform).transform;
        body.groundLayer = 1 << LayerMask.NameToLayer("ground");
        body.platformLayer = 1 << LayerMask.NameToLayer("platform");
        var arm = Object("arm", new Vector3(-1, 0.5f), player.transform).AddComponent<gunAndArm>();
        arm.gameObject.AddComponent<Animator>();
        arm.gameObject.AddComponent<SpriteRenderer>();
        arm.charSr = player.gameObject.AddComponent<SpriteRenderer>();
        arm.isGun = false;
        var spawn = Object("bulletSpawn", new Vector3(3, 1.5f), arm.transform).AddComponent<bulletSpawn>();
        spawn.arm = arm.gameObject;
        spawn.shoot = false;
        spawn.bullet = Object("bullet").AddComponent<Rigidbody2D>();
        spawn.bullet.gravityScale = 0;
        spawn.bullet.tag = "bullet";
        var bulletCollider = spawn.bullet.gameObject.AddComponent<BoxCollider2D>();
        bulletCollider.size = new Vector2(0.2f, 0.2f);
        bulletCollider.isTrigger = true;
        spawn.bullet.gameObject.AddComponent<Animator>();
        spawn.bullet.gameObject.AddComponent<bullet>();
        Host.MakePrefab(spawn.bullet.gameObject);

        var pickup = Object("gunPickup", new Vector3(5, 0.5f)).AddComponent<gunPickup>();
        pickup.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;

        rock = Object("meteor", new Vector3(14, 7)).AddComponent<meteor>();
        rock.tag = "interact";
        rock.speedVal = 1;
        rock.gameObject.AddComponent<Rigidbody2D>().gravityScale = 0;
        rock.gameObject.AddComponent<CircleCollider2D>().radius = 1.5f;
        rock.GetComponent<CircleCollider2D>().isTrigger = true;
        rock.gameObject.AddComponent<Animator>();

        var end = Object("end", new Vector3(25, 1)).AddComponent<endtrigger>();
        end.nextLevel = "1-2";
        end.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
    }
}
