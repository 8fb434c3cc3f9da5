/*
 * Runs the end-of-level results panel. One coroutine scales the panel in, then counts up moves,
 * goals and a computed score, and awards one to three badges by score. It then grows one bar per
 * completed level, saves score, progress and badge count to PlayerPrefs, and scales the panel out.
 * An EasyTouch touch handler sets a skip flag, and each stage polls it, so a touch cuts a count-up
 * short or moves past a wait. The badge animation also sets that flag itself, so badge stages
 * advance without a touch.
 */
using UnityEngine;
using System.Collections;

public class LevelCompleteManager : MonoBehaviour {
	public GameObject	levelCompletePanel;
	public GameObject	completeBadge1;
	public GameObject	completeBadge2;
	public GameObject	completeBadge3;
	
	public Camera		completePanelCam;
	
	/// <summary>
	/// Indexed in parallel with emptyCompleteBars: the bar loops read completeBars[i] for every
	/// empty bar's index.
	/// </summary>
	public GameObject[]	completeBars;
	public GameObject[]	emptyCompleteBars;
	
	public UILabel		scoreItemsLabel;
	public UILabel		itemLabel;
	public UILabel		levelsCompletedLabel;
	public UILabel		congratsLabel;
	
	float				animationStartTime;
	float				animationLerpTime;
	
	/// <summary>
	/// Stays -1 until the score stage of StartCompleteScreen first computes it.
	/// </summary>
	public int			finalScore					= -1;
	
	int					levelsComplete				= 1;
	
	float				largeBadgeSize				= 4.5f;
	float				mediumBadgeSize				= 3.5f;
	float				smallBadgeSize				= 2.0f;
	
	string				numberMovesTaken			= "Moves Taken:";
	/// <summary>
	/// Each text builds on the one before, so its lines match the "\n\n"-separated values in
	/// scoreItemsLabel.
	/// </summary>
	string				numberGoals					= "Moves Taken:\n\nGoals:";
	string				finalScoreText				= "Moves Taken:\n\nGoals:\n\nFinal Score:";
	string				levelsCompletedText			= " Levels Completed";
	
	string				congratsString				= "Congrats!";
	
	/// <summary>
	/// Number of badges earned in the current run, saved per level; -1 outside a run.
	/// </summary>
	int 				thermosGained				= -1;
	
	public bool			completeStarted				= false;
	
	bool				skipComplete                = false;
	
	// Use this for initialization
	void Start () {
		// Subscribed here and removed in OnDestroy, so the static event stops calling this object
		// once it is destroyed.
		EasyTouch.On_TouchUp						+= SkipOnScreenTouch;
		
		levelCompletePanel.SetActive(false);
		// The level just played; it sets how many bars grow and, after the increment near the end,
		// the saved progress.
		levelsComplete								= (int)LevelSelectionManager.levelToLoad;
	}
	
