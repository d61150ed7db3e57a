using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanelHandler : MonoBehaviour {

	public GameObject ObjectivePanel;
	public Text ObjectiveText;

	public string[] Objectives;
	// Use this for initialization
	void Start () {
		
	}
	
	public void ShowObjective(int  Level)
	{
        
		// Level 1 shows no panel because its objective comes through the tutorial. Other levels
		// index Objectives by level minus one.
		if(Level == 1)
		{
			return;
		}

		ObjectiveText.text = Objectives[Level-1];
		
		ObjectivePanel.SetActive(true);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
