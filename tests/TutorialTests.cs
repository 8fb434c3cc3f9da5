/*
 * Plays the tutorial levels from level select through scripted clicks, touches, swipes, pinches,
 * wheel turns and frame waits. It checks the tutorial state, feedback text, read-outs, the scores
 * and badges saved to the prefs file, the in-game menu and the camera. Enter writes the prefs file
 * and opens a level. The level helpers then pass each level's lessons with fixed touch and frame
 * counts, so they rely on the timing of every lesson step. HeatMove and ScoreGoals set a move's
 * size by the frames between two EnergySelectionButton clicks, and tests that play more than one
 * level call Restart between them.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

/// <summary>The tutorial levels of the tutorial world, played from level select.</summary>
public class TutorialTests : SceneTest
{
    void Enter(int level, int score = 0, int completed = 0, int badges = 0)
    {
        // CompletedLevels is the larger of the level and completed, so a level can be entered with
        // more levels already done. For example, Enter(1, 0, 4, 3) writes CompletedLevels 4 and
        // Level1Thermos 3.
        File.WriteAllLines(prefsFile, new[] { "DataOwner\tAda", "Score\t" + score, "CompletedLevels\t" + System.Math.Max(level, completed), "Level" + level + "Thermos\t" + badges });
        Load("MainMenu");
        LogIn("Ada");
        Run("click LoginButton", "click Level" + level + "Button", "frames 35");
    }

    static Tutorial_Manager Tutorial { get { return GameObject.Find("Globals").GetComponent<Tutorial_Manager>(); } }

    /// <summary>
    /// The feedback panel's text is read on every access, so it shows whichever lesson step is
    /// current.
    /// </summary>
    static string Text { get { return GameObject.Find("FeedBackLabel").GetComponent<UILabel>().text; } }

    static ThermoPoint Ball { get { return ThermoMath.RealPointToThermoPoint(GameObject.Find("PlayerBall").transform.position, GameObject.Find("GraphBaseOne").transform.position); } }

    /// <summary>A heat move with the club chosen: the amount is taken frames after Add.</summary>
    static void HeatMove(int frames, int after = 125)
    {
        // The frames between the clicks set the amount; in the world tests, 5 frames gave 75 kJ/kg
        // with the medium heat club. The 'after' frames let the ball finish its move and any
        // message follow.
        Run("click EnergySelectionButton", "frames " + frames, "click EnergySelectionButton", "frames " + after);
    }

    void LevelOneToScoredMoves(int completed = 0, int badges = 0)
    {
        Enter(1, 0, completed, badges);
        // This is the same lesson sequence as level 1 in the world tests, ending with the medium
        // heat club chosen for the guided move.
        Run("click BeginButton", "frames 80", "touch", "touch", "touch", "frames 70", "touch", "frames 50", "touch", "frames 70", "touch", "touch", "touch", "frames 40", "click MediumHeatButton");
        HeatMove(7, 50);
        Run("touch", "touch", "frames 40");
    }

    void LevelTwoToPlay()
    {
        // A score of 9000 matches what a perfect level 1 saves, as the full level 1 test shows.
        Enter(2, 9000);
        Run("click BeginButton", "frames 90", "touch", "frames 150", "touch", "frames 3", "touch");
        // Checking the hint confirms the sequence reached the step that waits for a FeedBackPanel
        // click rather than a touch. The rest of the line mixes both kinds of input.
        Assert.Equal("Press in this box to continue", Find<UILabel>("HintLabel").text);
        Run("click FeedBackPanel", "touch", "frames 3", "touch", "touch", "frames 3", "click FeedBackPanel", "touch", "frames 3", "touch", "frames 45");
    }

    /// <summary>Scores goals quickly: the ball is put on the goal, and the smallest move keeps it
    /// there; a touch skips each replay. The club stays chosen from goal to goal.</summary>
    static void ScoreGoals(int goals)
    {
        for (int goal = 0; goal < goals; goal++)
        {
            // The ball is moved straight onto the goal, so even the smallest move scores.
            GameObject.Find("PlayerBall").transform.position = GameObject.Find("EndPoint").transform.position;
            Run("click TemperatureButton");
            // The club is chosen only for the first goal because it stays selected between goals.
            // Clicking it again would deselect it.
            if (goal == 0)
                Run("click SmallHeatButton");
            // With no frames between the two clicks the amount is the smallest. The 45 frames
            // cover the move, the touch skips the replay, and the 50 frames let the next goal
            // appear.
            Run("click EnergySelectionButton", "click EnergySelectionButton", "frames 45", "touch", "frames 50");
        }
    }

    [Fact]
    public void ALevelsLastGoalLeavesTheMoveHandlerAlone()
    {
        foreach (int level in new[] { 3, 6 })
        {
            Restart();
            Enter(level);
            Run("click BeginButton", "frames 200", "touch", "touch", "frames 70", "touch", "touch", "frames 45");
            ScoreGoals(3);
            // Each level moves to the state of the next level: WORK_INTRO after level 3 and
            // SUPER_CRITICAL after level 6. The HitCamera's UICamera stays disabled.
            Assert.Equal(level == 3 ? Tutorial_Manager.TUTORIAL_STATE.WORK_INTRO : Tutorial_Manager.TUTORIAL_STATE.SUPER_CRITICAL, Tutorial.currentState);
            Assert.False(Find<UICamera>("HitCamera").enabled);
        }
    }

    [Fact]
    public void BeginStartsTheLevelChosenInLevelSelect()
    {
        Enter(2);
        Run("frames 30");
        // Entering alone leaves the tutorial out; only Begin sets the level's state and header.
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.NOT_IN_TUTORIAL, Tutorial.currentState);
        Run("click BeginButton", "frames 30");
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.CONSTRAINT, Tutorial.currentState);
        Assert.Contains("FeedBackHeader: Level 2: Constraints", Show());
    }

    [Fact]
    public void LevelOneRevealsItsStepsAndWaitsForItsButtons()
    {
        Enter(1);
        Run("click BeginButton", "frames 80");
        Assert.Contains("FeedBackHeader: Welcome", Show());
        Assert.StartsWith("Welcome to the world of thermodynamics", Text);
        // The heat club camera stays off during the opening lesson.
        Assert.False(Find<Camera>("HeatClubCamera").enabled);
        Run("touch");
        Assert.StartsWith("The 3D surface", Text);
        Vector3 cameraBefore = Camera.main.transform.position;
        Run("touch", "touch", "frames 30");
        // Two more touches and 30 frames move the main camera on its tour.
        Assert.NotEqual(cameraBefore, Camera.main.transform.position);
        Run("frames 40");
        Assert.True(GameObject.Find("LeftDownArrow").GetComponent<Animation>().isPlaying);
        Assert.Contains("glowing yellow ball", Text);
        Run("touch", "frames 50", "touch", "frames 70", "touch", "touch");
        // The club button does not exist until the lesson reaches it, so Find returns null.
        Assert.Null(GameObject.Find("MediumHeatButton"));
        Run("touch", "frames 40");
        Assert.Contains("MediumHeatButton/Label: Medium Heat", Show());
        Assert.Contains("HintLabel: Press the energy magnitude button to continue", Show());
        string waiting = Text;
        Run("touch", "frames 3");
        // While the lesson waits for a button, a touch does not advance the text; only the named
        // button does.
        Assert.Equal(waiting, Text);
        Run("click MediumHeatButton");
        Assert.StartsWith("Now that the maximum heat value has been selected", Text);
        Run("touch", "frames 3");
        Assert.StartsWith("Now that the maximum heat value has been selected", Text);
        // The first EnergySelectionButton click starts the shot and the second fires it; the 50
        // frames let the move end before the praise appears.
        Run("click EnergySelectionButton");
        Assert.StartsWith("Great, now", Text);
        Run("click EnergySelectionButton", "frames 50");
        Assert.StartsWith("Fantastic!", Text);
    }

    [Fact]
    public void AGoalGivesTheGreenMessageAndMissesPutTheBallBack()
    {
        LevelTwoToPlay();
        // Two presses select T+. Medium heat with no frames between the clicks takes the ball to
        // 1.02 m3/kg.
        Run("click TemperatureButton", "click TemperatureButton", "click MediumHeatButton", "click EnergySelectionButton", "click EnergySelectionButton", "frames 50");
        Assert.Equal(1.02, Ball.V, 2);
        Run("click VolumeButton", "click VolumeButton", "click EnergySelectionButton", "frames 6", "click EnergySelectionButton", "frames 45");
        Assert.Contains("hud ErrorHud: Excellent! 2 more goals to go.", Show());
        Vector3 replay = Camera.main.transform.position;
        Run("frames 20");
        // After a goal the camera replays the move, so its position keeps changing between frames.
        Assert.NotEqual(replay, Camera.main.transform.position);
        Run("frames 60");
        Assert.Equal(15, Ball.T, 1);
        // After the replay the ball is at 15 C, and the next goal stands at 0.01 C.
        Assert.Equal(0.01, ThermoMath.RealPointToThermoPoint(GameObject.Find("EndPoint").transform.position, GameObject.Find("GraphBaseOne").transform.position).T, 3);

        for (int miss = 0; miss < 2; miss++)
        {
            // The smallest move on the volume line falls short of the goal each time.
            Run("click VolumeButton", "click EnergySelectionButton", "click EnergySelectionButton", "frames 45");
        }
        Assert.Contains("hud ErrorHud: So close, try using more energy.", Show());
        Run("frames 80");
        Assert.Equal(15, Ball.T, 1);
        // After a miss, the ball is back at 15 C and 0.5 m3/kg.
        Assert.Equal(0.5, Ball.V, 2);
    }

    [Fact]
    public void ReadOutsShowPositionMovesLeftScoreAndLevel()
    {
        LevelTwoToPlay();
        string screen = Show();
        Assert.Contains("PositionLabel: 0.7 kPa | 0.02 m3/kg | 1 C | ", screen);
        Assert.Contains("BonusStaticLabel: Moves: ", screen);
        // Level 2 gives two moves. After one move the count drops to 1, and the position shows the
        // new volume.
        Assert.Contains("BonusLabel: 2", screen);
        Assert.Contains("ScoreLabel: Score: | 9000", screen);
        Assert.Contains("CurrentLevelLabel: Level 2", screen);
        Run("click TemperatureButton", "click TemperatureButton", "click MediumHeatButton", "click EnergySelectionButton", "click EnergySelectionButton", "frames 50");
        Assert.Contains("BonusLabel: 1", Show());
        Assert.Contains("PositionLabel: 0.7 kPa | 1.02 m3/kg | 1 C | ", Show());

        Restart();
        Enter(5);
        Run("click BeginButton", "frames 240", "touch", "touch", "frames 45");
        // Level 5's position label fills two more fields, in kJ/kg-C and kJ/kg, which level 2's
        // leaves empty.
        Assert.Contains("PositionLabel: 0.7 kPa | 0.02 m3/kg | 1 C | 0 kJ/kg-C | 4.4 kJ/kg", Show());
        Assert.Contains("CurrentLevelLabel: Level 5", Show());
    }

    [Fact]
    public void LevelOneInFullSavesItsScoreAndLeadsToLevelTwo()
    {
        LevelOneToScoredMoves();
        Run("click MediumHeatButton");
        // The three moves, 5, 7 and 2 frames long, reach the level's three goals. The 190 frames
        // bring up the summary panel.
        HeatMove(5);
        HeatMove(7);
        HeatMove(2, 45);
        Run("frames 190");
        string screen = Show();
        Assert.Contains("ItemLabel: Moves Taken: |  | Goals: |  | Final Score:", screen);
        // Three moves for three goals makes the PERFECT result.
        Assert.Contains("ScoreItemsLabel: 3 |  | 3 | ", screen);
        Run("touch", "frames 120");
        Assert.Contains("CongratsLabel: PERFECT!", Show());
        Assert.Contains("LevelsCompletedLabel: 1 of 8 Levels Completed", Show());
        Assert.True(GameObject.Find("CompleteBadge3").activeSelf);
        Assert.True(GameObject.Find("CompleteBar1").activeSelf);
        string[] saved = File.ReadAllLines(prefsFile);
        Assert.Contains("Score\t9000", saved);
        // CompletedLevels rises to 2, which unlocks the next level. The three thermos badges are
        // stored under level 1's key.
        Assert.Contains("CompletedLevels\t2", saved);
        Assert.Contains("Level1Thermos\t3", saved);
        Run("touch", "frames 60");
        // The end record carries its start record's goal, not the last goal played
        LitJson.JsonData end = LitJson.JsonMapper.ToObject(File.ReadAllLines(adaLog).Single(l => l.Contains("\"name\":\"Level 1 End\"")));
        Assert.Equal(20, (double)end["goal_point"]["T"], 3);
        Assert.Equal(0.02, (double)end["goal_point"]["V"], 4);
        Assert.Null(GameObject.Find("LevelCompletePanel"));
        // After the level ends, the tutorial goes straight on to level 2's CONSTRAINT state, and
        // the score label carries the 9000 forward.
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.CONSTRAINT, Tutorial.currentState);
        Run("frames 60");
        Assert.Contains("FeedBackHeader: Level 2: Constraints", Show());
        Assert.Equal("Score:\n9000", Find<UILabel>("ScoreLabel").text);

        // Begin changes nothing in the running level; Redo loads the level being played, level 2,
        // and the world takes no club before Begin, as on the first entry
        Run("click BeginButton", "frames 30");
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.CONSTRAINT, Tutorial.currentState);
        Assert.Contains("FeedBackHeader: Level 2: Constraints", Show());
        Run("click InGameMenuButton", "frames 10", "click RedoButton", "frames 2", "click MediumHeatButton");
        // After Redo the club click does nothing, because the world takes no club before Begin.
        Assert.False(Find<Button_HeatClubSelect>("MediumHeatButton").isActive);
        Run("click BeginButton", "frames 30");
        Assert.Contains("FeedBackHeader: Level 2: Constraints", Show());
    }

    [Fact]
    public void AReplayKeepsTheLevelsAndBadgesEarnedBefore()
    {
        // Entered with four levels done and three badges already earned.
        LevelOneToScoredMoves(4, 3);
        Run("click MediumHeatButton");
        HeatMove(1);
        HeatMove(5);
        HeatMove(7);
        HeatMove(2, 45);
        Run("frames 190", "touch", "frames 120");
        // Four moves for three goals gives EXCELLENT rather than PERFECT, yet the saved values
        // below are not lowered.
        Assert.Contains("CongratsLabel: EXCELLENT!", Show());
        string[] saved = File.ReadAllLines(prefsFile);
        Assert.Contains("CompletedLevels\t4", saved);
        Assert.Contains("Level1Thermos\t3", saved);
    }

    [Fact]
    public void LevelEightEndsTheTutorialAndLevelSelectShowsIt()
    {
        Enter(8);
        Run("click BeginButton", "frames 100");
        // The first goal, at 0.02 C and 0.001 m3/kg, is liquid
        Assert.Equal("LiquidLight", Find<EndPointRegionModifier>("EndPoint").lightCylinderMeshRenderer.material.name);
        Run("touch", "touch", "touch", "frames 45");
        ScoreGoals(8);
        Assert.StartsWith("Congratulations! You've done it.", Text);
        // The eighth goal leaves the move handler alone: the hit button stays off
        Assert.False(Find<UICamera>("HitCamera").enabled);
        Run("touch", "frames 3", "touch");
        // Waits up to 12 times 40 frames for CongratsLabel to have text, and stops as soon as it
        // does.
        for (int i = 0; i < 12 && !EngineHost.SceneObjects().Any(g => g.name == "CongratsLabel" && g.GetComponent<UILabel>().text.Length > 0); i++)
            Run("frames 40");
        Run("touch", "frames 60");
        Assert.False(EasyTouch_FreeCam.inTutorialMode);
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.NOT_IN_TUTORIAL, Tutorial.currentState);
        // Finishing level 8 saves CompletedLevels 9 and takes the camera out of tutorial mode.
        Assert.Contains("CompletedLevels\t9", File.ReadAllLines(prefsFile));

        Run("click InGameMenuButton", "frames 10", "click QuitButton", "frames 2", "click LoginButton");
        // allLevelButons[8] is the ninth button, so its lock being inactive means level 9 is open.
        Assert.False(GameObject.Find("ADA").GetComponent<LevelSelectionManager>().allLevelButons[8].levelLock.activeSelf);

        // Level 9 starts the play that level 8's end left: every button on, a move by the player's choice
        Run("click Level9Button", "frames 35", "click BeginButton", "frames 30");
        Assert.False(EasyTouch_FreeCam.inTutorialMode);
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.NOT_IN_TUTORIAL, Tutorial.currentState);
        // The large heat club along T+ into the vapour: the ball ends where the path ends, and
        // the lines run through it again and the panel shows it
        Run("click LargeHeatButton", "click EnergySelectionButton", "frames 19", "click EnergySelectionButton", "frames 60");
        Assert.Equal(195.03, Ball.V, 2);
        Vector3 ball = GameObject.Find("PlayerBall").transform.position;
        // After the move, every constraint line is redrawn to start within 0.3 units of the ball.
        Assert.All(GameObject.Find("Globals").GetComponent<ConstraintManager>().constraints.Cast<Constraint_Line>(), l => Assert.True(Vector3.Distance(ball, l.points[0]) < 0.3f));
        Assert.Contains("PositionLabel: 0.6 kPa | 195.03 m3/kg | 1 C | 9.1 kJ/kg-C | 2376.3 kJ/kg", Show());
        Run("click PressureButton", "click MediumHeatButton", "click EnergySelectionButton", "frames 5", "click EnergySelectionButton", "frames 50");
        // Heat added at constant pressure from this point leaves the volume below 195 m3/kg.
        Assert.True(Ball.V < 195);
    }

    [Fact]
    public void TheCameraOrbitsZoomsAndGivesTheOverview()
    {
        Enter(5);
        Run("click BeginButton", "frames 240", "touch", "touch", "frames 45");
        Transform ball = GameObject.Find("PlayerBall").transform;
        // A pinch as the first gesture orbits from where the camera looks: the ball stays ahead
        Run("pinch 100");
        // The first pinch sets the orbit distance to 2 and points the camera at the ball.
        Assert.Equal(2f, EasyTouch_FreeCam.distance);
        Assert.True(Vector3.Dot(Camera.main.transform.forward, (ball.position - Camera.main.transform.position).normalized) > 0.999f);
        float yaw = Camera.main.transform.eulerAngles.y;
        Run("swipe 2 0");
        // The turn: the mouse axis 2 for one 0.05 s frame at 75 degrees a unit a second
        Assert.Equal(7.5f, (Camera.main.transform.eulerAngles.y - yaw + 360f) % 360f, 1);
        // Orbiting keeps the camera at the orbit distance from the ball, to two places.
        Assert.Equal(EasyTouch_FreeCam.distance, Vector3.Distance(Camera.main.transform.position, ball.position), 2);
        Run("pinch -100");
        // From 2, a pinch of -100 adds 100 times 0.05 times 0.3, which is 1.5, giving 3.5.
        Assert.Equal(3.5f, EasyTouch_FreeCam.distance, 3);
        Run("wheel -40");
        Assert.Equal(33f, EasyTouch_FreeCam.distance);
        Assert.Equal(33f, Vector3.Distance(Camera.main.transform.position, ball.position), 2);
        // During the tutorial the constraint lines stay visible even 33 units out.
        Assert.True(GameObject.Find("Globals").GetComponent<ConstraintManager>().constraints.Cast<Constraint_Line>().All(l => l.gameObject.activeSelf));

        // Once the tutorial is finished, zooming further out switches to the overview. The heat
        // club camera goes off, the ball returns to full size and the lines hide.
        GameObject.Find("Globals").GetComponent<GameMetaManager>().FinishedTutorial();
        Run("wheel -1");
        Assert.False(Find<Camera>("HeatClubCamera").enabled);
        Assert.Equal(Vector3.one, ball.localScale);
        Assert.True(GameObject.Find("Globals").GetComponent<ConstraintManager>().constraints.Cast<Constraint_Line>().All(l => !l.gameObject.activeSelf));
        // Zooming back in restores the heat club camera, the 0.1 ball scale and the lines.
        Run("wheel 10", "frames 1");
        Assert.True(Find<Camera>("HeatClubCamera").enabled);
        Assert.Equal(new Vector3(0.1f, 0.1f, 0.1f), ball.localScale);
        Assert.True(GameObject.Find("Globals").GetComponent<ConstraintManager>().constraints.Cast<Constraint_Line>().All(l => l.gameObject.activeSelf));
        // Pinched out past 30 as well: 23 + 500 * 0.05 * 0.3
        Run("pinch -500", "frames 1");
        // The pinch reaches 30.5, past the threshold of 30, so the overview returns.
        Assert.False(Find<Camera>("HeatClubCamera").enabled);
        Assert.Equal(Vector3.one, ball.localScale);
    }

    [Fact]
    public void TheInGameMenuOpensClosesRedoesSkipsAndQuits()
    {
        Enter(3);
        Run("click BeginButton", "frames 5");
        // The in-game menu's buttons exist only while the menu is open, and
        // EasyTouch_FreeCam.inMenu follows it.
        Assert.DoesNotContain("RedoButton", Show());
        Run("click InGameMenuButton", "frames 10");
        Assert.Contains("RedoButton/Label: Redo", Show());
        Assert.True(EasyTouch_FreeCam.inMenu);
        Run("click BackButton", "frames 10");
        Assert.DoesNotContain("RedoButton", Show());
        Assert.False(EasyTouch_FreeCam.inMenu);

        Run("click InGameMenuButton", "frames 10", "click RedoButton", "frames 2");
        // Redo sets levelToLoad to FREEPLAY and shows Begin again, with the menu closed.
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.FREEPLAY, LevelSelectionManager.levelToLoad);
        Assert.Contains("BeginButton/Label: Begin", Show());
        Assert.DoesNotContain("RedoButton", Show());
        // Next followed by Begin moves on to level 4's WORK_INTRO state.
        Run("click InGameMenuButton", "frames 10", "click NextButton", "frames 2", "click BeginButton", "frames 30");
        Assert.Equal(Tutorial_Manager.TUTORIAL_STATE.WORK_INTRO, Tutorial.currentState);
        Assert.Contains("FeedBackHeader: Level 4: Using Work", Show());

        Restart();
        Load("MainMenu");
        LogIn("Ada");
        // Entering through PlayButton still gives the in-game menu, whose Quit loads MainMenu.
        Run("click PlayButton", "frames 35", "click InGameMenuButton", "frames 10");
        Assert.Contains("QuitButton/Label: Quit", Show());
        Run("click BackButton", "frames 10");
        Assert.DoesNotContain("QuitButton", Show());
        Run("click InGameMenuButton", "frames 10", "click QuitButton", "frames 2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
