/*
 * Checks two things a played game leaves behind: the analytics records written to the log file,
 * and the tracking messages from the AR camera. The first test plays a level 5 move through the
 * start's commands and reads the log, one JSON object per line. The second test captures the
 * console while the image target is found and lost, and checks that the board is shown only while
 * the target is tracked.
 */
using System;
using System.IO;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

public class RecordsAndArTests : SceneTest
{
    [Fact]
    public void APlayedMoveLeavesItsRecords()
    {
        File.WriteAllLines(prefsFile, new[] { "DataOwner\tAda", "CompletedLevels\t5" });
        Load("MainMenu");
        LogIn("Ada");
        // CompletedLevels 5 lets level 5 be chosen. The long waits let its tutorial open before
        // the two touches, and the clicks make one toggle of each kind before a move.
        Run("click LoginButton", "click Level5Button", "frames 35", "click BeginButton", "frames 240", "touch", "touch", "frames 45",
            "click PressureButton", "click MediumWorkButton", "click SmallHeatButton", "click EnergySelectionButton", "click EnergySelectionButton", "frames 50");
        JsonData[] records = File.ReadAllLines(adaLog).Select(JsonMapper.ToObject).ToArray();
        Assert.Equal(new[] { "ADALevelStart", "ADAPlayerConstraintToggle", "ADAPlayerHeatWorkToggle", "ADAPlayerHeatWorkToggle", "ADAPlayerEnergyToggle", "ADAGolfPlayerMove" },
            records.Select(r => (string)r["key"]));
        Assert.All(records, r =>
        {
            Assert.Equal("Thermodynamics-Games", (string)r["game"]);
            // Every record carries the same game, schema and player fields.
            Assert.Equal("ThermoGolf-09-2013", (string)r["schema"]);
            Assert.Equal("Ada", (string)r["player"]);
        });
        Assert.Equal("Level 5 Start", (string)records[0]["name"]);
        Assert.Equal(300, (double)records[0]["goal_point"]["T"], 3);
        // The goal point uses a tolerance of five decimal places for the small volume.
        Assert.Equal(0.0031, (double)records[0]["goal_point"]["V"], 5);
        Assert.Equal("P-", (string)records[1]["new_constraint"]);
        Assert.Equal("Work", (string)records[2]["heat_or_work"]);
        Assert.Equal("Heat", (string)records[3]["heat_or_work"]);
        JsonData move = records[5];
        Assert.Equal("P-", (string)move["constraint_name"]);
        Assert.Equal("Heat", (string)move["work_or_heat"]);
        // The small club's amount a frame into its swing: 1 kJ/kg, which moves the ball as well
        Assert.Equal(1, (int)records[4]["new_energy"]);
        // The move's energy must match the energy toggle's, compared as text.
        Assert.Equal(records[4]["new_energy"].ToString(), move["energy_of_hit"].ToString());
        // The P- constraint move ends at a smaller volume than it started from.
        Assert.True((double)move["end_point"]["V"] < (double)move["start_point"]["V"]);
    }

    [Fact]
    public void TheArCameraShowsTheBoardWhileItsTargetIsTracked()
    {
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        // Console output is captured to collect the "Trackable" lines printed while tracking
        // changes.
        Console.SetOut(log);
        try
        {
            Load("GameScreen");
            Assert.IsType<VuforiaBehaviourComponentFactory>(BehaviourComponentFactory.Instance);
            Assert.Null(GameObject.Find("ImageTarget").GetComponent<MeshRenderer>());
            Assert.Null(GameObject.Find("ImageTarget").GetComponent<MeshFilter>());
            Run("frames 2");
            Assert.Equal("DepthMask", Find<MeshRenderer>("BoardMask").sharedMaterial.name);
            // Before the target is found, the board is neither drawn nor hit by touches.
            Assert.False(Find<MeshRenderer>("Board").enabled);
            Assert.False(Find<MeshCollider>("Board").enabled);
            Run("track ImageTarget found");
            Assert.True(Find<MeshRenderer>("Board").enabled);
            Assert.True(Find<MeshCollider>("Board").enabled);
            Run("track ImageTarget lost");
            Assert.False(Find<MeshRenderer>("Board").enabled);
        }
        finally
        {
            // Restoring the console in finally keeps later tests printing normally, even if an
            // assertion fails.
            Console.SetOut(stdout);
        }
        // The lines must be lost, found, lost in that order. The first "lost" comes before any
        // track command.
        Assert.Equal(new[] { "Trackable ImageTarget lost", "Trackable ImageTarget found", "Trackable ImageTarget lost" },
            log.ToString().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("Trackable")));
    }
}
