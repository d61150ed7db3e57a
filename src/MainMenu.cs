/*
 * Main menu logic: Start sets up and shows the top-left banner ad, preloads an interstitial, plays
 * menu music and then runs a once-per-day reward check that can jump straight to the rewards
 * scene. Button handlers play a click sound and then load scenes, open the store or quit. Update
 * hides the remove-ads button once the saved remove-ads flag equals 1.
 */
using UnityEngine;
using System ;

public class MainMenu : MonoBehaviour {
	public GameObject NotConnected;
	public DateTime dateTime;
	public static int comingfromdailyreward = 0;
	public GameObject removeads_Button;

	// Use this for initialization
	void Start () {
		MoPubAds.initBanner (MoPubAds._bannerAdUnitId, MoPubAdPosition.TopLeft);
        MoPubAds.loadAd(MoPubAds._interstitialOnStartId);
		MoPubAds.showBanner (MoPubAds._bannerAdUnitId);
		ConnectToServer ();
		SoundManager.Instance.PlayLooped (SoundManager.Instance.Menu);
		GoogleAnalyticsV4.getInstance().LogScreen("Main Menu Screen");

	}

	/// <summary>
	/// Daily reward check, skipped once Completed5days is 1. On the first run, with no stored date,
	/// it stores today's date and opens the rewards scene. Otherwise only a current date later than
	/// the stored one opens it again and stores the new value; the same day, or an earlier date if
	/// the clock moved back, does nothing. Both stored strings are compared through Date, so the
	/// time of day in the second one is ignored.
	/// </summary>
	public void ConnectToServer()
	{
		if (PlayerPrefs.GetInt ("Completed5days", 0) != 1)  {
			comingfromdailyreward = 0;
			if (comingfromdailyreward == 0) {
				bool temp = GetNistTime ();
				if (temp == true) {
					if (PlayerPrefs.GetString ("PreviousRewardDateTime") == string.Empty) {
						PlayerPrefs.SetString ("PreviousRewardDateTime", dateTime.Date.ToString ());
						CanvasMorpher.CalledFromAnotherScene = 0;
						Debug.Log ("going to scene");
						Application.LoadLevel ("RewardsScene");
					} else {
						DateTime tempdate = Convert.ToDateTime (PlayerPrefs.GetString ("PreviousRewardDateTime"));
						int x = (dateTime.Date.CompareTo (tempdate.Date));
						if (x == 1) {
							PlayerPrefs.SetString ("PreviousRewardDateTime", dateTime.ToString ());
							CanvasMorpher.CalledFromAnotherScene = 0;
							Debug.Log ("going to scene2");
							Application.LoadLevel ("RewardsScene");
						} else {
							Debug.Log ("same Day");
						}
					}
				}

				if (temp == false) {
					NotConnected.SetActive (true);
				}
			}
		}
	}
	public void OnPlayClick()
	{
		// Shows an interstitial before loading level selection.
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		Application.LoadLevel("UILevelSelection");
	}

	public void OnMoreAppsClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		Application.OpenURL("market://search?q=pub:Example+Game+Studio");
	}

	public void OnYesClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		Application.Quit();
	}
	public void OnNoClick()
	{
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
	}

	public void ExitGame()
	{
		MoPubAds.showAd(MoPubAds._interstitialOnSelectionId);
		GoogleAnalyticsV4.getInstance().LogScreen("Exit Screen");
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
	}

	public void GoToRewardScreen()
	{	
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
		// Sets the shared static to 2, where the daily check uses 0 and a level end uses 1.
		CanvasMorpher.CalledFromAnotherScene = 2;
		Application.LoadLevel("RewardsScene");
	}

	/// <summary>
	/// Reads the device's local clock into dateTime and returns true.
	/// </summary>
	public bool GetNistTime() 
	{ 
		dateTime = System.DateTime.Now;
		
		return true; 
		
	} 

	public void CustomRemoveAds()
	{
		IAPPlugin.BuyProduct("android.test.purchased");
	}

	// Update is called once per frame
	void Update () {
		// Checked every frame; once the flag is 1, the button stays hidden.
		if(PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs) == 1)
		{
			removeads_Button.SetActive(false);
		}
	}
}
