/*
 * Bundles one state point with the five lines through it that hold internal energy, volume,
 * pressure, temperature and entropy constant over a shared grid. It then writes all six as one
 * Octave text struct through MatlabIo.
 */
using System;
using System.IO;

namespace ConsoleApplication1
{
    public class KnownPointWithConstraints
    {
        private KnownPoint_JP point;
        private Grid grid;

        public GenericConstraintLine constInternalEnergy;
        public GenericConstraintLine constVol;
        public GenericConstraintLine constPressure;
        public GenericConstraintLine constTemp;
        public GenericConstraintLine constEntropy;


        /// <summary>
        /// The lines are built once, from the point's values at this moment, so later changes to
        /// the point's fields do not move them. The constEntropy field holds a
        /// ConstEntropyConstraintLine, so callers may cast it back to that type.
        /// </summary>
        public KnownPointWithConstraints(Grid g, KnownPoint_JP p)
        {
            grid = g;
            point = p;

            constInternalEnergy = new ConstInternalEnergyConstraintLine(g, p.internalEnergy);
            constVol = new ConstVolConstraintLine(g, p.specificVolume);
            constPressure = new ConstPressureConstraintLine(g, p.pressure);
            constTemp = new ConstTempConstraintLine(g, p.temperature);
            constEntropy = new ConstEntropyConstraintLine(g, p.entropy);

        }

        public void SendToMatlab(String name, TextWriter writer)
        {
            // A NameValuePair[] converts to object[], so the array itself becomes saveStruct's
            // params array. The struct therefore gets six fields, in this order.
            NameValuePair[] theData = 
            {
                new NameValuePair("Point", point),
                new NameValuePair("ConstantVolumeLine", constVol),
                new NameValuePair("ConstantTemperatureLine", constTemp),
                new NameValuePair("ConstantInternalEnergyLine", constInternalEnergy),
                new NameValuePair("ConstantEntropyLine", constEntropy),
                new NameValuePair("ConstantPressureLine", constPressure)
            };

            MatlabIo.saveStruct(writer, name, theData);
        }
    }
}
