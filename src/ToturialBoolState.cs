/*
 * Attached to tutorial buttons and markers, it uses its own GameObject name to decide which
 * UIManager flag to set, and those flags release the waits in UIManager's tutorial coroutines.
 */
using UnityEngine;
using System.Collections;

public class ToturialBoolState : MonoBehaviour {

    public GameObject CloseInventory;
    public bool NotPressed = true;

	// Use this for initialization
	void Awake ()
    {
        if (this.gameObject.name == "Interact")
        {
            Debug.Log("Interact");
        }
	}
	
	void Start () {
	
	}

    public void ButtonPressed()
    {
        // In tutorial mode, every press of these three buttons sets the flag ToturialStart waits
        // on for picking an object, opening the inventory or closing it.
        if(UIManager.Instance.toturialMode)
        {
            if(this.gameObject.name == "Interact")
            {
                UIManager.Instance.ObjectPicked = true;
            }
            else if(this.gameObject.name == "Open Inventory")
            {
                UIManager.Instance.InventoryOpened = true;

            }
            else if(this.gameObject.name == "Close Inventory")
            {
                UIManager.Instance.InventoryClosed = true;
            }
        }
        // NotPressed lets this block run on the first tutorial press only; the interact and
        // inventory buttons return here, so only other names start the delayed coroutine.
        if(NotPressed && UIManager.Instance
            .toturialMode)
        {
            NotPressed = false;

            if (this.gameObject.name == "Interact" || this.gameObject.name == "Open Inventory" || this.gameObject.name == "Close Inventory")
            {
                return;
            }

            StartCoroutine("WaitButtonPressed");

        }
        if(!UIManager.Instance.toturialMode)
        {
            if (this.gameObject.name == "Open Inventory")
            {
                // Outside tutorial mode, opening the inventory after the hatchet is found releases
                // the second wait in ToturialLevel2.
                if(LevelManager.Instance.HatchetFound && !UIManager.Instance.InventoryOpenLevel2)
                {
                    UIManager.Instance.InventoryOpenLevel2 = true;
                }
                Debug.Log(" LEvel 2 hatchet ");
            }
        }
   
    }

    /// <summary>
    /// Two seconds after the first press, Jump sets CameraMovementSymbol and Attack sets
    /// AttackSymbol; other names do nothing.
    /// </summary>
    IEnumerator WaitButtonPressed()
    {
        yield return new WaitForSeconds(2.0f);
        if (this.gameObject.name == "Jump")
        {
            UIManager.Instance.CameraMovementSymbol = true;
        }
        else if (this.gameObject.name == "Attack" )
        {
            UIManager.Instance.AttackSymbol = true;
        }
       
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            if(this.gameObject.name == "MoveToturial")
            {
                MovedToToturialMarker();
                // The object is already inactive after MovedToToturialMarker; turning off its
                // collider as well keeps the marker from firing again if it is reactivated.
                gameObject.GetComponent<BoxCollider>().enabled = false;
            }
           
        }
    }

    public void MovedToToturialMarker()
    {
        UIManager.Instance.CameraMovementSymbol = true;

        this.gameObject.SetActive(false);

    }

    public void disableParent()
    {
        this.gameObject.transform.parent.gameObject.SetActive(true);

    }
    public void CloseInventoryButton(bool state)
    {
        UIManager.Instance.MobileControlsBasic.MobileControlsPanelTurnOn(!state); 
        CloseInventory.SetActive(state);
    }

    public void InventoryOpened()
    {
    }

    public void CameraMovementDone()
    {
        UIManager.Instance.CameraMovementDone = true;
    }
    // Update is called once per frame
    void Update () {
	
	}
}
