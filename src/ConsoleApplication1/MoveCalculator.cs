/*
 * Moves a state point by an internal-energy change deltaU while holding one property fixed.
 * Constant temperature and constant volume use the bisection searches of a ThermoCalc taken from
 * ThermoCalcFactory. Constant pressure and constant entropy build a constraint line over the grid
 * and take its point whose energy is nearest the target. A constant-internal-energy move chains a
 * constant-volume step by deltaU with a constant-temperature step by -deltaU, and checks each step
 * within 1 percent.
 */
using System;

namespace ConsoleApplication1
{
    public class MoveCalculator
    {
        protected ThermoCalc calculator;
        protected Grid grid; 

	    public MoveCalculator(Grid grid)
	    {
		    this.grid = grid;
		    calculator = ThermoCalcFactory.getInstance();
	    }

        public KnownPoint_JP ConstantTemperatureMove(KnownPoint_JP startingPoint, double deltaU)
        {
            // The new volume comes from bisection at the start temperature for the target energy.
            double volume = calculator.VOTU(startingPoint.temperature, startingPoint.internalEnergy + deltaU);
            return new KnownPoint_JP(startingPoint.temperature, volume);
        }

        public KnownPoint_JP ConstantVolumeMove(KnownPoint_JP startingPoint, double deltaU)
        {
            // The new temperature comes from bisection at the start volume for the target energy.
            double temperature = calculator.TOVU(startingPoint.specificVolume, startingPoint.internalEnergy + deltaU);
            return new KnownPoint_JP(temperature, startingPoint.specificVolume);
        }

        public KnownPoint_JP ConstantPressureMove(KnownPoint_JP startingPoint, double deltaU)
        {
            // The line is built at the starting point's pressure, and the result is a point from
            // that line rather than an interpolated one.
            ConstPressureConstraintLine lineToTranverse = new ConstPressureConstraintLine(this.grid, startingPoint.pressure);
            double targetInternalEnergy = startingPoint.internalEnergy + deltaU;
            KnownPoint_JP closest = findClosestPointToTargetEnergy(lineToTranverse.Path, targetInternalEnergy);
            return closest;
        }

        public KnownPoint_JP ConstantInternalEnergyMove(KnownPoint_JP startingPoint, double deltaU)
        {
            KnownPoint_JP constVPoint = ConstantVolumeMove(startingPoint, deltaU);

            // The temperature bisection stops at its range limits when the target cannot be
            // reached, so the resulting energy is checked within 1 percent of the target.
            if (! FudgeFactor.IsClose(startingPoint.internalEnergy + deltaU, constVPoint.internalEnergy, 1.0)) {
                throw new System.ArgumentException("Heat transfer is out of range");
            }

            // Removing deltaU at the new constant temperature brings the energy back to its
            // starting value, giving a net change of zero.
            KnownPoint_JP constTPoint = ConstantTemperatureMove(constVPoint, -deltaU);

            // The constant-temperature volume search is checked the same way, because it can also
            // stop at a range limit.
            if (! FudgeFactor.IsClose(constVPoint.internalEnergy - deltaU, constTPoint.internalEnergy, 1.0)) {
                throw new System.ArgumentException("Work transfer is out of range");
            }

            return constTPoint;
        }

        public KnownPoint_JP ConstantEntropyMove(KnownPoint_JP startingPoint, double deltaU)
        {
            ConstEntropyConstraintLine lineToTranverse = new ConstEntropyConstraintLine(this.grid, startingPoint.entropy);
            double targetInternalEnergy = startingPoint.internalEnergy + deltaU;
            KnownPoint_JP closest = findClosestPointToTargetEnergy(lineToTranverse.Path, targetInternalEnergy);
            return closest;
        }

        protected KnownPoint_JP findClosestPointToTargetEnergy(KnownPointPath path, double targetEnergy)
        {
            // The path must be non-empty. The target must lie between the energies of the first
            // and last points, or equal one of them; otherwise the move throws.
            double firstEnergy = path[0].internalEnergy;
            double lastEnergy = path[path.Count - 1].internalEnergy;

            if ( (firstEnergy < targetEnergy) && (lastEnergy < targetEnergy) ) {
                throw new System.ArgumentException("Constraint line does not contain points at target energy");
            }

            if ( (firstEnergy > targetEnergy) && (lastEnergy > targetEnergy) ) {
                throw new System.ArgumentException("Constraint line does not contain points at target energy");
            }

            KnownPoint_JP closest = path[0];
            double delta = Double.MaxValue;
            foreach (KnownPoint_JP point in path)
            {
                double thisDelta = Math.Abs(targetEnergy - point.internalEnergy);
                // The strict comparison keeps the earliest point on ties. For example, energies
                // 100, 150 and 200 with a target of 160 give the point at 150.
                if (thisDelta < delta)
                {
                    closest = point;
                    delta = thisDelta;
                }
            }

            return closest;
        }
    }
}
