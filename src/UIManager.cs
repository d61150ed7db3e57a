/*
 * Holds tutorial state and mobile UI references behind a static Instance. PlayToturial runs a
 * coroutine that steps through the level 1 tutorial, each step waiting on a public flag that
 * ToturialBoolState and other scripts set, then revealing the next controls and hint panel;
 * Level2Toturial does the same for the hatchet and inventory. Update mirrors two trigger objects
 * onto the interact buttons every frame, and BasicMobileControlPanel groups the on-screen controls
 * so they can be toggled together.
 */
using UnityEngine;
using System.Collections;
using System;

public class UIManager : MonoBehaviour 
{
	public GameObject FadingPanel;
    public ObjectivePanelHandler OPH;


    // For Singleton
    private static UIManager _instance;

	[Header("- Basic Player Movement -")]
	public BasicMobileControlPanel MobileControlsBasic;

    public GameObject InteractActiveTrigger;
    public GameObject InteractActiveTrigger2;

    public bool toturialMode;

   
    public bool[] toturialStepChecks;

    [Header("- Level 1 Toturial -")]
    // for tutorial
    public bool MobileMovemntSymbol;
    public bool JumpSymbol;
    public bool  CameraMovementSymbol;
    public bool  CameraMovementDone;
    public bool AttackSymbol;

    public bool InteractSymbol;

    

    public bool ObjectPicked;
    public bool InventoryOpened;
    public bool InventoryClosed;


  
    public GameObject MetersPointer;

	public GameObject MovePanel;
	public GameObject JumpPanel;
	public GameObject LookPanel;
	public GameObject MeterPanel;
    public GameObject MeatConsumePanel;
    public GameObject ActivateBecon;

    public int ToturialIndex;

    [Header("- Level 2 -")]
    public bool PickedAxe;
    public bool InventoryOpenLevel2;
    public bool UserDraggedTheObject;
    public bool onceaxe;

    public GameObject DragingToturialPanel;
    public GameObject CloseInventoryPanel;

