using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
namespace ConsoleApplication1
{
    public class GenericConstraintLine
    {
        // Protected variables so that our derived classes have access
        protected Constraint pType; //!< Constraint type

        // Some static classes for speeding code up
        protected static ThermoCalc calculator = ThermoCalcFactory.getInstance();
        //! Delegate that computes one state variable along the line from the other and the target value
        public delegate double ThermoFunc(double volume, double targetValue);
        // and now some instance classes
        //! Functions that determine the volume & temperature along the line
        /*!
          Ex. for constant pressure, they would be:\n
          tempFunc volume = calc.TOVP(volume, pressure); \n
          volFunc temp = calc.VOTP(temperature, pressure);
          */
        protected ThermoFunc TempFunc;
        protected ThermoFunc VolFunc;
        //! The directions in which heat or work increase along the path
        protected enum WALK { UP, DOWN, NO_GO };
        // Which way we are walking
        protected WALK PositiveQDirection = WALK.NO_GO; //!< QDir
        protected WALK PositiveWDirection = WALK.NO_GO; //!< WDir
        public MoveDirection dir; //!< dir (see MoveDirection)
        protected MoveDirection hint;
        protected Grid g; //!< The Grid path is constrained along
        // the expected value of the function
        protected double targetValue;
        //! The path taken by the constraint
        protected KnownPointPath path = new KnownPointPath();
        //! Public getter to path
        public KnownPointPath Path { get { return path; } }
        //! The type of the path (see Constraint)
        public Constraint PathType { get { return pType; } }
        /*!
         //! \param g
         //! \param targetValue
         //! \param tempFunc
         //! \param volFunc
         //! \param hint Which way to walk in first when looking for the start of the line
         */
        public GenericConstraintLine(Grid g, double targetValue,
                                     ThermoFunc tempFunc,
                                     ThermoFunc volFunc, MoveDirection hint)
        {
            this.hint = hint; // Just save this for error debugging info later
            this.g = g; // Doesn't create a copy
            this.targetValue = targetValue;
            TempFunc = tempFunc; // Save these functions for future calculations
            VolFunc = volFunc;
            // We assume by default that all paths are initially adiabatic
            double deltaQ = 0;
            double deltaW = 0;
            // The base constructor builds the whole path before the derived constructor body runs,
            // so pType is still unset here and subclass checks must use "is" tests, not PathType.
            KnownPoint_JP startingPoint = findStartPoint();
            KnownPoint_JP curPoint = startingPoint;
            curPoint.Q = 0.0;
            curPoint.W = 0.0;
            path.Add(curPoint);
            KnownPoint_JP nextPoint;
            while ( (nextPoint = findNextPoint(curPoint)) != null )
            {
                // Constant-entropy, constant-volume and constant-pressure lines measure energy
                // from the starting point's U or h, so deltaQ and deltaW are absolute values, not
                // running sums like the other branches.
                if (this is ConstEntropyConstraintLine)
                { // Can't add any heat to it, W = energy lost or gained
                    deltaQ = 0;
                    deltaW = nextPoint.U - startingPoint.U;
                } else if ( this is ConstVolConstraintLine)
                { // Can't add any work to it
                    deltaQ = nextPoint.U - startingPoint.U;
                    deltaW = 0;
                } else if (this is ConstPressureConstraintLine)
                { // Heat is the change in h, work minus P dV
                    deltaQ = getEnergy(nextPoint, ENERGY_TYPE.HEAT);
                    deltaW = getEnergy(nextPoint, ENERGY_TYPE.WORK);
                } else if (this is ConstInternalEnergyConstraintLine)
                { // has complex increment, so just use average of these two
                    double calcQ = TdS(curPoint,nextPoint);
                    double calcW = PdV(curPoint,nextPoint);
                    double increment = (calcQ + calcW) / 2;
                    deltaQ += increment; deltaW -= increment;

                }else
                {
                    // Work is taken as minus PdV, so expansion (positive dV) lowers W.
                    deltaQ += TdS(curPoint, nextPoint);
                    deltaW -= PdV(curPoint, nextPoint);
                }
                nextPoint.Q = deltaQ;
                nextPoint.W = deltaW;
                path.Add(nextPoint);
                curPoint = nextPoint;
            }
            // The directions come from comparing the first and last points only, which assumes Q
            // and W change in one direction along the path.
            if (this is ConstEntropyConstraintLine)
            {
                PositiveQDirection = WALK.NO_GO ;
            }
            else if (path[path.Count - 1].Q > path[0].Q)
            {
                PositiveQDirection = WALK.UP ;
            }
            else
            {
                PositiveQDirection = WALK.DOWN ;
            }
            if (this is ConstVolConstraintLine)
            {
                PositiveWDirection = WALK.NO_GO ;
            }
            else if (path[path.Count - 1].W > path[0].W)
            {
                PositiveWDirection = WALK.UP ;
            }
            else {
                PositiveWDirection = WALK.DOWN ;
            }
        }



