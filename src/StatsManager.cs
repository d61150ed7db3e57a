/*
 * Acts as a scene-wide singleton that restores saved inventory items at start, grants hotbar items
 * on certain levels and counts named stat events toward a level goal. Start and AddHotBarItems
 * both queue entries on StartupItems with SetUpList and then call AddItems. StateBasedCompletion
 * counts matching events and, once the count equals StatCount, plays a cutscene or ends the level.
 */
using UltimateSurvival.Debugging;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StatsManager : MonoBehaviour
{


    public StartupItems ref_StartUpItems;
    static StatsManager _instance;
    public static StatsManager Instance
    {
        get
        {
            // AddComponent runs Awake on the new component, which sets _instance, so the getter
            // returns it.
            if (_instance == null)
            {
                GameObject go = new GameObject("StatsManager");
                go.AddComponent<StatsManager>();
            }
            return _instance;
        }
    }
    void Awake()
    {
        // The last instance to wake replaces any earlier one.
        _instance = this;
    }


    public string StatNameToCompleteOn;
    public int StatCount;
    public int initialStatCount;
    public bool StatBasedCompletionBool;


    void Start()
    {
        ref_StartUpItems.ClearInventorylist();

        // Element1 and Element2 are read only when Element0 holds a value.
        if (PlayerPrefs.GetString("Element0") == string.Empty)
        {
            //dont need anything
        }

        else
        {
            ref_StartUpItems.SetUpList(PlayerPrefs.GetString("Element0"), 1,"Inventory");
            ref_StartUpItems.SetUpList(PlayerPrefs.GetString("Element1"), 1, "Inventory");
            ref_StartUpItems.SetUpList(PlayerPrefs.GetString("Element2"), 1, "Inventory");

            

        }

        ref_StartUpItems.AddItems();
    }

    public void AddInventoryItems(int level)
    {
        if (level == 1)
        {
            //on first level dont need any guns back
            return;
        }
    }

    public void AddHotBarItems(int level)
    {
        // Only levels 3 and 5 grant items; each queues its list, then adds it.
        if (level == 3)
        {
            ref_StartUpItems.SetUpList("Stone Hatchet", 1, "HotBar");
            ref_StartUpItems.AddItems();
        }
        if (level == 5)
        {
            ref_StartUpItems.SetUpList("Stone Hatchet", 1, "HotBar");
            ref_StartUpItems.SetUpList("Assault Rifle", 1, "HotBar");
            ref_StartUpItems.AddItems();
        }
    }

    //Check to see if we have to complete on a specific stat
    public void StateBasedCompletion(string name)
    {
        if (StatBasedCompletionBool)
        {
            if (name == StatNameToCompleteOn)
            {
                //increment to see if we've reached our objective
                initialStatCount++;
                // Equality means the goal fires once; with StatCount 3 and a start of 0, the third
                // matching event triggers it.
                if (StatCount == initialStatCount)
                {
                    // Levels 2 and 4 play a cutscene here instead of calling LevelCompleted.
                    if (LevelManager.Instance.CurrentLevel == 2)
                    {
                        CameraHandler.Instance.PlayLevel2CutScene();
                    }
                    else if(LevelManager.Instance.CurrentLevel == 4)
                    {
                        CameraHandler.Instance.PlayLevel4CutScene2();

                    }
                    else
                    {
                        LevelManager.Instance.LevelCompleted();
                    }
                }

            }
        }
    }

    void Update()
    {

    }
}
