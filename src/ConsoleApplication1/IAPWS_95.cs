/*
 * Computes properties of water from temperature and specific volume with a Helmholtz free-energy
 * formulation split into an ideal-gas part and a residual part, and inverts those properties by
 * bisection. Each property method takes degrees Celsius and writes the shared static state (T in
 * kelvin, V, rho, delta, tao). It then uses the saturated-density correlations to test for the
 * two-phase dome. Outside the dome it evaluates the Phi functions at rho = 1/V; inside, it
 * evaluates them at saturated-liquid and saturated-vapor density and blends the results linearly
 * in volume. The temperature-from-volume and volume-from-temperature searches call these property
 * methods at every midpoint, and getRegion classifies a point from the saturated volumes.
 */
using System;

namespace ConsoleApplication1
{
    public class IAPWS_95 : ThermoCalc
    {
        protected bool usedLookupLast;
        protected double MaxLookupTemp = 1.8;
        protected double MaxLookupVol = 150;

        //global variables
        static double T = 273.16;
        /// <summary>
        /// Every calculation writes T (kelvin), V, rho, delta and tao before the Phi functions read
        /// them. Because these fields are static, all instances share one set, and each call
        /// overwrites the values left by the previous one.
        /// </summary>
        static double V = 0.001588;
        static double rho = 0;
        static double delta = 0;
        static double tao = 0;
        static double celKelConverter = 273.15; // convert celsius to kelvin

        //critical point values
        static double Tc = 647.096;
        /// <summary>
        /// The reduced variables are delta = rho / rhoc and tao = Tc / T. So T = 647.096 gives tao
        /// = 1, and a volume of 1/322 gives delta = 1.
        /// </summary>
        static double rhoc = 322;

        //gas specific constant
        static double R = 0.461518050;

        //ideal gas polynomial coefficients
        static double[] ci = new double[] { 0, 0, 0, 0, 0, 0, 0,
                                 1, 1, 1, 1, 1, 1, 1,
                                 1, 1, 1, 1, 1, 1, 1, 1,
                                 2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
                                 2, 2, 2, 2, 2, 2, 2, 2, 2, 2,
                                 3, 3, 3, 3,
                                 4,
                                 6, 6, 6, 6 };
        /// <summary>
        /// di, ti and ni are read in parallel with ci at indices 0 to 50. Indices 0 to 6 form the
        /// plain power terms, where ci is not read. Indices 7 to 50 form the terms damped by
        /// exp(-delta^ci).
        /// </summary>
        static double[] di = new double[] { 1, 1, 1, 2, 2, 3, 4,
                                 1, 1, 1, 2, 2, 3, 4, 4, 5, 7, 9, 10,
                                 11, 13, 15,
                                 1, 2, 2, 2, 3, 4, 4, 4, 5, 6, 6, 7, 9, 9, 9, 9, 9, 10, 10, 12,
                                 3, 4, 4, 5, 14,
                                 3, 6, 6, 6 };
        static double[] ti = new double[] { -0.5, 0.875, 1,  0.5,   0.75,  0.375, 1,
                                 4,    6,     12,   1,     5,     4,     2,     13,
                                 9,  3,     4,    11,    4,     13,    1,
                                 7,    1,     9,    10,    10,    3,     7,     10,
                                 10,   6,     10,   10,    1,     2,     3,     4,     8,   6,   9,   8,
                                 16,   22,    23,   23,    10,    50,    44,    46,    50
        };
        static double[] ni = new double[] {0.012533547935523,0.78957634722828E1,-0.87803203303561E1,
                                 0.31802509345418,-0.26145533859358,
                                 -0.78199751687981E-2,0.88089493102134E-2,
                                 -0.66856572307965,0.20433810950965,
                                 -0.66212605039687E-4,-0.19232721156002,-0.25709043003438,
                                 0.16074868486251,-0.40092828925807E-1,0.39343422603254E-6,
                                 -0.75941377088144E-5,0.56250979351888E-3,-0.15608652257135E-4,
                                 0.11537996422951E-8,0.36582165144204E-6,-0.13251180074668E-11,
                                 -0.62639586912454E-9,-0.10793600908932,0.17611491008752E-1,
                                 0.22132295167546,-0.40247669763528,0.58083399985759,
                                 0.49969146990806E-2,-0.31358700712549E-1,-0.74315929710341,0.47807329915480,
                                 0.20527940895948E-1,-0.13636435110343,0.14180634400617E-1,0.83326504880713E-2,
                                 -0.29052336009585E-1,0.38615085574206E-1,-0.20393486513704E-1,
                                 -0.16554050063734E-2,0.19955571979541E-2,0.15870308324157E-3,
                                 -0.16388568342530E-4,0.43613615723811E-1,0.34994005463765E-1,
                                 -0.76788197844621E-1,0.22446277332006E-1,-0.62689710414685E-4,
                                 -0.55711118565645E-9,-0.19905718354408,0.31777497330738,-0.11841182425981 };

        /**** residual fluid polynomial coefficients ****/
        //phase r = 1
        static double[] di2 = new double[] { 3, 3, 3 };
        /// <summary>
        /// Entries 0 to 2 of di2, ti2 and ni2 pair with alphai, betai, gammai and epsiloni in the
        /// three terms of the form exp(-alpha*(delta-eps)^2 - beta*(tao-gamma)^2).
        /// </summary>
        static double[] ti2 = new double[] { 0, 1, 4 };
        static double[] ni2 = new double[] { -31.306260323435, 31.546140237781, -2521.3154341695 };

