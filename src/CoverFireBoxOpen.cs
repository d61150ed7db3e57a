using UnityEngine;
using DG.Tweening;
public class CoverFireBoxOpen : MonoBehaviour {
	
	public GameObject box;
	
	public void OpenBox(){
		// Turning off then on re-runs the box's OnEnable, replaying its effect.
		box.SetActive (false);
		box.SetActive (true);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