        //! Function for finding the closest approach in the path to a point
        public int IndexOfClosestApproach(KnownPoint_JP target)
        {
            // Returns -1 only when path is empty; the constructor always adds at least the start
            // point.
            double minimum = Double.MaxValue;
            int minIndex = -1;
            for (int i = 0; i < path.Count; i++)
            {
                double distance = target.distanceTo(path[i]);
                if (distance < minimum)
                {
                    minimum = distance;
                    minIndex = i;
                }
            }
            return minIndex;
        }

        // Returns the new StartPoint that represents the end of the move along this line
        //! The function that adds energy to a system
        /*! Adds Heat along constPressure, constEntropy, etc.
         \param startPoint
         \param E
         \param eType The type of energy being added (heat or work)
         \return new Startpoint but clipped so as not to be nessecarily the full E offset.
         */
        public KnownPointPath AddEnergy(KnownPoint_JP startPoint, double E,
                                        ENERGY_TYPE eType)
        {
            // The start point is snapped to the nearest path point by distanceTo, so the walk
            // begins on the path even when startPoint lies a little off it.
            int closestIndex = IndexOfClosestApproach(startPoint);
            KnownPoint_JP endPoint;
            KnownPoint_JP lastPoint = null;
            KnownPoint_JP nextPoint = null;
            // Which way to walk
            WALK walkDirection = WALK.NO_GO;
            int walkIndex;
            KnownPointPath retPath = new KnownPointPath();
            // A zero request returns the start point unchanged, before the line-type checks, so
            // zero work on a constant-volume line does not throw.
            if (E == 0)
            {
                retPath.Add(startPoint);
                return retPath;
            }
            // First, Work can't be added to or removed from a constVol line
            if (this is ConstVolConstraintLine && eType == ENERGY_TYPE.WORK)
            {
                throw new ArgumentException("Cannot add work along a line of constant volume");
            }
            // Heat can't be added to or removed from a constEntropy line
            if (this is ConstEntropyConstraintLine && eType == ENERGY_TYPE.HEAT)
            {
                throw new ArgumentException("Cannot add heat along a line of constant entropy");
            }
            // Set W or Q direction
            WALK positiveDirection;
            if (eType == ENERGY_TYPE.HEAT) {
                positiveDirection = PositiveQDirection;
            } else {
                positiveDirection = PositiveWDirection;
            }
            // Discern if we are walking up or down indexes of the path and actually
            // do the walking there.
            switch (positiveDirection)
            {
                case WALK.NO_GO:
                    // The message mentions heat, but this case is reached for work as well,
                    // whenever the chosen direction is NO_GO.
                    throw new ArgumentException("Constraint line doesn't allow addition " +
                                                "or removal of energy by heat");
                case WALK.UP:
                    // E of zero never gets here because of the early return, so the >= and > tests
                    // act the same in practice.
                    if (E >= 0)
                    {
                        walkDirection = WALK.UP;
                    }
                    else
                    {
                        walkDirection = WALK.DOWN;
                    }
                    break;
                case WALK.DOWN:
                    if (E > 0)
                    {
                        walkDirection = WALK.DOWN;
                    }
                    else
                    {
                        walkDirection = WALK.UP;
                    }
                    break;
                default:
                    break;
            }
            // A line that does not pass through the start (an isobar that leaves the grid at the
            // smallest volume and comes back in) leaves it where it is, as at a line's end. Volume
            // allows two nodes: just past the dome's vapour corner the nearest path point is the
            // corner itself, two volume nodes from a ball on the line.
            Coordinates startNode = g.findClosestGridPoint(startPoint);
            Coordinates pathNode = g.findClosestGridPoint(path[closestIndex]);
            if (Math.Abs(startNode.TempIndex - pathNode.TempIndex) > 1 || Math.Abs(startNode.VolumeIndex - pathNode.VolumeIndex) > 2)
            {
                startPoint.IsOutsideKnownUniverse = true;
                retPath.Add(startPoint);
                return retPath;
            }
            // Q and W are written back onto the caller's startPoint object, so this method changes
            // its argument.
            startPoint.Q = getEnergy(startPoint, ENERGY_TYPE.HEAT);
            startPoint.W = getEnergy(startPoint, ENERGY_TYPE.WORK);

            // These two are needed to init correctly only the first time.
            lastPoint = startPoint;
            nextPoint = path[closestIndex];
            // Since we now may not exactly match a data point we use doubles always instead of a bool
            double lastEnergy = 0.0;
            // Energies in the walk are relative to startPoint, so the loop compares them straight
            // with E; targetEnergy below is absolute for the interpolation.
            double nextEnergy = path[closestIndex].Energy(eType) - startPoint.Energy(eType);
            double targetEnergy = startPoint.Energy(eType) + E;
            if (walkDirection == WALK.UP)
            {
                walkIndex = closestIndex;
                while (needToAddMore(E, nextEnergy))
                {
                    // Walking up past the last point clips to a copy of the path end; the copy is
                    // flagged outside only when it misses E by more than 1.0.
                    if (walkIndex + 1 >= path.Count) // Will go past boundaries
                    {
                        endPoint = new KnownPoint_JP(path[path.Count - 1]);
                        // Uses an absolute fudge factor of 1.0
                        if (!FudgeFactor.IsClose(endPoint.Energy(eType) - startPoint.Energy(eType), E, 1.0))
                            endPoint.IsOutsideKnownUniverse = true;
                        retPath.Add(endPoint);
                        return retPath;
                    }
                    lastPoint = path[walkIndex];
                    retPath.Add(lastPoint);
                    nextPoint = path[walkIndex + 1];
                    lastEnergy = lastPoint.Energy(eType) - startPoint.Energy(eType);
                    nextEnergy = nextPoint.Energy(eType) - startPoint.Energy(eType);
                    walkIndex++;
                }
            }
            else // Walking Down
            {
                walkIndex = closestIndex;
                while (needToAddMore(E, nextEnergy))
                {
                    // Walking down past index 0 always flags a copy of the end, with no closeness
                    // test as on the upward side.
                    if (walkIndex < 1) // Will go past boundaries
                    {
                        endPoint = new KnownPoint_JP(path[0]);
                        endPoint.IsOutsideKnownUniverse = true;
                        retPath.Add(endPoint);
                        return retPath;
                    }
                    lastPoint = path[walkIndex];
                    retPath.Add(lastPoint);
                    nextPoint = path[walkIndex - 1];
                    lastEnergy = lastPoint.Energy(eType) - startPoint.Energy(eType);
                    nextEnergy = nextPoint.Energy(eType) - startPoint.Energy(eType);
                    walkIndex--;
                }
            }
            // Since we don't actually want non-reversible moves,
            // we need to interpolate our energy along straight lines.
            // First do a few sanity asserts
            if (E >= 0)
            {
                // After the walk the request must lie between the last two relative energies,
                // lastEnergy before and nextEnergy after.
                Assert.IsTrue(lastEnergy <= E && E <= nextEnergy);
            }
            else
            {
                Assert.IsTrue(lastEnergy >= E && E >= nextEnergy);
            }
            if (this is ConstEntropyConstraintLine || this is ConstVolConstraintLine)
            {
                // These exact equality checks hold only because getEnergy and the constructor both
                // use U minus path[0].U for these line types.
                Assert.IsTrue(lastPoint.U - path[0].U == lastPoint.Energy(eType));
                Assert.IsTrue(nextPoint.U - path[0].U == nextPoint.Energy(eType));
            }

            // Interpolates along both volume and temp to get the values closest to the
            // targetEnergy requested.
            endPoint = interpEndOfMove(lastPoint, nextPoint, targetEnergy, eType);

            if (this is ConstEntropyConstraintLine)
            {
                Assert.IsTrue(endPoint.U - path[0].U == endPoint.W);
                Assert.IsTrue(FudgeFactor.IsClose(endPoint.U - startPoint.U,
                                                  endPoint.W - startPoint.W, 1));
            }
            retPath.Add(endPoint);
            return retPath;

        }
        /*
         * Does a binomial search type interpolation between p1 and p2 to generate the point
         * closest to the pathY we desire.
         */
        //! This function does a search so that we get along the path to the point closest to the target point.
        /*!
        \param p1 Start.
        \param p2 Finish.
        \param targetE Target energy we are trying to add.
        \param eType Type of energy.
        \return A KnownPoint_JP that is within .001 Accuracy that can be used for a start point.
        */
        protected KnownPoint_JP interpEndOfMove(KnownPoint_JP p1,KnownPoint_JP p2,
                                                double targetE, ENERGY_TYPE eType)
        {
            KnownPoint_JP last_point = null; // Get rid of warning.
            // Enough steps to converge across a saturation kink, where one end stays fixed.
            const int SEARCH_DEPTH = 300; // how deep to search for an intersection.
            for (int i = 0; i < SEARCH_DEPTH; i++)
            {
                // Stops early once the search is within .001
                last_point = interpEnergy(p1, p2, targetE, eType);
                // Both candidates failed: the end of the bracket nearer targetE is the closest point.
                if (last_point == null)
                    return Math.Abs(p1.Energy(eType) - targetE) <= Math.Abs(p2.Energy(eType) - targetE) ? p1 : p2;
                if (FudgeFactor.IsClose(targetE, last_point.Energy(eType), .001))
                {
                    return last_point;
                }
                // The guess replaces the end on its side of targetE, whichever way the energy runs.
                else if ((last_point.Energy(eType) > targetE) == (p2.Energy(eType) > p1.Energy(eType)))
                {
                    // If we're at a saturation point then don't check any more points (we can't)
                    if (p2.Energy(eType) == last_point.Energy(eType))
                        return last_point;
                    p2 = last_point;
                }
                else
                {
                    if (p1.Energy(eType) == last_point.Energy(eType))
                        return last_point;
                    p1 = last_point;
                }
            }
            return last_point;  // Should be the point closest to the intersection
        }