        // phase r = 2
        static double[] ni2a = new double[] { -0.14874640856724, 0.31806110878444 };
        static double[] alphai = new double[] { 20, 20, 20 };
        static double[] betai = new double[] { 150, 150, 250 };
        static double[] betaia = new double[] { 0.3, 0.3 };
        static double[] gammai = new double[] { 1.21, 1.21, 1.25 };
        static double[] epsiloni = new double[] { 1, 1, 1 };

        // Phase r = 3
        static double[] ai = new double[] { 3.5, 3.5 };
        /// <summary>
        /// ai, bi, Bi, Ci, Di and Ai, together with ni2a and betaia, feed the two terms built from
        /// theta, Delta and PSI, which are centred on delta = 1 and tao = 1.
        /// </summary>
        static double[] bi = new double[] { 0.85, 0.95 };
        static double[] Bi = new double[] { 0.2, 0.2 };
        static double[] Ci = new double[] { 28, 32 };
        static double[] Di = new double[] { 700, 800 };
        static double[] Ai = new double[] { 0.32, 0.32 };

        // Ideal gas helmholtz coefficients
        static double[] nio = new double[] { -8.32044648201, 6.6832105268, 3.00632, 0.012436, 0.97315, 1.27950, 0.96956, 0.24873 };
        /// <summary>
        /// Phio and PhioTao read gammaio only at indices 3 to 7, in the ln(1 - exp(-gamma*tao))
        /// terms. nio 0 to 2 enter as the constant, the linear-in-tao term and the ln(tao) term.
        /// </summary>
        static double[] gammaio = new double[] { 0, 0, 0, 1.28728967, 3.53734222, 7.74073708, 9.24437796, 27.5075105 };

        //variables
        static double vf = 0;
        /// <summary>
        /// These hold saturated-liquid (f) and saturated-vapor (g) volume, enthalpy, entropy and
        /// energy. The two-phase branches fill them just before FinalH, FinalS or FinalU blends
        /// them.
        /// </summary>
        static double vg = 0;
        static double hf = 0;
        static double hg = 0;
        static double sf = 0;
        static double sg = 0;
        static double uf = 0;
        static double ug = 0;

        //----------------------------------------------------
       
        public bool UsedLookupLast {
            get {
                return usedLookupLast;
            }
        }

        /**
         * @return Kelvin given volume, pressure
         **/
        public double TOVP(double v, double p) {
            return TOVX(v, p, Constraint.pressure);
        }

        /**
         * @return Kelvin given volume, entropy
         **/
        public double TOVS(double v, double s) {
            return TOVX(v, s, Constraint.internalEntropy);
        }

        /**
         * @return Kelvin given volume, internal energy
         **/
        public double TOVU(double v, double u) {
            return TOVX(v, u, Constraint.internalEnergy);
        }

        public double TOVH(double v, double h) {
            return TOVX(v, h, Constraint.internalEnthalpy);
        }

        /**
         * Change isobar region to type Constraint (h, s, or u)
         **/
        protected double TOVX(double v, double x, Constraint path) {
            // The search range 0.01 to 1000 is passed as the temperature argument of the property
            // methods, which add 273.15 to it. So the range and the result are on the Celsius
            // scale.
            return TOVX_recursive(v, x, 0.01, 1000, path);
        }

        /**
         * Recursive algorithm to approximate temperature within x% threshold for isobar region
         **/
        private double TOVX_recursive(double v, double x, double minTemp, double maxTemp, Constraint path) {
            // The property is evaluated at the midpoint and treated as rising with temperature. A
            // target below the midpoint value keeps the lower half of the interval, and any other
            // target keeps the upper half.
            double testValue = (minTemp + maxTemp) / 2;
            double p = -1;
            // The search stops once the interval is narrower than midpoint/100000. For a result
            // near 500 the width must fall below about 0.005, and 999.99/2^18 ≈ 0.0038 gets there
            // after 18 halvings.
            if (maxTemp - minTemp < testValue / 100000.0)
                return testValue;

            // Each Constraint value selects the matching property method. Any other value leaves p
            // at -1, and the check below then throws.
            switch (path) {
                case (Constraint.internalEntropy):
                    p = SOTV(testValue, v);
                    break;

                case (Constraint.pressure):
                    p = POTV(testValue, v);
                    break;

                case (Constraint.internalEnthalpy):
                    p = HOTV(testValue, v);
                    break;

                case (Constraint.internalEnergy):
                    p = UOTV(testValue, v);
                    break;

            }

            if (p == -1) {
                throw new System.ArgumentException("Invalid \'path\' parameter.");
            } else if (x < p) {
                // If the target lies outside what the range can reach, the halving drifts to one
                // end of the range and returns that end without an error. Callers must therefore
                // check the property at the returned temperature.
                return TOVX_recursive(v, x, minTemp, testValue, path);
            } else {
                return TOVX_recursive(v, x, testValue, maxTemp, path);
            }
        }

