using UnityEngine;

public class FireLogCollider : MonoBehaviour {

    public HeatBar HB;
	// Use this for initialization
	void Start () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            HB.NearHeat = true;
        }
    }

    /// <summary>
    /// Leaving any fire trigger clears NearHeat, even if another fire sharing this HeatBar still
    /// overlaps the player.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            HB.NearHeat = false;
        }
    }
    // Update is called once per frame
    void Update () {
	
	}
}