        /*!
          This function acts as part of a binomial search along a line to find the closest point to
          the line.
         */
        protected KnownPoint_JP interpEnergy(KnownPoint_JP p1, KnownPoint_JP p2, double targetE, ENERGY_TYPE eType)
        {

            // Linear fraction between p1 and p2. Example: energies 10 and 20 with target 14 give
            // 0.4. Equal end energies divide by zero and give infinity or NaN.
            double percentDistance = (targetE - p1.Energy(eType)) / (p2.Energy(eType) - p1.Energy(eType));
            KnownPoint_JP p_hV = null;
            KnownPoint_JP p_hT = null;
            double newT, newV;
            // Two candidates are made: one interpolating T and solving V, the other interpolating
            // V and solving T. A delegate that is null skips its candidate.
            if (VolFunc != null)
            {
                try
                {
                    newT = p1.T + (p2.T - p1.T) * percentDistance;
                    newV = VolFunc(newT, targetValue);
                    p_hV = new KnownPoint_JP(newT, newV);
                    if (this is ConstEntropyConstraintLine)
                    {
                        p_hV.Q = 0;
                        p_hV.W = p_hV.U - path[0].U;
                    }
                    else if (this is ConstVolConstraintLine)
                    {
                        p_hV.Q = p_hV.U - path[0].U;
                        p_hV.W = 0;
                    }
                    else if (this is ConstPressureConstraintLine)
                    {
                        p_hV.Q = getEnergy(p_hV, ENERGY_TYPE.HEAT);
                        p_hV.W = getEnergy(p_hV, ENERGY_TYPE.WORK);
                    }
                    else
                    {
                        // Other line types add one TdS and PdV step from p1, so accuracy depends
                        // on how close p1 and the guess are.
                        p_hV.Q = p1.Q + TdS(p1, p_hV);
                        p_hV.W = p1.W - PdV(p1, p_hV);
                    }
                }
                catch (Exception) // Sometimes we have a vap/vol combo that won't work
                {
                    p_hV = null;
                }
            }
            if (TempFunc != null)
            {
                try
                {
                    newV = p1.V + (p2.V - p1.V) * percentDistance;
                    newT = TempFunc(newV, targetValue);
                    p_hT = new KnownPoint_JP(newT, newV);
                    if (this is ConstEntropyConstraintLine)
                    {
                        p_hT.Q = 0;
                        p_hT.W = p_hT.U - path[0].U;
                    }
                    else if (this is ConstVolConstraintLine)
                    {
                        p_hT.Q = p_hT.U - path[0].U;
                        p_hT.W = 0;
                    }
                    else if (this is ConstPressureConstraintLine)
                    {
                        p_hT.Q = getEnergy(p_hT, ENERGY_TYPE.HEAT);
                        p_hT.W = getEnergy(p_hT, ENERGY_TYPE.WORK);
                    }
                    else
                    {
                        p_hT.Q = p1.Q + TdS(p1, p_hT);
                        p_hT.W = p1.W - PdV(p1, p_hT);
                    }
                }
                catch (Exception) // Sometimes we have a dome/vol combo that won't work
                {
                    p_hT = null;
                }
            }
            // Returns null when both candidates failed; interpEndOfMove then keeps its bracket end.
            if (p_hV == null) return p_hT;
            else if (p_hT == null) return p_hV;
            else if (Math.Abs(p_hV.Energy(eType) - targetE) < Math.Abs(p_hT.Energy(eType) - targetE)) return p_hV;
            return p_hT;
        }

