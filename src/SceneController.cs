using UnityEngine;


/// <summary>
/// Controller for thermo game scenes
/// </summary>
public class SceneController : MonoBehaviour {

    public SceneController()
    {
    
    }
    
	// Use this for initialization
	void Start () {
        ThermoMath.InitializeThermoMath();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
  

}
