using UnityEngine;

/// <summary>
/// The energy button. The selected club sets the maximum; the first press ("Add Energy") starts the
/// amount inside the rings swinging between zero and that maximum, the second ("Select Energy")
/// takes the amount shown, and the move along the selected line starts.
/// </summary>
public class Button_EnergyHit : MonoBehaviour {
	public delegate void EnergySelectionButtonClick();
	public static event EnergySelectionButtonClick buttonClick;

	public delegate void EnergySelectionButtonClickWithAmount(float amount);
	public static event EnergySelectionButtonClickWithAmount buttonClickWithAmount;

	// Maxima of the small, medium and large clubs, in kJ/kg
	public float[] heatClubMaxima = { 25f, 250f, 2500f };
	public float[] workClubMaxima = { 25f, 250f, 2500f };
	// Seconds the amount takes to swing from zero to the maximum
	public float swingTime = 1f;
	public UILabel amountLabel;
	public UILabel buttonLabel;

	private GUIManager guiManager;
	private GlobalValues globalVals;
	private bool selecting = false;
	private float selectStart;
	private float maximum;
	private float amount;

	void Start () {
		guiManager = GameObject.Find("Globals").GetComponent<GUIManager>();
		globalVals = GameObject.Find("Globals").GetComponent<GlobalValues>();
		buttonLabel.text = "Add Energy";
		amountLabel.text = string.Empty;
	}

	void Update () {
		if (selecting) {
			// Up in swingTime, back down in swingTime, and again
			float phase = Mathf.Abs((((Time.time - selectStart) / swingTime) + 1f) % 2f - 1f);
			amount = Mathf.Round(maximum * phase);
			amountLabel.text = amount + " kJ/kg";
		}
	}

	void OnClick () {
		EasyTouch_FreeCam.buttonPress = true;

		if (!selecting) {
			maximum = ClubMaximum();
			// Nothing to add without a club and a line to move along
			if (maximum <= 0f || globalVals.selectedConstraint == null)
				return;
			selecting = true;
			selectStart = Time.time;
			amount = 0f;
			amountLabel.text = "0 kJ/kg";
			buttonLabel.text = "Select Energy";
		} else {
			selecting = false;
			buttonLabel.text = "Add Energy";
			// No second move until this one is over
			globalVals.enableHit = false;
			GameObject.Find("UI_HitRegion").GetComponentInChildren<UICamera>().enabled = false;
			if (buttonClickWithAmount != null)
				buttonClickWithAmount(amount);
		}

		if (buttonClick != null)
			buttonClick();
	}

	/// <summary>
	/// The maximum of the selected club: its place among the heat or work clubs.
	/// </summary>
	private float ClubMaximum() {
		for (int i = 0; i < guiManager.heatClubButtons.Length; i++)
			if (guiManager.heatClubButtons[i].name == globalVals.selectedClub)
				return heatClubMaxima[i];
		for (int i = 0; i < guiManager.workClubButtons.Length; i++)
			if (guiManager.workClubButtons[i].name == globalVals.selectedClub)
				return workClubMaxima[i];
		return 0f;
	}
}
