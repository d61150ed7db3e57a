/*
 * Central audio player reached through a static Instance: Frontend and SecondFrontend play
 * one-shot effects, Backend plays a looping clip, and the public clip fields hold the sounds other
 * scripts pass in, such as Beacon.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    //Audio backend source
    public AudioSource Backend;

    //AudioSource Frontend
    public AudioSource Frontend;

    public AudioSource PlayerMovement;
    public AudioSource SecondFrontend;


    //Clips

    public AudioClip Gameplay;
    public AudioClip LevelSelection;
    public AudioClip Menu;
    public AudioClip Completed;
    public AudioClip Failed;
    public AudioClip Button;
    public AudioClip Blast;
    public AudioClip Explosion;
    public AudioClip SpaceShipFlying;
    public AudioClip Beacon;
    public AudioClip Lighting;
    public AudioClip Bling;


    #region Singleton

    private static SoundManager _instance;

    /// <summary>
    /// If no instance has registered yet, creates a new GameObject carrying a SoundManager so the
    /// getter has an object to return.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("SoundManager");
                _instance = go.AddComponent<SoundManager>();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Each Awake overwrites the instance, so the last SoundManager to wake is the one Instance
    /// returns.
    /// </summary>
    void Awake()
    {
        _instance = this;
    }

    #endregion
   
    public void MuteFront(bool m)
    {
        Frontend.mute = m;
    }

    public void MuteBack(bool m)
    {
        Backend.mute = m;
    }

    /// <summary>
    /// PlayOneShot lets several clips overlap on Frontend without replacing its assigned clip.
    /// </summary>
    public void PlayOnce(AudioClip clip)
    {
        Frontend.PlayOneShot(clip);
    }

	public void PlayOnceSecondSource(AudioClip clip){
		SecondFrontend.PlayOneShot (clip);
	}

    /// <summary>
    /// Unmuting first undoes an earlier MuteBack(true), and stopping before the swap makes the new
    /// clip start from its beginning.
    /// </summary>
    public void PlayLooped(AudioClip clip)
    {
        Backend.mute = false;
        Backend.Stop();
        Backend.clip = clip;
        Backend.Play();
    }

    public void PlayOncePlayerMovement(AudioClip clip){
        PlayerMovement.Play();
    }

    public void ButtonCall(){
		PlayOnce (Button);
	}
    public void BlingCall()
    {
        PlayOnce(Bling);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
