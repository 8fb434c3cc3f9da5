/*
 * Converts between positions in a 3D graph space and temperature–volume states, and builds the
 * point lists that draw constraint lines, traced processes and region outlines. Graph positions
 * are offset from a caller-given origin with x = ln T, y = ln P and z = −ln v. Going back to a
 * state, only x and z are read, and T and v are clamped to the grid's range. InitializeThermoMath
 * must run first, because every other method except RegionToString and the two string formatters
 * reads the equation-of-state object, grid or model data that it creates. GetConstraintPath builds
 * a constant-property line, stores it per constraint type for GetHeatWorkAtPoint and
 * GetRealPointAtEnergy, and splits any traced move into per-region segments; the region outlines
 * are chains of calls to it.
 */
using UnityEngine;
using System.Collections;
using ConsoleApplication1;

public class ThermoMath : MonoBehaviour {

    //The ThermoMath class contains all the code that will ever need to be called for the graphical side of things.

    public static ArrayList modelData;
    private static IAPWS_95 thermoBlackBox;
    /// <summary>
    /// Grid of precomputed states. Its min/max temperature and volume bound every conversion from
    /// graph space, and its saturation tables feed the region outlines.
    /// </summary>
    private static Grid TM_Grid;
    public static int t_count;
    public static int v_count;
    /// <summary>
    /// Per-region segments of the most recent traced move, each with at least two points. Every
    /// GetConstraintPath call replaces this list, and a background-line call leaves it empty.
    /// </summary>
    public static System.Collections.Generic.List<Vector3[]> pathForItweenAnimation;
    /// <summary>
    /// Scratch list for the segment being built inside GetConstraintPath.
    /// </summary>
    private static System.Collections.Generic.List<Vector3> ListForItweenAnimation;
    public static ThermoPoint currentPosition;
    public static ThermoPoint finalPosition;
    /// <summary>
    /// Last constraint line built for each type. GetHeatWorkAtPoint and GetRealPointAtEnergy read
    /// these, so each stays null until GetConstraintPath has run for that type.
    /// </summary>
    public static GenericConstraintLine currentConstV = null;
    public static GenericConstraintLine currentConstT = null;
    public static GenericConstraintLine currentConstP = null;
    public static GenericConstraintLine currentConstU = null;
    public static GenericConstraintLine currentConstS = null;
    public static bool ThermoMathWasInitialized = false;
    
    /// <summary>
    /// Critical-point values used to place the critical point in the outlines; its volume is taken
    /// as 1/rhoc.
    /// </summary>
    private static float Tc = 373.95f;
    private static float rhoc = 322f;
    private static int Pc = 22060;

    //used for debugging
    public static string RegionToString(REGION region)
    {
        switch (region)
        {
            case REGION.TWO_PHASE:
                return "Vapor Dome";
            case REGION.SUPERHEATED_VAPOR:
                return "Super Heated Vapor";
            case REGION.LIQUID:
                return "Liquid";
            case REGION.SUPER_CRITICAL:
                return "Super Critical";
            case REGION.UNKNOWN:
                return "Unkown";
        }
        // Reached for any REGION value that no case above returns for.
        return "FAILURE";
    }
    
	/// <summary>
	/// Creates the shared equation-of-state object and grid, then loads the grid's states into
	/// modelData. Repeat calls return at once because of the flag, so the data is built only once.
	/// </summary>
	public static void InitializeThermoMath () {
        //used to setup math for the graph transformations.

        if (ThermoMathWasInitialized)
      {
          return;
      }
        
        thermoBlackBox = new IAPWS_95();
        TM_Grid = new Grid(null, null, null);
        t_count = TM_Grid.T_Vals.Length;
        v_count = TM_Grid.V_Vals.Length;


        modelData = new ArrayList();
        ListForItweenAnimation = new System.Collections.Generic.List<Vector3>();
        currentPosition = null;
        for (int i = 0; i < t_count; i++)
        { //read in the pre-fetched ThermoMath data.
            for (int j = 0; j < v_count; j++)
            {
                // Row-major order: the state at temperature index i and volume index j lands at
                // i*v_count + j. For example, with 4 volumes, entry (1, 2) is item 6.
                modelData.Add(new ThermoPoint(TM_Grid.Data[i, j]));
            }
        }

        // The flag is set only after loading, so if an exception occurs above, the next call
        // starts again from scratch.
        ThermoMathWasInitialized = true;
	}

