/*
 * Loads level 1-1 with a gameController and an empty object named PlayerCharacter, and counts
 * builder runs in loads. It then checks pausing, the pause panels, reloading and the restart after
 * the player is lost. Play.Panels lists the controller's active panels.
 */
using UnityEngine;
using Xunit;

// The pause menu of gameController.
public class PauseMenuTests
{
    gameController game;
    GameObject player;
    int loads;

    public PauseMenuTests()
    {
        Host.Reset();
        Play.Load("1-1", () =>
        {
            loads++;
            // The level restarts once this object is gone, so the other tests need it to exist.
            player = new GameObject("PlayerCharacter");
            game = Play.Controller();
        });
        Play.Frames(1);
    }

    /// <summary>
    /// Escape toggles timeScale between 0 and 1 and plays the click sound each way.
    /// </summary>
    [Fact]
    public void EscapePausesAndResumes()
    {
        var click = GameObject.Find("click").GetComponent<AudioSource>();
        Play.Tap(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("mainPanel menu", Play.Panels(game));
        Assert.True(click.isPlaying);

        click.Stop();
        Play.Tap(KeyCode.Escape);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("mainPanel", Play.Panels(game));
        Assert.True(click.isPlaying);
    }

    /// <summary>
    /// Unlike Escape, the pause button also shows the options panel.
    /// </summary>
    [Fact]
    public void ButtonsShowTheirPanels()
    {
        game.pause();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("mainPanel menu options", Play.Panels(game));
        game.ShowOptionsPanel();
        Assert.Equal("menu options optionsMain", Play.Panels(game));
        game.ShowControl1Panel();
        Assert.Equal("menu options controls controls1", Play.Panels(game));
        game.ShowControl2Panel();
        Assert.Equal("menu options controls controls2", Play.Panels(game));
        game.ShowMainPanel();
        Assert.Equal("mainPanel menu", Play.Panels(game));
        game.unpause();
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("mainPanel", Play.Panels(game));
    }

    /// <summary>
    /// R rebuilds the level: the old controller is destroyed, and game now refers to the new one
    /// from the builder.
    /// </summary>
    [Fact]
    public void RReloadsAndMainMenuLeaves()
    {
        var first = game;
        Play.Tap(KeyCode.R);
        Assert.Equal(2, loads);
        Assert.True(first == null);
        Assert.Equal("1-1", Play.Scene);

        game.mainMenu();
        Play.Frames(1);
        Assert.Equal("Main menu", Play.Scene);
    }

    /// <summary>
    /// With the player gone, the level reloads between 0.75 and 0.85 seconds later.
    /// </summary>
    [Fact]
    public void LevelRestartsOnceThePlayerIsGone()
    {
        Object.Destroy(player);
        Play.Seconds(0.75f);
        Assert.Equal(1, loads);
        Play.Seconds(0.1f);
        Assert.Equal(2, loads);
    }
}
