/*
 * A console entry point that builds a grid and state points and writes them, with their constraint
 * lines and saturation data, as Octave text files for plotting. Main runs only sendTwoPoints. The
 * other routines build different point sets against the same fixed output directory. Each routine
 * opens a StreamWriter, writes the grid first and the points after, then flushes and closes the
 * writer.
 */
using System;
using System.IO;

/* Matlab Interface */

namespace ConsoleApplication1
{
    class SendToMatlab
    {
        static void Main(string[] args)
        {
            sendTwoPoints();

            Console.WriteLine("Done!");
            // Waits for a key press so the console window stays open after the output.
            Console.Read();
        }

        /// <summary>
        /// Builds three points at fixed volume and temperature: p1 has internal energy UValue at
        /// vol, p2 keeps vol at temperature T1, and p3 keeps T1 at volume v2 found from p1's
        /// energy. The heat change is taken along the constant-volume step and the work change
        /// along the constant-temperature step.
        /// </summary>
        private void sendConstantUChangeTemp()
        {
            double UValue = 100.0;
            double vol = 0.1;
            double T1 = 50.0;

            ThermoCalc tCalc = ThermoCalcFactory.getInstance();
            Grid g = new Grid(null, null, null);

            string theDirectoryName = @"C:\Downloads\CoolIt_Thermo\Matlab_Stuff";
            string theFileName = System.IO.Path.Combine(theDirectoryName, "Constant_U_Data.txt");
            System.IO.TextWriter theWriter = new System.IO.StreamWriter(theFileName);

            // TOVU gives the temperature at which this volume has internal energy UValue. The
            // point is then rebuilt from that temperature, so its energy comes back from the
            // calculator.
            KnownPoint_JP p1 = new KnownPoint_JP(tCalc.TOVU(vol, UValue), vol); // the state with UValue at vol
            double v2 = tCalc.VOTU(T1, p1.internalEnergy);
            KnownPoint_JP p2 = new KnownPoint_JP(T1, vol); //this is the Temp we know
            KnownPoint_JP p3 = new KnownPoint_JP(T1, v2); //this is the point we want

            double heatEnergyChange = p2.internalEnergy - p1.internalEnergy;
            double workEnergyChange = p3.internalEnergy - p2.internalEnergy;
            Console.WriteLine("Thermal Energy = {0}", heatEnergyChange);
            Console.WriteLine("Work Energy = {0}", workEnergyChange);

            KnownPointWithConstraints kp1 = new KnownPointWithConstraints(g, p1);
            KnownPointWithConstraints kp2 = new KnownPointWithConstraints(g, p2);
            KnownPointWithConstraints kp3 = new KnownPointWithConstraints(g, p3);

            g.SendToMatlab(theWriter);
            kp1.SendToMatlab("P1", theWriter);
            kp2.SendToMatlab("P2", theWriter);
            kp3.SendToMatlab("P3", theWriter);


            theWriter.Flush();
            theWriter.Close();
        }

        /// <summary>
        /// Takes the first, middle and last grid temperature and volume to form a 3 by 3 set,
        /// stored so that index = 3 * volumeIndex + temperatureIndex. For example, P5 is the
        /// maximum temperature at the middle volume.
        /// </summary>
        static private void sendMultiplePoints()
        {
            Grid g = new Grid(null, null, null);
            KnownPoint_JP[] knownPoints = new KnownPoint_JP[9];
            KnownPointWithConstraints[] kpcs = new KnownPointWithConstraints[9];

            double minT = g.T_Vals[0];
            // The middle index is Length / 2 with integer division, so a 5-entry array gives index
            // 2 and a 4-entry array gives index 2, its upper middle.
            double midT = g.T_Vals[g.T_Vals.Length / 2];
            double maxT = g.T_Vals[g.T_Vals.Length - 1];
            double minV = g.V_Vals[0];
            double midV = g.V_Vals[g.V_Vals.Length / 2];
            double maxV = g.V_Vals[g.V_Vals.Length - 1];

            knownPoints[0] = new KnownPoint_JP(minT, minV);
            knownPoints[1] = new KnownPoint_JP(midT, minV);
            knownPoints[2] = new KnownPoint_JP(maxT, minV);
            knownPoints[3] = new KnownPoint_JP(minT, midV);
            knownPoints[4] = new KnownPoint_JP(midT, midV);
            knownPoints[5] = new KnownPoint_JP(maxT, midV);
            knownPoints[6] = new KnownPoint_JP(minT, maxV);
            knownPoints[7] = new KnownPoint_JP(midT, maxV);
            knownPoints[8] = new KnownPoint_JP(maxT, maxV);

            string theDirectoryName = @"C:\Downloads\CoolIt_Thermo\Matlab_Stuff";
            string theFileName = System.IO.Path.Combine(theDirectoryName, "BoundaryPointData.txt");
            System.IO.TextWriter tx = new System.IO.StreamWriter(theFileName);

            g.SendToMatlab(tx);

            for (int i = 0; i < kpcs.Length; i++)
            {
                kpcs[i] = new KnownPointWithConstraints(g, knownPoints[i]);
                string name = string.Format("P{0}", i);
                kpcs[i].SendToMatlab(name, tx);                
            }

            tx.Flush();
            tx.Close();
        }

