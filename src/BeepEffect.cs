/*
 * Turns the distance to Target into the static beep rate T, which BeepSynAnimation copies into its
 * animator speed while Beep is true, so nearer targets beep faster.
 */
using UnityEngine;

public class BeepEffect : MonoBehaviour {

    public static float T = 2f;
    public static bool Beep = true;

    public GameObject Target;
    public float MaxDistance;

    public float distance;
    // Use this for initialization
    void Start () {
	
	}

  public void GiveTime()
    {
        
        distance = Vector3.Distance(this.transform.position, Target.transform.position);
        // This is the distance as a percentage of MaxDistance: with MaxDistance 50 and distance 10
        // it is 20, giving T = 0.1 × 80 = 8; at distance 49 it is 98, giving 0.2.
        float ActualDistace = (distance / MaxDistance) * 100 ;
        if(distance < MaxDistance)
        {
            float RemainingDistance = (100 - ActualDistace);
            float ForTimer = Mathf.Abs(0.1f * RemainingDistance);
            if(ForTimer <= 0.1)
            {
                T = 0.2f;
            }
            else
            {
                T = ForTimer;
            }
          
        }
        else
        {
            // Out of range, T is 0, so the animator speed that copies it stops the animation.
            T = 0;
        }
     
    }
	// Update is called once per frame
	void Update () {
        if (Beep)
        {
                 GiveTime();
        }

      
    }
}
