/*
 * Level progress and the level select screen. The "level select" builder makes six buttons for
 * levels 0–5 and a control band. The builders for scenes 1-3 and 1-2 hold only a levelManager with
 * that level's number. Loading a level raises the saved "highestLevel", and the level select
 * screen enables buttons up to that value and places the controls by it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// Progress and level select.
public class ProgressTests
{
    /// <summary>
    /// Reassigned by each load of "level select", so both fields always point at the latest copies.
    /// </summary>
    levelCheck[] buttons;
    Transform controls;

    public ProgressTests()
    {
        Host.Reset();
        Host.AddScene("level select", () =>
        {
            Play.Sound("click");
            Play.Sound("hover");
            buttons = Enumerable.Range(0, 6).Select(n =>
            {
                var check = Play.Add<levelCheck>("1-" + n);
                check.gameObject.AddComponent<Button>();
                check.levelNum = n;
                return check;
            }).ToArray();
            var band = Play.Add<levelCheckControls>("controls");
            band.transform.parent = new GameObject("levels").transform;
            band.transform.parent.position = new Vector3(5, 0);
            band.transform.localPosition = new Vector3(2, 0);
            band.begin = 1;
            band.mid = 2;
            band.end = 3;
            controls = band.transform;
        });
        // A C# foreach makes a new n for every pass, so each builder keeps its own level number.
        foreach (int n in new[] { 3, 2 })
            Host.AddScene("1-" + n, () => Play.Add<levelManager>("levelManager").levelNum = n);
    }

    /// <summary>
    /// Two frames after loading give the scene's scripts time to run before checks.
    /// </summary>
    void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Play.Frames(2);
    }

    /// <summary>
    /// Level numbers of the enabled buttons, in button order.
    /// </summary>
    string Unlocked => string.Join(" ", buttons.Where(b => b.GetComponent<Button>().interactable).Select(b => b.levelNum));

    [Fact]
    public void LevelsUnlockAsTheyAreReached()
    {
        Load("level select");
        Assert.Equal("0", Unlocked);
        Load("1-3");
        Assert.Equal(3, PlayerPrefs.GetFloat("highestLevel"));
        Load("1-2");
        // Reaching level 2 after level 3 leaves the saved value at 3, so progress never goes down
        // here.
        Assert.Equal(3, PlayerPrefs.GetFloat("highestLevel"));

        Load("level select");
        Assert.Equal("0 1 2 3", Unlocked);
        AudioSource click = GameObject.Find("click").GetComponent<AudioSource>(), hover = GameObject.Find("hover").GetComponent<AudioSource>();
        // Button 4 is locked and plays no sound, while the unlocked button 3 plays both sounds.
        buttons[4].playClick();
        buttons[4].playHover();
        Assert.False(click.isPlaying || hover.isPlaying);
        buttons[3].playClick();
        buttons[3].playHover();
        Assert.True(click.isPlaying && hover.isPlaying);
    }

    [Fact]
    public void FirstLevelReachedIsSaved()
    {
        Load("1-2");
        Assert.Equal(2, PlayerPrefs.GetFloat("highestLevel"));
    }

    [Fact]
    public void DebugKeysResetOrUnlockAllAndControlsFollowTheBand()
    {
        PlayerPrefs.SetFloat("highestLevel", 12);
        Load("level select");
        // A saved value of 12 places the controls at the band's mid height (2). After a reset to 0
        // they sit at begin (1), and after an unlock at 25 they sit at end (3). The local x stays
        // 2 throughout.
        Assert.Equal(2, controls.localPosition.y);
        Assert.Equal(2, controls.localPosition.x);

        Play.Tap(KeyCode.F12);
        Assert.Equal(0, PlayerPrefs.GetFloat("highestLevel"));
        Assert.Equal("0", Unlocked);
        Play.Frames(1);
        Assert.Equal(1, controls.localPosition.y);

        // F11 held while F12 is tapped unlocks everything, where F12 alone resets progress.
        Input.SetKey(KeyCode.F11, true);
        Play.Tap(KeyCode.F12);
        Assert.Equal(25, PlayerPrefs.GetFloat("highestLevel"));
        Assert.Equal("0 1 2 3 4 5", Unlocked);
        Play.Frames(1);
        Assert.Equal(3, controls.localPosition.y);
    }
}