    /// <summary>
    /// Same lazy singleton as SoundManager: creates a UIManager on a new GameObject if none has
    /// woken yet, and Awake replaces the instance with the newest one.
    /// </summary>
    public static UIManager Instance
	{
		get{
			if(_instance == null)
			{
				GameObject go = new GameObject("UIManager");
				_instance = go.AddComponent<UIManager> ();
			}

			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}
	// For Singleton


	public void BasicMobileControlPanelStateToggle(bool state)
	{
		MobileControlsBasic.TotalSetActive (state);
	}

	public void NewMobileControlPanelStateToggle(bool state)
	{
		
		MobileControlsBasic.MobileControlsPanelTurnOn (state);
	}


	void Start()
	{

	}



    public void PlayToturial()
    {
        toturialMode = true;
        StartCoroutine("ToturialStart");       

    }

    IEnumerator ToturialStart()
    {
        // Hides every control first so the steps can reveal them one by one.
        MobileControlsBasic.TotalSetActive(false);
        MobileControlsBasic.MobileControlsPanelTurnOn(false);
        yield return new WaitUntil(() => MobileMovemntSymbol);     
        MobileControlsBasic.SimpleCrossHair.GetComponent<UnityEngine.UI.Image>().enabled = true;
        MobileControlsBasic.MobileControlsPanelTurnOn(true);
        MobileControlsBasic.PlayerMovementArea.GetComponent<UnityEngine.UI.Image>().enabled = true;
        // Child index 1 of each control is switched on and off as the steps advance, so each of
        // these controls needs at least two children.
        MobileControlsBasic.PlayerMovementArea.transform.GetChild(1).gameObject.SetActive(true);
        GiveToturialPanel("Move");
        // CameraMovementSymbol is set by ToturialBoolState, either two seconds after the first
        // Jump press or when the player reaches the MoveToturial marker.
        yield return new WaitUntil(() => CameraMovementSymbol);
        MobileControlsBasic.PlayerMovementArea.transform.GetChild(1).gameObject.SetActive(false);
        MobileControlsBasic.JumpButton.transform.GetChild(1).gameObject.SetActive(false);
        MobileControlsBasic.CameraMovementArea.GetComponent<UnityEngine.UI.Image>().enabled = true;
        MobileControlsBasic.CameraMovementArea.transform.GetChild(1).gameObject.SetActive(true);
        GiveToturialPanel("Look");
        yield return new WaitUntil(() => CameraMovementDone);
        // After the look step is reported done, the extra five seconds keep the look hint up
        // before the meter step starts.
        yield return new WaitForSeconds(5.0f);
        MobileControlsBasic.CameraMovementArea.transform.GetChild(1).gameObject.SetActive(false);
        MetersPointer.SetActive(true);
        LevelManager.Instance.openboar();
        GiveToturialPanel("MeterBars");
        MobileControlsBasic.HealthBar.SetActive(true);
        MobileControlsBasic.StaminaBar.SetActive(true);
        MobileControlsBasic.ThirstBar.SetActive(true);
        MobileControlsBasic.HungerBar.SetActive(true);

        MobileControlsBasic.InteractButton.transform.GetChild(1).gameObject.SetActive(true);

        // ObjectPicked, InventoryOpened and InventoryClosed come from the Interact, Open Inventory
        // and Close Inventory buttons in ToturialBoolState while toturialMode is true.
        yield return new WaitUntil(() => ObjectPicked);
        MobileControlsBasic.InteractButton.transform.GetChild(1).gameObject.SetActive(false);
        MetersPointer.SetActive(false);
        Debug.Log("Object Picked in Cororutine");
        MobileControlsBasic.InventoryOpenButton.SetActive(true);
        MobileControlsBasic.InventoryOpenButton.transform.GetChild(1).gameObject.SetActive(true);
        yield return new WaitUntil(() => InventoryOpened);
        MobileControlsBasic.InventoryOpenButton.transform.GetChild(1).gameObject.SetActive(false);
        GiveToturialPanel("MeatConsumePanel");
        yield return new WaitUntil(() => InventoryClosed);
        Debug.Log("InventoryClosedCalled in coroutine");
        GiveToturialPanel("ActivateBeconPanel");
        // The last step shows the beacon hint and asks LevelManager to spawn the beacon.
        LevelManager.Instance.SpawnBeacon(true);
        Debug.Log("inventoryopened");

        yield return null;
    }

    
    void Update()
    {
        // This runs every frame, so the interact buttons follow the triggers' active state, and
        // any other SetActive on them, including TotalSetActive, lasts only until the next frame.
        if (InteractActiveTrigger.activeSelf)
        {
            MobileControlsBasic.InteractButton.SetActive(true);
        }
        else
        {
            MobileControlsBasic.InteractButton.SetActive(false);
        }

        if (InteractActiveTrigger2.activeSelf)
        {
            MobileControlsBasic.InteractOpenButton.SetActive(true);
        }
        else
        {
            MobileControlsBasic.InteractOpenButton.SetActive(false);
        }

    }
	/// <summary>
	/// This method never hides panels, and an unknown name does nothing.
	/// </summary>
	public void GiveToturialPanel(string name)
	{
		if(name == "Move")
		{
			MovePanel.SetActive (true);
		}

		else if( name == "Jump")
		{
			JumpPanel.SetActive (true);
		}

		else if (name == "Look" )
		{
			LookPanel.SetActive (true);
		}

		else if (name == "MeterBars" )
		{
			MeterPanel.SetActive (true);
		}

        else if (name == "MeatConsumePanel")
        {
            MeatConsumePanel.SetActive(true);
        }

        else if(name == "ActivateBeconPanel")
        {
            ActivateBecon.SetActive(true);
        }
    }

	/// <summary>
	/// Only the three listed keys reach the fading panel's Animator as triggers; any other key is
	/// ignored.
	/// </summary>
	public void PlayFadeAnimation(string key)
	{
		if(key == "FadeIn")
		{
			FadingPanel.GetComponent<Animator>().SetTrigger(key);
		}
		else if(key == "FadeOut")
		{
			FadingPanel.GetComponent<Animator>().SetTrigger(key);
		}
		else if(key == "FadeInOut")
		{
			FadingPanel.GetComponent<Animator>().SetTrigger(key);
		}
	}


    public void Level2Toturial()
    {
        StartCoroutine("ToturialLevel2");
    }
    IEnumerator ToturialLevel2()
    {
        // onceaxe is set only after both waits, so once the drag panel has been shown, later calls
        // finish at once.
        if (!onceaxe)
        {
            yield return new WaitUntil(() => PickedAxe);

            yield return new WaitUntil(() => InventoryOpenLevel2);

            onceaxe = true;

            DragingToturialPanel.SetActive(true);
            yield return null;
        }
        else
        {
            yield return null;
        }
    }
    /// <summary>
    /// Serializable so the Unity Inspector shows and saves these references inside UIManager.
    /// </summary>
    [Serializable]
	public class BasicMobileControlPanel
	{
		public GameObject PlayerMovementArea;
		public GameObject CameraMovementArea;

		public GameObject JumpButton;

		public GameObject ShootButton;
		public GameObject InteractButton;

		public GameObject InventoryOpenButton;
		public GameObject InventoryCloseButton;

		public GameObject BeepingUIElement;

		public GameObject MobileControlPanel;

		public GameObject HeatBar;

		public GameObject InteractOpenButton;
		public GameObject PauseButton;

		public GameObject HealthBar;
		public GameObject StaminaBar;
		public GameObject ThirstBar;
		public GameObject HungerBar;
		public GameObject SimpleCrossHair;

        

        public void TotalSetActive(bool state)
		{
			// Only the Image components of the two areas are toggled, so those objects stay active
			// while their images are hidden.
			PlayerMovementArea.GetComponent<UnityEngine.UI.Image> ().enabled = state;
			CameraMovementArea.GetComponent<UnityEngine.UI.Image> ().enabled = state;

			ShootButton.SetActive (state);
			InteractButton.SetActive (state);

			InteractOpenButton.SetActive (state);
			InventoryOpenButton.SetActive (state);

			// The beep element follows state only on level 2 while PlayerBeepingDistance is
			// enabled and the hatchet is not yet found, and the heat bar only on level 3;
			// otherwise both keep their current state.
			if(LevelManager.Instance.CurrentLevel == 2 && LevelManager.Instance.PlayerBeepingDistance.enabled == true && LevelManager.Instance.HatchetFound == false)
			{
				BeepingUIElement.SetActive (state);
			}

			if(LevelManager.Instance.CurrentLevel == 3)
			{
				HeatBar.SetActive (state);
			}

			PauseButton.SetActive (state);

			HealthBar.SetActive (state);
			StaminaBar.SetActive (state);
			ThirstBar.SetActive (state);
			HungerBar.SetActive (state);
			SimpleCrossHair.GetComponent<UnityEngine.UI.Image> ().enabled = state;
		}

		public void MobileControlsPanelTurnOn(bool state)
		{
			MobileControlPanel.SetActive (state);
		}
	}
}
