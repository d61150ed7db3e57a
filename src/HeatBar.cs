/*
 * While CheckHeat is set, drains or refills a heat meter image, with NearHeat (toggled by
 * FireLogCollider triggers) choosing the direction, and fails the level once the meter drops below
 * 0.1.
 */
using UnityEngine;

public class HeatBar : MonoBehaviour
{

    public UnityEngine.UI.Image HeatFrostImage;
    public bool NearHeat;
    public bool CheckHeat;

    


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (CheckHeat)
        {
            if (NearHeat)
            {
                HeatFrostImage.fillAmount += 0.02f * Time.deltaTime;

                if (HeatFrostImage.fillAmount == 1)
                {
                    HeatFrostImage.fillAmount = 1;
                }
            }
            else
            {
                // At 0.02 per second, a full bar takes 45 seconds to fall below 0.1.
                HeatFrostImage.fillAmount -= 0.02f * Time.deltaTime;

                if(HeatFrostImage.fillAmount < 0.1f)
                {
                    LevelManager.Instance.LevelFailed();
                    // Clearing CheckHeat stops the meter, so LevelFailed is called once.
                    CheckHeat = false;
                }
            }
        }
    }
}
