/*
 * A component whose per-frame Update does nothing at all.
 */
using UnityEngine;

public class UI_NextLevelTrigger : MonoBehaviour
{
	void Update ()
	{
	}
}
