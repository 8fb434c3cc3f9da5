using System;
using System.IO;
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

// The engine, the water library's calculator and the scripts' events are global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh engine for each test, with the start's scenes, PlayerPrefs and the analytics log in
/// temporary files; input goes through the start's own commands.
/// </summary>
public abstract class SceneTest : IDisposable
{
    static bool registered;
    protected readonly string prefsFile = Path.GetTempFileName();
    protected readonly string adaLog = Path.GetTempFileName();

    protected SceneTest()
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        EngineHost.Reset();
        EngineHost.PlayerPrefsFile = prefsFile;
        DataCollection.LogFile = adaLog;
        FreshStatics();
    }

    /// <summary>The scripts' static state as a new run of the program has it.</summary>
    protected static void FreshStatics()
    {
        Button_Login.isLoggedIn = Button_Login.showLogin = false;
        GameInfo.PLAYERNAME = string.Empty;
        MenuSettings.playMusic = MenuSettings.playSfx = true;
        LevelSelectionManager.levelToLoad = Tutorial_Manager.TUTORIAL_STATE.NOT_IN_TUTORIAL;
        EasyTouch_FreeCam.inMenu = EasyTouch_FreeCam.firstRun = true;
        EasyTouch_FreeCam.inTutorialMode = EasyTouch_FreeCam.inTutorialMenu = EasyTouch_FreeCam.buttonPress = false;
        EasyTouch_FreeCam.distance = 1f;
        EasyTouch_FreeCam.x = EasyTouch_FreeCam.y = 0f;
        Button_ConstraintClick.initialConstraintSelected = false;
        Button_WorkClubSelect.isDisabled = Button_HeatClubSelect.isDisabled = false;
    }

    /// <summary>A fresh start within a test, as a new run of the program.</summary>
    protected static void Restart()
    {
        EngineHost.Reset();
        FreshStatics();
    }

    /// <summary>Logs in from the main menu as play/ would.</summary>
    protected static void LogIn(string name)
    {
        Run("click LoginButton", "type " + name, "gui Log in", "frames 2");
    }

    public void Dispose()
    {
        Exception[] errors = EngineHost.Errors.ToArray();
        EngineHost.Reset();
        File.Delete(prefsFile);
        File.Delete(adaLog);
        Xunit.Assert.Empty(errors);
        Xunit.Assert.Null(ThermoEvents.ThermoTouchEvent);
    }

    protected static void Load(string scene) { EngineHost.LoadLevel(scene); }

    /// <summary>Runs commands as play/ reads them and returns what they printed.</summary>
    protected static string Run(params string[] lines)
    {
        return string.Concat(lines.Select(Player.Run));
    }

    protected static string Show() { return Player.Show(); }

    protected static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