        //! Decides if we have walked along the line long enough to find our targetEnergy
        protected bool needToAddMore(double target, double current)
        {
            // For negative targets the walk continues while energy is still above the target,
            // mirroring the positive case.
            if (target >= 0) return  current < target;
            else return current > target;
        }

        //! The TdS of going from point 1 to point 2.
        /*!
        /param p1 Start.
        /param p2 Finish.
        /return Temperature * change in entropy, the Q included along a superficial adiabatic line.
        */
        protected double TdS(KnownPoint_JP p1, KnownPoint_JP p2)
        {
            double S = (p2.S - p1.S);
            // Account for what the T is in between the 2 points.  All T's are in F though
            double T = (p1.T + p2.T) / 2;
            // Trapezoid-like estimate: mean T in Kelvin times the change in S. Example: S up 0.2
            // at mean 300 K gives 60.
            return (TempConvert.ToKelvin(T) * S);
        }

        // Returns the amount of PdV required/consumed while going from p1 -> p2
        //! PdV of a given addition of volume
        protected double PdV(KnownPoint_JP p1, KnownPoint_JP p2)
        {
            double V = (p2.V - p1.V);
            // Pressure is averaged over the two ends, so each step is a trapezoid of the P-V
            // curve.
            double P = (p1.P + p2.P) / 2; // Account for the P inbetween the 2 points
            return (P * V);
        }
        //! Returns Q of a point. Deprecated. Use getEnergy.
        // Uses the Integral(TdS) to calculate.  Only works
        // for insofar as it is trusted on the grid.
        public double getQ(KnownPoint_JP point)
        {
            return getEnergy(point, ENERGY_TYPE.HEAT);
        }
        //! Returns W of a point. Deprecated use getEnergy.
        public double getW(KnownPoint_JP point)
        {
            return getEnergy(point, ENERGY_TYPE.WORK);
        }
        //! Tries to find the exact energy of a given point along the path.
        /*!
        This can be really imprecise as we aren't sure that the whole path is over the grid, so we might
        miss adiabatics.  Ideally, we would calculate the point along the adiabatic we sliced between
        and trust that accurately, but this T-dS is used when that fails.
        \param point The point we are concerned about.
        \param eType Heat or Work.
        \return the energy of the point along this path.
         */
        public double getEnergy(KnownPoint_JP point, ENERGY_TYPE eType)
        {
            if (this is ConstEntropyConstraintLine)
            {
                if (eType == ENERGY_TYPE.HEAT) return 0;
                return point.U - path[0].U;
            }
            else if (this is ConstVolConstraintLine)
            {
                if (eType == ENERGY_TYPE.WORK) return 0;
                return point.U - path[0].U;
            }
            else if (this is ConstPressureConstraintLine)
            {
                if (eType == ENERGY_TYPE.HEAT) return point.H - path[0].H;
                return -targetValue * (point.V - path[0].V);
            }

            // Otherwise, we are going to walk along the line until we find our point.
            for (int i = 0; i <= path.Count - 2; i++)
            {
                KnownPoint_JP curPoint = path[i];
                KnownPoint_JP nextPoint = path[i + 1];
                double curEnergy, nextEnergy;
                if (eType == ENERGY_TYPE.HEAT)
                {
                    curEnergy = TdS(curPoint, point);
                    nextEnergy = TdS(nextPoint, point);
                }
                else
                {
                    curEnergy = -PdV(curPoint, point);
                    nextEnergy = -PdV(nextPoint, point);
                }

                // An exact zero means the point shares that path point's S or V, so its stored
                // energy is used.
                if (curEnergy == 0)
                    return curPoint.Energy(eType);
                else if (nextEnergy == 0)
                    return nextPoint.Energy(eType);

                if (curEnergy < 0 && nextEnergy > 0 || curEnergy > 0 && nextEnergy < 0)
                {
                    // Hooray, we've found it
                    if (eType == ENERGY_TYPE.HEAT)
                        return curPoint.Q + curEnergy;
                    else
                        return curPoint.W + curEnergy;
                }
            }

            // Not found between any two points, so use whichever end of the path is closer.
            if (eType == ENERGY_TYPE.HEAT)
            {
                if (Math.Abs(TdS(path[0], point)) < Math.Abs(TdS(path[path.Count - 1], point)))
                    return path[0].Q;
                return path[path.Count - 1].Q;
            }
            if (Math.Abs(PdV(path[0], point)) < Math.Abs(PdV(path[path.Count - 1], point)))
                return path[0].W;
            return path[path.Count - 1].W;
        }