        static private void sendSmallGrid()
        {
            // Both axes get 100 values. The volume scale spans exactly MIN_VOL to MAX_VOL, and the
            // temperature scale stays inside KnownPoint_JP's bounds, so corner points pass
            // domainCheck.
            double[] tVals = ExponentialScale.GetScale(0.01, 1000, 100);
            double[] vVals = ExponentialScale.GetScale(0.001, 10000, 100);
            Grid g = new Grid(tVals, vVals, null);

            string theDirectoryName = @"C:\Downloads\CoolIt_Thermo\Matlab_Stuff";
            string theFileName = System.IO.Path.Combine(theDirectoryName, "gridData.txt");
            System.IO.TextWriter tx = new System.IO.StreamWriter(theFileName);

            g.SendToMatlab(tx);

            KnownPoint_JP[] knownPoints = new KnownPoint_JP[1];
            knownPoints[0] = new KnownPoint_JP(g.T_Vals[0], g.V_Vals[0]);

            for (int i = 0; i < knownPoints.Length; i++)
            {
                // Writes the point as a bare vector rather than through KnownPointWithConstraints,
                // so no constraint lines are written for it.
                knownPoints[i].SendToMatlab("foo1", tx);
            }

            tx.Flush();
            tx.Close();
        }

        static private void sendTwoPoints()
        {


            Grid g = new Grid(null, null, null);
            KnownPoint_JP p1;
            KnownPointWithConstraints kp1;


            // T = 1.0 and V = 1.0 lie inside KnownPoint_JP's bounds.
            p1 = new KnownPoint_JP(1.0, 1.0);
            kp1 = new KnownPointWithConstraints(g, p1);
            ConstEntropyConstraintLine entropyLine = (ConstEntropyConstraintLine)kp1.constEntropy;
            // p2 is the grid point on p1's constant-entropy line whose internal energy is nearest
            // p1's plus 1.0. The first point of the line is kept on ties.
            KnownPoint_JP p2 = ConstrainedPointFinder.pointGivenEnergyAndConstEntropyLine(entropyLine, p1.internalEnergy + 1.0);


            string theDirectoryName = @"C:\Downloads\CoolIt_Thermo\Matlab_Stuff";
            KnownPointWithConstraints kp2 = new KnownPointWithConstraints(g, p2);
            // The same file name as sendSmallGrid, so whichever routine runs last overwrites the
            // other's output.
            string theFileName = System.IO.Path.Combine(theDirectoryName, "gridData.txt");
            System.IO.TextWriter tx = new System.IO.StreamWriter(theFileName);

            g.SendToMatlab(tx);
            kp1.SendToMatlab("P1", tx);
            kp2.SendToMatlab("P2", tx);

            // Saturation data and the critical point come after the two points, so readers see the
            // grid, P1, P2, Saturation_Data and CriticalPoint in that order.
            g.SaturationData.SendToMatlab("Saturation_Data", tx);
            g.CriticalPoint.SendToMatlab("CriticalPoint", tx);

            tx.Flush();
            tx.Close();
        }
    }
}
