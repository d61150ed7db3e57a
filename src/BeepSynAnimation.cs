using UnityEngine;

public class BeepSynAnimation : MonoBehaviour
{
   Animator anim;

    public AudioSource BeepSource;
    // Use this for initialization
    void Start()
    {
        anim = this.GetComponent<Animator>();
    }
    public void PlayBeep()
    {
        BeepSource.Play();
    }
    // Update is called once per frame
    void Update()
    {
        if(BeepEffect.Beep)
        {
            // At T = 0 the beep animation freezes.
            anim.speed = BeepEffect.T;
        }

    }
}