        /**
         * public IAPWS_95 calls to get volume from temp + (prop)
         **/
        public double VOTP(double t, double p) {
            return VOTX(t, p, Constraint.pressure);
        }

        public double VOTS(double t, double s) {
            return VOTX(t, s, Constraint.internalEntropy);
        }

        public double VOTU(double t, double u) {
            return VOTX(t, u, Constraint.internalEnergy);
        }

        public double VOTH(double t, double h) {
            return VOTX(t, h, Constraint.internalEnthalpy);
        }

        protected double VOTX(double t, double x, Constraint path) {
            // The volume search runs from 0.001 to 10000 and stops below midpoint/1e9. For a
            // result near 1 this takes about 44 halvings, since 9999.999/2^44 ≈ 5.7e-10.
            double v = VOTX_recursive(t, x, 0.001, 10000, path);
            return v;
        }

        private double VOTX_recursive(double t, double x, double minVol, double maxVol, Constraint path) {
            double testValue = (minVol + maxVol) / 2;
            double p = -1;
            if (maxVol - minVol < testValue / 1000000000.0)
                return testValue;

            switch (path) {
                case (Constraint.internalEntropy):
                    p = SOTV(t, testValue);
                    break;

                case (Constraint.pressure):
                    p = POTV(t, testValue);
                    break;

                case (Constraint.internalEnthalpy):
                    p = HOTV(t, testValue);
                    break;

                case (Constraint.internalEnergy):
                    p = UOTV(t, testValue);
                    break;

            }
            if (p == -1) {
                throw new System.ArgumentException("Invalid \'path\' parameter.");
            } else if (path == Constraint.pressure) {
                if (x > p) {
                    return VOTX_recursive(t, x, minVol, testValue, path);
                } else {
                    return VOTX_recursive(t, x, testValue, maxVol, path);
                }
            } else if (x < p) {
                return VOTX_recursive(t, x, minVol, testValue, path);
            } else {
                return VOTX_recursive(t, x, testValue, maxVol, path);
            }
        }


        public double UOTV(double temperature, double volume) {

            // set globals & convert C to K
            T = temperature + celKelConverter;
            // Temperatures below the triple point are evaluated at the triple point. For example,
            // -10 °C gives the same energy as 0.01 °C.
            if (T < TempConvert.TRIPLE_POINT_KELVIN)
                T = TempConvert.TRIPLE_POINT_KELVIN;

            double u;
            // VaporDomeCheck calls the saturation routines and so leaves rho and delta at
            // saturated-vapor values. Each branch below sets them again before any Phi function
            // runs.
            bool[] domeFlags = VaporDomeCheck(volume);
            if (domeFlags[1])   // if exactly in critical point
                return 2015.73;    // constant value for the critical point

            else if (domeFlags[0]) // if in vapordome region
            {
                V = volume;
                tao = Tc / T;

                // tao must already be set, because PhioTao and PhirTao read tao together with the
                // density written by SaturatedVapor. The vapor values have to be captured in vg
                // and ug before SaturatedLiquid overwrites rho and delta.
                SaturatedVapor();   // compute with no T input, fills rho and delta
                vg = 1 / rho;
                ug = R * T * tao * (PhioTao() + PhirTao());

                SaturatedLiquid();       // compute as liquid
                vf = 1 / rho;
                uf = R * T * tao * (PhioTao() + PhirTao());

                // FinalU interpolates between uf and ug by the fraction of the way V lies from vf
                // to vg. Results at or below zero are then reported as 0.
                u = FinalU();
                if (u <= 0)
                    u = 0;
                return u;
            } else {
                // Outside the dome, density is simply the reciprocal of the given volume.
                V = volume;
                rho = 1 / V;
                delta = rho / rhoc;
                tao = Tc / T;

                // u = R*T*tao*(dPhi0/dtao + dPhir/dtao), the tao derivative of the free energy
                // scaled back to energy per unit mass.
                u = R * T * tao * (PhioTao() + PhirTao());
                if (u <= 0)
                    u = 0;

                return u;
            }
        }

        /// <summary>
        /// Enthalpy is built as u + p*v from two independent calls. Each call sets the shared state
        /// again from the same temperature and volume, so no state carries over between them.
        /// </summary>
        public double HOTV(double temp, double volume) {
            double u = UOTV(temp, volume);
            double p = POTV(temp, volume);

            double h = u + p * volume;
            return h;
        }

        // Separate entalpy without using the u offset
        protected double GetH_TV(double temperature, double volume, bool kelvin) {
            // With kelvin true the temperature is used as given; otherwise 273.15 is added.
            if (kelvin) {
                T = temperature;
            } else {
                T = temperature + celKelConverter;
            }

            if (T < TempConvert.TRIPLE_POINT_KELVIN)
                T = TempConvert.TRIPLE_POINT_KELVIN;

            double h;

            bool[] domeFlags = VaporDomeCheck(volume);
            if (domeFlags[1])   // if exactly in critical point
                return 2084.26;    // constant value for the critical point

            else if (domeFlags[0]) // if in vapordome region
            {
                V = volume;
                tao = Tc / T;

                SaturatedVapor();   // compute with no T input, fills rho and delta
                vg = 1 / rho;
                // h = R*T*(1 + tao*(dPhi0/dtao + dPhir/dtao) + delta*dPhir/ddelta). The delta term
                // is the residual pressure contribution; the ideal-gas part contributes its R*T
                // through the leading 1.
                hg = R * T * (1 + tao * (PhioTao() + PhirTao()) + delta * PhirDelta());

                SaturatedLiquid();       // compute as liquid
                vf = 1 / rho;
                hf = R * T * (1 + tao * (PhioTao() + PhirTao()) + delta * PhirDelta());

                // FinalH blends hf and hg linearly in V between vf and vg. Negative results are
                // raised to 0; a result of exactly 0 is kept as it is.
                h = FinalH();
                if (h < 0)
                    h = 0;
                return h;
            } else {
                V = volume;
                rho = 1 / V;
                delta = rho / rhoc;
                tao = Tc / T;

                h = R * T * (1 + tao * (PhioTao() + PhirTao()) + delta * PhirDelta());
                if (h < 0)
                    h = 0;

                return h;
            }
        }


