/*
 * Draws and restyles ten thermodynamic constraint lines on the surface around the player ball.
 * Each constraint owns two consecutive dictionary slots: the even slot is traced with a +10000
 * span and the following odd slot with -10000, and both use ThermoMath paths that start at the
 * ball. Start fills the slots, initializes ThermoMath and draws every line. The lines are rebuilt
 * when the ball stops, and only the current pair is rebuilt when the energy choice changes; both
 * rebuilds are wrapped in ConstraintRenderUpdate(false) and (true) calls. Visibility events switch
 * a pair on or off and choose its material.
 */
using System.Collections.Generic;

using UnityEngine;
using ConsoleApplication1;


public class ConstraintLineController : MonoBehaviour {

	/// <summary>
	/// Inclusive bounds of the slot keys filled in Start; passing both to PopulateConstaintLines
	/// rebuilds all ten lines.
	/// </summary>
	private const int MIN_INDEX = 0;
	private const int MAX_INDEX = 9;
	
	// References to macrostate constraints
	private GameObject playerBall;
	private Vector3 surfaceOrigin;
	
    public Material normalConstraintMaterial;
    public Material selectedConstraintMaterial;
	public Material addWorkMaterial;
	public Material addHeatMaterial;
	public Material remWorkMaterial;
	public Material remHeatMaterial;

    /// <summary>
    /// Maps slot index to renderer; slots 2c and 2c+1 belong to constraint value c, so constraint
    /// value 2 uses slots 4 and 5.
    /// </summary>
    private Dictionary<int,LineRenderer> constraintLineht;
    /// <summary>
    /// Reused by UpdateConstraintLineVisibility for the pair it is styling; each call overwrites
    /// both.
    /// </summary>
    private LineRenderer selectedLineAdd;
    private LineRenderer selectedLineRem;
	
    private bool showTemperature;
    private bool showVolume;
    private bool showPressure;
    private bool showEntropy;
    private bool showEnergy;
	
