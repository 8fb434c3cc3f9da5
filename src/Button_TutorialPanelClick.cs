/*
 * Forwards each click to subscribers of the static tutorialPanelClick event; Start and Update do
 * nothing.
 */
using UnityEngine;

public class Button_TutorialPanelClick : MonoBehaviour {

    public delegate void TutorialPanelClick();
    public static event TutorialPanelClick tutorialPanelClick;

    void Start () {
    }

    void OnClick() {
        tutorialPanelClick();
    }

    void Update () {
        
    }
}