        public double SOTV(double temperature, double volume) {

            // set globals & convert C to K
            T = temperature + celKelConverter;
            if (T < TempConvert.TRIPLE_POINT_KELVIN)
                T = TempConvert.TRIPLE_POINT_KELVIN;

            double s;
            bool[] domeFlags = VaporDomeCheck(volume);
            if (domeFlags[1])   // if exactly in critical point
                return 4.407;    // constant value for the critical point

            else if (domeFlags[0]) // if in vapordome region
            {
                V = volume;
                tao = Tc / T;

                SaturatedVapor();   // compute with no T input, fills rho and delta
                vg = 1 / rho;
                // s = R*(tao*(dPhi0/dtao + dPhir/dtao) - Phi0 - Phir). This is computed here at
                // saturated-vapor density and on the next lines at saturated-liquid density.
                sg = R * (tao * (PhioTao() + PhirTao()) - Phio() - Phir());

                SaturatedLiquid();       // compute as liquid
                vf = 1 / rho;
                sf = R * (tao * (PhioTao() + PhirTao()) - Phio() - Phir());


                s = FinalS();
                // Two-phase entropies at or below zero return 0 directly.
                if (s <= 0) {
                    return 0;
                }

                return s;
            } else {
                V = volume;
                rho = 1 / V;
                delta = rho / rhoc;
                tao = Tc / T;

                s = R * (tao * (PhioTao() + PhirTao()) - Phio() - Phir());
                if (s <= 0)
                    s = 0;

                return s;
            }
        }

        public double POTV(double temperature, double volume) {
            // set globals & convert C to K
            T = temperature + celKelConverter;

            // Here T is used as given, without the triple-point floor that the other property
            // methods apply.
            bool[] domeFlags = VaporDomeCheck(volume);
            if (domeFlags[1])   // if exactly in critical point
                return 22064.0;    // constant value for the critical point (kPa)
            else if (domeFlags[0]) // if in vapordome region
            {
                V = volume;
                tao = Tc / T;

                // Only the saturated-vapor density is set. The pressure is therefore the
                // saturation pressure at T, the same for every volume inside the dome.
                SaturatedVapor();   // compute with no T input, fills rho and delta
            } else {
                V = volume;
                rho = 1 / V;
                delta = rho / rhoc;
                tao = Tc / T;
            }
            // p = rho*R*T*(1 + delta*dPhir/ddelta). The 1 is the ideal-gas part and the delta term
            // is the residual correction.
            return rho * R * T * (1 + delta * PhirDelta());

        }

        public double VVOT(double temperature) {
            // The local T hides the static field, so this method leaves the shared state
            // untouched, unlike SaturatedVapor. Its tau is T/Tc, the reciprocal of the tao field.
            double T = TempConvert.ToKelvin(temperature);
            // The correlation only holds below the critical temperature. getRegion treats any
            // exception thrown from this method as superheated vapor.
            Assert.IsTrue((T < Tc));

            double tau = T / Tc;
            double zeta = 1 - tau;

            double[] d = new double[]{       -2.03150240,
                                              -2.68302940,
                                              -5.38626492,
                                             -17.29916050,
                                             -44.75865810,
                                             -63.9201063};
            double rho_int = 0;
            // Saturated-vapor density is rhoc*exp(sum of d_k*zeta^(e_k)). As T approaches Tc, zeta
            // goes to 0 and the density goes to rhoc.
            rho_int = Math.Exp(((d[0] * Math.Pow(zeta, (1.0 / 3.0))) +
                           (d[1] * Math.Pow(zeta, (2.0 / 3.0))) +
                           (d[2] * Math.Pow(zeta, (4.0 / 3.0))) +
                           (d[3] * Math.Pow(zeta, (9.0 / 3.0))) +
                           (d[4] * Math.Pow(zeta, (18.5 / 3.0))) +
                           (d[5] * Math.Pow(zeta, (35.5 / 3.0))))) * rhoc;

            return 1 / rho_int;
        }

