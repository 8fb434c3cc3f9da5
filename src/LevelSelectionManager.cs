/*
 * Unlocks level buttons and shows thermo badges from PlayerPrefs progress saved under a login
 * name. If the stored DataOwner differs from the login, it first resets the progress keys for
 * eight levels, then loads them.
 */
using UnityEngine;

public class LevelSelectionManager : MonoBehaviour {

	/// <summary>
	/// Reset in Start. Button_LevelSelect sets it to the clicked button's index plus one before
	/// ThermoWorld loads.
	/// </summary>
	public static Tutorial_Manager.TUTORIAL_STATE levelToLoad; //global variable
	public Button_LevelSelect[] allLevelButons;

	// Use this for initialization
	void Start () {
		levelToLoad = Tutorial_Manager.TUTORIAL_STATE.NO_LEVEL_SELECTED;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetupLevelSelection(string loginName)
	{
		// Progress belongs to one login. A different name takes the reset path and wipes the saved
		// keys.
		if (PlayerPrefs.HasKey("DataOwner") && (PlayerPrefs.GetString("DataOwner") == loginName))
		{
			LoadPlayerData();
		}
		else
		{
			SetupForNewPlayer(loginName);
		}
	}
	
	private void LoadPlayerData()
	{
		// Button i pairs with key Level(i+1)Thermos. With CompletedLevels = 2, buttons 0 and 1 are
		// unlocked, and their badges come from Level1Thermos and Level2Thermos.
		for (var i = 0; i < PlayerPrefs.GetInt("CompletedLevels"); i++)
		{
			allLevelButons[i].levelLock.SetActive(false);
			
			for (var j = 0; j < PlayerPrefs.GetInt("Level" + (i + 1) + "Thermos"); j++)
			{
				allLevelButons[i].thermoBadges[j].SetActive(true);
			}
		}
		
		// With no completed levels the loop does nothing, so the first button is unlocked here.
		if (PlayerPrefs.GetInt("CompletedLevels") == 0)
		{
			allLevelButons[0].levelLock.SetActive(false);
		}
	}
	
	private void SetupForNewPlayer(string loginName)
	{
		PlayerPrefs.SetString("DataOwner", loginName);
		PlayerPrefs.SetInt("Score", 0);
		PlayerPrefs.SetInt("CompletedLevels", 0);
		PlayerPrefs.SetInt("Level1Thermos", 0);
		PlayerPrefs.SetInt("Level2Thermos", 0);
		PlayerPrefs.SetInt("Level3Thermos", 0);
		PlayerPrefs.SetInt("Level4Thermos", 0);
		PlayerPrefs.SetInt("Level5Thermos", 0);
		PlayerPrefs.SetInt("Level6Thermos", 0);
		PlayerPrefs.SetInt("Level7Thermos", 0);
		PlayerPrefs.SetInt("Level8Thermos", 0);
		// Save writes the reset to storage before LoadPlayerData reads it back.
		PlayerPrefs.Save();
	
		LoadPlayerData();
	}
}
