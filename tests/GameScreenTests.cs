/*
 * Drives the GameScreen scene through the start's own commands and checks what the player sees and
 * what the game's singletons hold. Each test loads the scene and then plays level 1's intro, or
 * jumps to level 2 through LevelManager, before it acts. PlayIntro, Shoot and LoadSecondLevel
 * chain the commands that these steps need, and Ball reads the ball's current point after each
 * step. Several tests replace the level's Restriction partway through to reach a limit quickly.
 * The last test calls ThermoMath directly, with no scene loaded.
 */
using System.Linq;
using ConsoleApplication1;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

public class GameScreenTests : SceneTest
{
    /// <summary>Level 1's intro prompts, answered Yes, up to the start of play.</summary>
    static void PlayIntro()
    {
        // Five frames let the scene start, and the first tap closes "Temperature Basics". The 70
        // frames let "Basic Moves" appear before the second tap. Option 1 answers "Got It?" with
        // Yes, and the last tap closes "Great". A shorter wait leaves a prompt open and shifts
        // every later click.
        Run("frames 5", "click ScreenCollider", "frames 70", "click ScreenCollider", "frames 3",
            "click SelectionButton1", "frames 3", "click ScreenCollider", "frames 3");
    }

    /// <summary>A slingshot shot: the knob dragged (dx, dy) pixels from its centre and let go.</summary>
    static string Shoot(float dx, float dy, int framesAfter = 60)
    {
        // The mouse goes to the knob's centre before the press, so the press lands on the knob.
        // The invariant culture writes fractional offsets with a '.' on any machine. The text
        // returned is everything the commands printed.
        return Run("mouse 812 134", "press SlingShotSelectorPosition",
            string.Format(System.Globalization.CultureInfo.InvariantCulture, "mouse {0} {1}", 812 + dx, 134 + dy),
            "frames 3", "release SlingShotSelectorPosition", "frames " + framesAfter);
    }

    /// <summary>
    /// The point is read anew on each use, so a value taken after some frames shows where the ball
    /// is at that moment.
    /// </summary>
    static ThermoPoint Ball { get { return Singleton<GameStatus>.Instance.GetBallPosition(); } }

    /// <summary>Level 2 from its start, as LevelManager loads it once level 1 is over.</summary>
    static void LoadSecondLevel()
    {
        PlayIntro();
        Singleton<LevelManager>.Instance.currentLevelNumber = 1;
        Singleton<LevelManager>.Instance.LoadLevel();
        // These frames give level 2's opening prompt, "In Order!", time to appear before a test
        // goes on.
        Run("frames 70");
    }

    [Fact]
    public void LoadsLevelOneWithBallGoalsAndMovesLeft()
    {
        Load("GameScreen");
        Run("frames 2");
        string screen = Show();
        Assert.Contains("HeaderLabel: Temperature Basics", screen);
        Assert.Contains("VolumeMovesLeftLabel: 2", screen);
        Assert.Contains("PressureMovesLeftLabel: 1", screen);
        // Level 1 starts the ball at temperature 100 and volume 100, with a tolerance of one
        // decimal place.
        Assert.Equal(100, Ball.T, 1);
        Assert.Equal(100, Ball.V, 1);
        GameObject[] goals = Singleton<GameStatus>.Instance.Goals;
        Assert.Equal(new[] { "Thermo Goal 0", "Thermo Goal 1", "Thermo Goal 2" }, goals.Select(g => g.name));
        Assert.Equal(999, Singleton<GameStatus>.Instance.GetGoalPosition(1).T, 1);
        // Goal 1's world position must be its thermo point (999, 1000) mapped onto the
        // ThermoSurface, measured from the surface's position.
        Assert.Equal(ThermoMath.ThermoPointToRealPoint(new Vector2(999f, 1000f), GameObject.Find("ThermoSurface").transform.position), goals[1].transform.position);
        PlayIntro();
        Assert.Contains("GoalHeaderLabel: Level 1", Show());
    }