	// Use this for initialization
	void Start () {
	
        playerBall = GameObject.Find("PlayerBall");
        surfaceOrigin = GameObject.Find("ThermoSurface").transform.position;
		
        constraintLineht = new Dictionary<int, LineRenderer>();
        constraintLineht.Add (0, GameObject.Find("TemperatureConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (1, GameObject.Find("NTemperatureConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (2, GameObject.Find("VolumeConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (3, GameObject.Find("NVolumeConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (4, GameObject.Find("PressureConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (5, GameObject.Find("NPressureConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (6, GameObject.Find("EntropyConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (7, GameObject.Find("NEntropyConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (8, GameObject.Find("InternalEnergyConstraintLine").GetComponent<LineRenderer>());
        constraintLineht.Add (9, GameObject.Find("NInternalEnergyConstraintLine").GetComponent<LineRenderer>());
		
        ThermoEvents.ConstraintLineVisibility += UpdateConstraintLineVisibility;
		ThermoEvents.EnergyChange += EnergyWasChanged;
        ThermoEvents.PlayerBallMovementChanged += BallStateChanged;

        // ThermoMath is initialized before the population below makes its first path query.
        ThermoMath.InitializeThermoMath();
        PopulateConstaintLines(MIN_INDEX, MAX_INDEX);

	}

    /// <summary>
    /// Removes the same three handlers added in Start so the events stop calling this component
    /// once it is gone.
    /// </summary>
    void OnDestroy()
    {
        ThermoEvents.ConstraintLineVisibility -= UpdateConstraintLineVisibility;
        ThermoEvents.EnergyChange -= EnergyWasChanged;
        ThermoEvents.PlayerBallMovementChanged -= BallStateChanged;

    }

    private void PopulateConstaintLines(int startIndex, int endIndex)
    {
        LineRenderer lr;
                                                
        for(int i = startIndex; i <= endIndex; i++)
        {
            // A missing key leaves lr null, which the check below skips.
            constraintLineht.TryGetValue(i, out lr);
            if(lr != null)
            {
                // Volume paths always use heat and entropy paths always use work; every other
                // constraint follows the player's current energy choice. Slot 7, for example, is
                // the entropy line with a -10000 span and work.
                Vector3[] points = ThermoMath.GetConstraintPath((Constraint)(i/2), (i%2==0?10000:-10000), (i/2==(int)Constraint.internalEntropy?ENERGY_TYPE.WORK:(i/2==(int)Constraint.volume?ENERGY_TYPE.HEAT:(ENERGY_TYPE)Singleton<GameStatus>.Instance.CurrentEnergy)), playerBall.transform.position, surfaceOrigin);

                // The vertex count is set before any position, so every index written below is in
                // range.
                lr.SetVertexCount(points.Length);
                for(int index = 0; index < points.Length; index++)
                {
                    lr.SetPosition(index, points[index]);
                }
            }
        }
    }

    /// <summary>
    /// Only a stop triggers a rebuild, so the lines are traced from where the ball came to rest
    /// rather than while it moves.
    /// </summary>
    private void BallStateChanged(bool isBallMoving)
    {
        if(!isBallMoving)
        {
            if(ThermoEvents.ConstraintRenderUpdate != null)
            {
                ThermoEvents.ConstraintRenderUpdate(false);   
            }

            PopulateConstaintLines(MIN_INDEX,MAX_INDEX);

            if(ThermoEvents.ConstraintRenderUpdate != null)
            {
                ThermoEvents.ConstraintRenderUpdate(true);   
            }
        }
    }

    private void EnergyWasChanged()
    {
        if(ThermoEvents.ConstraintRenderUpdate != null)
        {
            ThermoEvents.ConstraintRenderUpdate(false);   
        }
		
        // Reapplied first because the selected pair's material depends on the energy choice that
        // just changed.
        UpdateConstraintLineVisibility(Singleton<GameStatus>.Instance.CurrentConstraint, Singleton<GameStatus>.Instance.GetConstraintVisibility(Singleton<GameStatus>.Instance.CurrentConstraint));
        // Rebuilds just the current pair; constraint value 3, for example, gives slots 6 and 7.
        int i = (int)Singleton<GameStatus>.Instance.CurrentConstraint*2;
        PopulateConstaintLines(i,i+1);

        if(ThermoEvents.ConstraintRenderUpdate != null)
        {
            ThermoEvents.ConstraintRenderUpdate(true);   
        }
    }


    private void UpdateConstraintLineVisibility(Constraint constraint, ThermoUIObjectVisibility visibility)
    {
		int i = (int)constraint*2;
        constraintLineht.TryGetValue(i, out selectedLineAdd);
		i++;
        constraintLineht.TryGetValue(i, out selectedLineRem);
        
        // Only the invisible and inactive states hide the pair; any other state keeps it active.
        bool isVisible = visibility != ThermoUIObjectVisibility.invisible && visibility != ThermoUIObjectVisibility.inactive;

        if(selectedLineAdd != null)
        {
            selectedLineAdd.gameObject.SetActive(isVisible);
        }
    
        if(selectedLineRem != null)
        {
            selectedLineRem.gameObject.SetActive(isVisible);
        }
        
        // A selected pair shows heat or work colors, with separate materials for the + and -
        // lines; every other state falls back to the normal material.
        if(visibility == ThermoUIObjectVisibility.selected)
        {
            if(selectedLineAdd != null)
            {
                selectedLineAdd.renderer.material = (Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.heat)?addHeatMaterial:addWorkMaterial;
            }
            if(selectedLineRem != null)
            {
                selectedLineRem.renderer.material = (Singleton<GameStatus>.Instance.CurrentEnergy == EnergySelection.heat)?remHeatMaterial:remWorkMaterial;
            }
        }
        else
        {
            if(selectedLineAdd != null)
            {
                selectedLineAdd.renderer.material = normalConstraintMaterial;
            }
            if(selectedLineRem != null)
            {
                selectedLineRem.renderer.material = normalConstraintMaterial;
            }
        }
        
    }
}