        //! Plots useful data to a text file.
        public void SendToMatlab(TextWriter tw, String name)
        {
            double [] temps = new double[path.Count];
            double [] volumes = new double[path.Count];
            double [] pressures = new double[path.Count];
            double [] internalEnergies = new double[path.Count];
            double [] enthalpys = new double[path.Count];
            double [] entropys = new double[path.Count];
            for (int i = 0; i < path.Count; i++)
            {
                temps[i] = path[i].temperature;
                volumes[i] = path[i].specificVolume;
                pressures[i] = path[i].pressure;
                internalEnergies[i] = path[i].internalEnergy;
                enthalpys[i] = path[i].enthalpy;
                entropys[i] = path[i].entropy;
            }
            NameValuePair[] vars = {
                    new NameValuePair("Temperature", temps),
                    new NameValuePair("Volume", volumes),
                    new NameValuePair("Pressure", pressures),
                    new NameValuePair("InternalEnergy", internalEnergies),
                    new NameValuePair("Enthalpy", enthalpys),
                    new NameValuePair("Entropy", entropys)
                                };
            MatlabIo.saveStruct(tw, name, vars);
        }
        //! Simplefication of the tryIntersect function as we just need to figure out which axis we need to hit first
        public KnownPoint_JP tryOneDirection()
        {
            KnownPoint_JP retPoint;
            switch (dir)
            {
                case MoveDirection.T_Up:
                    retPoint = tryIntersect(0);
                    break;
                case MoveDirection.T_Down:
                    // Walking T_Down starts from the top temperature index; T_Up and V_Up start
                    // from index 0.
                    retPoint = tryIntersect(g.T_Vals.Length - 1);
                    break;
                case MoveDirection.V_Up:
                    retPoint = tryIntersect(0);
                    if (retPoint == null)
                        retPoint = tryIntersect(1); // Sometimes we won't see the constraint at 0
                    break;
                case MoveDirection.V_Down:
                    retPoint = tryIntersect(g.V_Vals.Length - 1);
                    break;
                default:
                    throw new System.Exception("Unknown MoveDirection");
            }
            return retPoint;
        }
        //! Tries to find the beginning of the constraint line or throws an exception
        /*!
         * starts in the hinted direction and then tries to go all the way around
         * if we don't find the line initially
         */
        public KnownPoint_JP findStartPoint()
        {
            dir = hint; // Very first direction we check for
            KnownPoint_JP retPoint;
            // Tries the hint and then three right turns for a point on the line, so all four
            // directions are checked; failing that, the hint's point off the line.
            if ((retPoint = tryOneDirection()) != null && !retPoint.IsOutsideKnownUniverse) return retPoint;
            makeTurn(TurnDirection.Right);
            if ((retPoint = tryOneDirection()) != null && !retPoint.IsOutsideKnownUniverse) return retPoint;
            makeTurn(TurnDirection.Right);
            if ((retPoint = tryOneDirection()) != null && !retPoint.IsOutsideKnownUniverse) return retPoint;
            makeTurn(TurnDirection.Right);
            if ((retPoint = tryOneDirection()) != null && !retPoint.IsOutsideKnownUniverse) return retPoint;
            makeTurn(TurnDirection.Right);
            if ((retPoint = tryOneDirection()) != null) return retPoint;
            // The message names constant pressure, but every line type reaches this throw.
            throw new ArgumentException("Can't find starting point for constant pressure line");
        }

