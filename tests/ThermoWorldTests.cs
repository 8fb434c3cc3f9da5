/*
 * Drives the thermodynamics world scene with scripted clicks, touches and frame waits from
 * SceneTest, then checks club selection, how constraint lines glow and flip, ball moves along a
 * chosen line, and how the graph is drawn. Enter and Begin write a prefs file, log in from the
 * main menu and open a level. The level helpers then step through fixed lesson sequences by
 * counting touches and frames, so they depend on the timing of each lesson step. The readers
 * Globals, Point, Ball and Glowing look objects up by name on every call, so each read reflects
 * the scene as it is at that moment. Some tests load ThermoWorld directly and call
 * ConstraintManager and NeonLineRendering methods without going through the tutorial.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

public class ThermoWorldTests : SceneTest
{
    /// <summary>From the main menu to the tutorial world at this level, with the levels before it
    /// done, and Begin pressed.</summary>
    void Begin(int level)
    {
        Enter(level);
        Run("click BeginButton");
    }

    void Enter(int level)
    {
        // The prefs file is overwritten, not appended, so each entry starts from only two keys:
        // the data owner and CompletedLevels equal to the level being entered.
        File.WriteAllLines(prefsFile, new[] { "DataOwner\tAda", "CompletedLevels\t" + level });
        Load("MainMenu");
        LogIn("Ada");
        // The 35 frames let the world scene load before anything is checked, and every later Run
        // sequence counts its frames from this point.
        Run("click LoginButton", "click Level" + level + "Button", "frames 35");
    }

    /// <summary>Level 1's lessons, up to its first scored move.</summary>
    void LevelOneToScoredMoves()
    {
        Begin(1);
        // The touches advance the lesson panels, and the frame waits let camera moves and
        // animations finish. The club click and the two EnergySelectionButton clicks 7 frames
        // apart make the guided move, which the world test sees as exactly one completed move. The
        // last touches and 40 frames step past the message that follows it.
        Run("frames 80", "touch", "touch", "touch", "frames 70", "touch", "frames 50", "touch", "frames 70", "touch", "touch", "touch", "frames 40",
            "click MediumHeatButton", "click EnergySelectionButton", "frames 7", "click EnergySelectionButton", "frames 50", "touch", "touch", "frames 40");
    }

    /// <summary>Level 5 up to its play, with all five lines and every club.</summary>
    void LevelFiveToPlay()
    {
        Begin(5);
        // The 240 frames cover level 5's introduction before its two touches, and the 45 frames
        // after them let play begin.
        Run("frames 240", "touch", "touch", "frames 45");
    }

    /// <summary>
    /// The object is looked up on every read, so a scene reloaded by Restart or Redo is picked up;
    /// if Globals is missing, GetComponent is called on null and throws.
    /// </summary>
    static GlobalValues Globals { get { return GameObject.Find("Globals").GetComponent<GlobalValues>(); } }

    /// <summary>
    /// Uses GraphBaseOne's position as the graph origin, so the state follows the graph wherever it
    /// currently sits.
    /// </summary>
    static ThermoPoint Point(Vector3 at) { return ThermoMath.RealPointToThermoPoint(at, GameObject.Find("GraphBaseOne").transform.position); }

    static ThermoPoint Ball { get { return Point(GameObject.Find("PlayerBall").transform.position); } }

    static string Glowing()
    {
        // The names come in ConstraintManager list order, and an empty string means no line glows.
        // Cast throws if any constraint is not a Constraint_Line.
        return string.Join(",", GameObject.Find("Globals").GetComponent<ConstraintManager>().constraints.Cast<Constraint_Line>()
            .Where(l => l.renderer.material.name == "GlowingConstraintLine").Select(l => l.constraint_name));
    }

    [Fact]
    public void ClubsTakeTurnsAndGreyOutWhereTheirEnergyCannotGo()
    {
        LevelFiveToPlay();
        // Two clicks on the same club select it and then deselect it, which leaves selectedClub
        // empty; a third click selects it again.
        Run("click MediumHeatButton", "click MediumHeatButton");
        Assert.Equal("", Globals.selectedClub);
        Run("click MediumHeatButton");
        Assert.True(Find<Button_HeatClubSelect>("MediumHeatButton").isActive);
        Assert.Equal("MediumHeatButton", Globals.selectedClub);
        Assert.False(Globals.isWork);
        // Greyed out by S and back with T, the heat club moves by heat again
        Run("click EntropyButton", "click TemperatureButton", "frames 1");
        Assert.Equal("MediumHeatButton", Globals.selectedClub);
        Assert.False(Globals.isWork);
        Run("click LargeWorkButton", "frames 1");
        Assert.False(Find<Button_HeatClubSelect>("MediumHeatButton").isActive);
        // Selecting a work club deactivates the heat club, and the heat club's InactiveBack child
        // is scaled to 50 by 50.
        Assert.Equal(new Vector3(50f, 50f, 0f), GameObject.Find("MediumHeatButton").transform.Find("InactiveBack").localScale);
        Assert.True(Find<Button_WorkClubSelect>("LargeWorkButton").isActive);
        Assert.True(Globals.isWork);

        // Volume is fixed on this line, so no P dv work can be done: the work clubs are disabled,
        // the selection is cleared, and clicking a disabled club leaves it empty.
        Run("click VolumeButton", "frames 1");
        Assert.True(Button_WorkClubSelect.isDisabled);
        Assert.False(Find<UIButton>("LargeWorkButton").enabled);
        Assert.Equal("", Globals.selectedClub);
        Run("click LargeWorkButton");
        Assert.Equal("", Globals.selectedClub);
        Run("click TemperatureButton", "frames 1");
        // Back on the temperature line, LargeWorkButton is selected again, so the chosen club
        // survives the time it was disabled.
        Assert.Equal("LargeWorkButton", Globals.selectedClub);
        Assert.True(Globals.isWork);
        Run("click EntropyButton", "frames 1");
        // On the entropy line the roles swap, since no heat can flow: heat clubs are disabled and
        // work clubs are enabled.
        Assert.False(Button_WorkClubSelect.isDisabled);
        Assert.True(Button_HeatClubSelect.isDisabled);
        Assert.False(Find<UIButton>("SmallHeatButton").enabled);
        Assert.Equal("LargeWorkButton", Globals.selectedClub);

        // Switched off, no club is selected and Add Energy waits; on again, it swings up to 2500
        Run("click LargeWorkButton", "click EnergySelectionButton");
        // With no club selected, the energy button keeps its Add Energy label and does not start a
        // shot.
        Assert.Contains("EnergySelectionButton/Label: Add Energy", Show());
        Run("click LargeWorkButton", "click EnergySelectionButton", "frames 19");
        Assert.Contains("EnergyAmountLabel: 2500 kJ/kg", Show());
    }

    [Fact]
    public void AConstraintLineGlowsAndFlipsOnASecondPress()
    {
        LevelFiveToPlay();
        // The first press of a line button selects its "-" half, so the selected constraint, the
        // glow and the button label all show P-.
        Run("click PressureButton", "frames 1");
        Assert.Equal("P-", Globals.selectedConstraint.constraint_name);
        Assert.Equal("P-", Glowing());
        Assert.Contains("PressureButton/Label: Pressure(P-):", Show());
        Run("click PressureButton", "frames 1");
        Assert.Equal("P+", Glowing());
        Assert.Contains("PressureButton/Label: Pressure(P+):", Show());
        // Only the pressed button shows a half; the other buttons keep their plain names.
        Assert.Contains("VolumeButton/Label: Volume(V):", Show());
        Run("click SmallWorkButton", "frames 1");
        Assert.Contains("PressureButton/Label: Pressure(P-):", Show());
        // The first marker, 15 points along the line, shows the work to it, -P times the change in v
        Vector3[] line = Globals.selectedConstraint.points;
        ThermoPoint from = Point(line[0]), to = Point(line[15]);
        string marker = GameObject.Find("Distance Marker 0").GetComponent<HUDText>().entries.Single().Key;
        // Worked example: if P is 100 kPa and v rises by 0.5 m3/kg, P times the change is 50
        // kJ/kg, so the marker reads -50 kJ/kg. The check is to one decimal place.
        Assert.Equal(from.P * (to.V - from.V), -double.Parse(marker.Replace(" kJ/kg", "")), 1);
        Run("click EnergySelectionButton", "frames 19");
        // With the small work club, the same 19 frames that gave 2500 kJ/kg with the large work
        // club give 25 kJ/kg.
        Assert.Contains("EnergyAmountLabel: 25 kJ/kg", Show());
    }

    [Fact]
    public void TheBallFollowsTheGlowingLineByTheChosenEnergy()
    {
        List<bool> completed = new List<bool>();
        // MoveComplete is static, so the handler is removed in the finally block; otherwise later
        // tests would keep adding to this list.
        BallManager.MoveCompleteHandler heard = reached => completed.Add(reached);
        BallManager.MoveComplete += heard;
        try
        {
            LevelOneToScoredMoves();
            Assert.Equal(new[] { true }, completed);
            // Level 1 drew its V line twice: the new one replaced the old, "+" half first and glowing
            Assert.Equal(new[] { "V+", "V-" }, GameObject.Find("Globals").GetComponent<ConstraintManager>().constraints.Cast<Constraint_Line>().Select(l => l.constraint_name));
            Assert.Equal("V+", Glowing());
            ThermoPoint start = Ball;
            // Five frames between the two clicks give 75 kJ/kg with the medium heat club.
            Run("click MediumHeatButton", "click EnergySelectionButton", "frames 5", "click EnergySelectionButton");
            Assert.Contains("EnergyAmountLabel: 75 kJ/kg", Show());
            Run("frames 45");
            Assert.Equal(new[] { true, true }, completed);
            Assert.Contains("hud ErrorHud: 1 down, 2 goals to go!.", Show());
            ThermoPoint end = Globals.currentPosition;
            // On a constant-volume line heat does no work, so all 75 kJ/kg goes into U while V
            // holds to four places.
            Assert.Equal(start.V, end.V, 4);
            Assert.Equal(start.U + 75, end.U, 0);
        }
        finally
        {
            BallManager.MoveComplete -= heard;
        }

        Restart();
        LevelFiveToPlay();
        // Two presses land on T+. Work at constant T in the dome keeps P fixed, which the check
        // below relies on.
        Run("click TemperatureButton", "click TemperatureButton", "frames 1");
        Assert.Equal("T+", Globals.selectedConstraint.constraint_name);
        ThermoPoint from = Ball;
        Run("click MediumWorkButton", "click EnergySelectionButton", "frames 5", "click EnergySelectionButton", "frames 50");
        Assert.Equal(from.T, Ball.T, 2);
        // In the dome P stays put, so the 75 kJ/kg of work is P times the change in v
        Assert.Equal(75, from.P * (Ball.V - from.V), 0);
    }

    [Fact]
    public void ConstraintLinesThroughTheBall()
    {
        // Loads ThermoWorld directly, skipping the menu and the tutorial. The two frames let the
        // scene set up.
        Load("ThermoWorld");
        Run("frames 2");
        ConstraintManager lines = GameObject.Find("Globals").GetComponent<ConstraintManager>();
        Vector3 ball = GameObject.Find("PlayerBall").transform.position;
        // One constraint yields two lines, its "+" and "-" halves. Each starts within 0.3 units of
        // the ball and has as many renderer positions as it has points.
        lines.DrawSingleConstraint("V");
        Assert.Equal(new[] { "V+", "V-" }, lines.constraints.Cast<Constraint_Line>().Select(l => l.constraint_name));
        foreach (Constraint_Line l in lines.constraints)
        {
            Assert.Equal(Constraint.volume, l.pathType);
            Assert.True(Vector3.Distance(ball, l.points[0]) < 0.3f);
            Assert.Equal(l.points.Length, l.GetComponent<LineRenderer>().positions.Length);
        }
        lines.DrawConstraints();
        Run("frames 1");
        // The list holds exactly ten lines, so DrawConstraints replaced the earlier V pair rather
        // than adding to it.
        Assert.Equal(new[] { "T+", "T-", "V+", "V-", "P+", "P-", "S+", "S-", "U+", "U-" }, lines.constraints.Cast<Constraint_Line>().Select(l => l.constraint_name));
        lines.DisappearConstraints();
        // DisappearConstraints deactivates every object named "Constraint ...", and
        // AppearConstraints brings back exactly the ten.
        Assert.DoesNotContain(EngineHost.SceneObjects(), g => g.name.StartsWith("Constraint ") && g.activeSelf);
        lines.AppearConstraints();
        Assert.Equal(10, EngineHost.SceneObjects().Count(g => g.name.StartsWith("Constraint ") && g.activeInHierarchy));
        lines.ClearConstraints();
        // Unity's Destroy completes at the end of the frame, so the objects are gone only after
        // this frame.
        Run("frames 1");
        Assert.Empty(lines.constraints);
        Assert.DoesNotContain(EngineHost.SceneObjects(), g => g.name.StartsWith("Constraint "));
    }

    [Fact]
    public void DistanceMarkersHiddenStayHiddenAndComeBackForTheLineChosenMeanwhile()
    {
        Load("ThermoWorld");
        Run("frames 2");
        ConstraintManager lines = GameObject.Find("Globals").GetComponent<ConstraintManager>();
        NeonLineRendering markers = GameObject.Find("Globals").GetComponent<NeonLineRendering>();
        lines.DrawConstraints();
        // Hidden before any were drawn: a line chosen then lays none
        markers.DisappearMarkerLines();
        // Indexes 0 and 2 are T+ and V+, in the order DrawConstraints produces.
        Constraint_Line first = lines.constraints[0] as Constraint_Line, second = lines.constraints[2] as Constraint_Line;
        Globals.selectedConstraint = first;
        first.Glow();
        Assert.DoesNotContain(EngineHost.SceneObjects(), g => g.name.StartsWith("Distance Marker"));
        // Shown again, they are the markers of the line chosen last
        Globals.selectedConstraint = second;
        second.Glow();
        markers.AppearMarkerLines();
        // The last marker follows a target at the chosen line's last point. Only x and z are
        // compared, to three places.
        GameObject end = EngineHost.SceneObjects().Last(g => g.name.StartsWith("Distance Marker"));
        Vector3 at = end.GetComponent<UIFollowTarget>().target.position, last = second.points[second.points.Length - 1];
        Assert.Equal(last.x, at.x, 3);
        Assert.Equal(last.z, at.z, 3);
    }

    [Fact]
    public void TheWorldIsDrawnAndTheGoalTakesItsRegionsColour()
    {
        // Entering without Begin shows the world's axes, grid lines and region outlines.
        Enter(1);
        string screen = Show();
        Assert.Contains("hud Vol Value Hud Text -3: 0.001 m3/kg", screen);
        Assert.Contains("hud Pres Value Hud Text 5: 100000", screen);
        Assert.True(GameObject.Find("Temperature GridLine at 100").GetComponent<LineRenderer>().positions.Length > 1);
        foreach (string outline in new[] { "Vapor Dome LineRenderer", "Super Critical LineRenderer", "Liquid LineRenderer", "Super Heated LineRenderer" })
            Assert.True(GameObject.Find(outline).GetComponent<LineRenderer>().positions.Length > 10);
        // The dome's closing strip starts where the dome ends, on the saturated-vapour side
        Vector3[] dome = GameObject.Find("Vapor Dome LineRenderer").GetComponent<LineRenderer>().positions;
        Assert.Equal(dome[dome.Length / 2 - 1].z, dome[dome.Length / 2].z, 3);
        Assert.Equal(dome[0].z, dome[dome.Length - 1].z, 3);
        Assert.Equal(3, EngineHost.SceneObjects().Count(g => g.name.StartsWith("RHS Grid")));

        // Step 3's tour to the goal, before step 4 places it: it stands on the surface, lit
        Run("click BeginButton", "frames 80", "touch", "touch", "touch", "frames 70", "touch", "frames 50");
        GameObject goal = GameObject.Find("EndPoint");
        // The goal is at 20 C and 0.02 m3/kg, which lies in the dome, so it takes the dome's light
        // material.
        Assert.Equal(20, Point(goal.transform.position).T, 3);
        Assert.Equal(0.02, Point(goal.transform.position).V, 4);
        Assert.Equal("VaporDomeLight", goal.GetComponent<EndPointRegionModifier>().lightCylinderMeshRenderer.material.name);
        Assert.Equal(new Vector3(1.5f, 1.5f, 1.5f), goal.transform.localScale);

        Camera axisCam = GameObject.Find("AxisCamera").GetComponent<Camera>();
        Transform label = GameObject.Find("PLabel").transform;
        // The P label must face a point 150 units in front of the axis camera at viewport (0.1,
        // 0.6). A dot product above 0.99 allows about 8 degrees of error.
        Vector3 toward = (axisCam.ViewportToWorldPoint(new Vector3(0.1f, 0.6f, 150f)) - label.position).normalized;
        Assert.True(Vector3.Dot(label.forward, toward) > 0.99f);
    }
}