        public double VLOT(double temperature) {
            double T = TempConvert.ToKelvin(temperature);
            Assert.IsTrue((T < Tc));


            double tau = T / Tc;
            double zeta = 1 - tau;

            double[] d = new double[]{1.99274064,
                                       1.09965342,
                                      -0.510839303,
                                      -1.75493479,
                                     -45.5170352,
                                     -674694.45};

            double int_rho = 0;
            // Saturated-liquid density is rhoc*(1 + sum of d_k*zeta^(e_k)). At zeta = 0 it also
            // equals rhoc, so the liquid and vapor volumes meet at 1/322.
            int_rho = 1 + d[0] * Math.Pow(zeta, 1.0 / 3.0) + d[1] * Math.Pow(zeta, 2.0 / 3.0) +
                                        d[2] * Math.Pow(zeta, 5.0 / 3.0) + d[3] * Math.Pow(zeta, 16.0 / 3.0) +
                                        d[4] * Math.Pow(zeta, 43.0 / 3.0) + d[5] * Math.Pow(zeta, 110.0 / 3.0);
            double rho_int = int_rho * rhoc;

            return 1 / rho_int;
        }


        /// <summary>
        /// This method returns {inDome, atCritical}. It reads the static T and leaves rho and delta
        /// set to saturated-vapor values.
        /// </summary>
        private static bool[] VaporDomeCheck(double v) {
            bool vDome = false, crit = false;
            if (T < Tc) {
                SaturatedLiquid();
                // The volume is in the dome only when it is at least the saturated-liquid volume
                // and, as checked next, at most the saturated-vapor volume.
                if (v >= 1 / rho)
                    vDome = true;
                SaturatedVapor();
                if (vDome && v <= 1 / rho)
                    vDome = true;
                else
                    vDome = false;
            } else if (T == Tc && 1 / v == rhoc)
                crit = true;

            return new bool[] { vDome, crit };
        }

        ////**********************  Evaluate natural log terms (Page A-4) **********************//
        private static double Phio() {
            double ideal = 0;
            // Phi0 = ln(delta) + n0 + n1*tao + n2*ln(tao) + sum over k = 3..7 of n_k*ln(1 -
            // exp(-gamma_k*tao)). delta and tao must be positive for the logarithms.
            ideal += Math.Log(delta) + nio[0] + nio[1] * tao + nio[2] * Math.Log(tao);
            for (int k = 3; k < 8; k++) // start at 3, end at 7
            {
                ideal += nio[k] * Math.Log(1 - Math.Exp(-gammaio[k] * tao));
            }
            return ideal;
        }

        private static double PhioTao() {
            double pott_ideal = 0;
            pott_ideal = nio[1] + nio[2] / tao;
            for (int k = 3; k < 8; k++) {
                // Each term differentiates ln(1 - e^(-g*tao)) as g*e^(-g*tao)/(1 - e^(-g*tao)),
                // which equals g*(1/(1 - e^(-g*tao)) - 1).
                pott_ideal += nio[k] * gammaio[k] * (Math.Pow(1 - Math.Exp(-gammaio[k] * tao), -1) - 1);
            }
            return pott_ideal;
        }

        /**
            * p residual part phi phi  (Page A-3) ***************************
            */
        private static double Phir() {
            /**** First Summation (Non scaled,i=0-6) ****/

            double sum1 = 0;
            double sum2 = 0;
            double sum3 = 0;
            double sum4 = 0;

            int i;

            // Indices 0 to 6 give n*delta^d*tao^t.
            for (i = 0; i < 7; i++) {
                sum1 = sum1 + ni[i] * (Math.Pow(delta, di[i])) * ((Math.Pow(tao, ti[i])));
            }

            // Indices 7 to 50 add the same power product damped by exp(-delta^c).
            for (i = 7; i < 51; i++) {
                sum2 = sum2 + ni[i] * Math.Exp(-Math.Pow(delta, ci[i])) * ((Math.Pow(delta, di[i])) * (Math.Pow(tao, ti[i])));
            }

            for (i = 0; i < 3; i++) {
                sum3 = sum3 + ni2[i] * (Math.Pow(delta, di2[i])) * (Math.Pow(tao, ti2[i])) * Math.Exp(-alphai[i] * Math.Pow((delta - epsiloni[i]), 2) - betai[i] * Math.Pow((tao - gammai[i]), 2));
            }

            /**** Fifth residual imaginary part imaginary (Page A-8) ***/
            double theta2 = 0;
            double PSI2 = 0;
            double Delta2 = 0;

            for (i = 0; i < 2; i++)
            {
                // Raising (delta-1)^2 to a fractional power, rather than (delta-1) itself, keeps
                // the base non-negative, so the result stays real on both sides of delta = 1.
                theta2 = (1 - tao) + Ai[i] * (Math.Pow(Math.Pow(delta - 1, 2), (0.5 / betaia[i])));

                PSI2 = Math.Exp(-Ci[i] * Math.Pow(delta - 1, 2) - Di[i] * Math.Pow(tao - 1, 2));

                Delta2 = (theta2 * theta2) + Bi[i] * Math.Pow(Math.Pow(delta - 1, 2), ai[i]);

                // Each term is n*Delta^b*delta*PSI, where Delta combines theta^2 with
                // B*((delta-1)^2)^a.
                sum4 = sum4 + ni2a[i] * Math.Pow(Delta2, bi[i]) * delta * PSI2;
            }
            return sum1 + sum2 + sum3 + sum4;
        }

