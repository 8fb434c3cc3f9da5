using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using ConsoleApplication1;
using Xunit;
using Assert = Xunit.Assert;

public class WaterFixture
{
    public readonly Grid Grid = new Grid(null, null, null);
}

public class WaterTests : IClassFixture<WaterFixture>
{
    readonly Grid g;
    readonly ThermoCalc calc = ThermoCalcFactory.getInstance();

    public WaterTests(WaterFixture f) { g = f.Grid; }

    [Fact]
    public void PropertiesAndInverseSolves()
    {
        Assert.Equal(101.4, calc.POTV(100, calc.VVOT(100)), 1);
        Assert.Equal(419.1, calc.UOTV(100, calc.VLOT(100)), 1);
        Assert.Equal(2675.6, calc.HOTV(100, calc.VVOT(100)), 1);
        Assert.Equal(7.354, calc.SOTV(100, calc.VVOT(100)), 3);
        Assert.Equal(99.61, calc.TOVP(1.0, 100), 2);
        Assert.Equal(1.0, calc.VOTU(200, calc.UOTV(200, 1.0)), 3);
        Assert.ThrowsAny<Exception>(() => calc.VVOT(400));
    }

    [Fact]
    public void CriticalPointIsInKilopascalsWithItsOwnEnergy()
    {
        KnownPoint_JP c = g.CriticalPoint;
        Assert.Equal(22064, c.P, 0);
        Assert.Equal(2015.7, c.U, 1);
        Assert.Equal(2084.3, c.H, 1);
    }

    [Fact]
    public void StatePointsAndRegions()
    {
        KnownPoint_JP p = new KnownPoint_JP(100, 1.0);
        Assert.Equal(REGION.TWO_PHASE, p.Region);
        Assert.Equal(p.U + p.P * p.V, p.H, 6);
        Assert.Equal(REGION.LIQUID, new KnownPoint_JP(20, 0.001).Region);
        Assert.Equal(REGION.SUPERHEATED_VAPOR, new KnownPoint_JP(200, 10).Region);
        Assert.Equal(REGION.SUPER_CRITICAL, new KnownPoint_JP(500, 0.01).Region);
        Assert.Throws<ArgumentException>(() => KnownPoint_JP.domainCheck(-5, 1));
    }

    [Fact]
    public void GridAndSaturationTable()
    {
        Assert.Equal(66, g.T_Vals.Length);
        Assert.Equal(115, g.V_Vals.Length);
        Assert.True(g.V_Vals.Zip(g.V_Vals.Skip(1), (a, b) => a < b).All(x => x));
        Assert.True(g.T_Vals.Zip(g.T_Vals.Skip(1), (a, b) => a < b).All(x => x));
        int i = g.findClosestIndex(105, g.T_Vals);
        Assert.Equal(100, g.T_Vals[i]);
        Assert.Throws<ArgumentException>(() => g.findClosestIndex(5000, g.T_Vals));
        // Between the grid's points around it, two of them in the dome
        Assert.Equal(2572.7, g.findClosestDataPoint(110, 1.5).H, 1);
        SaturationData sat = g.SaturationData;
        Assert.Equal(sat.tVals.Length, sat.pressureSatVaporVals.Length);
        int k = Array.IndexOf(sat.tVals, 100.0);
        Assert.Equal(101.4, sat.pressureSatLiquidVals[k], 1);
        Assert.True(sat.volumeSatVaporVals[k] > sat.volumeSatLiquidVals[k]);
    }

    [Fact]
    public void HeatAtConstantPressureRaisesHByTheHeatWhereverTheBallIs()
    {
        // Liquid, and at the lowest temperature in the dome (where S- work stops) and in vapour;
        // from the dome at a grid temperature past saturated vapour, and at another pressure,
        // whose path has no saturated-vapour point, across that corner
        foreach (double[] tv in new[] { new[] { 25, 0.001003, 20 }, new[] { 80, 0.00102, 20 }, new[] { 300, 0.0013, 20 }, new[] { 0.01, 0.3646, 20 }, new[] { 0.01, 1000, 20 }, new[] { 100, 1.0, 1000 }, new[] { 61.288, 6.6968, 19.9 } })
        {
            KnownPoint_JP start = new KnownPoint_JP(tv[0], tv[1]);
            KnownPoint_JP end = Last(new ConstPressureConstraintLine(g, start.P).AddEnergy(new KnownPoint_JP(tv[0], tv[1]), tv[2], ENERGY_TYPE.HEAT));
            Assert.Equal(tv[2], end.H - start.H, 0.1);
            Assert.Equal(start.P, end.P, start.P / 1000);
        }
    }

