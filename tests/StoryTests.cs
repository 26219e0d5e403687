/*
 * Cutscenes, the credits roll and background music. The constructor stores music volume 0.4 and
 * sound volume 0.6 and shows the cursor. It registers one builder for all three cutscene scenes,
 * which makes the music, click sound, fade animator and a story object with both cutscene scripts
 * sharing that fade. The fields are reassigned on every load, so tests always see the current
 * scene's objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Cutscenes, the credits roll and background music.
public class StoryTests
{
    cutscenes story;
    Animator fade;

    public StoryTests()
    {
        Host.Reset();
        Cursor.visible = true;
        PlayerPrefs.SetFloat("musicVolume", 0.4f);
        PlayerPrefs.SetFloat("soundVolume", 0.6f);
        foreach (string scene in new[] { "cutscene1", "cutscene2", "ending" })
            Host.AddScene(scene, () =>
            {
                Play.Sound("cutsceneMusic");
                Play.Sound("click");
                fade = Play.Add<Animator>("fade");
                story = Play.Add<cutscenes>("story");
                story.nPanel = new GameObject("nPanel");
                story.fade = fade;
                story.nextScene = "nextScene";
                var skip = story.gameObject.AddComponent<cutscene>();
                skip.fade = fade;
            });
    }

    void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Play.Frames(2);
    }

    /// <summary>
    /// Unlike Play.Tap, the button goes down and up before the frame runs, so no frame sees it
    /// held.
    /// </summary>
    void Click()
    {
        Input.SetKey(KeyCode.Mouse0, true);
        Input.SetKey(KeyCode.Mouse0, false);
        Play.Frames(1);
    }

    [Fact]
    public void ClicksStepThroughTheCutsceneThenFade()
    {
        Load("cutscene1");
        Assert.False(Cursor.visible);
        Assert.Equal(0.4f, GameObject.Find("cutsceneMusic").GetComponent<AudioSource>().volume);
        var click = GameObject.Find("click").GetComponent<AudioSource>();
        Assert.Equal(0.6f, click.volume);
        Assert.True(story.nPanel.activeSelf);

        // Each of the first three clicks plays the click sound and hides the panel. After a
        // second, the story has moved up by 10 per step (10, 20, 30) and the panel is back. The
        // fourth click starts the scene fade without moving the story.
        for (int n = 1; n <= 3; n++)
        {
            Click();
            Assert.True(click.isPlaying);
            click.Stop();
            Play.Frames(1);
            Assert.False(story.nPanel.activeSelf);
            Play.Seconds(1);
            Assert.Equal(10 * n, story.transform.position.y);
            Assert.True(story.nPanel.activeSelf);
            Assert.False(fade.GetBool("nextScene"));
        }
        Click();
        Assert.True(fade.GetBool("nextScene"));
        Assert.Equal(30, story.transform.position.y);
    }

    [Fact]
    public void EscapeSkipsByScene()
    {
        // Escape sets a different fade trigger in each scene and never the plain next-scene one.
        foreach (var (scene, trigger) in new[] { ("cutscene1", "firstLevel"), ("cutscene2", "creditsFade"), ("ending", "mainMenuFade") })
        {
            Load(scene);
            Play.Tap(KeyCode.Escape);
            Assert.True(fade.GetBool(trigger));
            Assert.False(fade.GetBool("nextScene"));
        }
    }

    [Fact]
    public void CreditsRollUpThenFadeToTheMenu()
    {
        // Starting at y −20, the credits reach about 10 after 3 s with no fade set. Half a second
        // later they sit at 13.5 and the menu fade is set.
        var roll = Play.Add<credits>("credits", new Vector3(0, -20));
        roll.fade = Play.Add<Animator>("fade");
        Play.Seconds(3);
        Assert.False(Cursor.visible);
        Assert.Equal(10, roll.transform.position.y, 1);
        Assert.False(roll.fade.GetBool("mainMenuFade"));
        Play.Seconds(0.5f);
        Assert.Equal(13.5f, roll.transform.position.y);
        Assert.True(roll.fade.GetBool("mainMenuFade"));
    }

    [Fact]
    public void OneMusicPlayerLastsAcrossLevels()
    {
        // Each level builds a music object with three sources. The second source plays first, and
        // when one stops the next frame starts the following source in turn: 1, then 2, then 0.
        foreach (string scene in new[] { "1-1", "1-2" })
            Host.AddScene(scene, () => Play.Sound("music", 3).gameObject.AddComponent<music>());
        Load("1-1");
        var player = GameObject.Find("music");
        var tracks = player.GetComponents<AudioSource>();
        Assert.True(tracks[1].isPlaying);

        Load("1-2");
        // The first music object survives the level change and stays the only one found by name.
        // Loading the main menu removes it, and the next level starts a new one on the second
        // source.
        Assert.True(player);
        Assert.Equal(player, GameObject.Find("music"));
        tracks[1].Stop();
        Play.Frames(1);
        Assert.True(tracks[2].isPlaying);
        tracks[2].Stop();
        Play.Frames(1);
        Assert.True(tracks[0].isPlaying);

        Load("Main menu");
        Assert.Null(GameObject.Find("music"));
        Load("1-1");
        Assert.True(GameObject.Find("music").GetComponents<AudioSource>()[1].isPlaying);
    }
}
