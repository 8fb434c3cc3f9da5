/*
 * Holds one thermodynamic state as temperature, specific volume, pressure, internal energy,
 * enthalpy and entropy. A point can be built from explicit values, copied, converted from a
 * KnownPoint_WP, or computed from temperature and volume alone through the shared ThermoCalc.
 * Every constructor rejects temperature or volume outside fixed bounds. The region is looked up
 * lazily and cached. The point can be written as an Octave vector or as CSV rows that match
 * CSV_Header.
 */
using System;
using System.IO;
using System.Globalization;

namespace ConsoleApplication1
{
    public class KnownPoint_JP
    {
        /// <summary>
        /// Inclusive bounds checked by domainCheck. The temperature bounds apply to the Celsius
        /// value, since the converting constructor turns Kelvin into Celsius before checking.
        /// </summary>
        private const double MIN_TEMP = 0.01;
        private const double MAX_TEMP = 1100.0;
        private const double MIN_VOL = 0.001;
        private const double MAX_VOL = 10000.0;

        //These are the atomic values every objcet should know
        public double temperature;
        public double specificVolume;
        public double pressure;
        public double internalEnergy;
        public double enthalpy;
        public double entropy;

        /// <summary>
        /// Set only by the copy constructor, so otherwise they stay 0 until a caller assigns them.
        /// </summary>
        public double heatEnergy;
        public double workEnergy;

        /// <summary>
        /// Not assigned anywhere in this class, so it stays false unless a caller sets it.
        /// </summary>
        public bool IsOutsideKnownUniverse;

        private ThermoCalc calculator;
        /// <summary>
        /// UNKNOWN means the region has not been looked up yet; the Region getter replaces it on
        /// first read.
        /// </summary>
        private REGION region = REGION.UNKNOWN;


        /* Constructor takes all state values as arguments */
        public KnownPoint_JP(double t, double v, double p, double u, double h, double s, REGION region = REGION.UNKNOWN)
        {
            // Only temperature and volume are validated; pressure, energy, enthalpy and entropy
            // are stored as given.
            domainCheck(t, v);
            temperature = t;
            specificVolume = v;
            pressure = p;
            internalEnergy = u;
            enthalpy = h;
            entropy = s;
            this.region = region;
        }

        /// <summary>
        /// The region passed on is UNKNOWN, so the copy looks its region up again on first use.
        /// Heat and work are carried over here because the chained constructor does not set them.
        /// </summary>
        public KnownPoint_JP(KnownPoint_JP orig) : this(orig.temperature, orig.specificVolume, orig.pressure, orig.internalEnergy, orig.enthalpy, orig.entropy, REGION.UNKNOWN)
        {
            domainCheck(this.T, this.V);
            heatEnergy = orig.heatEnergy;
            workEnergy = orig.workEnergy;
        }

        /// <summary>
        /// The conversion runs before domainCheck, so the bounds apply to the converted values. For
        /// example, a density of 1000 gives V = 1.0 / 1000 = 0.001, exactly MIN_VOL. The pressure
        /// is scaled by 1000, the inverse of KnownPoint_WP's conversion.
        /// </summary>
        public KnownPoint_JP(KnownPoint_WP kp_wp) : this(TempConvert.ToCelsius(kp_wp.temperature), 1.0 / kp_wp.density, kp_wp.pressure * 1000.0, kp_wp.internalEnergy, kp_wp.enthalpy, kp_wp.entropy, REGION.UNKNOWN)
        {
            domainCheck(this.T, this.V);
        }

        /// <summary>
        /// Pressure, energy and entropy come from the calculator; enthalpy is derived from them.
        /// With U = 100, P = 50 and V = 0.2, H = 100 + 50 * 0.2 = 110.
        /// </summary>
        public KnownPoint_JP(double temp_C, double specificVolume)
        {
            domainCheck(temp_C, specificVolume);
            calculator = ThermoCalcFactory.getInstance();
            this.temperature = temp_C;
            this.specificVolume = specificVolume;

            this.pressure = calculator.POTV(temp_C, specificVolume);
            this.internalEnergy = calculator.UOTV(temp_C, specificVolume);
            this.entropy = calculator.SOTV(temp_C, specificVolume);
            //now is a calculated value
            this.enthalpy = U + P * V;            
        }

