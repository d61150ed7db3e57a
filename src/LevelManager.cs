/*
 * Drives one gameplay session: Start reads the saved level number (default 1), moves the player to
 * that level's spawn point, and SetLevel turns on the level's objects, sets the StatsManager
 * completion target and then passes the number to CameraHandler for its cutscene. Levels are
 * 1-based, so every per-level array is read at index level minus one. LevelCompleted and
 * LevelFailed play a sound, advance the rate-us counter, log analytics and start a coroutine that
 * sets a static result flag after a delay. A 120 s countdown in Update decides how many rewards a
 * completion grants.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UltimateSurvival;

public class LevelManager : MonoBehaviour {
	public Text TimerText;
	public Text SecondText;
	public GameObject[] SingleFileLevels;
	public GameObject DirectionalLight;
	private static LevelManager _instance;
	/// <summary>
	/// Set once in Start from saved prefs; later read for analytics labels and for the longer level
	/// 2 delay in Completed.
	/// </summary>
	public int CurrentLevel ;

	float timeRemaining = 0;

	public Text KillCount ;
	/// <summary>
	/// Turned off in Start; while it is off, CheckGameObjectCountForLevelCompletion ignores every
	/// call.
	/// </summary>
	bool LevelCompletionOnGameObjectCount;

	public GameObject[] PlayerPosition;
	public GameObject Player;
	int CurrentObjective;
	int CurrentGameObjectCount;
	/// <summary>
	/// Number of counted calls that completes the level.
	/// </summary>
	int TotalGameObjectCount = 3;

    [Header("- Level 1 -")]
	public GameObject pickupboar;
	public GameObject Beacon;

    public ParticleSystem BlueExplosion;
	public GameObject Planet;
	public GameObject OmegaShipCarshed;
	

	[Header("- Level 2 -")]
	public bool HatchetFound;
	public GameObject FPSPopAnimationCameraFix;
	public BeepEffect PlayerBeepingDistance;
	public BeepSynAnimation UIBeep;

	[Header("- Level 3 -")]
	public UltimateSurvival.TimeOfDay TimeDayScript;
	public HeatBar HeatBarScript;
	public GameObject[] AIBoars;
	public GameObject AIBoarReference;
	
	[Header("- Level 5 -")]
	public GameObject ref_CannibalSpawn;

	/// <summary>
	/// Seconds left in the level countdown, running from 120 down to a floor of 0 in Update;
	/// Completed turns it into a reward count.
	/// </summary>
	float timeLeft = 120f;

    [Header("Rate Us Panel")]
	public GameObject RateUsPanel;

    /// <summary>
    /// Same lazy pattern as CameraHandler: Awake on the new component sets _instance during
    /// AddComponent, but that copy has no inspector references.
    /// </summary>
    public static LevelManager Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject gameObject = new GameObject("LevelManager");
				gameObject.AddComponent<LevelManager>();
			}
			
			return _instance;
		}
	}

	/// <summary>
	/// Analytics labels carry the level number; for example, level 3 logs "Level 3 Successful".
	/// </summary>
	public void LevelCompleted()
	{
        SoundManager.Instance.MuteBack (true);
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Completed);
		Debug.Log("Completed");
		
		CheckRateUs ();
		
		GoogleAnalyticsV4.getInstance().LogScreen("Gameplay Level " + CurrentLevel + " Complete Screen");
		GoogleAnalyticsV4.getInstance().LogEvent("Level Progression", "Level " + CurrentLevel + " Successful", "Level " + CurrentLevel + " Successful", 0);
		StartCoroutine("Completed");

	}

    IEnumerator Completed()
    {
		// Reward tiers by time left: above 80 s gives 4, between 40 and 80 s gives 3, below 40 s
		// gives 2. Example: completing 50 s after the scene starts leaves 120 - 50 = 70 s, so 3
		// rewards. MainMenu sets the same CalledFromAnotherScene static to 0 for its daily check
		// and 2 for its reward button.
		if (timeLeft > 80f) {
			Debug.Log("Better Than 80");
			CanvasMorpher.CalledFromAnotherScene = 1;
			Reward.rewardstogive = 4;
		}
		else if (timeLeft > 40f && timeLeft < 80f) {
			Debug.Log("Better Than 40");
			CanvasMorpher.CalledFromAnotherScene = 1;
			Reward.rewardstogive = 3;
		}
		else if (timeLeft < 40f) {
			Debug.Log("Better Than 20");
			CanvasMorpher.CalledFromAnotherScene = 1;
			Reward.rewardstogive = 2;
		}

		// Clears three saved element slots and the consumption counter; LevelFailed does the same,
		// so both outcomes reset them.
		PlayerPrefs.SetString("Element0",string.Empty);
        PlayerPrefs.SetString("Element1",string.Empty);
        PlayerPrefs.SetString("Element2",string.Empty);
		ConsumptionManager.cosumenumber = 0;

		// Level 2 completion is raised from its cutscene, whose first-person camera animation
		// starts in the same frame; here it waits 10 s rather than 3 before raising the flag.
		if(CurrentLevel == 2)
		{
		    yield return new WaitForSeconds(10f);
		    GamePlayValues.islevelCompleted = true;

		}
		else
		{
		   yield return new WaitForSeconds(3f);
		   GamePlayValues.islevelCompleted = true;

		}
        

    }
	
	public void ActivateLevel(int i)
	{
		// Index i-1: level 1 maps to SingleFileLevels[0].
		SingleFileLevels[i-1].SetActive(true);
	}

	public void SpawnPlayer(int level)
	{
	}

	void Awake()
	{
		_instance = this;
	}

	public void LevelFailed()
	{
		PlayerPrefs.SetString("Element0",string.Empty);
        PlayerPrefs.SetString("Element1",string.Empty);
        PlayerPrefs.SetString("Element2",string.Empty);
		ConsumptionManager.cosumenumber = 0;
        SoundManager.Instance.MuteBack (true);
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Failed);
		CheckRateUs ();
		GoogleAnalyticsV4.getInstance().LogScreen("Gameplay Level " + CurrentLevel + " Failed Screen");
		GoogleAnalyticsV4.getInstance().LogEvent("Level Progression", "Level " + CurrentLevel + " Failed", "Level " + CurrentLevel + " Failed", 0);
		StartCoroutine("Failed");


	}

    IEnumerator Failed()
    {
    	 // Raises the static failure flag 3 s after LevelFailed.
    	 yield return new WaitForSeconds(3f);
		 GamePlayValues.isLevelFailed = true;
		StopCoroutine("Failed");
    }
    
	// Use this for initialization
	void Start () {
		// Preloads the end-of-gameplay interstitial and hides the banner that the main menu shows.
		MoPubAds.loadAd(MoPubAds._interstitialOnGpEndId);
		MoPubAds.hideBanner(MoPubAds._bannerAdUnitId);
		SoundManager.Instance.PlayLooped (SoundManager.Instance.Gameplay);
		// Resets the time scale to 1, so a scale left at another value by an earlier scene does
		// not carry into the level.
		Time.timeScale = 1;
		LevelCompletionOnGameObjectCount = false;
		CurrentLevel = PlayerPrefs.GetInt(PlayerCarInfo.levelNumber,1);
		// The player is placed before SetLevel runs, so level objects and cutscenes start with the
		// player already at the spawn point.
		SetPlayerPosition(CurrentLevel);
		SetLevel(CurrentLevel);
		GoogleAnalyticsV4.getInstance().LogScreen("Gameplay Level " + CurrentLevel + " Screen");
		GoogleAnalyticsV4.getInstance().LogEvent("Level Progression", "Level " + CurrentLevel + " Started", "Level " + CurrentLevel + " Started", 0);

		
	}

	

	/// <summary>
	/// Counts calls only while the flag is on; the level completes on exactly the third counted
	/// call, and later calls pass 3 without completing again.
	/// </summary>
	public void CheckGameObjectCountForLevelCompletion(string PassedName)
	{
		if(LevelCompletionOnGameObjectCount)
		{
			CurrentGameObjectCount++;
			if(CurrentGameObjectCount == TotalGameObjectCount)
			{
				LevelCompleted();
			}
		}

	}

	public void SetPlayerPosition(int i)
	{
		// Copies the spawn marker's position and rotation; PlayerPosition needs an entry for every
		// level number.
		Player.transform.position = PlayerPosition[i-1].transform.position;
		Player.transform.rotation = PlayerPosition[i-1].transform.rotation;
	}

	/// <summary>
	/// Branches cover levels 1 to 5; any other number activates nothing but still reaches
	/// CameraHandler. Levels 2 to 5 hand completion to StatsManager with a target count of 3 and an
	/// object name; the "(Clone)" suffix is the name Unity gives instantiated copies, matching the
	/// boars spawned by ActivateAIBoars.
	/// </summary>
	public void SetLevel(int i)
	{

		if(i == 1)
		{
			// ShowObjective returns at once for level 1, so only the tutorial appears.
			UIManager.Instance.PlayToturial();
			UIManager.Instance.OPH.ShowObjective(i);
			SingleFileLevels[i-1].SetActive(true);
		}
		else if(i == 2)
		{
			SingleFileLevels[i-1].SetActive(true);
			DisableFPSPopAnimationCameraFix(false);
			BeepingState(true);
			UIManager.Instance.Level2Toturial();
			UIManager.Instance.OPH.ShowObjective(i);
			UIManager.Instance.MobileControlsBasic.TotalSetActive(true);
			
			StatsManager.Instance.StatBasedCompletionBool = true;
			StatsManager.Instance.StatCount = 3;
			StatsManager.Instance.StatNameToCompleteOn = "Tree";
		}
		else if( i == 3 )
		{
			SingleFileLevels[i-1].SetActive(true);
			DisableFPSPopAnimationCameraFix(false);
			UIManager.Instance.MobileControlsBasic.TotalSetActive(true);
			UIManager.Instance.OPH.ShowObjective(i);

			StatsManager.Instance.AddHotBarItems(3);
			// Sets the time of day to hour 16 for this level.
			SetCurrentTime(16);
			ActivateAIBoars();
			StartHeatDetecting(true);
			
			StatsManager.Instance.StatBasedCompletionBool = true;
			StatsManager.Instance.StatCount = 3;
			StatsManager.Instance.StatNameToCompleteOn = "Boar_AI(Clone)";
			

		}
		else if( i == 4)
		{
			SingleFileLevels[i-1].SetActive(true);
			DisableFPSPopAnimationCameraFix(false);
			UIManager.Instance.MobileControlsBasic.TotalSetActive(true);
			StatsManager.Instance.AddHotBarItems(3);
			
			StatsManager.Instance.StatBasedCompletionBool = true;
			StatsManager.Instance.StatCount = 3;
			StatsManager.Instance.StatNameToCompleteOn = "Tree";
			// Level 4 shows no objective here; its first cutscene shows objective 4 when it ends.
			CameraHandler.Instance.PlayLevel4CutScene1();

		}
		else if( i == 5 )
		{
			// The cannibal spawner turns on 3 s later through the Spawn coroutine.
			ActivateAICannibals();
			SingleFileLevels[i-1].SetActive(true);
			Debug.Log(" Assualt");
			DisableFPSPopAnimationCameraFix(false);
			UIManager.Instance.MobileControlsBasic.TotalSetActive(true);
			StatsManager.Instance.AddHotBarItems(5);
			UIManager.Instance.OPH.ShowObjective(i);
			
			StatsManager.Instance.StatBasedCompletionBool = true;
			StatsManager.Instance.StatCount = 3;
			StatsManager.Instance.StatNameToCompleteOn = "Cannibal_AI(Clone)";
			

		}

		// Only level 1 has an effect in CameraHandler.
		CameraHandler.Instance.SetCutSceneOnLevel(i);
	}

	//___________________________________
	// Level 1
	//___________________________________
    public void openboar()
	{
		pickupboar.SetActive(true);
	}

	public void SpawnBeacon(bool state)
	{
		Beacon.SetActive(state);
	}

	public void SimulateLevel1BlueParticle()
	{
		BlueExplosion.Play();
	}

	public void ActivatePlanet(bool state)
	{
		Planet.SetActive(state);
	}

	public void OmegaShipCrashedAnimations(string AnimationName)
	{
		OmegaShipCarshed.GetComponent<Animator>().SetTrigger(AnimationName);
	}

	//___________________________________
	// Level 2
	//___________________________________
	public void DisableFPSPopAnimationCameraFix(bool state)
	{
		FPSPopAnimationCameraFix.SetActive(state);
	}

	public void BeepingState(bool state)
	{
		PlayerBeepingDistance.enabled = state;
		UIBeep.enabled = state;
	}
	
	//___________________________________
	// Level 3
	//___________________________________
	public void SetCurrentTime( int time)
	{
		TimeDayScript.m_CurrentHour = time;
	}

	public void StartHeatDetecting(bool value)
	{
		HeatBarScript.CheckHeat = value;
	}
	public void ActivateAIBoars()
	{
		for(int i = 0;i < AIBoars.Length;i++)
		{
			// One boar per marker, at the marker's position with no rotation.
			Instantiate(AIBoarReference,AIBoars[i].transform.position,Quaternion.identity);
		}
	}

	//___________________________________
	// Level 5
	//___________________________________
	public void ActivateAICannibals()
	{
		StartCoroutine("Spawn");
	}

	IEnumerator Spawn()
	{
	   yield return new WaitForSeconds(3);
		ref_CannibalSpawn.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	 // Clamped so the reward tiers see 0 rather than a negative value.
	 timeLeft -= Time.deltaTime;
		if (timeLeft < 0) {
			timeLeft = 0;
		}

        // Logs the three element slots every frame.
        Debug.Log(PlayerPrefs.GetString("Element0", string.Empty));
		Debug.Log(PlayerPrefs.GetString("Element1", string.Empty));
		Debug.Log(PlayerPrefs.GetString("Element2", string.Empty));
	}

	// Rate Us Panel Implemented Here

	public void CheckRateUs()
	{
		// Until the player rates, each level end, completed or failed, increments a saved counter;
		// the panel appears only when the counter equals 3, so on the third level end, and not
		// again at 4 or above.
		if (PlayerPrefs.GetInt ("Rated", 0) == 0) 
		{
			var temp = PlayerPrefs.GetInt ("RateAppear", 0);
			temp++;
			PlayerPrefs.SetInt ("RateAppear", temp);
			if (temp == 3) {
				RateUsPanel.SetActive (true);
			}
			PlayerPrefs.SetInt ("RateAppear", temp);
		}

	}

public void rateUsLink()
{
		string str = ("https://play.google.com/store/apps/details?id="+"com.example.alien.survival.island.escape17"+ "&hl=en");
		Application.OpenURL (str);
		// Setting Rated to 1 stops CheckRateUs from counting.
		PlayerPrefs.SetInt ("Rated", 1);
		RateUsPanel.SetActive (false);
	}
}