        /**
* Pressure function: Delta Delta*phi (Page A-3) -
*/
        private static double PhirDelta() {
            double sum1 = 0;
            double sum2 = 0;
            double sum3 = 0;
            double sum4 = 0;

            int i;
            for (i = 0; i < 7; i++) {
                // d/ddelta of n*delta^d*tao^t gives n*d*delta^(d-1)*tao^t.
                sum1 = sum1 + ni[i] * di[i] * (Math.Pow(delta, di[i] - 1)) * (Math.Pow(tao, ti[i]));
            }
            for (i = 7; i < 51; i++) {
                // d/ddelta of delta^d*exp(-delta^c) gives delta^(d-1)*exp(-delta^c)*(d -
                // c*delta^c).
                sum2 = sum2 + ni[i] * Math.Exp(-Math.Pow(delta, ci[i])) * ((Math.Pow(delta, di[i] - 1) * Math.Pow(tao, ti[i])) * (di[i] - ci[i] * Math.Pow(delta, ci[i])));
            }

            for (i = 0; i < 3; i++) {
                // The Gaussian factor's derivative contributes d/delta - 2*alpha*(delta - eps),
                // multiplied by the term itself.
                sum3 = sum3 + (ni2[i] * (Math.Pow(delta, di2[i])) * (Math.Pow(tao, ti2[i])) * (Math.Exp(-alphai[i] * Math.Pow(delta - epsiloni[i], 2) - betai[i] * Math.Pow(tao - gammai[i], 2)))) * ((di2[i] / delta) - 2 * alphai[i] * (delta - epsiloni[i]));
            }


            /**** Sixth residual component sixth  (page A-8) ****/

            double theta2 = 0;
            double PSI2 = 0;
            double Delta2 = 0;
            double DD_dphi = 0;
            double thetaD = 0;
            double phid = 0;

            for (i = 0; i < 2; i++) {
                PSI2 = Math.Exp(-Ci[i] * Math.Pow(delta - 1, 2) - Di[i] * Math.Pow(tao - 1, 2));

                theta2 = (1 - tao) + Ai[i] * Math.Pow(Math.Pow(delta - 1, 2), (1 / (2 * betaia[i])));

                Delta2 = Math.Pow(theta2, 2) + Bi[i] * Math.Pow(Math.Pow(delta - 1, 2), ai[i]);

                // thetaD is the derivative of Delta with respect to delta. It is written as
                // (delta-1) times powers of (delta-1)^2 so that the fractional exponents apply to
                // a non-negative base.
                thetaD = (delta - 1) * (Ai[i] * theta2 * (2 / betaia[i]) * Math.Pow((delta - 1) * (delta - 1), (1 / (2 * betaia[i]) - 1)) +
                                       2 * Bi[i] * ai[i] * Math.Pow((delta - 1) * (delta - 1), (ai[i] - 1)));

                phid = bi[i] * Math.Pow(Delta2, bi[i] - 1) * thetaD;

                DD_dphi = -2 * Ci[i] * (delta - 1) * PSI2;

                // Product rule on n*Delta^b*delta*PSI: Delta^b*(PSI + delta*dPSI) +
                // d(Delta^b)*delta*PSI.
                sum4 = sum4 + ((ni2a[i] * ((Math.Pow(Delta2, bi[i]) * (PSI2 + delta * DD_dphi)) + phid * delta * PSI2)));

            }
            return sum1 + sum2 + sum3 + sum4;
        }

        /**'  Tau residual part pott (Page A-3) **********************************
           '***********************************************
        */
        private static double PhirTao() {

            double sum1 = 0;
            double sum2 = 0;
            double sum3 = 0;
            double sum4 = 0;

            int i;

            for (i = 0; i < 7; i++) {
                // d/dtao of tao^t brings down t and lowers the exponent to t-1, with delta^d
                // unchanged.
                sum1 = sum1 + ni[i] * ti[i] * Math.Pow(delta, di[i]) * Math.Pow(tao, ti[i] - 1);
            }

            for (i = 7; i < 51; i++) {
                sum2 = sum2 + ni[i] * ti[i] * Math.Pow(delta, di[i]) * Math.Pow(tao, ti[i] - 1) * Math.Exp(-(Math.Pow(delta, ci[i])));
            }

            for (i = 0; i < 3; i++) {
                // The Gaussian's tao derivative contributes t/tao - 2*beta*(tao - gamma).
                sum3 = sum3 + ni2[i] * Math.Pow(delta, di2[i]) * Math.Pow(tao, ti2[i]) * Math.Exp(-alphai[i] * Math.Pow(delta - epsiloni[i], 2) - betai[i] * Math.Pow(tao - gammai[i], 2)) * (ti2[i] / tao - 2 * betai[i] * (tao - gammai[i]));
            }

            /**** Fifth residual imaginary part imaginary (Page A-8) ***/
            double theta2 = 0;
            double PSI2 = 0;
            double Delta2 = 0;
            double dDtao = 0;
            double dpdtao = 0;

            for (i = 0; i < 2; i++) {
                PSI2 = Math.Exp(-Ci[i] * Math.Pow(delta - 1, 2) - Di[i] * Math.Pow(tao - 1, 2));
                theta2 = 1 - tao + Ai[i] * Math.Pow(Math.Pow(delta - 1, 2), (1.0 / (2.0 * betaia[i])));
                Delta2 = theta2 * theta2 + Bi[i] * Math.Pow(Math.Pow(delta - 1, 2), ai[i]);
                // theta contains -tao, so d(Delta^b)/dtao = -2*theta*b*Delta^(b-1).
                dDtao = -2 * theta2 * bi[i] * Math.Pow(Delta2, bi[i] - 1);
                dpdtao = -2 * Di[i] * (tao - 1) * PSI2;

                // Product rule on n*delta*Delta^b*PSI with respect to tao.
                sum4 = sum4 + (ni2a[i] * delta * (dDtao * PSI2 + Math.Pow(Delta2, bi[i]) * dpdtao));
            }
            return sum1 + sum2 + sum3 + sum4;
        }