        //! Uses the right-handed turn rule to find the next index to try.
        public int findNextIndexForward(KnownPoint_JP point)
        {
            // Moves one grid index from the point's nearest grid point; -1 means the grid edge in
            // the current direction.
            Coordinates node = g.findClosestGridPoint(point);
            int retIndex;
            switch (dir)
            {
                case MoveDirection.V_Up:
                    if (node.VolumeIndex == g.V_Vals.Length - 1)
                    {
                        retIndex = -1;
                    }
                    else
                    {
                        retIndex = node.VolumeIndex + 1;
                    }
                    break;
                case MoveDirection.V_Down:
                    if (node.VolumeIndex == 0)
                    {
                        retIndex = -1;
                    }
                    else
                    {
                        retIndex = node.VolumeIndex - 1;
                    }
                    break;
                case MoveDirection.T_Up:
                    if (node.TempIndex == g.T_Vals.Length - 1)
                    {
                        retIndex = -1;
                    }
                    else
                    {
                        retIndex = node.TempIndex + 1;
                    }
                    break;
                case MoveDirection.T_Down:
                    if (node.TempIndex == 0)
                    {
                        retIndex = -1;
                    }
                    else
                    {
                        retIndex = node.TempIndex - 1;
                    }
                    break;
                default:
                    throw new Exception("Direction setting unrecognized");
            }
            return retIndex;

        }
        //! Tries to turn the direction around.
        /*!
         Either moves to the temp or volume index depending on the 2 options.
        */
        public bool turnIfNeeded(KnownPoint_JP curPoint, KnownPoint_JP nextPoint)
        {
            Coordinates curNode = g.findClosestGridPoint(curPoint);
            Coordinates nextNode = g.findClosestGridPoint(nextPoint);
            int deltaDirection, deltaPerpendicular;
            // Discern how far we moved along and across the current direction.
            switch (dir)
            {
                case MoveDirection.T_Up:
                    deltaDirection = nextNode.TempIndex - curNode.TempIndex;
                    deltaPerpendicular = curNode.VolumeIndex - nextNode.VolumeIndex;
                    break;
                case MoveDirection.T_Down:
                    deltaDirection = curNode.TempIndex - nextNode.TempIndex;
                    deltaPerpendicular = nextNode.VolumeIndex - curNode.VolumeIndex;
                    break;
                case MoveDirection.V_Up:
                    deltaDirection = nextNode.VolumeIndex - curNode.VolumeIndex;
                    deltaPerpendicular = nextNode.TempIndex - curNode.TempIndex;
                    break;
                case MoveDirection.V_Down:
                    deltaDirection = curNode.VolumeIndex - nextNode.VolumeIndex;
                    deltaPerpendicular = curNode.TempIndex - nextNode.TempIndex;
                    break;
                default:
                    throw new Exception();
            }
            // A turn happens only when the sideways grid move is larger than the forward move, so
            // the walk follows the line's steepest axis.
            if (deltaPerpendicular == 0)
                return false; // No turns are needed
            if (deltaPerpendicular > 0)
            {
                if (deltaPerpendicular > deltaDirection)
                {
                    makeTurn(TurnDirection.Left);
                    return true;
                }
            }
            else
            {
                if (-deltaPerpendicular > deltaDirection)
                {
                    makeTurn(TurnDirection.Right);
                    return true;
                }
            }
            return false;
        }
        //! Turns the direction variable left or right.
        public void makeTurn(TurnDirection turnDirection)
        {
            switch (dir)
            {
                case MoveDirection.T_Up:
                    if (turnDirection == TurnDirection.Left)
                        dir = MoveDirection.V_Down;
                    else
                        dir = MoveDirection.V_Up;
                    break;
                case MoveDirection.T_Down:
                    if (turnDirection == TurnDirection.Left)
                        dir = MoveDirection.V_Up;
                    else
                        dir = MoveDirection.V_Down;
                    break;
                case MoveDirection.V_Up:
                    if (turnDirection == TurnDirection.Left)
                        dir = MoveDirection.T_Up;
                    else
                        dir = MoveDirection.T_Down;
                    break;
                case MoveDirection.V_Down:
                    if (turnDirection == TurnDirection.Left)
                        dir = MoveDirection.T_Down;
                    else
                        dir = MoveDirection.T_Up;
                    break;
                default:
                    throw new Exception();
            }
        }

