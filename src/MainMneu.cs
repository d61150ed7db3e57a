using UnityEngine;
using DG.Tweening;

public class MainMneu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}

    public void GoToRewardScene()
    {
        // Static, so the value survives the scene load below.
        CanvasMorpher.CalledFromAnotherScene = 2;
        Application.LoadLevel("RewardsScene");
    }

    public void GoToMainMenu()
    {
        SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
        Application.LoadLevel("CustomMainMenu");
    }
	// Update is called once per frame
	void Update () {
	
	}
}
