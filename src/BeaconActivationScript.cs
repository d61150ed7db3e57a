/*
 * When an object tagged Player enters this trigger, it plays the beacon sound, shows the beacon
 * camera, particle and alien pose, hides the marker and reports the level completed.
 */
using UnityEngine;

public class BeaconActivationScript : MonoBehaviour 
{
	public GameObject BeaconSceneCamera;
	public GameObject BeaconParticle;

	public GameObject Beaconmarker;
	public GameObject AlienStandingPose;

	// Use this for initialization
	void Start () 
	{
		
	}
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Player")
		{
			SoundManager.Instance.PlayOnce (SoundManager.Instance.Beacon);
			BeaconSceneCamera.SetActive (true);
			BeaconParticle.SetActive (true);
			AlienStandingPose.SetActive (true);
			Beaconmarker.SetActive (false);
			// Turning off the collider keeps the sequence from running a second time.
			GetComponent<BoxCollider> ().enabled = false;
			LevelManager.Instance.LevelCompleted ();
		}
	}
	// Update is called once per frame
	void Update () 
	{
		
	}

}
