/*
 * A component whose OnClick handler takes no action when called.
 */
using UnityEngine;

public class NOTINUSE_Button_HeatWorkToggle : MonoBehaviour
{
	void OnClick ()
	{

	}
}
