/*
 * Handles a click on one reward egg: it starts the egg's animation, disables the collider so the
 * egg stops taking clicks, and credits the player by the egg's texture name. Reward.SetCards fills
 * TextureToShow and RewardToGive before any click.
 */
using UnityEngine;
public class RewardClick : MonoBehaviour
{
    public Animator anim;
    public SphereCollider SC;
    public string RewardToGive;
    public Texture TextureToShow;
    public Reward MasterReward;

    void Start()
    {
        anim = GetComponent<Animator>();
        SC = GetComponent<SphereCollider>();
    }
    void OnMouseDown()
    {
        ClikedDisable();
        // The credit uses the texture name, not RewardToGive: CASH adds 250 to Cash, and any other
        // name adds one to that name's count.
        if (TextureToShow.name == "CASH")
        {
            int amount = PlayerPrefs.GetInt("Cash");
            amount += 250;
            PlayerPrefs.SetInt("Cash", amount);
        }
        else
        {

            PlayerPrefs.SetInt(TextureToShow.name, PlayerPrefs.GetInt(TextureToShow.name, 0) + 1);
        }
    }

    public void ClikedDisable()
    {
        anim.enabled = true;
        SC.enabled = false;
    }

    void Update()
    {
    }
}
