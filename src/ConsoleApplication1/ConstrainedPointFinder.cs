using System;

namespace ConsoleApplication1
{
    /// <summary>
    /// Nearest-match searches along a line that has already been sampled; no interpolation between
    /// points.
    /// </summary>
    public class ConstrainedPointFinder
    {
        public ConstrainedPointFinder()
        {

        }

        public static KnownPoint_JP pointGivenEnergyAndConstPressureLine(ConstPressureConstraintLine line, double targetEnergy)
        {
            //Go through every point on the constant pressure line and find the point that has the closest energy.

            KnownPointPath kpp = line.Path;
            // Throws if the path is empty. Ties keep the first point found, since only strictly
            // smaller differences replace it.
            KnownPoint_JP theBestPoint = kpp[0];
            double minEnergyDiff = double.MaxValue;

            foreach (KnownPoint_JP kp in kpp)
            {
                double thisEnergyDiff = Math.Abs(targetEnergy - kp.internalEnergy);
                if (thisEnergyDiff < minEnergyDiff)
                {
                    theBestPoint = kp;
                    minEnergyDiff = thisEnergyDiff;
                }
            }

            return theBestPoint;
        }

        /// <summary>
        /// The same nearest-energy search as the pressure version, over the entropy line's path.
        /// </summary>
        public static KnownPoint_JP pointGivenEnergyAndConstEntropyLine(ConstEntropyConstraintLine line, double targetEnergy)
        {
            //Go through every point on the constant entropy line and find the point that has the closest energy.

            KnownPointPath kpp = line.Path;
            KnownPoint_JP theBestPoint = kpp[0];
            double minEnergyDiff = double.MaxValue;

            foreach (KnownPoint_JP kp in kpp)
            {
                double thisEnergyDiff = Math.Abs(targetEnergy - kp.internalEnergy);
                if (thisEnergyDiff < minEnergyDiff)
                {
                    theBestPoint = kp;
                    minEnergyDiff = thisEnergyDiff;
                }
            }

            return theBestPoint;

        }
    }
}