        //! Tries to find the next valid point along a path.
        public KnownPoint_JP findNextPoint(KnownPoint_JP curPoint)
        {
            KnownPoint_JP retPoint;
            int idx = findNextIndexForward(curPoint);
            // An isobar that reaches the lowest temperature goes on there toward smaller volume:
            // through the dome, from saturated vapour.
            if (idx < 0 && dir == MoveDirection.T_Down && this is ConstPressureConstraintLine)
            {
                makeTurn(TurnDirection.Right);
                return findNextPoint(curPoint);
            }
            if (idx < 0) return null;
            if ((retPoint = tryIntersect(idx)) == null) return null;
            if (turnIfNeeded(curPoint, retPoint))
                return findNextPoint(curPoint);
            // A point outside still turns the walk, but the line ends where it leaves the grid.
            if (retPoint.IsOutsideKnownUniverse) return exitPoint(curPoint, retPoint);
            return retPoint;
        }

        //! Where the line leaves the grid between curPoint and a point outside: on the edge the
        //! solver ran into (the nearer one), or null when there is no such point.
        protected KnownPoint_JP exitPoint(KnownPoint_JP curPoint, KnownPoint_JP outside)
        {
            double temp, vol;
            if (dir == MoveDirection.V_Up || dir == MoveDirection.V_Down)
            {
                temp = outside.T < g.MaxTemp / 2 ? g.MinTemp : g.MaxTemp;
                vol = VolFunc(temp, targetValue);
                if ((vol - curPoint.V) * (vol - outside.V) >= 0 || !isOnLine(temp, vol, false)) return null;
            }
            else
            {
                vol = outside.V < 1 ? g.MinVol : g.MaxVol;
                temp = TempFunc(vol, targetValue);
                if ((temp - curPoint.T) * (temp - outside.T) >= 0 || !isOnLine(temp, vol, true)) return null;
            }
            return new KnownPoint_JP(temp, vol);
        }