    [Fact]
    public void IntroPromptsGoOnATapOrTheChosenOption()
    {
        Load("GameScreen");
        Run("frames 1", "click ScreenCollider");
        Assert.Contains("HeaderLabel: Temperature Basics", Show());
        Run("frames 3", "click ScreenCollider", "frames 70");
        Assert.Contains("HeaderLabel: Basic Moves", Show());
        Run("click ScreenCollider", "frames 3");
        string screen = Show();
        Assert.Contains("HeaderLabel: Got It?", screen);
        Assert.Contains("SelectionButton1/Label: Yes", screen);
        Assert.Contains("SelectionButton2/Label: No", screen);
        // A tap does not close the Yes/No prompt; only an option moves on from it.
        Run("click ScreenCollider", "frames 3");
        Assert.Contains("HeaderLabel: Got It?", Show());
        // No sends the player back to "Basic Moves".
        Run("click SelectionButton2", "frames 70");
        Assert.Contains("HeaderLabel: Basic Moves", Show());
        Run("click ScreenCollider", "frames 3", "click SelectionButton1", "frames 3");
        Assert.Contains("HeaderLabel: Great", Show());
    }

    [Fact]
    public void ChoosingAConstraintSelectsItAndShowsItsLines()
    {
        Load("GameScreen");
        PlayIntro();
        GameStatus status = Singleton<GameStatus>.Instance;
        ThermoUIObjectVisibility option1 = status.GetUIVisibility(ThermoUIObject.thermoSelectionButton1);
        // Choosing a constraint prints nothing, and it leaves the option buttons' visibility as it
        // was.
        Assert.Equal("", Run("click TemperatureConstraintButton"));
        Assert.Equal(Constraint.temperature, status.CurrentConstraint);
        Assert.Equal(ThermoUIObjectVisibility.selected, status.GetConstraintVisibility(Constraint.temperature));
        Assert.Equal(ThermoUIObjectVisibility.unselected, status.GetConstraintVisibility(Constraint.volume));
        Assert.Equal(option1, status.GetUIVisibility(ThermoUIObject.thermoSelectionButton1));
        Assert.True(Find<LineRenderer>("TemperatureConstraintLine").positions.Length > 1);
        Assert.Equal("AddHeat", Find<LineRenderer>("TemperatureConstraintLine").material.name);
        Assert.Equal("NormalConstraint", Find<LineRenderer>("VolumeConstraintLine").material.name);
        Assert.Null(GameObject.Find("EntropyConstraintLine"));
        // One of the HUD lines is a distance marker read out in kJ/kg.
        Assert.Contains(Show().Split('\n'), l => l.StartsWith("hud Distance Marker") && l.EndsWith("kJ/kg"));

        Run("click VolumeConstraintButton");
        Assert.Equal("AddHeat", Find<LineRenderer>("VolumeConstraintLine").material.name);
        Assert.Equal(EnergySelection.heat, status.CurrentEnergy);
        // Straight from constant volume to constant entropy and back, with the markers shown.
        ThermoEvents.GameStatusConstraintClick(Constraint.internalEntropy);
        Assert.Equal(Constraint.internalEntropy, status.CurrentConstraint);
        Assert.Equal(EnergySelection.work, status.CurrentEnergy);
        ThermoEvents.GameStatusConstraintClick(Constraint.volume);
        Assert.Equal(EnergySelection.heat, status.CurrentEnergy);
    }

    [Fact]
    public void TheThumbTapTogglesHeatAndWorkUnlessTheConstraintFixesIt()
    {
        Load("GameScreen");
        LoadSecondLevel();
        // The output of "show" is the screen as Show returns it, here with level 2's opening
        // prompt.
        Assert.Contains("HeaderLabel: In Order!", Run("show"));
        Assert.DoesNotContain("HeatWorkToggleButtonLabel", Show());
        Run("click ScreenCollider", "frames 3", "click TemperatureConstraintButton");
        // A press and release with no drag counts as a tap, and each tap switches between heat and
        // work.
        Run("press ThrottleAddRemoveThumb", "release ThrottleAddRemoveThumb");
        Assert.Equal(EnergySelection.work, Singleton<GameStatus>.Instance.CurrentEnergy);
        Assert.Contains("HeatWorkToggleButtonLabel: W", Show());
        Run("press ThrottleAddRemoveThumb", "release ThrottleAddRemoveThumb");
        Assert.Equal(EnergySelection.heat, Singleton<GameStatus>.Instance.CurrentEnergy);
        // A drag moves the thumb with the slider, on screen to the slider's end: not a tap.
        Assert.Equal("", Run("press ThrottleAddRemoveThumb", "slide ThrottleAddSlider 1", "release ThrottleAddRemoveThumb"));
        Assert.Equal(EnergySelection.heat, Singleton<GameStatus>.Instance.CurrentEnergy);

        // Constant volume fixes the energy to heat, so the tap shows a message and leaves heat
        // selected.
        Run("click VolumeConstraintButton", "press ThrottleAddRemoveThumb", "release ThrottleAddRemoveThumb");
        Assert.Contains("DescriptionLabel: You cannot do work on a system with constant volume.", Show());
        Assert.Equal(EnergySelection.heat, Singleton<GameStatus>.Instance.CurrentEnergy);
        // The message is closed before entropy is chosen, and then a tap hits the opposite rule.
        Run("frames 3", "click ScreenCollider", "frames 3");
        ThermoEvents.GameStatusConstraintClick(Constraint.internalEntropy);
        Run("press ThrottleAddRemoveThumb", "release ThrottleAddRemoveThumb");
        Assert.Contains("DescriptionLabel: You cannot change heat on a system with constant entropy.", Show());
    }

