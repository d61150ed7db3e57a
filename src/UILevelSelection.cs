/*
 * Runs the level-selection screen. Start shows a banner, loops the menu music, stores an
 * unlocked-level count of at least 1 and hides the lock icons of unlocked levels. Clicking a level
 * highlights it and, if it is unlocked, saves its number and arms Next. Next shows the loading
 * screen and loads the Forest scene in the background while a progress bar fills. The other
 * buttons return to the main menu or open store pages.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UILevelSelection : MonoBehaviour {

	public GameObject levelsSelection;
	public int totalLevels;
	public bool isLevelClicked;
	public GameObject loadingScreen;
	
	private int unLockedLevels, levelNo;
    /// <summary>
    /// Holds the 1-based number of the highlighted level, or -1 before any level has been clicked.
    /// </summary>
    private int oldLevel=-1;
    public Image LoadingBar;
	// Use this for initialization
	void Start () {
         MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
		SoundManager.Instance.PlayLooped(SoundManager.Instance.LevelSelection);
		unLockedLevels = PlayerPrefs.GetInt (PlayerCarInfo.unlockedLevels);
		Debug.Log ("-------------------   "+unLockedLevels);
		// A missing key reads as 0, so it is replaced by 1 to keep the first level playable.
		if (unLockedLevels == 0)
		{
			PlayerPrefs.SetInt (PlayerCarInfo.unlockedLevels, 1);
		}
		unLockedLevels = PlayerPrefs.GetInt (PlayerCarInfo.unlockedLevels);
		// Child index a is level a+1 and child 0 is left alone. With 3 unlocked, children 1 and 2
		// (levels 2 and 3) lose their lock.
		for (int a = 1; a < unLockedLevels; a++)
		{
			levelsSelection.transform.GetChild (a).FindChild ("Lock").gameObject.SetActive (false);
		}

		GoogleAnalyticsV4.getInstance ().LogScreen("Level Selection Screen");
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void OnLevelClick(int levelNo)
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		isLevelClicked = false;
		// Levels are 1-based while children are 0-based. Locked levels are highlighted too, but
		// only unlocked ones arm Next.
		levelsSelection.transform.GetChild (levelNo - 1).FindChild ("Selected").gameObject.SetActive (true);
        if (oldLevel == -1 || oldLevel != levelNo)
        {
            if(oldLevel>-1){
            // Clicking a different level clears the previous level's highlight.
            levelsSelection.transform.GetChild(oldLevel - 1).FindChild("Selected").gameObject.SetActive(false);
            }
            oldLevel = levelNo;
        }
		if (levelNo <= unLockedLevels)
		{
			isLevelClicked = true;
			PlayerPrefs.SetInt (PlayerCarInfo.levelNumber, levelNo);
		}
	}

	public void OnNextClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		if (isLevelClicked)
		{
            isLevelClicked = false;
            loadingScreen.SetActive (true);
          AsynLoadCall(); 
		}
	}

	public void OnBackClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		Application.LoadLevel("CustomMainMenu");
	}
	public void OnImageClicked(int iconNo)
	{
		if (iconNo == 1) {
			Application.OpenURL ("market://details?id=com.example.city.horse.carriage.transport.Driver.sim");
		} else if (iconNo == 2) {
			Application.OpenURL ("market://details?id=com.example.city.police.horse.vs.bank.robbers");
		} else if (iconNo == 3) {
			Application.OpenURL ("market://details?id=com.example.angry.bull.city.attack.simulator3d");
		} else if (iconNo == 4) {
			Application.OpenURL ("market://details?id=com.example.city.helicopter.ambulance.sim3d");
		}
	else if (iconNo == 5) {
			Application.OpenURL ("market://details?id=com.example.virtual.horse.racing.champion");
		}
	}
	public void AsynLoadCall()
	{
		StartCoroutine("AsynchronousLoad");
	}
	IEnumerator AsynchronousLoad ()
	{
		// Waits one frame so the loading screen is drawn before loading starts.
		yield return null;

		AsyncOperation ao = SceneManager.LoadSceneAsync("Forest");
		ao.allowSceneActivation = false;

		while (!ao.isDone) {
			
			Debug.Log("ao.pregress    "+ao.progress);
			// With activation held back, Unity stops progress at 0.9, so dividing by 0.9 maps it
			// to 0–1. For example, 0.45 becomes 0.5.
			float 	progress = Mathf.Clamp01(ao.progress/.9f);
			LoadingBar.fillAmount =progress;
			if (ao.progress == 0.9f)
			{
				LoadingBar.fillAmount =1;
				ao.allowSceneActivation = true;
			}

			yield return null;			
		}
	}
}
