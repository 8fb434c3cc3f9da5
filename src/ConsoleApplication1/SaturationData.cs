/*
 * Tabulates the saturated-liquid and saturated-vapor properties of the shared ThermoCalc at each
 * grid temperature up to the critical temperature. Both phases share one temperature array. For
 * each temperature, the saturation volume comes first, and pressure, energy, enthalpy and entropy
 * are then evaluated at that temperature and volume. The arrays are written as one Octave struct.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace ConsoleApplication1
{
    public class SaturationData
    {
        //Only send over one set of temperatures since they are shared between all 3 vals
        public double[] tVals;

        //liquid
        public double[] volumeSatLiquidVals;
        public double[] pressureSatLiquidVals;
        public double[] internalEnergySatLiquidVals;
        public double[] enthalpySatLiquidVals;
        public double[] entropySatLiquidVals;

        //vapor
        public double[] volumeSatVaporVals;
        public double[] pressureSatVaporVals;
        public double[] internalEnergySatVaporVals;
        public double[] enthalpySatVaporVals;
        public double[] entropySatVaporVals;

        /// <summary>
        /// Field initializers run before the constructor body, so the calculator is ready when the
        /// loop below uses it.
        /// </summary>
        ThermoCalc theThermoCalc = ThermoCalcFactory.getInstance();

        public SaturationData(Grid g)
        {
            //Uses the grid temperatures up to the critical temperature
            List<Double> myTVals = new List<Double>();
            // The loop stops at the first temperature above the critical constant, so only the
            // leading run of grid values is kept. If T_Vals were {100, 200, 300, 400} and the
            // constant 374, tVals would be {100, 200, 300}, and nothing after 400 would be read
            // even if it were lower.
            for (int i = 0; i < g.T_Vals.Length && g.T_Vals[i] <= TempConvert.CRITICAL_POINT_CELSIUS; i++)
            {
                myTVals.Add(g.T_Vals[i]);

            }
            tVals = myTVals.ToArray();

            //liquid
            volumeSatLiquidVals = new double[tVals.Length];
            pressureSatLiquidVals = new double[tVals.Length];
            internalEnergySatLiquidVals = new double[tVals.Length];
            enthalpySatLiquidVals = new double[tVals.Length];
            entropySatLiquidVals = new double[tVals.Length];
            //vapor
            volumeSatVaporVals = new double[tVals.Length];
            pressureSatVaporVals = new double[tVals.Length];
            internalEnergySatVaporVals = new double[tVals.Length];
            enthalpySatVaporVals = new double[tVals.Length];
            entropySatVaporVals = new double[tVals.Length];

            // Index i of every array matches tVals[i]. Each pressure comes from POTV at the
            // saturation volume, not from a separate saturation-pressure call.
            for (int i = 0; i < tVals.Length; i++)
            {
                //liquid
                volumeSatLiquidVals[i] = theThermoCalc.VLOT(tVals[i]);
                pressureSatLiquidVals[i] = theThermoCalc.POTV(tVals[i], volumeSatLiquidVals[i]);
                internalEnergySatLiquidVals[i] = theThermoCalc.UOTV(tVals[i], volumeSatLiquidVals[i]);
                enthalpySatLiquidVals[i] = theThermoCalc.HOTV(tVals[i], volumeSatLiquidVals[i]);
                entropySatLiquidVals[i] = theThermoCalc.SOTV(tVals[i], volumeSatLiquidVals[i]);

                //vapor
                volumeSatVaporVals[i] = theThermoCalc.VVOT(tVals[i]);
                pressureSatVaporVals[i] = theThermoCalc.POTV(tVals[i], volumeSatVaporVals[i]);
                internalEnergySatVaporVals[i] = theThermoCalc.UOTV(tVals[i], volumeSatVaporVals[i]);
                enthalpySatVaporVals[i] = theThermoCalc.HOTV(tVals[i], volumeSatVaporVals[i]);
                entropySatVaporVals[i] = theThermoCalc.SOTV(tVals[i], volumeSatVaporVals[i]);
            }
        }

        public void SendToMatlab(string name, TextWriter writer)
        {
            // An object[] is passed directly as the params array, so the struct gets eleven
            // fields: temperatures first, then the five liquid arrays, then the five vapor arrays.
            object[] theData = 
            {
                new NameValuePair("T_Vals", tVals),

                //liquid
                new NameValuePair("Liquid_V_Vals", volumeSatLiquidVals),
                new NameValuePair("Liquid_P_Vals", pressureSatLiquidVals),
                new NameValuePair("Liquid_U_Vals", internalEnergySatLiquidVals),
                new NameValuePair("Liquid_H_Vals", enthalpySatLiquidVals),
                new NameValuePair("Liquid_S_Vals", entropySatLiquidVals),

                //vapor
                new NameValuePair("Vapor_V_Vals", volumeSatVaporVals),
                new NameValuePair("Vapor_P_Vals", pressureSatVaporVals),
                new NameValuePair("Vapor_U_Vals", internalEnergySatVaporVals),
                new NameValuePair("Vapor_H_Vals", enthalpySatVaporVals),
                new NameValuePair("Vapor_S_Vals", entropySatVaporVals)                
            };

            MatlabIo.saveStruct(writer, name, theData);
        }
    }
}