    [Fact]
    public void ASlingshotMovesTheBallAlongTheChosenLine()
    {
        Load("GameScreen");
        PlayIntro();
        Run("click VolumeConstraintButton");
        // The drag is 105.93·√2 ≈ 149.8 px long. The expected heat, 100·10^(149.8/190) ≈ 614.5
        // kJ/kg, grows tenfold for every 190 px of drag.
        Shoot(105.93f, 105.93f);
        Assert.Equal(100, Ball.V, 1);
        Assert.True(Ball.T > 400);
        double heat = 100 * System.Math.Pow(10, System.Math.Sqrt(2) * 105.93 / 190);
        string screen = Show();
        Assert.Contains(string.Format("Heat:  {0:N1} of 1,600.0 kJ/kg", heat), screen);
        // The label shows the move to come, "2 of 2", while movesMade already counts the one shot
        // taken.
        Assert.Contains("GoalStatusLabel: Move: 2 of 2", screen);
        Assert.Equal(1, Singleton<LevelManager>.Instance.currentLevel.restriction.movesMade);

        // Every move used and no goal reached: the ball stops just outside goal 2, whose pulsing
        // ring then grows over it, and the tap starts the level again, its count at move 1.
        Run("click TemperatureConstraintButton");
        // The extra 15 frames after this shot let the ring grow over the ball before the prompt is
        // read.
        Shoot(-122.97f, -122.97f, 75);
        // The ball stops at 498.57 °C, which this test takes to be just outside goal 2.
        Assert.Equal(498.57, Ball.T, 1);
        Assert.Contains("HeaderLabel: All Moves Used", Show());
        Run("click ScreenCollider", "frames 3");
        Assert.Contains("HeaderLabel: Temperature Basics", Show());
        PlayIntro();
        // After the restart the move count begins again at 1.
        Assert.Contains("GoalStatusLabel: Move: 1 of 2", Show());
    }

    [Fact]
    public void HoldingTheThrottleDrivesTheBallUntilRelease()
    {
        Load("GameScreen");
        LoadSecondLevel();
        // With no constraint chosen the throttle asks for one; one tap dismisses it.
        Run("click ScreenCollider", "frames 3", "press ThrottleAddSlider", "slide ThrottleAddSlider 0.5", "frames 3");
        Assert.Contains("HeaderLabel: Select a Constraint", Show());
        Run("click ScreenCollider", "frames 3", "release ThrottleAddSlider");
        Assert.DoesNotContain("Select a Constraint", Show());
        Run("click VolumeConstraintButton");
        double t0 = Ball.T;
        Run("press ThrottleAddSlider", "slide ThrottleAddSlider 0.5", "frames 20");
        double t1 = Ball.T;
        // While the throttle is held the ball heats, and constant volume keeps V at level 2's
        // starting 11.41.
        Assert.True(t1 > t0 + 5);
        Assert.Equal(11.41, Ball.V, 1);
        Run("release ThrottleAddSlider", "frames 20");
        double t2 = Ball.T;
        Run("frames 20");
        // Twenty frames after release the ball has settled. Twenty more must leave T unchanged to
        // six decimals.
        Assert.Equal(t2, Ball.T, 6);
        Assert.Contains("Heat:  ", Show());
        Assert.DoesNotContain("Heat:  0.0", Show());
        // With 40 kJ/kg of heat left, two frames at 0.5 (316 kJ/kg a second) take 31.6 and the
        // third is cut to what is left: the slider goes back to the rate of that cut
        GameStatus status = Singleton<GameStatus>.Instance;
        // The seventh argument caps the total heat, here at the heat used so far plus 40, so the
        // next frames run into the cap.
        Singleton<LevelManager>.Instance.currentLevel.restriction = new Restriction(-1, -1, -1, -1, -1, -1, status.TotalHeat + 40, -1, -1);
        Run("press ThrottleAddSlider", "slide ThrottleAddSlider 0.5", "frames 1");
        // The heat still available is read after the first frame, before the frame that gets cut.
        float left = Singleton<LevelManager>.Instance.CurrentEnergyAvailable();
        Run("frames 1");
        // The rate is 10^slider / 10 · 1000 kJ/kg a second; at 0.5 that is 10^0.5 · 100 ≈ 316.2.
        // The slider left at the cut frame's rate must, times that frame's deltaTime, give back
        // exactly what was left.
        Assert.Equal(left, Mathf.Pow(10, Find<UISlider>("ThrottleAddSlider").sliderValue) / 10 * 1000 * Time.deltaTime, 3);
        Assert.Equal(0, Singleton<LevelManager>.Instance.CurrentEnergyAvailable(), 3);
        Run("release ThrottleAddSlider", "frames 20");
    }

