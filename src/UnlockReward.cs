/*
 * Sells a reward for price from the PlayerPrefs Cash balance, and Update makes the Box and Card
 * active states follow two flags each frame.
 */
using UnityEngine;
using DG.Tweening;

public class UnlockReward : MonoBehaviour {

	

	public GameObject Box;
	public UnityEngine.UI.Text PriceText;
	public int price = 1000;
    public bool boxvisible = true;
    public bool cardvisible = false;
	public GameObject Card;
	
	// Use this for initialization
	void Start () {

        PriceText.text = price.ToString();
	}
	
	

	public void OpenCheckMoney(){
        SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
	    // Price 1000 with Cash 1500 stores 500, while with Cash 900 nothing changes beyond the
	    // button sound.
	    if (price <= PlayerPrefs.GetInt("Cash")) {
			int z;
			z = PlayerPrefs.GetInt("Cash");
			z -= price;
            cardvisible = false;
            boxvisible = true;
			PlayerPrefs.SetInt("Cash",z);
		}
	}


	// Update is called once per frame
	void Update () {
        // Any SetActive done elsewhere is overwritten here on the next frame.
        if (boxvisible == true)
        {
            Box.SetActive(true);
        }
        else
        {
            Box.SetActive(false);
        }

        if (cardvisible == true)
        {
            Card.SetActive(true);
        }
        else
        {
            Card.SetActive(false);
        }
	}
}