        /**
         * Second derivative of the residual part with respect to delta (Page A-3)
         */
        private static double Phir2Delta() {
            // This is the second delta derivative of the residual part, built from the same four
            // groups of terms as Phir. The terms are differentiated twice, using the
            // first-derivative pieces thetaD, phid and PSId inside the last group.
            double sum1 = 0;
            double sum2 = 0;
            double sum3 = 0;
            double sum4 = 0;

            int i;
            for (i = 0; i < 7; i++) {
                sum1 = sum1 + ni[i] * di[i] * (di[i] - 1) * Math.Pow(delta, di[i] - 2) * Math.Pow(tao, ti[i]);
            }

            for (i = 7; i < 51; i++) {
                double deltaC = Math.Pow(delta, ci[i]);
                // The second derivative of delta^d*exp(-delta^c) is delta^(d-2)*exp(-delta^c)*((d
                // - c*delta^c)*(d - 1 - c*delta^c) - c^2*delta^c).
                sum2 = sum2 + ni[i] * Math.Exp(-deltaC) * (Math.Pow(delta, di[i] - 2) * Math.Pow(tao, ti[i]) *
                              ((di[i] - ci[i] * deltaC) * (di[i] - 1 - ci[i] * deltaC) - ci[i] * ci[i] * deltaC));
            }

            for (i = 0; i < 3; i++) {
                double expTerm = Math.Exp(-alphai[i] * Math.Pow(delta - epsiloni[i], 2) - betai[i] * Math.Pow(tao - gammai[i], 2));
                sum3 = sum3 + ni2[i] * Math.Pow(tao, ti2[i]) * expTerm *
                              (-2 * alphai[i] * Math.Pow(delta, di2[i])
                               + 4 * alphai[i] * alphai[i] * Math.Pow(delta, di2[i]) * (delta - epsiloni[i]) * (delta - epsiloni[i])
                               - 4 * di2[i] * alphai[i] * Math.Pow(delta, di2[i] - 1) * (delta - epsiloni[i])
                               + di2[i] * (di2[i] - 1) * Math.Pow(delta, di2[i] - 2));
            }

            double theta2 = 0;
            double PSI2 = 0;
            double Delta2 = 0;
            double thetaD = 0;
            double phid = 0;
            double thetaDD = 0;
            double phidd = 0;
            double PSId = 0;
            double PSIdd = 0;

            for (i = 0; i < 2; i++) {
                double dm1sq = (delta - 1) * (delta - 1);

                theta2 = (1 - tao) + Ai[i] * Math.Pow(Math.Pow(delta - 1, 2), (1 / (2 * betaia[i])));

                PSI2 = Math.Exp(-Ci[i] * Math.Pow(delta - 1, 2) - Di[i] * Math.Pow(tao - 1, 2));

                Delta2 = theta2 * theta2 + Bi[i] * Math.Pow(Math.Pow(delta - 1, 2), ai[i]);

                thetaD = (delta - 1) * (Ai[i] * theta2 * (2 / betaia[i]) * Math.Pow(dm1sq, (1 / (2 * betaia[i]) - 1)) +
                                       2 * Bi[i] * ai[i] * Math.Pow(dm1sq, (ai[i] - 1)));

                phid = bi[i] * Math.Pow(Delta2, bi[i] - 1) * thetaD;

                thetaDD = (1 / (delta - 1)) * thetaD + dm1sq *
                          (4 * Bi[i] * ai[i] * (ai[i] - 1) * Math.Pow(dm1sq, ai[i] - 2)
                           + 2 * Ai[i] * Ai[i] * (1 / Bi[i]) * (1 / Bi[i]) * Math.Pow(Math.Pow(dm1sq, 1 / (2 * Bi[i]) - 1), 2)
                           + Ai[i] * theta2 * (4 / Bi[i]) * (1 / (2 * Bi[i]) - 1) * Math.Pow(dm1sq, 1 / (2 * Bi[i]) - 2));

                phidd = bi[i] * (Math.Pow(Delta2, bi[i] - 1) * thetaDD + (bi[i] - 1) * Math.Pow(Delta2, bi[i] - 2) * thetaD * thetaD);

                PSId = -2 * Ci[i] * (delta - 1) * PSI2;

                PSIdd = (2 * Ci[i] * dm1sq - 1) * 2 * Ci[i] * PSI2;

                // Second-derivative product rule on Delta^b*delta*PSI, expanded into its three
                // cross terms.
                sum4 = sum4 + ni2a[i] * (Math.Pow(Delta2, bi[i]) * (2 * PSId + delta * PSIdd) + 2 * phid * (PSI2 + delta * PSId) + phidd * delta * PSI2);
            }
            return sum1 + sum2 + sum3 + sum4;
        }

         
        /*
'Saturated properties  vapor main equirements are temperature internal needed to calc others
'***********************

'correlation 1:(valid for T = 273.16 to Tcritical) calc density *****************
'***************************************************************************************
*/
        private static void SaturatedVapor() {

            // This method reads the static T, writes the static rho and delta, and uses tau = T/Tc
            // rather than the tao field. It requires T below Tc, because a negative zeta under
            // Math.Pow with fractional exponents yields NaN.
            double tau = T / Tc;
            double zeta = 1 - tau;

            double[] d = new double[]{       -2.03150240,
                                              -2.68302940,
                                              -5.38626492,
                                             -17.29916050,
                                             -44.75865810,
                                             -63.9201063};
            rho = Math.Exp(((d[0] * Math.Pow(zeta, (1.0 / 3.0))) +
                           (d[1] * Math.Pow(zeta, (2.0 / 3.0))) +
                           (d[2] * Math.Pow(zeta, (4.0 / 3.0))) +
                           (d[3] * Math.Pow(zeta, (9.0 / 3.0))) +
                           (d[4] * Math.Pow(zeta, (18.5 / 3.0))) +
                           (d[5] * Math.Pow(zeta, (35.5 / 3.0))))) * rhoc;
            delta = rho / rhoc;


        }  //*****************  end subroutine saturatedvapor  *******************

