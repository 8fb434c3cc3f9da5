/*
 * Shows a tutorial prompt for a Node. Start caches the child widgets and measures the background's
 * half size in screen pixels. SetUpWithNodeAndDisplay then fills the text, sizes the background,
 * lays out up to four option buttons, places the prompt through PositionNode and subscribes
 * TouchReceived to the global touch event. The prompt stays until a touch on the node's dismiss
 * object arrives after a short delay. TouchReceived then reports the chosen option, unsubscribes,
 * revokes the pan and zoom grants, restores the saved touch state and asks LevelManager to dismiss
 * the node. Setup relies on fields that Start fills, so Start must run first.
 */
using UnityEngine;

public class InfoNodeScript : MonoBehaviour
{
	private Node node;
	private GameObject background;
	private UILabel headerLabel;
	private UILabel descriptionLabel;
	private float totalWidth;
	private float buttonWidth;
	/// <summary>
	/// Fixed at four slots to match children named SelectionButton1 to SelectionButton4; each label
	/// is the Label child of its button.
	/// </summary>
	private GameObject[] selectionButtons = new GameObject[4];
	private UILabel[] selectionButtonLabels = new UILabel[4];
	
	/// <summary>
	/// Background heights in local scale units: a prompt with options uses the larger height, and
	/// one without uses the smaller.
	/// </summary>
	private float largerPromptHeight = 600;
	private float smallerPromptHeight = 450;
	private GameObject arrow;
	private Camera uiCamera;
	/// <summary>
	/// Half width and half height of the prompt in screen pixels, measured once in Start and used
	/// as edge margins by PositionNode.
	/// </summary>
	private Vector3 largerPromptHalfSize;
	private Vector3 smallerPromptHalfSize;
	private bool prevZoomState;
	private bool prevPanState;
	/// <summary>
	/// Time.time when the prompt was shown; TouchReceived ignores touches arriving minDisplayTime
	/// seconds or less after it.
	/// </summary>
	private float firstShownTime;
	private float minDisplayTime = 0.13f;
	
