/*
 * Holds the static consumption counter that ConsumeScript increments and copies it into a UI Text
 * every frame; Start runs SetUpGridLayout only when CanvasMorpher.CalledFromAnotherScene is 2.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConsumptionManager : MonoBehaviour
{
    public Texture errortex;
    public Text maxcosumeUi;
    public static int cosumenumber;
    public GameObject ConsumePanel;
    public GameObject ParentPanel;

    void Start()
    {

        if (CanvasMorpher.CalledFromAnotherScene == 2)
        {
            SetUpGridLayout();
        }
    }
    public void SetUpGridLayout()
    {
        Debug.Log(" SetUpGridLayoutCalled");
    }
    void Update()
    {
        maxcosumeUi.text = cosumenumber + "";
    }
}
