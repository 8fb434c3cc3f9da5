/*
 * Builds a logarithmically spaced grid of temperatures and specific volumes, fills a
 * two-dimensional array of KnownPoint_JP values for every pair of them, and looks values up in
 * that array. GenGridLines produces the grid lines one decade at a time, and the volume axis gets
 * a finer set of lines spliced in just above its minimum. A lookup binary-searches each sorted
 * axis, brackets the target with findBoundingIndices and findBoundingRectangle, and then
 * bilinearly interpolates enthalpy inside that cell. The grid can be written out as CSV or as a
 * MATLAB struct, and it hands itself to SaturationData the first time that is used.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace ConsoleApplication1
{
    /// <summary>
    /// Indices of one grid node: TempIndex goes into T_Vals and the first dimension of Data,
    /// VolumeIndex into V_Vals and the second.
    /// </summary>
    public struct Coordinates
    {
        public int TempIndex; 
        public int VolumeIndex; 

        public Coordinates(int tempIndex, int volumeIndex)
        {
            this.TempIndex = tempIndex;
            this.VolumeIndex = volumeIndex;
        }
    }

    /// <summary>
    /// Indices of the two axis values that bracket a target; both are equal when the target lies
    /// exactly on a grid line.
    /// </summary>
    public struct BoundingIndices
    {
        public int lowIndex;
        public int highIndex;

        public BoundingIndices(int lowIndex, int highIndex)
        {
            this.lowIndex = lowIndex;
            this.highIndex = highIndex;
        }
    }

    public struct Rectangle
    {
        public Coordinates lowLeft;
        public Coordinates highRight;

        /// <summary>
        /// Only the low-left and high-right corners are kept; the other two are taken but not
        /// stored, since their indices are combinations of these two.
        /// </summary>
        public Rectangle(Coordinates lowLeft, Coordinates lowRight, Coordinates highLeft, Coordinates highRight)
        {
            this.lowLeft = lowLeft;
            this.highRight = highRight;
        }
    }

    /// <summary>
    /// T_Vals and V_Vals must be sorted ascending, because the range properties and every search
    /// assume it, and Data must be sized [T_Vals.Length, V_Vals.Length].
    /// </summary>
    public class Grid
    {
        // in degrees Celcius
        protected const int MIN_TEMPERATURE_POWER_TEN = -2;
        /// <summary>
        /// The default temperature axis spans 10^-2 to 10^3, which is 66 values from 0.01 to 1000.
        /// </summary>
        protected const int MAX_TEMPERATURE_POWER_TEN = 3;
        // in meters^3/kg
        protected const int MIN_SPEC_VOLUME_POWER_TEN = -3;
        /// <summary>
        /// Volume lines span 10^-3 to 10^4 before the constructor refines the low end.
        /// </summary>
        protected const int MAX_SPEC_VOLUME_POWER_TEN = 4;

        protected static System.Random random = new System.Random();

        /// <summary>
        /// Thirteen multipliers per decade, from 1 to 9, so the next decade's 1 × 10^(i+1) follows
        /// without a duplicate.
        /// </summary>
        protected static double[] divisions = new double[] { 1, 1.2, 1.4, 1.7, 2, 2.4, 3, 4, 5, 6, 7, 8, 9 };
        public double[] T_Vals; // in degrees Celcius
        public double[] V_Vals; // in meters^3/kg
        public KnownPoint_JP[,] Data;

        protected SaturationData saturationData;

        /// <summary>
        /// Any axis left null is generated; when data is null it is built from the final axes, but
        /// supplied data is not checked against the axis lengths.
        /// </summary>
        public Grid(double[] tVals = null, double[] vVals = null, KnownPoint_JP[,] data = null)
        {
            T_Vals = tVals;
            V_Vals = vVals;
            if (T_Vals == null)
                T_Vals = GenGridLines(MIN_TEMPERATURE_POWER_TEN, MAX_TEMPERATURE_POWER_TEN).ToArray();

            if (V_Vals == null)
            {
                #region creatingVGrid
                List<double> fullGrid = GenGridLines(MIN_SPEC_VOLUME_POWER_TEN, MAX_SPEC_VOLUME_POWER_TEN);
                // Twenty-seven finer lines from 10^-5 to 10^-3, each shifted up by the smallest
                // volume, so they cover 0.00101 through 0.002.
                List<double> criticalVals = GenGridLines(MIN_SPEC_VOLUME_POWER_TEN - 2, MIN_SPEC_VOLUME_POWER_TEN);
                for (int i = 0; i < criticalVals.Count; i++)
                    criticalVals[i] += fullGrid[0];
                // Now we need to cut off all final V_Vals by our criticalVals, so as to not have our saturationCurve duplicate lines.
                double cutOffMin = criticalVals[0];
                double cutOffMax = criticalVals[criticalVals.Count - 1];
                // With the default constants begCutIndex stops at 1 (0.0012) and endCutIndex at 4
                // (0.002); RemoveRange takes endCutIndex as its count, so 0.0012 through 0.002 are
                // dropped, leaving 0.001 followed by 0.0024.
                int begCutIndex = 0;
                while (fullGrid[begCutIndex] < cutOffMin)
                    begCutIndex++;
                int endCutIndex = begCutIndex;
                while (fullGrid[endCutIndex] < cutOffMax)
                    endCutIndex++;
                fullGrid.RemoveRange(begCutIndex, endCutIndex);
                // Then we need to insert our critical values to our list
                fullGrid.InsertRange(begCutIndex, criticalVals);

                V_Vals = fullGrid.ToArray();
                #endregion
            }
                
            // This runs only after both axes are settled, because genData sizes and fills the
            // array from them.
            if (data == null)
                data = genData();

            Data = data;
        }

        public KnownPoint_JP CriticalPoint
        {
            get
            {
                // A new point is built on every access from the critical temperature converted to
                // Celsius and a volume of 1.0 / 322; it need not lie on a grid line.
                return getCriticalPoint();
            }
        }

        public SaturationData SaturationData
        {
            get
            {
                // Created on first use and reused afterwards; it receives this grid, so the axes
                // and Data must already be set.
                if (saturationData == null)
                    saturationData = new SaturationData(this);
                return saturationData;
            }
        }

        public double MinTemp
        {
            get
            {
                // The axes are ascending, so the first and last entries are the bounds.
                return T_Vals[0];
            }
        }

        public double MaxTemp
        {
            get
            {
                return T_Vals[T_Vals.Length - 1];
            }
        }

        public double MinVol
        {
            get
            {
                return V_Vals[0];
            }
        }

        public double MaxVol
        {
            get
            {
                return V_Vals[V_Vals.Length - 1];
            }
        }

        #region public methods

        public KnownPoint_JP RandomPoint()
        {
            // Temperature and volume are drawn independently from the axis values, so the new
            // point sits on the coordinates of a grid node.
            double temp = T_Vals[random.Next(T_Vals.Length)];
            double vol = V_Vals[random.Next(V_Vals.Length)];
            return new KnownPoint_JP(temp, vol);
        }

        private KnownPoint_JP getCriticalPoint()
        {
            KnownPoint_JP ret = new KnownPoint_JP(TempConvert.ToCelsius(TempConvert.CRITICAL_POINT_KELVIN), 1.0 / 322);
            return ret;
        }


        public string ToCSV()
        {
            StringBuilder ret = new StringBuilder();
            // Rows go out temperature-major, all volumes for T_Vals[0] first, and each row carries
            // its i and j indices.
            ret.AppendLine(KnownPoint_JP.CSV_Header(true, true));
            for (int i = 0; i < T_Vals.Length; i++)
            {
                for (int j = 0; j < V_Vals.Length; j++)
                {
                    ret.AppendLine(Data[i, j].ToCSV(i, j));
                }
            }
            return ret.ToString();
        }

        public void SendToMatlab(TextWriter writer)
        {
            // Each array is indexed [temperature, volume], the same layout as Data, so row i
            // matches T_Vals[i].
            double[,] pressures = new double[T_Vals.Length, V_Vals.Length];
            double[,] internalEnergies = new double[T_Vals.Length, V_Vals.Length];
            double[,] enthalpies = new double[T_Vals.Length, V_Vals.Length];
            double[,] entropies = new double[T_Vals.Length, V_Vals.Length];

            for (int i = 0; i < T_Vals.Length; i++)
            {
                for (int j = 0; j < V_Vals.Length; j++)
                {
                    pressures[i, j] = Data[i, j].pressure;
                    internalEnergies[i, j] = Data[i, j].internalEnergy;
                    enthalpies[i, j] = Data[i, j].enthalpy;
                    entropies[i, j] = Data[i, j].entropy;
                }
            }

            NameValuePair[] fieldsToWrite = new NameValuePair[]
            {
                new NameValuePair("T_Vals", T_Vals),
                new NameValuePair("V_Vals", V_Vals),
                new NameValuePair("P_Vals", pressures),
                new NameValuePair("U_Vals", internalEnergies),
                new NameValuePair("H_Vals", enthalpies),
                new NameValuePair("S_Vals", entropies)
            };


            // The six arrays are written as fields of a single struct named Grid.
            MatlabIo.saveStruct(writer, "Grid", fieldsToWrite);
        }

        #endregion


        #region data generation methods

        /// <summary>
        /// Returns a 2D array of a grid of known data points for a fluid.
        /// </summary>
        protected KnownPoint_JP[,] genData()
        {
            // Every node comes from the KnownPoint_JP constructor for its axis pair, so the work
            // grows with T_Vals.Length × V_Vals.Length.
            KnownPoint_JP[,] ret = new KnownPoint_JP[T_Vals.Length, V_Vals.Length];
            for (int i = 0; i < T_Vals.Length; i++)
            {
                for (int j = 0; j < V_Vals.Length; j++)
                {
                    KnownPoint_JP p = new KnownPoint_JP(T_Vals[i], V_Vals[j]);
                    ret[i, j] = p;
                }
            }
            return ret;
        }

        /// <summary>
        /// Generates a list of vaules that represent a grid line.
        /// 
        /// Eeach continuously divergeing grid-line takes as its initial value a(constant) * 10^x, where x = grid-line # and a = our precision constant
        /// </summary>
        public static List<double> GenGridLines(int minPow, int maxPow)
        {
            List<double> ret = new List<double>();
            // If minPow is not below maxPow the loop never runs, and the list holds only 0.
            double curConst = 0;
            for (int i = minPow; i < maxPow; i++)
            {
                curConst = Math.Pow(10, i);
                foreach (double c in Grid.divisions)
                {
                    ret.Add(curConst * c);
                }
            }
            // Closes the range with 10^maxPow, giving 13 × (maxPow - minPow) + 1 values.
            ret.Add(curConst * 10);
            return ret;
        }

        #endregion

        #region Tree Search Implementation

        /// <summary>
        /// Needs values sorted ascending; a target outside the first and last value throws instead
        /// of being clamped.
        /// </summary>
        public int findClosestIndex(double target, double[] values)
        {
            if (values.Length < 1)
                throw new ArgumentException("Values array must contain 1 or more values");
            if (target < values[0] || target > values[values.Length - 1])
                throw new ArgumentException("Target must be in the (incusive) range of the given values");

            int lowIndex = 0;
            int highIndex = values.Length - 1;
            return findClosestRecursive(target, values, lowIndex, highIndex);
        }

        protected int findClosestRecursive(double target, double[] data, int lowIndex, int highIndex)
        {
            // base case
            if (lowIndex == highIndex)
            {
                return lowIndex;
            }

            // if there are only two elements left, returns the closest one of them
            if (lowIndex == highIndex - 1)
            {
                // Ties go to highIndex: for values {1, 2, 4} and target 3 the search narrows to
                // indices 1 and 2, 3 - 2 is not less than 4 - 3, so index 2 is returned.
                if (target - data[lowIndex] < data[highIndex] - target)
                    return lowIndex;
                else
                    return highIndex;
            }

            int midIndex = lowIndex + ((highIndex - lowIndex) / 2);
            if (data[midIndex] == target)
                return midIndex;
            // Mid stays inside the next range so the bracketing pair is never lost; the range
            // shrinks until two elements remain.
            if (data[midIndex] > target)
                return findClosestRecursive(target, data, lowIndex, midIndex);
            else
                return findClosestRecursive(target, data, midIndex, highIndex);
        }


        #endregion

        public Coordinates findClosestGridPoint(KnownPoint_JP target)
        {
            Coordinates c;
            // Both values must lie within their axis ranges, or findClosestIndex throws.
            c.TempIndex = findClosestIndex(target.temperature, T_Vals);
            c.VolumeIndex = findClosestIndex(target.specificVolume, V_Vals);
            return c;
        }

        public KnownPoint_JP findClosestDataPoint(double t, double v)
        {
            // Only enthalpy is interpolated; the other fields come from the nearest node, which is
            // one of the cell's corners.
            Rectangle r = findBoundingRectangle(t, v);
            double enth = Interpolate_Bilinear_H(t, v, r);
            KnownPoint_JP ret = new KnownPoint_JP(Data[findClosestIndex(t, T_Vals), findClosestIndex(v, V_Vals)]);
            ret.enthalpy = enth;
            return ret;
        }

        public double Interpolate_Bilinear_H(double t, double v, Rectangle r)
        {
            double T1 = T_Vals[r.lowLeft.TempIndex], T2 = T_Vals[r.highRight.TempIndex],
                V1 = V_Vals[r.lowLeft.VolumeIndex], V2 = V_Vals[r.highRight.VolumeIndex];
            // These checks require the point to lie inside the cell.
            Assert.IsTrue(T1 <= t);
            Assert.IsTrue(t <= T2);
            Assert.IsTrue(V1 <= v);
            Assert.IsTrue(v <= V2);

            double q11 = Data[r.lowLeft.TempIndex, r.lowLeft.VolumeIndex].enthalpy, q21 = Data[r.highRight.TempIndex, r.lowLeft.VolumeIndex].enthalpy,
                q12 = Data[r.lowLeft.TempIndex, r.highRight.VolumeIndex].enthalpy, q22 = Data[r.highRight.TempIndex, r.highRight.VolumeIndex].enthalpy;
            double fxy1, fxy2;

            // A target on a grid line gives equal bounds, where the weights would be 0/0, so the
            // corner values are used directly.
            if (T1 == T2)
            {
                fxy1 = q11;
                fxy2 = q12;
            }
            else
            {
                // This interpolates in temperature along each volume edge: for T1 = 10, T2 = 20, t
                // = 12.5 the weights are 0.75 on q11 and 0.25 on q21.
                fxy1 = (T2 - t) / (T2 - T1) * q11 + (t - T1) / (T2 - T1) * q21;
                fxy2 = (T2 - t) / (T2 - T1) * q12 + (t - T1) / (T2 - T1) * q22;
            }

            double ret; 

            if (V1 == V2) 
            {
                ret = fxy1;
            }
            else
            {
                // Then it interpolates in volume between the two edge results, which gives the
                // bilinear value.
                ret = (V2 - v) / (V2 - V1) * fxy1 + (v - V1) / (V2 - V1) * fxy2;
            }
            return ret;
        }

        public Rectangle findBoundingRectangle(double t, double v)
        {
            BoundingIndices tempIndices = findBoundingIndices(t, T_Vals);
            BoundingIndices volIndices = findBoundingIndices(v, V_Vals);
            // Each corner pairs a temperature index with a volume index: lowLeft is (low T, low
            // V), and highRight is (high T, high V).
            Coordinates lowLeft = new Coordinates(tempIndices.lowIndex, volIndices.lowIndex);
            Coordinates lowRight = new Coordinates(tempIndices.lowIndex, volIndices.highIndex);
            Coordinates highLeft = new Coordinates(tempIndices.highIndex, volIndices.lowIndex);
            Coordinates highRight = new Coordinates(tempIndices.highIndex, volIndices.highIndex);
            return new Rectangle(lowLeft, lowRight, highLeft, highRight);
        }

        public BoundingIndices findBoundingIndices(double target, double[] values)
        {
            int closest = findClosestIndex(target, values);
            // An exact hit gives a zero-width pair, which Interpolate_Bilinear_H treats as a
            // degenerate cell.
            if (values[closest] == target)
                return new BoundingIndices(closest, closest);
            // The closest value is below the target here; closest + 1 exists because the target is
            // at most the last value, and closest - 1 exists in the other branch because the
            // target is at least the first.
            if (values[closest] <= target)
                return new BoundingIndices(closest, closest + 1);
            else
                return new BoundingIndices(closest - 1, closest);
        }
    }
}
