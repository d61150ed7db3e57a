using UnityEngine;

public class BoatManController : MonoBehaviour {

    public Animator anim;

    // Use this for initialization
    void Start () {
	
	}

    /// <summary>
    /// Each method only sets a trigger; names must match the Animator controller's trigger
    /// parameters.
    /// </summary>
    public void PlayLookAway()
    {
        anim.SetTrigger("LookAway");
    }

    public void PlayHeadShift()
    {
        anim.SetTrigger("Shift");
    }

    public void PlayShoot()
    {
        anim.SetTrigger("Shoot");
    }

    public void PlayIdle()
    {
        anim.SetTrigger("Idle");
    }
    // Update is called once per frame
    void Update () {
	
	}
}