    [Fact]
    public void MovesAlongConstraintLines()
    {
        KnownPoint_JP start = new KnownPoint_JP(200, 1.0);
        ConstVolConstraintLine isochore = new ConstVolConstraintLine(g, start);
        // Across the saturation line, in one step and in a slingshot shot's 40 per-frame steps
        KnownPoint_JP end = Last(isochore.AddEnergy(start, -140, ENERGY_TYPE.HEAT));
        Assert.Equal(-140, end.U - start.U, 0.01);
        Assert.Equal(1.0, end.V, 6);
        KnownPoint_JP step = start;
        for (int i = 0; i < 40; i++)
            step = Last(isochore.AddEnergy(new KnownPoint_JP(step.T, step.V), -3.5, ENERGY_TYPE.HEAT));
        Assert.Equal(end.U, step.U, 0.5);
        // Cooling walks the path down in energy: the search keeps the target between its ends
        end = Last(new ConstVolConstraintLine(g, 170.0).AddEnergy(new KnownPoint_JP(400, 170), -600, ENERGY_TYPE.HEAT));
        Assert.Equal(-600, end.U - new KnownPoint_JP(400, 170).U, 0.01);
        Assert.Equal(2.77, end.T, 2);
        Assert.Throws<ArgumentException>(() => isochore.AddEnergy(start, 100, ENERGY_TYPE.WORK));
        Assert.Equal(0, isochore.getW(start));

        ConstTempConstraintLine isotherm = new ConstTempConstraintLine(g, start);
        end = Last(isotherm.AddEnergy(start, 100, ENERGY_TYPE.HEAT));
        Assert.Equal(100.00, end.Q - start.Q, 2);
        Assert.Equal(200, end.T, 6);
        Assert.True(isotherm.getQ(end) > isotherm.getQ(start));

        ConstEntropyConstraintLine isentrope = new ConstEntropyConstraintLine(g, start);
        Assert.Throws<ArgumentException>(() => isentrope.AddEnergy(start, 100, ENERGY_TYPE.HEAT));
        KnownPoint_JP found = ConstrainedPointFinder.pointGivenEnergyAndConstEntropyLine(isentrope, start.U + 200);
        Assert.Equal(start.S, found.S, 2);

        MoveCalculator mc = new MoveCalculator(g);
        Assert.Equal(start.U + 100, mc.ConstantVolumeMove(start, 100).U, 1);
        Assert.Equal(start.U - 50, mc.ConstantTemperatureMove(start, -50).U, 1);
        Assert.Throws<ArgumentException>(() => mc.ConstantPressureMove(start, 1e6));
    }

    [Fact]
    public void LinesEndWhereTheyLeaveTheGrid()
    {
        // Past an edge the solvers return their search bound, which is no point of the line
        KnownPoint_JP hot = new KnownPoint_JP(1000, 5000), liquid = new KnownPoint_JP(25, 0.001);
        ConstEntropyConstraintLine isentrope = new ConstEntropyConstraintLine(g, hot);
        ConstPressureConstraintLine isobar = new ConstPressureConstraintLine(g, liquid);
        Assert.All(isentrope.Path, p => Assert.Equal(hot.S, p.S, 4));
        Assert.All(isobar.Path, p => Assert.Equal(liquid.P, p.P, liquid.P / 1000));
        // So a move toward the edge stops at it
        Assert.Equal(hot.S, Last(isentrope.AddEnergy(new KnownPoint_JP(1000, 5000), 1, ENERGY_TYPE.WORK)).S, 4);
        KnownPoint_JP end = Last(isobar.AddEnergy(new KnownPoint_JP(25, 0.001), -100, ENERGY_TYPE.HEAT));
        Assert.Equal(liquid.P, end.P, liquid.P / 1000);
        Assert.Equal(liquid.H, end.H, 1);
        // An isobar through water colder than its density maximum leaves the grid at the
        // smallest volume and comes back, here two grid nodes from the ball; a move on the line
        // built through that ball keeps it
        KnownPoint_JP cold = new KnownPoint_JP(3, 0.001);
        end = Last(new ConstPressureConstraintLine(g, cold).AddEnergy(new KnownPoint_JP(3, 0.001), -30, ENERGY_TYPE.HEAT));
        Assert.Equal(cold.T, end.T, 6);
        Assert.Equal(cold.V, end.V, 9);
        // A ball on its line past the dome's vapour corner, nearest a path point two volume nodes
        // away, still moves
        KnownPoint_JP wet = new KnownPoint_JP(200, 0.0017);
        ConstPressureConstraintLine throughDome = new ConstPressureConstraintLine(g, wet);
        end = Last(throughDome.AddEnergy(wet, -200, ENERGY_TYPE.WORK));
        end = Last(throughDome.AddEnergy(new KnownPoint_JP(end.T, end.V), -40, ENERGY_TYPE.WORK));
        Assert.False(end.IsOutsideKnownUniverse);
        Assert.True(end.T > 270);
        // A move past either end of a line is flagged on a copy of that end: the path keeps its
        // points, and a later move that ends at the end, within its 1%, is not flagged
        ConstVolConstraintLine isochore = new ConstVolConstraintLine(g, 1.0);
        KnownPoint_JP top = isochore.Path[isochore.Path.Count - 1];
        Assert.True(Last(isochore.AddEnergy(new KnownPoint_JP(200, 1.0), 1e5, ENERGY_TYPE.HEAT)).IsOutsideKnownUniverse);
        Assert.True(Last(isochore.AddEnergy(new KnownPoint_JP(200, 1.0), -1e5, ENERGY_TYPE.HEAT)).IsOutsideKnownUniverse);
        Assert.False(top.IsOutsideKnownUniverse || isochore.Path[0].IsOutsideKnownUniverse);
        KnownPoint_JP near = new KnownPoint_JP(top.T - 5, 1.0);
        end = Last(isochore.AddEnergy(near, (top.U - near.U) * 1.005, ENERGY_TYPE.HEAT));
        Assert.Equal(top.T, end.T);
        Assert.False(end.IsOutsideKnownUniverse);
    }