        /*
'Saturated properties  Liquid main equirements are temperature internal needed to calc others
'***********************

'correlation 1:(valid for T = 273.16 to Tcritical) calc density *****************
'***************************************************************************************
*/

        private static void SaturatedLiquid() {

            double tau = T / Tc;
            double zeta = 1 - tau;

            double[] d = new double[]{1.99274064,
                                       1.09965342,
                                      -0.510839303,
                                      -1.75493479,
                                     -45.5170352,
                                     -674694.45};

            double int_rho = 0;
            int_rho = 1 + d[0] * Math.Pow(zeta, 1.0 / 3.0) + d[1] * Math.Pow(zeta, 2.0 / 3.0) +
                                        d[2] * Math.Pow(zeta, 5.0 / 3.0) + d[3] * Math.Pow(zeta, 16.0 / 3.0) +
                                        d[4] * Math.Pow(zeta, 43.0 / 3.0) + d[5] * Math.Pow(zeta, 110.0 / 3.0);
            // Liquid density is rhoc*(1 + sum of terms). delta is set alongside so the Phi
            // functions see the matching reduced density.
            rho = int_rho * rhoc;
            delta = rho / rhoc;

        }//************** end sub saturated liquid  **************

        /**'"Final properties  calculates h for 2phase region  "
'**************************************************
     */
        private double FinalH() {
            //h = hf + x(hfg)
            //  v = vf + x(vfg)
            // therefore: h = hf + v(hfg/vfg)

            double h = (((V - vf) * (hg - hf)) / (vg - vf)) + hf;
            // The quality is x = (V - vf)/(vg - vf). For example, vf = 0.001, vg = 0.101 and V =
            // 0.051 give x = 0.5, so h lies halfway between hf and hg.
            return h;
        }


        /// <summary>
        /// This uses the same volume-based quality as FinalH, applied to sf and sg.
        /// </summary>
        private static double FinalS() {
            double s;
            //s = sf + x(sfg) = sf + v(sfg/vfg)

            s = ((V - vf) * (sg - sf) / (vg - vf)) + sf;
            return s;
        }

        /**'"Final properties  calculates u for 2phase region  "
        '**************************************************
        */
        private static double FinalU() {
            // This uses the same volume-based quality as FinalH, applied to uf and ug. V, vf and
            // vg must all come from the same UOTV call.
            double u;
            //  u = uf + x(ufg) = uf + v(ufg/vfg)

            u = ((V - vf) * (ug - uf) / (vg - vf)) + uf;
            return u;
        }

        public REGION getRegion(KnownPoint_JP point) {
            // This overload forwards the point's temperature, volume and pressure to the numeric
            // overload.
            return getRegion(point.T, point.V, point.P);
        }

        public REGION getRegion(double t, double v, double p) {
            // Compares t in Celsius with the critical temperature and p in kPa with 22060.
            if (t >= TempConvert.CRITICAL_POINT_CELSIUS && p >= 22060) {
                return REGION.SUPER_CRITICAL;
            }

            try {
                // The checks run in order: at or below the saturated-liquid volume is liquid; then
                // up to the saturated-vapor volume is two-phase; anything larger is superheated.
                // For example, t = 400 with p = 10000 fails the supercritical test, VLOT then
                // rejects t above critical, and the point is reported as superheated vapor.
                if (v <= VLOT(t)) {
                    return REGION.LIQUID;
                }
            } catch (Exception) { // Exception from VLOT means that vapor region
                return REGION.SUPERHEATED_VAPOR;
            }

            try {
                // At this point the volume is already above the saturated-liquid volume, so this
                // test decides between two-phase and superheated vapor.
                if (v <= VVOT(t)) {
                    return REGION.TWO_PHASE;
                }
            } catch (Exception) { // Exception from VVOT means that vapor region
                return REGION.SUPERHEATED_VAPOR;
            }

            return REGION.SUPERHEATED_VAPOR;
        }

    }
}