    [Fact]
    public void ReachingTheCorrectGoalEndsTheLevelAndLoadsTheNext()
    {
        Load("GameScreen");
        PlayIntro();
        Run("click VolumeConstraintButton");
        Shoot(127.73f, 127.73f);
        Run("click TemperatureConstraintButton");
        Shoot(-133.85f, -133.85f, 65);
        // "All Moves Used" appears first, and the level's result follows after one tap.
        Assert.Contains("HeaderLabel: All Moves Used", Show());
        Run("click ScreenCollider", "frames 3");
        Assert.Contains("HeaderLabel: Correct", Show());
        Run("click ScreenCollider", "frames 70");
        Assert.Equal(1, Singleton<LevelManager>.Instance.currentLevelNumber);
        Assert.Contains("HeaderLabel: In Order!", Show());
        // The new level starts with both heat and work at zero.
        Assert.Contains("HeatWorkStatusLabel: Heat:  0.0 kJ/kg | Work:  0.0 kJ/kg", Run("click ScreenCollider", "frames 3", "show"));
        Run("click VolumeConstraintButton", "press ThrottleAddSlider", "slide ThrottleAddSlider 0.2", "frames 5", "release ThrottleAddSlider", "frames 5");
        // Throttling at constant volume adds only heat, so work stays at zero.
        Assert.Contains("| Work:  0.0 kJ/kg", Show());
    }

    [Fact]
    public void AnEndPromptThatMovesTheCameraShowsOnceThePanIsDone()
    {
        Load("GameScreen");
        PlayIntro();
        Vector3 view = new Vector3(-30f, 5f, -20f);
        // Every goal node gets the same camera move, so whichever goal the ball reaches pans to
        // view.
        foreach (Node node in Singleton<LevelManager>.Instance.currentLevel.goalNodes)
            node.SetCameraMovement(view, Singleton<GameStatus>.Instance.Ball);
        Run("click VolumeConstraintButton");
        Shoot(127.73f, 127.73f);
        Run("click TemperatureConstraintButton");
        Shoot(-133.85f, -133.85f, 65);
        // The 65 frames give the pan time to finish before the end prompt is checked.
        Run("click ScreenCollider", "frames 65");
        Assert.Contains("HeaderLabel: Correct", Show());
        // The end prompt shows only once the camera stands exactly at the target position.
        Assert.Equal(view, Camera.main.transform.position);
    }

    [Fact]
    public void AGoalReachedOnTheLastStepOfAShotCountsWithItsOwnText()
    {
        Load("GameScreen");
        PlayIntro();
        Run("click TemperatureConstraintButton");
        Shoot(-111.3f, -111.3f);
        // -140.9 kJ/kg of heat at constant volume: the shot's last step ends inside goal 3.
        Run("click VolumeConstraintButton");
        // The extra 5 frames after the shot let the last step finish inside the goal.
        Shoot(20f, -20f, 65);
        Run("click ScreenCollider", "frames 3");
        string screen = Show();
        // Goal 3 is the wrong goal here, so the prompt is "Incorrect" with that goal's own
        // description.
        Assert.Contains("HeaderLabel: Incorrect", screen);
        Assert.Contains("DescriptionLabel: This point is at the lowest temperature.", screen);
    }

