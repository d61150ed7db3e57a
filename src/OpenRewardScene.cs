using UnityEngine;

public class OpenRewardScene : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

	public void CallingOnLevelComplete(){
        
        // Unlike GoToRewardScene, leaves CanvasMorpher.CalledFromAnotherScene unchanged.
        Application.LoadLevel("RewardsScene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
