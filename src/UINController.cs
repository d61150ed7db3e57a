/*
 * Runs the in-game panels and buttons. Each frame, Update checks static flags in GamePlayValues
 * and, once per event, freezes time and opens the pause, completed or failed panel. Completion
 * also moves the stored level number up and raises the unlock count in PlayerPrefs, which the
 * level-selection screen reads. The button handlers clear those flags and the local guard and
 * restore timeScale to 1. They then resume, reload, go to the menu, or load the rewards scene in
 * the background with a progress bar. The control and music buttons switch static settings and
 * update the matching buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UINController : MonoBehaviour {

	public Sprite[] musicImages;
	public GameObject gamePaused;
	public GameObject levelCompleted;
	public GameObject levelFailed;
	public GameObject gamePlay;
	public GameObject statmentPanel;

	public Text scoreText;
	public Text pausedScoreText;
	public Text failedScoreText;
	public Text completedScoreText;
	/// <summary>
	/// Read in Start; they are used to advance and unlock levels after completion.
	/// </summary>
	private int scoreValue, unLockedLevels, levelNo;
	/// <summary>
	/// Makes Update act only once per event. Every handler that closes a panel must reset it, or
	/// later events will show nothing.
	/// </summary>
	private bool isMessageShown;
    /// <summary>
    /// isPaused is set only by the pause button. isCompleted lets Restart undo the level advance
    /// made on completion.
    /// </summary>
    private bool isPaused, isCompleted;


    public GameObject gameManager;
    public GameObject LiveLoadingPanel;

    public Image LoadingBar;
    // Use this for initialization
    void Start () {
        // timeScale survives scene loads and the panels set it to 0, so each new scene starts by
        // restoring normal speed.
        Time.timeScale = 1f;
		unLockedLevels = PlayerPrefs.GetInt (PlayerCarInfo.unlockedLevels);
		levelNo = PlayerPrefs.GetInt (PlayerCarInfo.levelNumber);
		scoreValue = PlayerPrefs.GetInt ("PlayerTotalCash");
    }
	
	// Update is called once per frame
	void Update () {
		// Pause is checked first, so it wins if several flags are set at once.
		if (GamePlayValues.isGamePaused && !isMessageShown)
		{
			isMessageShown=true;
			Time.timeScale = 0;
			scoreValue = PlayerPrefs.GetInt ("PlayerTotalCash");
			// The paused score text is refreshed only for a pause made with the pause button.
			if (isPaused)
                pausedScoreText.text = scoreValue.ToString ();
			gamePaused.SetActive(true);
        } else if (GamePlayValues.islevelCompleted && !isMessageShown)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            isMessageShown = true;
            Time.timeScale = 0;
            isCompleted = true;
			scoreValue = PlayerPrefs.GetInt ("PlayerTotalCash");
			levelCompleted.SetActive(true);
            // After finishing level 3 with 3 unlocked, this stores level 4 and unlocks 4. With 5
            // unlocked, the count stays at 5.
            PlayerPrefs.SetInt(PlayerCarInfo.levelNumber, (levelNo+1));
            if ((levelNo+1) > unLockedLevels)
            {
                PlayerPrefs.SetInt(PlayerCarInfo.unlockedLevels, (levelNo+1));
            }
        }
        else if (GamePlayValues.isLevelFailed&& !isMessageShown)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
            isMessageShown = true;
            Time.timeScale = 0;
            scoreValue = PlayerPrefs.GetInt("PlayerTotalCash");
            levelFailed.SetActive(true);
        }
	}

	public void OnMenuClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		// These flags are static and outlive the scene, so they are cleared here. Otherwise the
		// next scene's Update would reopen a panel at once.
		GamePlayValues.isGamePaused = false;
        GamePlayValues.isLevelFailed = false;
        GamePlayValues.islevelCompleted = false;
        if (isPaused)
        GoogleAnalyticsV4.getInstance().LogEvent("Level Progression", "Level " + LevelManager.Instance.CurrentLevel + " Pause Menu", "Level " + LevelManager.Instance.CurrentLevel + " Quit", 0);
        if (isPaused)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        isCompleted = false;
        isPaused = false;
        isMessageShown = false;
		Time.timeScale = 1;
		gamePaused.SetActive(false);
		levelFailed.SetActive(false);
		levelCompleted.SetActive(false);
		Application.LoadLevel("CustomMainMenu");
    }

	public void OnRestartClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
        if (isPaused)
             GoogleAnalyticsV4.getInstance().LogEvent("Level Progression", "Level " + LevelManager.Instance.CurrentLevel + " Pause Menu", "Level " + LevelManager.Instance.CurrentLevel + " Restarted", 0);
        if (isPaused)
        {
            MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
        }
        // Completion already stored the next level, so it is stepped back to replay the same one.
        // For example, 4 goes back to 3. The unlock count is not reverted.
        if(isCompleted){
            levelNo = PlayerPrefs.GetInt (PlayerCarInfo.levelNumber);
            PlayerPrefs.SetInt (PlayerCarInfo.levelNumber, (levelNo-1));
        }
        isCompleted = false;
        isPaused = false;
        isMessageShown = false;
		Time.timeScale = 1;
		gamePaused.SetActive(false);
		levelFailed.SetActive(false);
		levelCompleted.SetActive(false);
      
		// Reloads the current scene by its build index.
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Hides only the pause panel, since resume is reached from pause.
	/// </summary>
	public void OnResumeClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
       
        if (isPaused)
            GoogleAnalyticsV4.getInstance().LogEvent("Screen Navigation", "Pause Menu Buttons", "Resume Button Pressed", 0);
        isCompleted = false;
        isPaused = false;
        isMessageShown = false;
		Time.timeScale = 1;
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		gamePaused.SetActive(false);
	}

	public void OnButtonControlClick()
	{
		// The three control flags are set so only one is true. The chosen scheme's button is
		// disabled. GameObject.Find returns only active objects with these names.
		GamePlayValues.isButtonsConrtol = true;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = false;
		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = false;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = true;
	}

	public void OnSteeringControlClick()
	{
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = true;
		GamePlayValues.isAccelerometerConrtol = false;
		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = false;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = true;
	}

	public void OnAccelerometerControlClick()
	{
		GamePlayValues.isButtonsConrtol = false;
		GamePlayValues.isSteeringConrtol = false;
		GamePlayValues.isAccelerometerConrtol = true;
		GameObject.Find ("Buttons").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Steering").GetComponent<Button> ().interactable = true;
		GameObject.Find ("Accelerometer").GetComponent<Button> ().interactable = false;
	}

	public void OnMusicOnClick()
	{
		GamePlayValues.isMusicOn = !GamePlayValues.isMusicOn;
		// Sprite 0 is shown when music is on and sprite 1 when it is off, so the array needs at
		// least two entries.
		GameObject.Find ("On").GetComponent<Button> ().image.overrideSprite = GamePlayValues.isMusicOn ? musicImages [0] : musicImages [1];
	}

	public void OnMoreGamesClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void OnNextClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
        GamePlayValues.isGamePaused = false;
        GamePlayValues.isLevelFailed = false;
        GamePlayValues.islevelCompleted = false;
        isMessageShown = false;
        isCompleted = false;
		Time.timeScale = 1;
		// Rereads the level number that completion already advanced, then loads the rewards scene.
		levelNo = PlayerPrefs.GetInt (PlayerCarInfo.levelNumber);
        AsynLoadCall();
	}
	public void OnNextVideoClick ()
	{
		// Only clears the flags and the guard; the level advance is done in OnNextVideoCompleted.
		GamePlayValues.isGamePaused = false;
		GamePlayValues.isLevelFailed = false;
		GamePlayValues.islevelCompleted = false;
		isMessageShown = false;
		isCompleted = false;
	}
	public void OnNextVideoCompleted(string str)
	{

		// levelNo still holds the level read in Start, so this writes the same next level as
		// completion did: 4 after level 3. The unlock check uses the count read in Start.
		PlayerPrefs.SetInt (PlayerCarInfo.levelNumber, (levelNo+1));
		if ((levelNo+1) > unLockedLevels)
		{
			PlayerPrefs.SetInt (PlayerCarInfo.unlockedLevels, (levelNo+1));
		}
		print("KSAds I am in video completed");
		Time.timeScale = 1;
		levelNo = PlayerPrefs.GetInt (PlayerCarInfo.levelNumber);
		Application.LoadLevel("ItemSelectionScene");
	}

	public void OnPauseClick(){
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		// The panel opens on the next frame, when Update sees the flag.
		GamePlayValues.isGamePaused = true;
        isPaused = true;
        isCompleted = false;
        GoogleAnalyticsV4.getInstance().LogEvent("Screen Navigation", "Pause Panel Navigation", "Pause Button Pressed", 0);
    }

	public void OnCameraClick(){
	}
	public void OnRespawnClick()
	{
	}
	public void OnBrakeClick(float val){
	}
	public void OnRaceClick(float val){
	}
	public void OnReverseClick(float val){
	}
	public void OnLeftClick(float val){
	}
	public void OnRightClick(float val){
	}
    public void AsynLoadCall()
    {      
        // The loading panel is shown before the coroutine starts so the bar is visible.
        LiveLoadingPanel.SetActive(true);
        StartCoroutine("AsynchronousLoad");
    }
    IEnumerator AsynchronousLoad()
    {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync("RewardsScene");
        ao.allowSceneActivation = false;

        while (!ao.isDone)
        {
            Debug.Log("ao.pregress    " + ao.progress);
            // Same mapping as on the selection screen: Unity stops progress at 0.9 until
            // activation is allowed, so 0.9 fills the bar and releases the scene.
            float progress = Mathf.Clamp01(ao.progress / 0.9f);
            LoadingBar.fillAmount = progress;
            if (ao.progress == 0.9f)
            {
                LoadingBar.fillAmount = 1;
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
}