    [Fact]
    public void RuleFeedback()
    {
        Load("GameScreen");
        PlayIntro();
        // A shot with no constraint chosen shows the "Select a Constraint" prompt and does not
        // move the ball.
        Shoot(50f, 50f, 5);
        Assert.Contains("HeaderLabel: Select a Constraint", Show());
        Run("click ScreenCollider", "frames 3");

        // The heat cap here is 150, the seventh argument, and the read-out then shows "of 150.0".
        Singleton<LevelManager>.Instance.currentLevel.restriction = new Restriction(-1, -1, 1, 0, 0, -1, 150, -1, -1);
        Run("click TemperatureConstraintButton");
        Shoot(50f, 50f);
        Assert.Contains("Heat:  150.0 of 150.0", Show());
        // The knob's reach is worked out through a logarithm, so a shot may leave a few
        // thousandths of a kJ/kg for one more.
        for (int shot = 0; shot < 3 && !Show().Contains("Too Much Heat"); shot++)
            Shoot(50f, 50f, 45);
        Assert.Contains("HeaderLabel: Too Much Heat", Show());
        Run("click ScreenCollider", "frames 3");

        Run("click PressureConstraintButton");
        Shoot(-100f, 0.5f);
        Assert.Contains("HeaderLabel: All Moves of Constraint Used", Show());
        // Using up a constraint's moves clears the current constraint.
        Assert.Equal(Constraint.unknown, Singleton<GameStatus>.Instance.CurrentConstraint);
        Run("click ScreenCollider", "frames 3");
        // The disabled button refuses the click and prints that it is disabled.
        Assert.Equal("PressureConstraintButton is disabled\n", Run("click PressureConstraintButton"));
    }

    [Fact]
    public void ReadOutsShowPositionGoalsEnergyAndSurfaceLabels()
    {
        Load("GameScreen");
        LoadSecondLevel();
        Run("click ScreenCollider", "frames 3");
        string screen = Show();
        Assert.Contains("PositionStatusLabel: Temperature: 250.53 C  | Volume: 11.41 m3/kg", screen);
        Assert.Contains("GoalHeaderLabel: Level 2", screen);
        // The first of five goals sits 500 °C above the ball at the same volume.
        Assert.Contains("GoalStatusLabel: Move: 1 | Goal: 1 of 5 | Current Goal:  | 750.53 C, 11.41 m3/kg", screen);
        // Each axis label is a power of ten: -3 gives 0.001 on the volume axis and 5 gives 100000
        // on the pressure axis.
        Assert.Contains("hud Vol Value Hud Text -3: 0.001 m3/kg", screen);
        Assert.Contains("hud Pres Value Hud Text 5: 100000", screen);
        GameObject[] goals = Singleton<GameStatus>.Instance.Goals;
        Assert.Equal("SuperHeated", goals[0].GetComponent<MeshRenderer>().material.name);
        Assert.Equal("TwoPhase", goals[1].GetComponent<MeshRenderer>().material.name);
        // A goal's inner ring uses the same material as the goal.
        Assert.Equal("TwoPhase", goals[1].GetComponent<EndPointState>().innerRing.GetComponent<MeshRenderer>().material.name);
    }

    [Fact]
    public void GridLinesLeaveTheMoveLineAlone()
    {
        // The calculator is set up by hand, since no scene is loaded to do it.
        ThermoMath.InitializeThermoMath();
        Vector3 origin = Vector3.zero;
        Vector3 start = ThermoMath.ThermoPointToRealPoint(new Vector2(100f, 0.01f), origin);
        ThermoMath.GetConstraintPath(Constraint.temperature, -1.0, ENERGY_TYPE.HEAT, start, origin);
        // Grid lines are computed between the path and the query. The point at energy must still
        // come out on the 100 °C line that starts at volume 0.01, which shows the grid lines did
        // not change the move line.
        ThermoMath.GetGridLines(Constraint.temperature, 300, origin);
        Vector3 end = ThermoMath.GetRealPointAtEnergy(Constraint.temperature, ENERGY_TYPE.HEAT, 100, 0.01, 10, origin);
        ThermoPoint p = ThermoMath.RealPointToThermoPoint(end, origin);
        Assert.Equal(100, p.T, 1);
        Assert.True(p.V > 0.01 && p.V < 0.1);
    }
}