    [Fact]
    public void NegativeValuesAreNotCloseToPositiveOnes()
    {
        Assert.False(FudgeFactor.IsClose(-100, 50));
        Assert.True(FudgeFactor.IsClose(-100, -100.5));
    }

    [Fact]
    public void CsvExportAndImport()
    {
        // On a machine whose locale writes a decimal comma
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        string dir = Directory.CreateTempSubdirectory().FullName;
        new CSV_Writer("grid.csv", dir).writeToCSVFile(g);
        string[] rows = File.ReadAllLines(Path.Combine(dir, "grid.csv"));
        Assert.Equal("t_index,v_index,T,V,P,U,H,S,W,Q,Region", rows[0]);
        Assert.Equal(1 + 66 * 115, rows.Count(r => r.Length > 0));
        Assert.All(rows.Where(r => r.Length > 0), r => Assert.Equal(11, r.Split(',').Length));

        string data = Path.Combine(dir, "points.csv");
        File.WriteAllLines(data, new[] { "header", "units", "100,1,101.4,2000,2100,5.5" });
        KnownPoint_JP[] read = Utils.readDataFile(data);
        Assert.Equal(2000, read[0].U);
        Assert.Equal(101.4, read[0].P);
        File.AppendAllLines(data, new[] { "1,2,3" });
        Assert.ThrowsAny<Exception>(() => Utils.readDataFile(data));
        Directory.Delete(dir, true);
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void OctaveTextExport()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        StringWriter w = new StringWriter();
        g.SendToMatlab(w);
        new KnownPoint_JP(200, 1.0).SendToMatlab("foo", w);
        new ConstVolConstraintLine(g, 1.0).SendToMatlab(w, "line");
        string text = w.ToString();
        Assert.Contains("# name: Grid", text);
        Assert.Contains("# name: line", text);
        Assert.Contains("# length: 6", text);
        string[] lines = text.Replace("\r", "").Split('\n');
        Assert.Equal(215.9, double.Parse(lines[Array.IndexOf(lines, "# name: foo") + 6], CultureInfo.InvariantCulture), 1); // P after the header, T and V
        CultureInfo.CurrentCulture = culture;
    }

    [Fact]
    public void ConsoleProgramWritesGridData()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string outDir = Path.Combine(dir, @"C:\Downloads\CoolIt_Thermo\Matlab_Stuff");
        Directory.CreateDirectory(outDir);
        string bin = Path.GetDirectoryName(typeof(WaterTests).Assembly.Location);
        string config = new DirectoryInfo(bin).Parent.Name;
        string dll = Path.Combine(bin, "..", "..", "..", "..", "src", "ConsoleApplication1", "bin", config, "net10.0", "ConsoleApplication1.dll");
        ProcessStartInfo psi = new ProcessStartInfo("dotnet", "\"" + dll + "\"")
        {
            WorkingDirectory = dir, RedirectStandardOutput = true, RedirectStandardInput = true
        };
        Process p = Process.Start(psi);
        p.StandardInput.Close();
        string output = p.StandardOutput.ReadToEnd();
        p.WaitForExit();
        Assert.Contains("Done!", output);
        string text = File.ReadAllText(Path.Combine(outDir, "gridData.txt"));
        foreach (string name in new[] { "Grid", "P1", "P2", "Saturation_Data", "CriticalPoint" })
            Assert.Contains("# name: " + name + "\n", text.Replace("\r", ""));
        // The game's project beside that folder (as in the README's session) takes no resource glob
        File.Copy(Path.Combine(bin, "..", "..", "..", "..", "Game.csproj"), Path.Combine(dir, "Game.csproj"));
        Process msbuild = Process.Start(new ProcessStartInfo("dotnet", "msbuild Game.csproj -getItem:EmbeddedResource") { WorkingDirectory = dir, RedirectStandardOutput = true });
        Assert.DoesNotContain(".resx", msbuild.StandardOutput.ReadToEnd());
        msbuild.WaitForExit();
        Directory.Delete(dir, true);
    }

    static KnownPoint_JP Last(KnownPointPath path) { return path[path.Count - 1]; }
}