        //! Tries to intersect the current point with the line
        /*!
        When moving along volume it fixes the volume at the grid index and uses the TempFunc
        delegate for the temperature, and vice versa.
        */
        public KnownPoint_JP tryIntersect(int index)
        {
            KnownPoint_JP retPoint = null;
            // Moving along V fixes the volume at the grid value and solves T, so TempFunc must not
            // be null; constant-volume lines never walk in V.
            if (dir == MoveDirection.V_Up || dir == MoveDirection.V_Down)
            {
                // We should be fixing Temp on the line
                double vol = g.V_Vals[index];
                double temp = TempFunc(vol, targetValue);
                // Points outside the grid's temperature range count as no intersection.
                if (temp < g.MinTemp || temp > g.MaxTemp) return null;
                retPoint = new KnownPoint_JP(temp, vol);
                // A solver that finds no point on the line returns its search bound, a point outside.
                retPoint.IsOutsideKnownUniverse = !isOnLine(temp, vol, true);
                return retPoint;
            }
            else
            {
                // We should be fixing Vol on the line
                double temp = g.T_Vals[index];
                double vol = VolFunc(temp, targetValue);
                if (vol >= g.MinVol && vol <= g.MaxVol)
                {
                    retPoint = new KnownPoint_JP(temp, vol);
                    retPoint.IsOutsideKnownUniverse = !isOnLine(temp, vol, false);
                    return retPoint;
                }

            }
            return null;
        }
        //! Whether the line's value lies within the solver's precision of a solved point: 1e-5 of T
        //! when T was solved, 1e-9 of v when v was. Lines of constant T or v hold theirs by
        //! construction.
        protected bool isOnLine(double temp, double vol, bool tempSolved)
        {
            double dT = tempSolved ? temp / 1e5 : 0, dV = tempSolved ? 0 : vol / 1e9;
            if (this is ConstPressureConstraintLine)
                return (calculator.POTV(temp - dT, vol - dV) - targetValue) * (calculator.POTV(temp + dT, vol + dV) - targetValue) <= 0;
            if (this is ConstEntropyConstraintLine)
                return (calculator.SOTV(temp - dT, vol - dV) - targetValue) * (calculator.SOTV(temp + dT, vol + dV) - targetValue) <= 0;
            if (this is ConstInternalEnergyConstraintLine)
                return (calculator.UOTV(temp - dT, vol - dV) - targetValue) * (calculator.UOTV(temp + dT, vol + dV) - targetValue) <= 0;
            return true;
        }
        //! Pretty Printing of the path for debugging.
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            KnownPointPath printPath = path;
            // Starts at 1 so every line can show the change from the point before; path[0] is not
            // printed.
            for (int i = 1; i < printPath.Count; i++)
            {
                sb.AppendLine(string.Format("i={0}\t\tT={1}\tV={2}\t\tP={3}W={4}\tdelta_W={5}\tQ={6}\tdelta_Q={7}",
                                            i, printPath[i].T, printPath[i].V, printPath[i].P, printPath[i].W, printPath[i].W - printPath[i - 1].W, printPath[i].Q, printPath[i].Q - printPath[i - 1].Q));
            }
            return sb.ToString();
        }
        //! The print of the path as CSV data.
        public string ToCSV()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(KnownPoint_JP.CSV_Header(true, false));
            for (int i = 0; i < path.Count; i++)
            {
                sb.AppendLine(path[i].ToCSV(i));
            }
            return sb.ToString();
        }
    }
    //! Subclass of GenericConstraintLine that handles the Constant Pressure line
    public class ConstPressureConstraintLine : GenericConstraintLine
    {
        //! Creates a new ConstPressureConstraintLine at the given pressure
        /*! calls the GenericConstraintLine version*/
        public ConstPressureConstraintLine(Grid g, double p)
            : base(g, p, new ThermoFunc(tempFunc), new ThermoFunc(volFunc), MoveDirection.T_Down)
        {
            // pType is set only after the base constructor has built the path.
            pType = Constraint.pressure;
        }
        //! Creates a new ConstPressureConstraintLine along a known Point
        /*! calls the GenericConstraintLine version*/
        public ConstPressureConstraintLine(Grid g, KnownPoint_JP point)
            : base(g, point.P, new ThermoFunc(tempFunc), new ThermoFunc(volFunc), MoveDirection.T_Down)
        {
            pType = Constraint.pressure;
        }

        //! Returns the volume along the line being temp along a line of constant pressure

        private static double volFunc(double temp, double pressure)
        {
            return calculator.VOTP(temp, pressure);
        }
        //! Returns the temperatue along the line being the volume of the state along a constant pressure

        private static double tempFunc(double volume, double pressure)
        {
            return calculator.TOVP(volume, pressure);
        }
    }

    public class ConstVolConstraintLine : GenericConstraintLine
    {
        //! Constructs a new ConstVolConstraintLine keeping the specificVolume constant
        public ConstVolConstraintLine(Grid g, double v)
            : base(g, v, null, new ThermoFunc(volFunc), MoveDirection.T_Up)
        {
            pType = Constraint.volume;
        }
        //! Constructs a new ConstVolConstraintLine
        public ConstVolConstraintLine(Grid g, KnownPoint_JP point)
            : base(g, point.V, null, new ThermoFunc(volFunc), MoveDirection.T_Up)
        {
            pType = Constraint.volume;
        }
        //! Returns the volume, the volume being a constant no matter what the temperature is
        private static double volFunc(double temperature, double volume)
        {
            // Ignores temperature; the line's target volume is the answer at every temperature.
            return volume;
        }


    }
    public class ConstTempConstraintLine : GenericConstraintLine
    {
        //! Constructs a new ConstTempConstraintLine at the given temperature.
        public ConstTempConstraintLine(Grid g, double t)
            : base(g, t, new ThermoFunc(tempFunc), null, MoveDirection.V_Down)
        {
            pType = Constraint.temperature;
        }
        //! A constructor that accepts any point and copies its Temp.
        public ConstTempConstraintLine(Grid g, KnownPoint_JP point)
            : base(g, point.T, new ThermoFunc(tempFunc), null, MoveDirection.V_Down)
        {
            pType = Constraint.temperature;
        }
        //! Returns the temp, the temperature being a constant no matter what the volume is
        private static double tempFunc(double volume, double temperature)
        {
            // Ignores volume; the line's target temperature is the answer at every volume.
            return temperature;
        }

    }
    public class ConstInternalEnergyConstraintLine : GenericConstraintLine
    {
        //! Constructs a new ConstInternalEnergyConstraintLine
        /*! Calls the generic constructor with the necessary params */
        public ConstInternalEnergyConstraintLine(Grid g, double u)
            : base(g, u, new ThermoFunc(tempFunc), new ThermoFunc(volFunc), MoveDirection.T_Up)
        {
            pType = Constraint.internalEnergy;
        }
        //! Constructs a new ConstInternalEnergyConstraintLine
        /*! Calls the generic constructor with the necessary params */
        public ConstInternalEnergyConstraintLine(Grid g, KnownPoint_JP point)
            : base(g, point.U, new ThermoFunc(tempFunc), new ThermoFunc(volFunc), MoveDirection.T_Up)
        {
            pType = Constraint.internalEnergy;
        }
        //! Returns the temperature necessary to maintain the given volume and internal energy
        private static double tempFunc(double volume, double internalEnergy)
        {
            return calculator.TOVU(volume, internalEnergy);
        }
        //! Returns the volume necessary to maintain the given temperature and internal energy
        private static double volFunc(double temperature, double internalEnergy)
        {
            return calculator.VOTU(temperature, internalEnergy);
        }
    }
    public class ConstEntropyConstraintLine : GenericConstraintLine
    {
        //! Constructs a new entropy line.
        public ConstEntropyConstraintLine(Grid g, double s)
            : base(g, s, new ThermoFunc(tempFunc), new ThermoFunc(volFunc), MoveDirection.T_Up)
        {
            pType = Constraint.internalEntropy;
        }
        //! Constructs a new entropy line.
        public ConstEntropyConstraintLine(Grid g, KnownPoint_JP point)
            : base(g, point.S, new ThermoFunc(tempFunc), new ThermoFunc(volFunc), MoveDirection.T_Up)
        {
            pType = Constraint.internalEntropy;
        }
        private static double tempFunc(double volume, double entropy)
        {
            return calculator.TOVS(volume, entropy);
        }
        private static double volFunc(double temperature, double entropy)
        {
            return calculator.VOTS(temperature, entropy);
        }
    }
    public class KnownPointPath : List<KnownPoint_JP>
    {
    }
}