	void Start()
	{
		background = gameObject.transform.FindChild("LevelInfoBackground").gameObject;
		headerLabel = gameObject.transform.FindChild("HeaderLabel").gameObject.GetComponent<UILabel>();
		descriptionLabel = gameObject.transform.FindChild("DescriptionLabel").gameObject.GetComponent<UILabel>();
		// The index runs from 1 so it can build the child names, and i-1 stores into the
		// zero-based arrays.
		for(int i=1; i<=selectionButtons.Length; i++)
		{
			selectionButtons[i-1] = gameObject.transform.FindChild("SelectionButton"+i).gameObject;
			selectionButtonLabels[i-1] = selectionButtons[i-1].transform.FindChild("Label").GetComponent<UILabel>();
		}
		
		// Button spacing is computed in local scale units, with the background width as the full
		// row.
		totalWidth = background.transform.localScale.x;
		buttonWidth = selectionButtons[0].transform.FindChild("Background").localScale.x;

		arrow = gameObject.transform.FindChild("Arrow").gameObject;
		uiCamera = GameObject.Find("UICamera").gameObject.camera;
		
		// These are the left-edge centre and top-edge centre of the background in world space.
		// Their screen-space difference is (half width, half height) in pixels; a centre at
		// (400,300) with edges at x 250 and y 450 gives (150,150).
		Vector3 larger1 = new Vector3(background.transform.position.x-background.transform.lossyScale.x/2.0f, background.transform.position.y, background.transform.position.z);
		Vector3 larger2 = new Vector3(background.transform.position.x, background.transform.position.y+background.transform.lossyScale.y/2.0f, background.transform.position.z);

		Vector3 screenSpace1 = uiCamera.WorldToScreenPoint(larger1);
		Vector3 screenSpace2 = uiCamera.WorldToScreenPoint(larger2);
		
		largerPromptHalfSize = screenSpace2 - screenSpace1;
		smallerPromptHalfSize = largerPromptHalfSize;
		// Pixels per local unit, treating the background's starting height as largerPromptHeight.
		// A 300 pixel half height gives 300/300 = 1, so the smaller half height becomes
		// (600-450)*1 = 150 pixels.
		float uiScaleMod = largerPromptHalfSize.y/(largerPromptHeight/2.0f);
		smallerPromptHalfSize.y = (largerPromptHeight-smallerPromptHeight)*uiScaleMod;
	}
	
	
	public void SetUpWithNodeAndDisplay(Node aNode)
	{
		node = aNode;
		
		headerLabel.text = node.title;
		descriptionLabel.text = node.text;
		
		// With null options the prompt has no buttons, interval stays zero and the smaller
		// background is used.
		float interval = 0.0f;
		int optionCount = 0;
		if(node.options != null)
		{
			optionCount = node.options.Length;
			// Equal gaps around and between the buttons: a width of 1000, a button width of 200
			// and two options give (1000-400)/3 = 200.
			interval =((totalWidth - (optionCount * buttonWidth))/(optionCount+1));
		}
		Vector3 newSize;
		if(optionCount == 0)
		{
			background.transform.localScale = new Vector3(background.transform.localScale.x, smallerPromptHeight, background.transform.localScale.z);
			newSize = smallerPromptHalfSize;

		}
		else
		{
			background.transform.localScale = new Vector3(background.transform.localScale.x, largerPromptHeight, background.transform.localScale.z);
			newSize = largerPromptHalfSize;
		
		}
		if(node.arrowOrientation == ArrowOrientation.none)
		{
			arrow.SetActive(false);
		}
		else
		{
			arrow.SetActive(true);
		}
		
		
		// newSize tells PositionNode which height was chosen; the middle placements compare it
		// against smallerPromptHalfSize.
		PositionNode(newSize);
		
		// The touch state is saved before any UI is hidden, and TouchReceived restores it on
		// dismissal; only the dismiss object is then made selectable.
		Singleton<GameStatus>.Instance.SaveTouchState();
		Singleton<GameStatus>.Instance.MakeAllUIInvisible();
		Singleton<GameStatus>.Instance.SetUIVisibility(node.dismissObject, ThermoUIObjectVisibility.selected);
		if(node.dismissObject == ThermoUIObject.thermoSelectionButtonAny)
		{
			// The four selection buttons; buttons past optionCount are hidden.
			for(int i = (int)ThermoUIObject.thermoSelectionButton1; i<=(int)ThermoUIObject.thermoSelectionButton4; i++)
			{
				// Offset from button 1 in the enum, used as the option and array index. With two
				// options, offsets 0 and 1 are laid out and the others are hidden.
				int j = i-(int)ThermoUIObject.thermoSelectionButton1;
				if(optionCount > j)
				{
					Singleton<GameStatus>.Instance.SetUIVisibility((ThermoUIObject)i, ThermoUIObjectVisibility.selected);
					selectionButtonLabels[j].text = node.options[j];
					// Centres run left to right from the row's left edge at -totalWidth/2. With
					// the figures above, offset 0 sits at 0+300-500 = -200 and offset 1 at
					// 400+300-500 = 200.
					selectionButtons[j].transform.localPosition = new Vector3(j*(buttonWidth+interval)+(interval+buttonWidth/2.0f)-totalWidth/2.0f, 
						selectionButtons[j].transform.localPosition.y, selectionButtons[j].transform.localPosition.z);
				}
				else
				{
					Singleton<GameStatus>.Instance.SetUIVisibility((ThermoUIObject)i, ThermoUIObjectVisibility.invisible);
				}
			}
		}
		
		// Pan and zoom are granted only when the node asks for them, and TouchReceived revokes the
		// same ones.
		if(node.allowCameraPanWhileDisplayed)
		{
			Singleton<GameStatus>.Instance.AllowPan(true);
		}
		if(node.allowCameraZoomWhileDisplayed)
		{
			Singleton<GameStatus>.Instance.AllowZoom(true);
		}

		// Each call adds another subscription; TouchReceived and OnDestroy each remove one.
		firstShownTime = Time.time;
		ThermoEvents.ThermoTouchEvent += new ThermoEvents.UITouchNotification(TouchReceived);
		// Activated last, after the text, size, position and subscription are all set.
		gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Converts a screen-pixel anchor through the UI camera to a world position at z -1. Anchors
	/// sit 5% in from the screen edges and are offset by the half size, so the prompt's edge rather
	/// than its centre meets that margin.
	/// </summary>
	private void PositionNode(Vector3 halfSize)
	{
		switch(node.nodeLocation)
		{
		// Top placements ignore the passed size and always use the larger half size.
		case PromptLocation.topLeft:
			halfSize = largerPromptHalfSize;
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.05f*uiCamera.pixelWidth+halfSize.x, 
			                                                                      0.95f*uiCamera.pixelHeight-halfSize.y, -1.0f));
			break;
		case PromptLocation.topMiddle:
			halfSize = largerPromptHalfSize;
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.5f*uiCamera.pixelWidth, 
			                                                                      0.95f*uiCamera.pixelHeight-halfSize.y, -1.0f));
			break;
		case PromptLocation.topRight:
			halfSize = largerPromptHalfSize;
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.95f*uiCamera.pixelWidth-halfSize.x, 
			                                                                      0.95f*uiCamera.pixelHeight-halfSize.y, -1.0f));
			break;
		case PromptLocation.middleLeft:
			// For a short prompt the centre moves down by half the smaller half height; 150 pixels
			// gives -75.
			float yOffset = 0.0f;
			if(halfSize == smallerPromptHalfSize)
			{
				yOffset = -smallerPromptHalfSize.y/2.0f;
			}
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.05f*uiCamera.pixelWidth+halfSize.x, 
			                                                                        0.5f*uiCamera.pixelHeight+yOffset, -1.0f));
			break;
		case PromptLocation.middle:
			yOffset = 0.0f;
			if(halfSize == smallerPromptHalfSize)
			{
				yOffset = -smallerPromptHalfSize.y/2.0f;
			}
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.5f*uiCamera.pixelWidth, 
			                                                                       0.5f*uiCamera.pixelHeight+yOffset, -1.0f));
			break;
		case PromptLocation.middleRight:
			yOffset = 0.0f;
			if(halfSize == smallerPromptHalfSize)
			{
				yOffset = -smallerPromptHalfSize.y/2.0f;
			}
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.95f*uiCamera.pixelWidth-halfSize.x, 
			                                                                      0.5f*uiCamera.pixelHeight+yOffset, -1.0f));
			break;
		// Bottom placements keep the passed half size, so the centre rises by the half height
		// chosen in SetUpWithNodeAndDisplay.
		case PromptLocation.bottomLeft:
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.05f*uiCamera.pixelWidth+halfSize.x, 
			                                                                      0.05f*uiCamera.pixelHeight+halfSize.y, -1.0f));
			break;
		case PromptLocation.bottomMiddle:
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.5f*uiCamera.pixelWidth, 
			                                                                      0.05f*uiCamera.pixelHeight+halfSize.y, -1.0f));
			break;
		case PromptLocation.bottomRight:
			gameObject.transform.position = uiCamera.ScreenToWorldPoint(new Vector3(0.95f*uiCamera.pixelWidth-halfSize.x, 
			                                                                      0.05f*uiCamera.pixelHeight+halfSize.y, -1.0f));
			break;
		}
	}
	
	/// <summary>
	/// Receives every touch while the prompt is subscribed. The prompt closes only on a touch of
	/// the dismiss object, or on any of the four selection buttons when the dismiss object is
	/// thermoSelectionButtonAny.
	/// </summary>
	public void TouchReceived(ThermoUIObject touchedObject)
	{
		// Touches 0.13 seconds or less after display are dropped without dismissing.
		if(Time.time - firstShownTime <= minDisplayTime){return;}
		if(touchedObject == node.dismissObject ||
		   (node.dismissObject == ThermoUIObject.thermoSelectionButtonAny &&
		   (touchedObject == ThermoUIObject.thermoSelectionButton1 || touchedObject == ThermoUIObject.thermoSelectionButton2 || touchedObject == ThermoUIObject.thermoSelectionButton3 || touchedObject == ThermoUIObject.thermoSelectionButton4)))
		{
			// Maps the button enum values to option indices 0 to 3.
			if(node.MultipleOptions()){node.NextNodeAtIndexSelected((int)touchedObject-(int)ThermoUIObject.thermoSelectionButton1);}
			// Unsubscribes before the dismissal steps, so later touches no longer reach this
			// prompt.
			if(ThermoEvents.ThermoTouchEvent != null) {ThermoEvents.ThermoTouchEvent -= new ThermoEvents.UITouchNotification(TouchReceived);}
			//this function is how it is dismissed
			if(node.allowCameraPanWhileDisplayed)
			{
				Singleton<GameStatus>.Instance.AllowPan(false);
			}
			if(node.allowCameraZoomWhileDisplayed)
			{
				Singleton<GameStatus>.Instance.AllowZoom(false);
			}
			// Pairs with SaveTouchState in SetUpWithNodeAndDisplay.
			Singleton<GameStatus>.Instance.RestoreTouchState();
			// Dismissal is handed to LevelManager once the touch state is restored.
			Singleton<LevelManager>.Instance.DismissNode();
		}
	}
	
	/// <summary>
	/// Removes any remaining subscription, so the static delegate no longer calls this destroyed
	/// component.
	/// </summary>
	void OnDestroy()
	{
		//removes the subscription to the event
		if(ThermoEvents.ThermoTouchEvent != null) {ThermoEvents.ThermoTouchEvent -= new ThermoEvents.UITouchNotification(TouchReceived);}
	}
}