    public static ConsoleApplication1.REGION GetRegionByRealSpace(Vector3 realPoint, Vector3 graphOrigin)
    {
        // Only x and z of realPoint matter; the height is ignored and the state is clamped to the
        // grid.
        ThermoPoint p = RealPointToThermoPoint(realPoint, graphOrigin);
        REGION reg = p.region;
        return reg;
    }

    //outputs the thermo point's T,V,P,S,U coordinates. Has an option to add new lines for easy formatting.
    public static string ThermoPointToFullStringWithNewlines(ThermoPoint point, bool newlines)
    {
        // Each value is rounded by scaling. For example, 123.456 becomes Round(12345.6) / 100 =
        // 123.46. Pressure, entropy and energy keep one decimal. When asked for, a newline follows
        // each field's trailing space.
        string str = "Temperature: " + Mathf.Round((float)(point.T) * 100.0f) / 100.0f + " C ";
        if (newlines)
        {
            str += "\n";
        }
        str += "Volume: " + Mathf.Round((float)(point.V) * 100.0f) / 100.0f + " m3/kg ";
        if (newlines)
        {
            str += "\n";
        }
        str += "Pressure: " + Mathf.Round((float)(point.P) * 10.0f) / 10.0f + " kPa ";
        if (newlines)
        {
            str += "\n";
        }
        str += "Internal Entropy: " + Mathf.Round((float)(point.S) * 10.0f) / 10.0f + " kJ/kg-C ";
        if (newlines)
        {
            str += "\n";
        }
        str += "Internal Energy: " + Mathf.Round((float)(point.U) * 10.0f) / 10.0f + " kJ/kg";        
        return str;
    }
    //outputs the thermo point's T,V,P,S,U coordinates. Used for debugging only.
    public static string ThermoPointToString(ThermoPoint point)
    {
        // Same rounding as the labelled version, with the fields joined by commas.
        string str = Mathf.Round((float)(point.T) * 100.0f) / 100.0f + " C, ";
        str += Mathf.Round((float)(point.V) * 100.0f) / 100.0f + " m3/kg, ";
        str += Mathf.Round((float)(point.P) * 10.0f) / 10.0f + " kPa, ";
        str += Mathf.Round((float)(point.S) * 10.0f) / 10.0f + " kJ/kg-C, ";
        str += Mathf.Round((float)(point.U) * 10.0f) / 10.0f + " kJ/kg";
        return str;
    }
    //gives a random real space start on the graph
    public static Vector3 RandomStart(Vector3 graphOrigin)
    {
        // Unity's integer Random.Range excludes the upper bound, so the index stays inside
        // modelData, which InitializeThermoMath must have filled.
        int index = Random.Range(0, modelData.Count);
        return ThermoPointToRealPoint(new Vector2((float)(modelData[index] as ThermoPoint).T, (float)(modelData[index] as ThermoPoint).V), graphOrigin);
    }

    //converts a real space point to a thermomath point.
    public static ThermoPoint RealPointToThermoPoint(Vector3 spacePoint, Vector3 graphOrigin)
    {
        //takes a position in Unity 3D space and converts it to Temperature and Volume (m3/kg) using the model's origin.
        double t = Mathf.Exp(spacePoint.x - graphOrigin.x);
        double v = Mathf.Exp(-(spacePoint.z - graphOrigin.z));

        // Both values are clamped before a state is built, so off-graph points map to the nearest
        // grid edge. For example, with a zero origin, x = 4.605 gives T ≈ 100 and z = 6.908 gives
        // v ≈ 0.001, and each is kept as is if it lies inside the grid.
        t = t < TM_Grid.MinTemp ? TM_Grid.MinTemp : t > TM_Grid.MaxTemp ? TM_Grid.MaxTemp : t;
        v = v < TM_Grid.MinVol ? TM_Grid.MinVol : v > TM_Grid.MaxVol ? TM_Grid.MaxVol : v;
        
        return new ThermoPoint(new KnownPoint_JP(t, v));
    }
    //converts a ThermoMath t,v point to a real space point.
    public static Vector3 ThermoPointToRealPoint(Vector2 TVspacePoint, Vector3 origin)
    {
        //converts a thermodynamics tv-space to lnTlnPlnv-space
        return origin + new Vector3(Mathf.Log(TVspacePoint.x), Mathf.Log((float)thermoBlackBox.POTV(TVspacePoint.x, TVspacePoint.y)), -Mathf.Log(TVspacePoint.y));
    }