	void OnDestroy()
    {
        EasyTouch.On_TouchUp						-= SkipOnScreenTouch;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public IEnumerator StartCompleteScreen(int movesTaken, int minMoves, int goals, int numberOfLevels)
	{
		completeBadge1.SetActive(false);
		completeBadge2.SetActive(false);
		completeBadge3.SetActive(false);
		
		congratsLabel.text							= string.Empty;
		
		for(int i = 0 ; i < completeBars.Length ; i ++)
			completeBars[i].SetActive(false);
		for(int i = 0 ; i < emptyCompleteBars.Length ; i ++)
			emptyCompleteBars[i].SetActive(false);
		
		scoreItemsLabel.text						= string.Empty;
		itemLabel.text								= numberMovesTaken;
		levelsCompletedLabel.text					= string.Empty;
		
		StartCoroutine(AnimateCompletePanel(true));
		
		yield return new WaitForSeconds(1f);
		
		completeStarted								= true;
		skipComplete								= false;
		
		animationStartTime							= Time.time;
		// animationLerpTime is the Lerp fraction; Mathf.Lerp clamps it to 1, so the count reaches
		// its full value after about a second.
		animationLerpTime							= Time.deltaTime;
		while(!skipComplete && Time.time - animationStartTime < 1f)
		{
			scoreItemsLabel.text					= ((int)Mathf.Lerp(0, movesTaken, animationLerpTime)).ToString();
			animationLerpTime						+= Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		
		skipComplete								= false;
		animationStartTime							= Time.time;
		animationLerpTime							= Time.deltaTime;
		
		itemLabel.text								= numberGoals;
		
		while(!skipComplete && Time.time - animationStartTime < 1f)
		{
			scoreItemsLabel.text					= movesTaken + "\n\n" + (int)Mathf.Lerp(0, goals, animationLerpTime);
			animationLerpTime						+= Time.deltaTime;
			yield return new WaitForFixedUpdate();
		}
		
		skipComplete								= false;
		animationStartTime							= Time.time;
		// Divided by 3 so the fraction reaches 1 across the 3-second window.
		animationLerpTime							= Time.deltaTime / 3;
		
		itemLabel.text								= finalScoreText;
		
		while(!skipComplete && Time.time - animationStartTime < 3f)
		{
			// With goals 2, minMoves 10 and 13 moves, the deduction is 3*2*500 = 3000, under the
			// cap of 10000, so the score is 20000 - 3000 = 17000. Fewer moves than minMoves gives
			// a negative deduction and a score above the base. The cap keeps the score at least
			// half the base. The flag was just cleared with no yield in between, so this loop runs
			// at least once and finalScore is always set.
			int deduction							= (movesTaken - minMoves) * goals * 500 < 0 ? 
				(movesTaken - minMoves) * goals * 500:
				Mathf.Min(Mathf.Abs((movesTaken - minMoves) * goals * 500), goals * minMoves * 500);
			
			finalScore								= goals * minMoves * 1000 - deduction;
			
			scoreItemsLabel.text					= movesTaken + "\n\n" + goals + "\n\n" + (int)Mathf.Lerp(0, finalScore, animationLerpTime);
			animationLerpTime						+= Time.deltaTime / 3;
			yield return new WaitForFixedUpdate();
		}
		
		skipComplete								= false;
		
		// Writes the exact score, since a skip can stop the Lerp short of it.
		scoreItemsLabel.text						= movesTaken + "\n\n" + goals + "\n\n" + finalScore;
		
		completeBadge1.SetActive(true);
		completeBadge1.transform.localScale			= new Vector3(0, 0, 1);
		
		thermosGained								= 1;
		
		StartCoroutine(AnimateBadge(completeBadge1, smallBadgeSize));
		
		// Kept here and only shown after the bars have grown.
		congratsString								= "NICE!";
		congratsLabel.color							= Color.blue;
		
		while(!skipComplete)
		{
			yield return new WaitForFixedUpdate();
		}
		
		// Snaps to full size in case the stage ended before the elastic scale finished.
		completeBadge1.transform.localScale			= new Vector3(smallBadgeSize, smallBadgeSize, smallBadgeSize);
		
		skipComplete								= false;
		
		// Needs the deduction to be at most a quarter of the base: in the example, 17000 >= 15000
		// earns the second badge.
		if(finalScore >= goals * minMoves * 1000 * 0.75f)
		{
			completeBadge2.SetActive(true);
			completeBadge2.transform.localScale		= new Vector3(0, 0, 1);
			
			thermosGained							= 2;
			
			StartCoroutine(AnimateBadge(completeBadge2, mediumBadgeSize));
			
			congratsString							= "EXCELLENT!";
			congratsLabel.color						= Color.green;
			
			while(!skipComplete)
			{
				yield return new WaitForFixedUpdate();
			}
			
			completeBadge2.transform.localScale		= new Vector3(mediumBadgeSize, mediumBadgeSize, mediumBadgeSize);
			
			skipComplete							= false;
		}
		
		// Reached only when movesTaken <= minMoves, which makes the deduction zero or negative.
		if(finalScore >= goals * minMoves * 1000)
		{
			completeBadge3.SetActive(true);
			completeBadge3.transform.localScale		= new Vector3(0, 0, 1);
			
			thermosGained							= 3;
			
			StartCoroutine(AnimateBadge(completeBadge3, largeBadgeSize));
			
			congratsString							= "PERFECT!";
			congratsLabel.color						= Color.red;
			
			while(!skipComplete)
			{
				yield return new WaitForFixedUpdate();
			}
			
			completeBadge3.transform.localScale		= new Vector3(largeBadgeSize, largeBadgeSize, largeBadgeSize);
			
			skipComplete							= false;
		}
		
		for(int i = 0 ; i < emptyCompleteBars.Length ; i ++)
		{
			emptyCompleteBars[i].SetActive(true);
			completeBars[i].SetActive(true);
			
			// Empty bars get rising heights of 20, 35, 50 and so on; filled bars start nearly flat
			// and grow to the matching height.
			emptyCompleteBars[i].transform.localScale	= new Vector3(15, 20 + (i * 15), 1);
			completeBars[i].transform.localScale		= new Vector3(15, 0.1f, 1);
		}
		
		// Grows one bar per level, one second apart, for the first levelsComplete bars.
		for(int i = 0 ; i < levelsComplete ; i ++)
		{
			iTween.ScaleTo(completeBars[i], iTween.Hash ("scale", new Vector3(15, 20 + (i * 15), 1), "time", 1f, "easetype", iTween.EaseType.easeInOutElastic));
			
			yield return new WaitForSeconds(1f);
		}
		
		levelsCompletedLabel.text								= levelsComplete + " of " + numberOfLevels + levelsCompletedText;
		
		iTween.PunchScale(levelsCompletedLabel.gameObject, iTween.Hash ("x", 20f, "y", 20f, "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		congratsLabel.text						= congratsString;
		
		iTween.PunchScale(congratsLabel.gameObject, iTween.Hash ("x", 20f, "y", 20f, "time", 0.5f));
		
		yield return new WaitForSeconds(0.5f);
		
		// Now counts unlocked levels. The badge key below uses the level just played: levelToLoad
		// 3 saves CompletedLevels at least 4 and "Level3Thermos".
		levelsComplete++;
		
		// Adds to the stored total on every completion, replays included.
		PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + finalScore);
		// A replay keeps the levels unlocked and the badges earned before.
		PlayerPrefs.SetInt("CompletedLevels", Mathf.Max(levelsComplete, PlayerPrefs.GetInt("CompletedLevels")));
		PlayerPrefs.SetInt("Level" + (levelsComplete - 1) + "Thermos", Mathf.Max(thermosGained, PlayerPrefs.GetInt("Level" + (levelsComplete - 1) + "Thermos")));
		PlayerPrefs.Save();
		
		thermosGained							= -1;
		
		skipComplete							= false;
		
		// Holds the finished panel until a touch.
		while(!skipComplete)
		{
			yield return new WaitForFixedUpdate();
		}
		
		// Stops running tweens, including the looping badge rotations.
		iTween.Stop();
		
		StartCoroutine(AnimateCompletePanel(false));
		
		skipComplete							= false;
		
		completeStarted							= false;
	}
		
	void SkipOnScreenTouch(Gesture gesture)
	{
		// completeStarted turns true only after the 1-second scale-in, so touches during it are
		// ignored.
		if(completeStarted)
		{
			skipComplete						= true;
		}
	}
	
	/// <summary>
	/// Scales the panel between 0.1 and 0.85 over one second; on the way out it hides the panel
	/// only after the tween.
	/// </summary>
	IEnumerator AnimateCompletePanel(bool animateIn)
	{
        Vector3[] completePanelPath				= new Vector3[2];
		
		if(animateIn)
		{
			levelCompletePanel.SetActive(true);
			levelCompletePanel.transform.localScale	= new Vector3(0.1f, 0.1f, 0.85f);
			
			completePanelPath[0]					= new Vector3(0, 195, -43);
			completePanelPath[1]					= new Vector3(0, 0, -43);
			
			iTween.ScaleTo(levelCompletePanel.transform.gameObject, iTween.Hash ("scale", new Vector3 (0.85f, 0.85f, 0.85f), "time", 1f, "easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(1f);
		}
		else
		{
			completePanelPath[0]					= new Vector3(0, 0, -43);
			completePanelPath[1]					= new Vector3(0, 195, -43);
			
			iTween.ScaleTo(levelCompletePanel.transform.gameObject, iTween.Hash ("scale", new Vector3 (0.1f, 0.1f, 1f), "time", 1f, "easetype", iTween.EaseType.linear));
			
			yield return new WaitForSeconds(1f);
			
			levelCompletePanel.SetActive(false);
		}
	}
	/// <summary>
	/// Pops the badge with an elastic scale, then starts a looping rocking rotation. It sets
	/// skipComplete after 0.75 s, which ends the caller's wait for this badge.
	/// </summary>
	IEnumerator AnimateBadge(GameObject badge, float size)
	{
		iTween.ScaleTo(badge, iTween.Hash ("scale", new Vector3 (size, size, size), "time", 1.5f, "easetype", iTween.EaseType.easeOutElastic));
		
		yield return new WaitForSeconds (0.75f);
		
		iTween.RotateTo(badge, iTween.Hash ("rotation", new Vector3(345f, 359f, 15f), "islocal", true, "time", 1.5f, "easetype", iTween.EaseType.easeInOutSine, "looptype", iTween.LoopType.pingPong));
		
		skipComplete=true;
	}

}
