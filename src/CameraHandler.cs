/*
 * Runs the game's scripted cutscenes as coroutines that switch cameras, toggle scene objects and
 * call into the UI, sound and level singletons on fixed timers. A level start reaches it through
 * SetCutSceneOnLevel, which starts only the tutorial sequence for level 1; the level 2 and level 4
 * sequences start through the public Play methods. Each sequence first disables the player and
 * world cameras, then either hands them back at its end or completes the level instead. The
 * tutorial sequence also sets wind flags that Update reads each frame to ramp the wind zone
 * strength.
 */
using UnityEngine;
using System.Collections;

public class CameraHandler : MonoBehaviour {

	/// <summary>
	/// Set in Awake by whichever instance wakes last; the Instance getter returns it.
	/// </summary>
	private static CameraHandler _instance;

	/// <summary>
	/// WindFastLerp and WindSlowLerp are set only by the tutorial coroutine; while either is true,
	/// Update advances LerpInterpolater and rewrites the wind strength.
	/// </summary>
	bool WindFastLerp;
	bool WindSlowLerp;

	/// <summary>
	/// One group of cutscene props: the Closing list and the NonClosing list are toggled as whole
	/// sets, and the tutorial also reaches into the Closing list by index. Each loop expects every
	/// array element to be assigned; an unassigned entry throws when reached.
	/// </summary>
	[System.Serializable]
	public class CutSceneClusters
	{
		public GameObject FullCluster;
		public GameObject[] SeperateClosingEntities;
		public GameObject[] SeperateNonClosingEntities;

		public void CloseClosingEntites()
		{
			for(int i = 0;i < SeperateClosingEntities.Length;i++)
			{
				SeperateClosingEntities[i].SetActive(false);
			}
		}
		public void OpenClosingEntites()
		{
			for(int i = 0;i < SeperateClosingEntities.Length;i++)
			{
				SeperateClosingEntities[i].SetActive(true);
			}
		}
		public void CloseNonClosingEntites()
		{
			for(int i = 0;i < SeperateNonClosingEntities.Length;i++)
			{
				SeperateNonClosingEntities[i].SetActive(false);
			}
		}
		public void OpenNonClosingEntites()
		{
			for(int i = 0;i < SeperateNonClosingEntities.Length;i++)
			{
				SeperateNonClosingEntities[i].SetActive(true);
			}
		}


	}
	/// <summary>
	/// A cursor over a fixed camera list, where CameraIndex points one past the camera most
	/// recently handed out, so GiveNextClusterCamera must run before GiveCurrentClusterCamera.
	/// Example from CameraIndex 0: Next returns CameraCluster[0] and leaves the index at 1, then
	/// Current returns CameraCluster[1 - 1], the same camera. With the index still at 0, Current
	/// reads element -1 and throws.
	/// </summary>
	[System.Serializable]
	public class CutSceneCameraCluster
	{
		public Camera[] CameraCluster;
		public int CameraIndex;

		public Camera GiveCurrentClusterCamera()
		{
			return CameraCluster[CameraIndex - 1];
		}
		public Camera GiveNextClusterCamera()
		{
			// Reads before incrementing; once the index reaches the array length the next call
			// throws, and nothing in this class rewinds it.
			Camera tempCamera = CameraCluster[CameraIndex];
			CameraIndex++;
			return tempCamera;
		}

	}

	/// <summary>
	/// Indexed by level number minus one; LoadToturialCutSceneCameras activates one entry per call.
	/// </summary>
	[Header(" - Level Based Cluster -")]
	public GameObject[] LevelBasedTotalCluster;

	public GameObject[] ClosingCluster;

	public int CurrentLevel;

	[Header("-Object In CutScene-")]
	public CutSceneClusters[] CutSceneClustersObjects;

	[Header("-Cameras In CutScene-")]
	public CutSceneCameraCluster[] CutSceneClusterCameras;

	public Camera PlayerCamera;
	public Camera WorldCamera;

	public Camera CutScene1Camera;
	public Camera CutScene1ShipFrontCamera;
	public Camera CutScene1ShipWingCamera;

	public GameObject Windzone;

	/// <summary>
	/// Progress of the current wind ramp from 0 to 1 over LerpDuration seconds; the tutorial resets
	/// it to 0 before setting either wind flag.
	/// </summary>
	float LerpInterpolater;
	float LerpDuration ;