    /// <summary>
    /// Returns a background line without disturbing the stored constant-volume, -temperature and
    /// -pressure lines. They are saved, GridLine overwrites one of them through GetConstraintPath,
    /// and then they are put back. Types other than these three yield null. pathForItweenAnimation
    /// is still reset to an empty list.
    /// </summary>
    public static Vector3[] GetGridLines(Constraint pathType, double constantValue, Vector3 graphOrigin)
    {
        // Grid lines are background only: the lines a move follows stay as they were.
        GenericConstraintLine v = currentConstV, t = currentConstT, p = currentConstP;
        Vector3[] line = GridLine(pathType, constantValue, graphOrigin);
        currentConstV = v;
        currentConstT = t;
        currentConstP = p;
        return line;
    }

    /// <summary>
    /// Picks a start state on the requested line and asks GetConstraintPath for the whole line
    /// using the -1.0 strength marker. Only the start's x and z are used there, after clamping.
    /// </summary>
    private static Vector3[] GridLine(Constraint pathType, double constantValue, Vector3 graphOrigin)
    {
        if (pathType == Constraint.volume)
        {
            // Only the volume sets a constant-volume line. The temperature 0.01 just gives a start
            // abscissa, and it is clamped to the grid range.
            return GetConstraintPath(pathType, -1.0,
                ENERGY_TYPE.HEAT, graphOrigin + new Vector3(Mathf.Log(0.01f),
                Mathf.Log((float)thermoBlackBox.POTV(0.01, constantValue)),
                -Mathf.Log((float)constantValue)),
                graphOrigin);
        }
        else if (pathType == Constraint.temperature)
        {
            // For a constant-temperature line, the start volume 0.001 is fixed and the line comes
            // from the clamped temperature.
            return GetConstraintPath(pathType, -1.0,
                            ENERGY_TYPE.HEAT, new Vector3(Mathf.Log((float)constantValue),
                            Mathf.Log((float)thermoBlackBox.POTV(constantValue,0.001)),
                            -Mathf.Log(0.001f)) + graphOrigin,
                            graphOrigin);
        }
        else if (pathType == Constraint.pressure)
        {
            // The start is T = 1000 at the volume that VOTP gives for this pressure.
            // GetConstraintPath then recomputes pressure from the clamped T and v, and the line
            // uses that recomputed value.
            return GetConstraintPath(pathType, -1.0,
                            ENERGY_TYPE.HEAT, new Vector3(Mathf.Log(1000f),
                            Mathf.Log((float)constantValue),
                            -Mathf.Log((float)thermoBlackBox.VOTP(1000,constantValue))) + graphOrigin,
                            graphOrigin);
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// Returns heat or work at the stored line point nearest the given graph position, as picked by
    /// IndexOfClosestApproach. It reads the line from the last GetConstraintPath call of the same
    /// type, so that call must come first. Constant volume reports zero work, constant entropy
    /// reports zero heat, and any other type returns 0.0.
    /// </summary>
    public static double GetHeatWorkAtPoint(Constraint pathType, ConsoleApplication1.ENERGY_TYPE heatOrWork, Vector3 realSpacePoint, Vector3 graphOrigin)
    {
        ThermoPoint point = RealPointToThermoPoint(realSpacePoint, graphOrigin);
        KnownPoint_JP localPoint = new KnownPoint_JP(point.T, point.V); //create "generic" point from x,z
        if (pathType == Constraint.temperature)
        {
            return heatOrWork == ENERGY_TYPE.WORK ? 
                currentConstT.Path[currentConstT.IndexOfClosestApproach(localPoint)].W :
                currentConstT.Path[currentConstT.IndexOfClosestApproach(localPoint)].Q;
            
        }                
        else if (pathType == Constraint.volume)
        {
            return heatOrWork == ENERGY_TYPE.WORK ?
                0.0 :
                currentConstV.Path[currentConstV.IndexOfClosestApproach(localPoint)].Q;
        }
        else if (pathType == Constraint.pressure)
        {
            return heatOrWork == ENERGY_TYPE.WORK ? 
                currentConstP.Path[currentConstP.IndexOfClosestApproach(localPoint)].W :
                currentConstP.Path[currentConstP.IndexOfClosestApproach(localPoint)].Q;
        }
        else if (pathType == Constraint.internalEnergy)
        {
            return heatOrWork == ENERGY_TYPE.WORK ?
                currentConstU.Path[currentConstU.IndexOfClosestApproach(localPoint)].W :
                currentConstU.Path[currentConstU.IndexOfClosestApproach(localPoint)].Q;
        }
        else if (pathType == Constraint.internalEntropy)
        {
            return heatOrWork == ENERGY_TYPE.WORK ? 
                currentConstS.Path[currentConstS.IndexOfClosestApproach(localPoint)].W :
                0.0;
        }
        //something has gone really wrong :(
        return 0.0;
    }
    /// <summary>
    /// Moves from (currentT, currentV) along the stored line of the given type by strength units of
    /// heatOrWork, and returns the graph position where the move ends. The line must already be
    /// stored. A type outside the five cases leaves currConstraint null, so the AddEnergy call
    /// throws.
    /// </summary>
    public static Vector3 GetRealPointAtEnergy(Constraint pathType, ENERGY_TYPE heatOrWork, double currentT, double currentV, double strength, Vector3 graphOrigin)
    {
        
        KnownPointPath currentPath = null;
        KnownPoint_JP currentKnownPoint = null;
        KnownPoint_JP point = null;
        GenericConstraintLine currConstraint = null;

        switch (pathType)
        {
            case Constraint.temperature :
                currConstraint = currentConstT;
                break;
            case Constraint.volume :
                currConstraint = currentConstV;
                break;
            case Constraint.pressure :
                currConstraint = currentConstP;
                break;
            case Constraint.internalEnergy :
                currConstraint = currentConstU;
                break;
            case Constraint.internalEntropy :
                currConstraint = currentConstS;
                break;
        }
        point = new KnownPoint_JP(currentT, currentV);
        try
        {
            currentPath = currConstraint.AddEnergy(point, strength, heatOrWork);
        }
        catch (System.ArgumentException)
        {
            // If AddEnergy rejects the move with an ArgumentException, the result is pinned to one
            // end of the line: the first point for negative strength, otherwise the last point.
            currentKnownPoint = strength < 0.0 ? currConstraint.Path[0] : currConstraint.Path[currConstraint.Path.Count-1];
            ThermoPoint tpoint = new ThermoPoint(currentKnownPoint);
            return ThermoPointToRealPoint(new Vector2((float)tpoint.T, (float)tpoint.V), graphOrigin);
        }
        // Only the end of the returned path is used as the destination.
        ThermoPoint thermoPoint = new ThermoPoint(currentPath[currentPath.Count-1]);
        return ThermoPointToRealPoint(new Vector2((float)thermoPoint.T, (float)thermoPoint.V), graphOrigin);
    }
    /// <summary>
    /// Gets the points to create a constrained process line.
    /// </summary>
    /// <returns>A vector3[] containing real space points for graph plotting</returns>
    /// <param name="pathType">Path type.</param>
    /// <param name="strength">Strength.</param>
    /// <param name="heatOrWork">Heat or work.</param>
    /// <param name="currentLocation">Current location.</param>
    /// <param name="graphOrigin">Graph origin.</param>
    public static Vector3[] GetConstraintPath(Constraint pathType, double strength, ConsoleApplication1.ENERGY_TYPE heatOrWork, Vector3 currentLocation, Vector3 graphOrigin)
    {
        // Builds the constant-property line through the current position and stores it for its
        // type. It then either returns the whole line (strength -1.0) or traces a move along it,
        // returning the moved path and leaving its per-region segments in pathForItweenAnimation.
        ArrayList listArr = new ArrayList();
        Vector3[] vect3Arr;
        KnownPointPath currentPath = null;
        GenericConstraintLine  constLine = null;
        REGION localReg = REGION.UNKNOWN;

        // From here currentLocation is relative to the origin, so x and -z are the logs of T and
        // v.
        currentLocation -= graphOrigin;
        double currT = System.Math.Exp(currentLocation.x);
        double currV = System.Math.Exp(-currentLocation.z);
        double currU;
        double currP;
        double currH;
        double currS;
        int cntr = 0;
        int ActualCntr = 0;

        // Both animation lists are replaced on every call, before the -1.0 return, so a
        // background-line request also empties pathForItweenAnimation.
        ListForItweenAnimation = new System.Collections.Generic.List<Vector3>();
        pathForItweenAnimation = new System.Collections.Generic.List<Vector3[]>();

        KnownPoint_JP point = null;
        KnownPoint_JP last = null;

        // The properties below and the line's constant are evaluated at the clamped state, not at
        // the raw position.
        currT = currT < TM_Grid.MinTemp ? TM_Grid.MinTemp : currT > TM_Grid.MaxTemp ? TM_Grid.MaxTemp : currT;
        currV = currV < TM_Grid.MinVol ? TM_Grid.MinVol : currV > TM_Grid.MaxVol ? TM_Grid.MaxVol : currV;
                        
        currU = thermoBlackBox.UOTV(currT, currV);
        currP = thermoBlackBox.POTV(currT, currV);
        currH = thermoBlackBox.HOTV(currT, currV);
        currS = thermoBlackBox.SOTV(currT, currV);
                        
        switch (pathType)
        {
            case Constraint.temperature:
                constLine = new ConstTempConstraintLine(TM_Grid, currT);
                break;
            case Constraint.volume:
                constLine = new ConstVolConstraintLine(TM_Grid, currV);
                break;
            case Constraint.pressure:
                constLine = new ConstPressureConstraintLine(TM_Grid, currP);
                break;
            case Constraint.internalEnergy:
                constLine = new ConstInternalEnergyConstraintLine(TM_Grid, currU);
                break;
            case Constraint.internalEntropy:
                constLine = new ConstEntropyConstraintLine(TM_Grid, currS);
                break;
            default:
                //should never happen
                constLine = null;
                break;
        }
        // Only an unsupported pathType gets here, and it surfaces as an ArgumentException.
        if (constLine == null) //failed the above process
        {
            Debug.Log("constLine is null in ThermoMath.GetConstraintPath");
            throw new System.ArgumentException("Invalid pathType parameter");
        }

        //record the background grid lines
        int i = 0;
        // The whole line is converted to graph space before the strength check, because this array
        // is what the -1.0 case returns.
        vect3Arr = new Vector3[constLine.Path.Count];
        foreach( KnownPoint_JP pt in constLine.Path)
        {
            listArr.Add(new ThermoPoint(pt));
            vect3Arr[i] = graphOrigin + new Vector3(Mathf.Log((float)(listArr[i] as ThermoPoint).T), Mathf.Log((float)(listArr[i] as ThermoPoint).P), -Mathf.Log((float)(listArr[i] as ThermoPoint).V));
            i++;
        }
        //store the line locally for recovery later
        switch (pathType)
        {
            // Storing replaces any earlier line of this type; later heat/work lookups and energy
            // moves use this one.
            case Constraint.volume:
                currentConstV = constLine;
                break;
            case Constraint.temperature:
                currentConstT = constLine;
                break;
            case Constraint.pressure:
                currentConstP = constLine;
                break;
            case Constraint.internalEnergy:
                currentConstU = constLine;
                break;
            case Constraint.internalEntropy:
                currentConstS = constLine;
                break;
        }
        // -1.0 is a marker meaning "line only", so a real move of exactly -1.0 also stops here.
        if (strength == -1.0)
        {
            return vect3Arr;
        }

        //add energy to the path
        point = new KnownPoint_JP(currT, currV);
        try
        {
            // An ArgumentException from AddEnergy is rethrown as an invalid heatOrWork. Any other
            // exception leaves currentPath null and is treated as no movement.
            currentPath = constLine.AddEnergy(point, strength, heatOrWork);
        }
        catch (System.ArgumentException)
        {
            Debug.Log("Adding wrong type of energy in ThermoMath.GetConstraintPath");
            throw new System.ArgumentException("Invalid heatOrWork parameter");
        }
        catch (System.Exception) /* Some error occured */
        {
            Debug.Log("Invalid point on line");
            currentPath = null;
        }
        //create the array for client
        //create the array for itween
        if (currentPath == null || currentPath.Count == 1)
        {
            //then there nothing liek a regular line, just move the camera to the same spot
            Vector3[] temp1 = new Vector3[2];
            // With no path or a one-point path, the result is a two-point segment. It holds the
            // caller's original position (origin added back), followed by either that same
            // position or the single path point.
            temp1[0] = graphOrigin + currentLocation;
            temp1[1] = currentPath == null ? temp1[0] : ThermoPointToRealPoint(new Vector2((float)currentPath[0].T, (float)currentPath[0].V), graphOrigin);
            pathForItweenAnimation.Add(temp1);
            return temp1;
        }
        listArr = new ArrayList();
        foreach (KnownPoint_JP mp in currentPath)
        {
            listArr.Add(new ThermoPoint(mp));
        }
        // Walks the path and cuts it wherever the region changes, so each new segment starts at
        // the first point of the new region. For example, regions L, L, V, V, V give [p0, p1] and
        // [p2, p3, p4].
        localReg = (listArr[0] as ThermoPoint).region;
        vect3Arr = new Vector3[listArr.Count];
        for (int iter = 0; iter < vect3Arr.Length; iter++)
        {
            vect3Arr[iter] = graphOrigin + new Vector3(Mathf.Log((float)(listArr[iter] as ThermoPoint).T), Mathf.Log((float)(listArr[iter] as ThermoPoint).P), -Mathf.Log((float)(listArr[iter] as ThermoPoint).V));
            if (localReg != (listArr[iter] as ThermoPoint).region)
            {
                // A one-point segment is doubled so every segment has two points. For example,
                // regions L, V, V give [p0, p0] and [p1, p2].
                if (ListForItweenAnimation.Count == 1)
                {
                    ListForItweenAnimation.Add(ListForItweenAnimation[0]);
                }
                pathForItweenAnimation.Add(ListForItweenAnimation.ToArray());
                ListForItweenAnimation = new System.Collections.Generic.List<Vector3>();
                localReg = (listArr[iter] as ThermoPoint).region;
            }
            ListForItweenAnimation.Add(vect3Arr[iter]);
        }
        if (ListForItweenAnimation.Count == 1)
        {
            ListForItweenAnimation.Add(ListForItweenAnimation[0]);
        }

        // The last open segment is flushed here. The returned array is the whole path, not the
        // segments.
        pathForItweenAnimation.Add(ListForItweenAnimation.ToArray());
        return vect3Arr;
    }

    /// <summary>
    /// Outlines the two-phase dome as one list. It runs along the liquid saturation points by
    /// rising temperature, then the critical point, then the vapor saturation points by falling
    /// temperature. A copy flattened onto x = ln 0.01, y = dewPoint follows, walked in reverse.
    /// With n table entries, the result has 4n + 2 points.
    /// </summary>
    public static Vector3[] GetSaturationLine(Vector3 graphOrigin)
    {
        
        System.Collections.Generic.List<Vector3> returnPoints = new System.Collections.Generic.List<Vector3>();
        System.Collections.Generic.List<Vector3> returnPoints2 = new System.Collections.Generic.List<Vector3>();

        // Shared height of the flattened copy: the log of the pressure that the equation of state
        // gives at the first saturation temperature and liquid volume.
        float dewPoint = (float)System.Math.Log(thermoBlackBox.POTV(TM_Grid.SaturationData.tVals[0],
                        TM_Grid.SaturationData.volumeSatLiquidVals[0]));

        for (int i = 0; i < TM_Grid.SaturationData.tVals.Length; i++)
        {
            returnPoints.Add(graphOrigin + new Vector3((float)System.Math.Log(TM_Grid.SaturationData.tVals[i]),
                (float)System.Math.Log(TM_Grid.SaturationData.pressureSatLiquidVals[i]),
                -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatLiquidVals[i])));
            returnPoints2.Add(graphOrigin + new Vector3((float)System.Math.Log(0.01f),
               dewPoint,
                -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatLiquidVals[i])));
        }
        // The critical point joins the two branches. The int Pc is converted to float, and the
        // volume is 1/rhoc.
        returnPoints.Add(graphOrigin + new Vector3(Mathf.Log(Tc),
            Mathf.Log(Pc),
            -Mathf.Log(1 / rhoc)));
        returnPoints2.Add(graphOrigin + new Vector3((float)System.Math.Log(0.01f),
            dewPoint,
            -(float)System.Math.Log(1 / rhoc)));
        
        for (int i = TM_Grid.SaturationData.tVals.Length -1; i >= 0; i--)
        {
            returnPoints.Add(graphOrigin + new Vector3((float)System.Math.Log(TM_Grid.SaturationData.tVals[i]),
                (float)System.Math.Log(TM_Grid.SaturationData.pressureSatVaporVals[i]),
                -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatVaporVals[i])));
            returnPoints2.Add(graphOrigin + new Vector3((float)System.Math.Log(0.01f),
               dewPoint,
                -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatVaporVals[i])));
        }
        // After the reversal, the flat copy starts at the volume of the dome's last point and ends
        // at the volume of its first.
        returnPoints2.Reverse();
        returnPoints.AddRange(returnPoints2);
        return returnPoints.ToArray();
    }

    /// <summary>
    /// Outlines the supercritical region from four traced paths. From the critical point it traces
    /// an isotherm with -10000 heat and an isobar with +10000 heat. It then traces an isotherm with
    /// -10000 heat from the isobar's end, and an isochore with +10000 heat from the first
    /// isotherm's end. Each call overwrites the stored lines and pathForItweenAnimation.
    /// </summary>
    public static Vector3[] GetSuperCriticalLine(Vector3 graphOrigin)
    {
        //cross over tc and rho c
        System.Collections.Generic.List<Vector3> returnPoints = new System.Collections.Generic.List<Vector3>();
        Vector3[] vTempArrLow;
        Vector3[] vPressArrLow;
        Vector3[] vTempArrHigh;
        Vector3[] vVolArrHigh;

        Vector3 CriticalPoint = graphOrigin + new Vector3(Mathf.Log(Tc),
                Mathf.Log(Pc),
                -Mathf.Log(1/rhoc));

        //generate plain grid lines
        vTempArrLow = GetConstraintPath(Constraint.temperature, -10000, ConsoleApplication1.ENERGY_TYPE.HEAT, CriticalPoint, graphOrigin);
        vPressArrLow = GetConstraintPath(Constraint.pressure, 10000, ConsoleApplication1.ENERGY_TYPE.HEAT, CriticalPoint, graphOrigin);

        // The first isotherm is reversed so the outline runs into the critical point and then
        // along the isobar. The isochore is reversed too, so it ends where the first isotherm
        // ended.
        for (int i = vTempArrLow.Length - 1; i >= 0; i--)
        {
            returnPoints.Add(vTempArrLow[i]);
        }
        for (int i = 0; i < vPressArrLow.Length; i++)
        {
            returnPoints.Add(vPressArrLow[i]);
        }

        //get their paths
        vTempArrHigh = GetConstraintPath(Constraint.temperature, -10000, ConsoleApplication1.ENERGY_TYPE.HEAT, vPressArrLow[vPressArrLow.Length-1], graphOrigin);
        // Indexing Length - 1 is valid because every traced call returns at least two points.
        vVolArrHigh = GetConstraintPath(Constraint.volume, 10000, ConsoleApplication1.ENERGY_TYPE.HEAT, vTempArrLow[vTempArrLow.Length - 1], graphOrigin);
        
        //merge them into returnPoints
        for (int i = 0; i < vTempArrHigh.Length; i++)
        {
            returnPoints.Add(vTempArrHigh[i]);
        }
        for (int i = vVolArrHigh.Length - 1; i >= 0; i--)
        {
            returnPoints.Add(vVolArrHigh[i]);
        }
        return returnPoints.ToArray();
    }

    /// <summary>
    /// Outlines the liquid region. It runs along the liquid saturation points by rising
    /// temperature, then the critical point and the critical isotherm traced with -10000 heat. Next
    /// comes the isochore seeded from the end of an isotherm through the first liquid saturation
    /// point, reversed and trimmed. The first point is repeated at the end to close the loop. The
    /// low isotherm only seeds that isochore and is not drawn.
    /// </summary>
    public static Vector3[] GetLiquidLine(Vector3 graphOrigin)
    {
        System.Collections.Generic.List<Vector3> returnPoints = new System.Collections.Generic.List<Vector3>();
        Vector3[] vTempArrLow;
        Vector3[] vVolArrLow;
        Vector3[] vTempArrCrit;

        Vector3 glob = graphOrigin + new Vector3((float)System.Math.Log(TM_Grid.SaturationData.tVals[0]),
            (float)System.Math.Log(TM_Grid.SaturationData.pressureSatLiquidVals[0]),
            -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatLiquidVals[0]));
        
        //get each component of the critical boundary line

        vTempArrLow = GetConstraintPath(Constraint.temperature, -10000, ConsoleApplication1.ENERGY_TYPE.HEAT, glob, graphOrigin);

        vVolArrLow = GetConstraintPath(Constraint.volume, 10000, ConsoleApplication1.ENERGY_TYPE.HEAT, vTempArrLow[vTempArrLow.Length-1], graphOrigin);

        glob = graphOrigin + new Vector3(Mathf.Log(Tc),
                Mathf.Log(Pc),
                -Mathf.Log(1 / rhoc));
        
        vTempArrCrit = GetConstraintPath(Constraint.temperature, -10000, ConsoleApplication1.ENERGY_TYPE.HEAT, glob, graphOrigin);

        //merge them into one array

        for (int i = 0; i < TM_Grid.SaturationData.tVals.Length; i++)
        {
            returnPoints.Add(graphOrigin + new Vector3((float)System.Math.Log(TM_Grid.SaturationData.tVals[i]),
                (float)System.Math.Log(TM_Grid.SaturationData.pressureSatLiquidVals[i]),
                -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatLiquidVals[i])));
        }
        returnPoints.Add(graphOrigin + new Vector3(Mathf.Log(Tc),
                Mathf.Log(Pc),
                -Mathf.Log(1 / rhoc)));
        for (int i = 0; i < vTempArrCrit.Length; i++)
        {
            returnPoints.Add(vTempArrCrit[i]);
        }
        for (int i = vVolArrLow.Length - 1; i >= 0; i--)
        {
            // Keeps only isochore points whose x lies below ln Tc from the origin, that is, points
            // with T below Tc.
            if (vVolArrLow[i].x < graphOrigin.x + Mathf.Log(Tc))
            {
                returnPoints.Add(vVolArrLow[i]);
            }
        }
        returnPoints.Add(returnPoints[0]);
        return returnPoints.ToArray();
    }

    /// <summary>
    /// Outlines the superheated-vapor region. From the first vapor saturation point it traces an
    /// isotherm with +10000 heat, then an isochore with +10000 heat from its end, then an isotherm
    /// with -10000 heat from that end. It also traces an isobar with +10000 heat from the critical
    /// point. These are joined, followed by the vapor saturation curve by falling temperature.
    /// </summary>
    public static Vector3[] GetSuperHeatedVaporLine(Vector3 graphOrigin)
    {
        System.Collections.Generic.List<Vector3> returnPoints = new System.Collections.Generic.List<Vector3>();
        Vector3[] vTempArrSat;
        Vector3[] vVolArrSat;
        Vector3[] vTempArrLow;
        Vector3[] vTempArrCrit;
        Vector3[] vPressArrCrit;

        //low per T
        Vector3 glob = graphOrigin + new Vector3((float)System.Math.Log(TM_Grid.SaturationData.tVals[0]),
            (float)System.Math.Log(TM_Grid.SaturationData.pressureSatVaporVals[0]),
            -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatVaporVals[0]));
        
        // Each traced path starts at the last point of the one before it, so the pieces join end
        // to end.
        vTempArrSat = GetConstraintPath(Constraint.temperature, 10000, ConsoleApplication1.ENERGY_TYPE.HEAT, glob, graphOrigin);
        vVolArrSat = GetConstraintPath(Constraint.volume, 10000, ConsoleApplication1.ENERGY_TYPE.HEAT, vTempArrSat[vTempArrSat.Length - 1], graphOrigin);
        vTempArrLow = GetConstraintPath(Constraint.temperature, -10000, ConsoleApplication1.ENERGY_TYPE.HEAT, vVolArrSat[vVolArrSat.Length - 1], graphOrigin);
        //high por T

        glob = graphOrigin + new Vector3(Mathf.Log(Tc),
                Mathf.Log(Pc),
                -Mathf.Log(1 / rhoc));
        vPressArrCrit = GetConstraintPath(Constraint.pressure, 10000, ConsoleApplication1.ENERGY_TYPE.HEAT, glob, graphOrigin);

        //build into return

        for (int i = 0; i < vTempArrSat.Length; i++)
        {
                returnPoints.Add(vTempArrSat[i]);
        }
        for (int i = 0; i < vVolArrSat.Length; i++)
        {
            returnPoints.Add(vVolArrSat[i]);
        }
        for (int i = 0; i < vTempArrLow.Length; i++)
        {
            // From the low isotherm, keeps only points whose y is at most ln Pc above the origin,
            // that is, pressure no greater than Pc.
            if (vTempArrLow[i].y <= graphOrigin.y + Mathf.Log(Pc))
            {
                returnPoints.Add(vTempArrLow[i]);
            }
        }
        // The critical isobar is added in reverse order, ahead of the vapor saturation points
        // taken by falling temperature.
        for (int i = vPressArrCrit.Length - 1; i >= 0; i--)
        {
            returnPoints.Add(vPressArrCrit[i]);
        }
        for (int i = TM_Grid.SaturationData.tVals.Length - 1; i >= 0; i--)
        {
            returnPoints.Add(graphOrigin + new Vector3((float)System.Math.Log(TM_Grid.SaturationData.tVals[i]),
                (float)System.Math.Log(TM_Grid.SaturationData.pressureSatVaporVals[i]),
                -(float)System.Math.Log(TM_Grid.SaturationData.volumeSatVaporVals[i])));
        }
        return returnPoints.ToArray();
    }
}
