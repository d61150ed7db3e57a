using UnityEngine;
using DG.Tweening;
public class CashShower : MonoBehaviour {
	public UnityEngine.UI.Text CashUI;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	// Reread every frame; a missing "Cash" key shows 0.
	CashUI.text = PlayerPrefs.GetInt("Cash").ToString();
	}
}
