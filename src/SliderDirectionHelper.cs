using UnityEngine;

/// <summary>
/// Keeps one thumb shared between the add and remove sliders. Whichever slider has moved becomes
/// its parent, and the other slider is reset to zero.
/// </summary>
public class SliderDirectionHelper : MonoBehaviour 
{

	private GameObject addEnergy;
	private GameObject removeEnergy;
	
	private UISlider addUISlider;
	private UISlider removeUISlider;
	
	//the label showing how much energy is in the piston
	private UILabel currentEnergyLabel;
	//thumb shared between the two sliders to allow smooth transition
	private GameObject commonThumb;

	//the HeatWorkToggleButtonLabel, which we'll use to overlay our overlay directional label in some cases
	private GameObject heatWorkLabel;


	// Use this for initialization
	void Start () 
	{
		//back-end references for each of the sliders
		addEnergy = GameObject.Find("ThrottleAddSlider");
		removeEnergy = GameObject.Find("ThrottleRemoveSlider");
		heatWorkLabel = GameObject.Find("HeatWorkToggleButtonLabel");

		//utility references to interface items
		currentEnergyLabel = GameObject.Find("ThrottleCurrentEnergyLabel").GetComponent<UILabel>();
		addUISlider = addEnergy.GetComponent<UISlider>();
		removeUISlider = removeEnergy.GetComponent<UISlider>();
		commonThumb = GameObject.Find("ThrottleAddRemoveThumb");
	}
	
	/// <summary>
	/// LateUpdate runs after the sliders update this frame, so the labels follow the thumb's final
	/// position.
	/// </summary>
	void LateUpdate()
	{
		//if remove energy hasn't been initialized, don't try to do anything
		if( removeUISlider == null )
		{
			return;
		}

		// check if remove slider has movement yet, put the right slider in control of the thumb if so
		if( removeUISlider.sliderValue > 0.001f && commonThumb.transform.parent != removeEnergy.transform )
		{
			commonThumb.transform.parent = removeEnergy.transform;
			addUISlider.sliderValue = 0f;
		}
		// same for adding
		else if( addUISlider.sliderValue > 0.001f && commonThumb.transform.parent != addEnergy.transform )
		{
			commonThumb.transform.parent = addEnergy.transform;
			removeUISlider.sliderValue = 0f;
		}
		
		//update spot label and heat/work label spot (over the thumb)
		Vector3 newPos = commonThumb.transform.position;
		currentEnergyLabel.transform.position = newPos;
		heatWorkLabel.transform.position = newPos;

		//make the label spot slightly up and left of the thumb so we can see
		currentEnergyLabel.transform.position += new Vector3(-0.3f,-0.1f,0f);
	}
}
