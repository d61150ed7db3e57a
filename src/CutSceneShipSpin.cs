/*
 * Spins the object 5 degrees about Z each frame until a trigger enters, which mutes its audio,
 * fires a level particle effect and stops the spin.
 */
using UnityEngine;

public class CutSceneShipSpin : MonoBehaviour
{
	void Start () 
	{
	
	}

    private bool rotateShip = true;

    void OnTriggerEnter()
    {
        GetComponent<AudioSource>().mute = true;
        LevelManager.Instance.SimulateLevel1BlueParticle();
        rotateShip = false;
    }

	void Update () 
	{
	    if(rotateShip)
        transform.Rotate(0f,0f,5f);
	}
}