	/// <summary>
	/// Lazily creates a holder object when no instance has woken. AddComponent runs Awake at once
	/// on the new active object, which sets _instance, so the getter still returns it; that created
	/// copy has none of the inspector references, so cutscene calls on it would hit unassigned
	/// fields.
	/// </summary>
	public static CameraHandler Instance
	{
		get
		{
			if(_instance == null)
			{
				GameObject gameObject = new GameObject("CameraHandler");
				gameObject.AddComponent<CameraHandler>();
			}
			
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void LoadToturialCutSceneCameras()
	{
		// The level number is 1-based with a default of 1, so CurrentLevel-1 must lie inside
		// LevelBasedTotalCluster; a saved 0 would read index -1.
		CurrentLevel = PlayerPrefs.GetInt(PlayerCarInfo.levelNumber, 1);
		LevelBasedTotalCluster[CurrentLevel-1].SetActive(true);
		
		if(CurrentLevel == 1)
		{
			// Started by string name, so the coroutine method must keep exactly this name.
			StartCoroutine("ToturialCutSceneCameras");
		}
	}	

    /// <summary>
    /// Tutorial sequence of five shots taken in order from CutSceneClusterCameras[0], each switch
    /// made 0.3 s after a FadeInOut is started. GiveNextClusterCamera is called five times, so from
    /// a starting CameraIndex of 0 the cluster needs at least five cameras, and nothing here resets
    /// the index afterwards.
    /// </summary>
    IEnumerator ToturialCutSceneCameras()
	{
		PlayerCamera.enabled = false;
		WorldCamera.enabled = false;
		CutSceneClustersObjects[0].CloseNonClosingEntites();	
		CutSceneClustersObjects[0].OpenClosingEntites();
		CutSceneClusterCameras[0].GiveNextClusterCamera().enabled = true;
		yield return new WaitForSeconds(4f);
		UIManager.Instance.PlayFadeAnimation("FadeInOut");
		
		yield return new WaitForSeconds(0.3f);
		LevelManager.Instance.ActivatePlanet(false);
		// Disable the shot returned by the last Next call before taking the next one, so only one
		// cutscene camera renders.
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().enabled = false;
		CutSceneClusterCameras[0].GiveNextClusterCamera().enabled = true;
		yield return new WaitForSeconds(3f);
	   UIManager.Instance.PlayFadeAnimation("FadeInOut");
		yield return new WaitForSeconds(0.3f);
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().enabled = false;
		CutSceneClusterCameras[0].GiveNextClusterCamera().enabled = true;
		yield return new WaitForSeconds(5f);
		// Wind ramp from 1 to 3 over 0.5 s: at 60 fps each frame adds about 0.0167 / 0.5 = 0.033,
		// reaching 1 after about 30 frames; Mathf.Lerp clamps past 1, so the strength holds at 3
		// for the rest of the 2 s wait.
		LerpInterpolater = 0;
		LerpDuration = 0.5f;
		WindFastLerp = true;
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Explosion);
		Debug.Log(CutSceneClusterCameras[0].GiveCurrentClusterCamera());

		// The third camera's object must carry a StaticCameraShake component, or GetComponent
		// returns null and this line throws.
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().gameObject.GetComponent<StaticCameraShake>().shakeDuration = 1.5f;
		yield return new WaitForSeconds(2f);
		// The fast flag is cleared before the slow one is set because both share LerpInterpolater;
		// the slow ramp then goes from 3 to 1 over 2 s, and its flag is dropped as it finishes.
		LerpInterpolater = 0;
		LerpDuration = 2;
		WindFastLerp = false;
		WindSlowLerp = true;
		yield return new WaitForSeconds(2f );
		WindSlowLerp = false;
		
	   UIManager.Instance.PlayFadeAnimation("FadeInOut");
		yield return new WaitForSeconds(0.3f);
		CutSceneClustersObjects[0].OpenNonClosingEntites();
		// Hides the second closing entity for this shot; it is shown again, with its Animator
		// enabled, at the following cut.
		CutSceneClustersObjects[0].SeperateClosingEntities[1].gameObject.SetActive(false);
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().enabled = false;
		CutSceneClusterCameras[0].GiveNextClusterCamera().enabled = true;

		// The shot's camera must have a parent with an Animator; the triggers sent here and below
		// drive that parent rig.
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().transform.parent.gameObject.GetComponent<Animator>().SetTrigger("FPSPopCamWiggle");
	   
		yield return new WaitForSeconds(2.5f);
		LevelManager.Instance.OmegaShipCrashedAnimations("FPSPopCamWiggle");
		yield return new WaitForSeconds(1.5f);	 
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().transform.parent.gameObject.GetComponent<Animator>().SetTrigger("FPSPopFallDownPlane"); 
		yield return new WaitForSeconds(2.5f);
		
	  UIManager.Instance.PlayFadeAnimation("FadeInOut");
		yield return new WaitForSeconds(0.3f);
		CutSceneClustersObjects[0].SeperateClosingEntities[1].gameObject.SetActive(true);
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().enabled = false;
		CutSceneClusterCameras[0].GiveNextClusterCamera().enabled = true;
		CutSceneClustersObjects[0].SeperateClosingEntities[1].gameObject.GetComponent<Animator>().enabled = true;
		
		yield return new WaitForSeconds(2.5f);
		UIManager.Instance.PlayFadeAnimation("FadeInOut");
		yield return new WaitForSeconds(0.3f);
		CutSceneClusterCameras[0].GiveCurrentClusterCamera().enabled = false;
		// Final cleanup: closing props off, non-closing props on, and the gameplay cameras return.
		CutSceneClustersObjects[0].CloseClosingEntites();
		CutSceneClustersObjects[0].OpenNonClosingEntites();
		PlayerCamera.enabled = true;
		WorldCamera.enabled = true;
		yield return new WaitForSeconds(1.5f);
		// Player input UI comes back 1.5 s after the cameras.
		UIManager.Instance.MobileMovemntSymbol = true;
		UIManager.Instance.MobileControlsBasic.PauseButton.SetActive(true);
		yield return null;


	}

	public void PlayLevel2CutScene()
	{
		StartCoroutine("Level2CutScene");
	}

	[Header(" -LEVEL 2 CUTSCENE- ")]
	public GameObject AlienSit;
	public GameObject CameraFull;
	public GameObject CameraFPS;

	public GameObject RainMesh;
	public GameObject Fire;
	public GameObject Logs;

	public GameObject LightingStrike;
	public GameObject RainDropEffect;
	
    /// <summary>
    /// Level 2 ending: hides controls, waits 1 s, then after a fade shows the rain scene, a
    /// lightning strike 3 s later, fire, and a closing first-person camera, before completing the
    /// level. The gameplay cameras are not re-enabled here. Fire needs at least two children: child
    /// 0 with a ParticleSystem and child 1 as an object to switch on.
    /// </summary>
    IEnumerator Level2CutScene()
	{
		UIManager.Instance.MobileControlsBasic.TotalSetActive(false);
		yield return new WaitForSeconds(1);

		PlayerCamera.enabled = false;
		WorldCamera.enabled = false;
		UIManager.Instance.MobileControlsBasic.MobileControlsPanelTurnOn(false);
		UIManager.Instance.PlayFadeAnimation("FadeInOut");
		
		yield return new WaitForSeconds(0.3f);
		AlienSit.SetActive(true);
		Logs.SetActive(true);
		CameraFull.SetActive(true);
		RainMesh.SetActive(true);

		yield return new WaitForSeconds(3f);
		LightingStrike.SetActive(true);
		SoundManager.Instance.PlayOnce(SoundManager.Instance.Lighting);
		yield return new WaitForSeconds(1f);

		
		Fire.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
		yield return new WaitForSeconds(0.5f);
		
		Fire.transform.GetChild(1).gameObject.SetActive(true);
		

		yield return new WaitForSeconds(4f);

		UIManager.Instance.PlayFadeAnimation("FadeInOut");

		

		yield return new WaitForSeconds(0.3f);
		CameraFPS.SetActive(true);

		yield return new WaitForSeconds(1f);
		// Enabling the Animator starts the camera's animation; LevelCompleted is called in the
		// same frame, and for level 2 its coroutine waits 10 s before flagging completion.
		CameraFPS.GetComponent<Animator>().enabled = true;

		LevelManager.Instance.LevelCompleted();
		yield return null;
		

	}


	public void PlayLevel4CutScene1()
	{
		StartCoroutine("Level4CutScene");
	}

	[Header(" -LEVEL 4 CUTSCENE- ")]
	public GameObject ConversationCamera;
	public GameObject BoatMan;
	public GameObject AlienCon;
	public GameObject Boat;
	public GameObject AlienWithGun;
	public GameObject GunCamera;
	public GameObject BoatManTalkingPanel;
	
	/// <summary>
	/// First level 4 cutscene: a 5 s conversation shot, then a fade, after which the conversation
	/// props are hidden, the boat man goes back to idle, gameplay cameras and controls return and
	/// objective 4 is shown. Boat and BoatMan stay active.
	/// </summary>
	IEnumerator Level4CutScene()
	{
		UIManager.Instance.MobileControlsBasic.TotalSetActive(false);
		PlayerCamera.enabled = false;
		WorldCamera.enabled = false;

		UIManager.Instance.MobileControlsBasic.MobileControlsPanelTurnOn(false);
		BoatManTalkingPanel.SetActive(true);
		ConversationCamera.SetActive(true);
		Boat.SetActive(true);
		BoatMan.SetActive(true);
		AlienCon.SetActive(true);

		BoatMan.GetComponent<BoatManController>().PlayLookAway();
		yield return new WaitForSeconds(5f);

		UIManager.Instance.PlayFadeAnimation("FadeInOut");
		
		yield return new WaitForSeconds(0.3f);

		ConversationCamera.SetActive(false);
		BoatMan.GetComponent<BoatManController>().PlayIdle();
		AlienCon.SetActive(false);
		BoatManTalkingPanel.SetActive(false);

		PlayerCamera.enabled = true;
		WorldCamera.enabled = true;
		UIManager.Instance.MobileControlsBasic.MobileControlsPanelTurnOn(true);
		UIManager.Instance.MobileControlsBasic.TotalSetActive(true);
		UIManager.Instance.OPH.ShowObjective(4);
		yield return null;


	}


	public void PlayLevel4CutScene2()
	{
		StartCoroutine("Level4CutScene2");
	}
	/// <summary>
	/// Second level 4 cutscene: fades in, shows the shooting shot for 3.5 s, fades out and
	/// completes the level 3 s later without restoring the gameplay cameras.
	/// </summary>
	IEnumerator Level4CutScene2()
	{
		UIManager.Instance.MobileControlsBasic.TotalSetActive(false);
		PlayerCamera.enabled = false;
		WorldCamera.enabled = false;
		UIManager.Instance.MobileControlsBasic.MobileControlsPanelTurnOn(false);
		

		UIManager.Instance.PlayFadeAnimation("FadeIn");
		yield return new WaitForSeconds(1.5f);

		Boat.SetActive(true);
		BoatMan.SetActive(true);
		GunCamera.SetActive(true);
		AlienWithGun.SetActive(true);
		AlienWithGun.GetComponent<Animator>().SetTrigger("Shoot");
		yield return new WaitForSeconds(3.5f);
		UIManager.Instance.PlayFadeAnimation("FadeOut");
		yield return new WaitForSeconds(3f);
		LevelManager.Instance.LevelCompleted();
		yield return null;
		

		
	}

    void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		// Both branches share LerpInterpolater and LerpDuration, and Windzone must carry a
		// WindZone component, which is fetched every frame a flag is on.
		if(WindFastLerp)
		{
			LerpInterpolater = LerpInterpolater + Time.deltaTime / LerpDuration;
			Windzone.GetComponent<WindZone>().windMain = Mathf.Lerp(1,3,LerpInterpolater);
		}
		if(WindSlowLerp)
		{
			LerpInterpolater = LerpInterpolater + Time.deltaTime / LerpDuration;
			Windzone.GetComponent<WindZone>().windMain = Mathf.Lerp(3,1,LerpInterpolater);
		}

		
	}

	/// <summary>
	/// Only level 1 starts anything; every other number, including 2, returns without effect.
	/// </summary>
	public void SetCutSceneOnLevel(int i)
	{
		if( i == 1)
		{
			LoadToturialCutSceneCameras();
		}
		else if(i == 2)
		{
			return;
		}
	}
}