        public REGION Region
        {
            get
            {
                // The lookup happens on the first read only; afterwards the stored region is
                // returned even if T or V were changed through the setters.
                if (this.region == REGION.UNKNOWN)
                {
                    calculator = ThermoCalcFactory.getInstance();
                    this.region = calculator.getRegion(this);
                }
                return region;
            }
        }

        public double Energy(ENERGY_TYPE eType) {
            switch (eType) {
                case ENERGY_TYPE.HEAT:
                    return this.Q;
                case ENERGY_TYPE.WORK:
                    return this.W;
                default:
                    // Any ENERGY_TYPE value other than HEAT or WORK ends up here.
                    throw new Exception("Unknown ENERGY_TYPE");
            }
        }

        public double T { get { return temperature; } set { temperature = value; } }
        public double V { get { return specificVolume; } set { specificVolume = value; } }
        public double P { get { return pressure; } set { pressure = value; } }
        public double U { get { return internalEnergy; } set { internalEnergy = value; } }
        public double H { get { return enthalpy; } set { enthalpy = value; } }
        public double S { get { return entropy; } set { entropy = value; } }
        public double Q { get { return heatEnergy; } set { heatEnergy = value; } }
        public double W { get { return workEnergy; } set { workEnergy = value; } }

        //pretty simple, but useful
        public double distanceTo(KnownPoint_JP other)
        {
            // A plain Euclidean distance with no scaling, so temperature and volume differences
            // weigh the same whatever their units. From (T 10, V 1) to (T 13, V 5) the distance is
            // 5.
            return Math.Sqrt(Math.Pow(this.T - other.T, 2) + Math.Pow(this.V - other.V, 2));
        }

        public void SendToMatlab(string name, TextWriter writer)
        {
            // Heat and work are not included; the vector always has these six entries in this
            // order.
            double[] values = { temperature, specificVolume, pressure, internalEnergy, enthalpy, entropy };

            MatlabIo.saveVector(writer, name, values);
        }

        public override string ToString()
        {
            return string.Format("KnownPoint_JP: T {0}, V {1}, P {2}, U {3}, H {4}, S {5}", temperature, specificVolume, pressure, internalEnergy, enthalpy, entropy);
        }

        /// <summary>
        /// useIndex2 wins over useIndex1. The column order matches the ToCSV overloads: no index,
        /// one index, or t_index and v_index.
        /// </summary>
        public static string CSV_Header(bool useIndex1 = false, bool useIndex2 = false) {
            if (useIndex2) {
                return "t_index,v_index,T,V,P,U,H,S,W,Q,Region";
            } else if (useIndex1) {
                return "index,T,V,P,U,H,S,W,Q,Region";
            } else {
                return "T,V,P,U,H,S,W,Q,Region";
            }
        }

        public string ToCSV(int index = -1) {
            if (index < 0) {
                // Reading Region here may call the calculator the first time, so writing a row can
                // trigger a region lookup.
                return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7},{8}", this.T, this.V, this.P, this.U, this.H, this.S, this.W, this.Q, this.Region);
            } else {
                return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", index, this.T, this.V, this.P, this.U, this.H, this.S, this.W, this.Q, this.Region);
            }
        }

        public string ToCSV(int t_index, int v_index) {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10}", t_index, v_index, this.T, this.V, this.P, this.U, this.H, this.S, this.W, this.Q, this.Region);
        }

        /// <summary>
        /// Temperature is checked first, so a point with both values out of range reports only the
        /// temperature.
        /// </summary>
        public static void domainCheck(double t, double v) {
            if (t < MIN_TEMP || t > MAX_TEMP) {
                string leError = string.Format("Temperature (" + t + ") - out of range " + v + " end");
                throw new ArgumentException(leError);
            }

            if (v < MIN_VOL || v > MAX_VOL) {
                string leError = string.Format("Volume (" + v + ") - out of range");
                throw new ArgumentException(leError);
            }
        }
    }
}
