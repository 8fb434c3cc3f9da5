/*
 * Plays the MainMenu scene through the start's commands. The tests cover logging in, the level
 * select screen built from a PlayerPrefs file written beforehand, starting a level or a game, the
 * sound settings and quitting. Some tests write the prefs file before the scene loads, so the menu
 * reads that progress. The last test leaves for a game and comes back, and checks that objects
 * meant to outlive a scene exist only once.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

public class MainMenuTests : SceneTest
{
    [Fact]
    public void LogInNeedsAName()
    {
        Load("MainMenu");
        // Typing before the login box is open changes nothing.
        Run("type Ghost");
        Assert.Contains("LoginButton/Label: Log In", Show());
        Run("click LoginButton", "frames 2");
        Assert.Contains("gui: Player name: [text: ] [Log in]", Show());
        // While the name box is open the Play button does not respond.
        Assert.Contains("PlayButton takes no input", Run("click PlayButton"));
        // An empty name does not log the player in, and the box stays open.
        Run("gui Log in", "frames 1");
        Assert.False(Button_Login.isLoggedIn);
        Assert.Contains("[Log in]", Show());
        Run("type Ada", "gui Log in", "frames 1");
        Assert.True(Button_Login.isLoggedIn);
        Assert.Equal("Ada", GameInfo.PLAYERNAME);
        string screen = Show();
        Assert.Contains("LoginButton/Label: Level | Select", screen);
        Assert.DoesNotContain("gui:", screen);
    }

    [Fact]
    public void TheSamePlayerSeesTheirProgress()
    {
        // Each line of the prefs file is a key, a tab, then a value, and the engine reads them as
        // PlayerPrefs.
        File.WriteAllLines(prefsFile, new[] { "DataOwner\tAda", "Score\t5000", "CompletedLevels\t2", "Level1Thermos\t3", "Level2Thermos\t1" });
        Load("MainMenu");
        LogIn("Ada");
        Run("click LoginButton");
        string screen = Show();
        // A level button shows one Thermo sprite for each thermo earned. Levels past those
        // completed show a Lock.
        Assert.Contains("Level1Button/Label: 1\nsprites Level1Button: Thermo1 Thermo2 Thermo3\n", screen);
        Assert.Contains("sprites Level2Button: Thermo1\n", screen);
        Assert.Contains("Level9Button/Label: 9\nsprites Level9Button: Lock\n", screen);
        Assert.Equal(5000, PlayerPrefs.GetInt("Score"));
    }

    [Fact]
    public void ANewPlayerStartsAfresh()
    {
        // The saved progress belongs to another player, so logging in as Ada must reset it.
        File.WriteAllLines(prefsFile, new[] { "DataOwner\tBob", "Score\t5000", "CompletedLevels\t4", "Level1Thermos\t3" });
        Load("MainMenu");
        LogIn("Ada");
        Run("click LoginButton");
        Assert.Contains("Level1Button/Label: 1\nLevel2Button/Label: 2\nsprites Level2Button: Lock\n", Show());
        string[] saved = File.ReadAllLines(prefsFile);
        Assert.Contains("DataOwner\tAda", saved);
        Assert.Contains("Score\t0", saved);
        Assert.Contains("CompletedLevels\t0", saved);
        // The reset writes a zero entry for each level, up to level 8.
        Assert.Contains("Level8Thermos\t0", saved);
    }

    [Fact]
    public void BackFromLevelSelect()
    {
        Load("MainMenu");
        LogIn("Ada");
        Run("click LoginButton");
        // The level select replaces the Play button.
        Assert.DoesNotContain("PlayButton", Show());
        Run("click BackButton");
        string screen = Show();
        Assert.Contains("PlayButton/Label: Play", screen);
        Assert.DoesNotContain("Level1Button", screen);
        // Back from level select brings the Play button back, and clicking it prints nothing.
        Assert.Equal("", Run("click PlayButton"));
    }

    [Fact]
    public void AnUnlockedLevelStartsTheTutorialWorldAtThatLevel()
    {
        File.WriteAllLines(prefsFile, new[] { "DataOwner\tAda", "CompletedLevels\t2" });
        Load("MainMenu");
        LogIn("Ada");
        // Only two levels are completed, so level 3 is locked and nothing loads even after 40
        // frames.
        Run("click LoginButton", "click Level3Button", "frames 40");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Run("click Level2Button", "frames 25");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Level 2 is still loading after 25 frames, and it switches scenes after 4 more.
        Assert.Contains("LoadingLabel: Loading...", Show());
        Run("frames 4");
        Assert.Equal("ThermoWorld", Application.loadedLevelName);
        // The level chosen decides the tutorial state ThermoWorld opens in.
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.CONSTRAINT, LevelSelectionManager.levelToLoad);
        Run("click BeginButton", "frames 30");
        Assert.Contains("FeedBackHeader: Level 2: Constraints", Show());
    }

    [Fact]
    public void PlayNeedsALogIn()
    {
        Load("MainMenu");
        Run("click PlayButton", "frames 40");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        LogIn("Ada");
        Run("click PlayButton", "frames 35");
        Assert.Equal("GameScreen", Application.loadedLevelName);
        Assert.Contains("HeaderLabel: Temperature Basics", Show());
    }

    [Fact]
    public void MusicAndSoundFollowTheCheckboxes()
    {
        Load("MainMenu");
        LogIn("Ada");
        // Turning Music off mutes the menu camera's source and clears the shared setting.
        Run("check MusicCheckbox off");
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        Assert.False(MenuSettings.playMusic);
        // In a game the main camera plays the effects, which follow the Sound box.
        Run("click PlayButton", "frames 35");
        Assert.True(GameObject.Find("mainBackgroundMusic").GetComponent<AudioSource>().mute);
        Assert.False(Camera.main.GetComponent<AudioSource>().mute);
        Run("click InGameMenuButton", "frames 10");
        Assert.False(Find<UICheckbox>("MusicCheckbox").isChecked);
        Run("check MusicCheckbox on", "check SoundCheckbox off");
        Assert.False(GameObject.Find("mainBackgroundMusic").GetComponent<AudioSource>().mute);
        Assert.True(MenuSettings.playMusic);
        // In the game the Sound box mutes the main camera, apart from the music object.
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        Run("check MusicCheckbox off", "click QuitButton", "frames 2");
        Assert.True(Camera.main.GetComponent<AudioSource>().mute);
        // After quitting to the menu, the Sound box keeps the off state set in the game.
        Assert.False(Find<UICheckbox>("SoundCheckbox").isChecked);
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        Load("MainMenu");
        Run("click QuitButton");
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void ComingBackKeepsThePlayerLoggedIn()
    {
        Load("MainMenu");
        LogIn("Ada");
        Run("click PlayButton", "frames 35", "click InGameMenuButton", "frames 10", "click QuitButton", "frames 2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Both objects outlive a scene load, but coming back must not add a second copy of either.
        Assert.Single(EngineHost.SceneObjects().Where(g => g.name == "ADA"));
        Assert.Single(EngineHost.SceneObjects().Where(g => g.name == "MenuSettings"));
        Assert.Contains("LoginButton/Label: Level | Select", Show());
        Run("click LoginButton");
        Assert.Contains("Level1Button/Label: 1\nLevel2Button/Label: 2\n", Show());

        // Playing again: no destroyed script of the first visit is left on the events.
        Run("click BackButton", "click PlayButton", "frames 35");
        Assert.Contains("HeaderLabel: Temperature Basics", Show());
        // The cast uses Unity's == for objects, which treats a destroyed script as null. Any
        // handler left behind by the first game would show up this way.
        Assert.DoesNotContain(ThermoEvents.EnergyChange.GetInvocationList(), d => (UnityEngine.Object)d.Target == null);
    }
}
