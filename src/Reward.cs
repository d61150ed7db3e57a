/*
 * Rolls a batch of random rewards by rarity, shows them on up to five egg objects, and keeps a
 * master list of items stored as JSON in PlayerPrefs. RunSequenceForbutton is the entry point: it
 * fills GLR through GenerateRewardsValues, resets and shows the eggs, then copies each rolled
 * item's texture and name onto its egg and that egg's RewardClick. MasterList is static. It is
 * loaded in Start and written back on every AddToMasterList and at quit.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using System;
using System.Timers;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Marked Serializable so JsonUtility can write it inside SavedList.
/// </summary>
[Serializable]
public class RewardItems
{
    public string name;
    public Texture tex;
}
public class Reward : MonoBehaviour
{
    public GameObject[] LockedScreens;
    public ConsumptionManager CM;
    public GameObject ClaimPanel;
    public GameObject RewardOpeningPanel;
    public static int rewardstogive;
    public int randomnumber = 0;
    [HeaderAttribute("- Visual stuff -")]
    public GameObject[] RewardEggs;
    public Material[] EggMat;
    [HeaderAttribute("- Debug Region -")]
    public List<RewardItems> DebugList;


    #region - Reward stuff -

    //######################### -> Probability

    int P_EpicItem = 100; //1
    /// <summary>
    /// These thresholds are read by GenerateRewards. A roll of 1, 70 or 98 sits on a boundary and
    /// falls to the common else-branch.
    /// </summary>
    int P_RareItem = 98; //2
    int P_UnCommonItem = 70; //3
    int P_CommonItem = 1; //4

    public List<RewardItems> EpicItems;
    public List<RewardItems> RareItems;
    public List<RewardItems> UnCommonItem;
    public List<RewardItems> CommonItem;
	/// <summary>
	/// Static, so it is shared by all Reward instances and reachable from the static save and load
	/// methods.
	/// </summary>
	public static List<RewardItems> MasterList;
    public List<RewardItems> GLR;

    int GeneratedRewardsIndex = 0;
    int CurrentIndex = 0;
    #endregion

    public void TogglePanels(bool state)
    {

        CM.SetUpGridLayout();
    }


    #region "TURN ON REWARD EGGS AND CARDS OPEN REWARD EGGS"

    /// <summary>
    /// Expects at least five eggs. Each egg is first reset (hidden, animator off, collider on,
    /// _SliceAmount set to 0) so a previous opening does not carry over, and then the first total
    /// eggs are shown.
    /// </summary>
    public void TurnOnRewardEggs(int total)
    {           ////// Turns on the reward Eggs
        for (int i = 0; i < 5; i++)
        {
            RewardEggs[i].SetActive(false);
            RewardEggs[i].GetComponent<Animator>().enabled = false;
            RewardEggs[i].GetComponent<SphereCollider>().enabled = true;
            RewardEggs[i].transform.GetChild(0).GetComponent<Renderer>().material.SetFloat("_SliceAmount", 0f); ;
        }

        for (int i = 0; i < total; i++)
        {
            RewardEggs[i].SetActive(true);
        }
    }

    
    /// <summary>
    /// GLR must already hold at least total items, so GenerateRewardsValues has to run first.
    /// </summary>
    public void SetCards(int total)
    {   ////// Sets The Reward on The Eggs
        for (int i = 0; i < total; i++)
        {
            RewardEggs[i].transform.GetChild(6).GetComponent<Renderer>().material.mainTexture = GLR.ElementAt(i).tex;
            RewardEggs[i].GetComponent<RewardClick>().RewardToGive = GLR.ElementAt(i).name;
            RewardEggs[i].GetComponent<RewardClick>().TextureToShow = GLR.ElementAt(i).tex;
        }


        // Locked screens from index 4 down to the static rewardstogive get cardvisible on and
        // boxvisible off. A value of 3 touches screens 4 and 3, and 5 or more touches none.
        for (int i = 4; i >= rewardstogive; i--)
        {

            LockedScreens[i].GetComponent<UnlockReward>().cardvisible = true; 
            LockedScreens[i].GetComponent<UnlockReward>().boxvisible = false;
        }
    }

    #endregion







    /// <summary>
    /// The list is created before loading so it is never null, even when nothing is saved.
    /// </summary>
    void Start()
    {
		MasterList = new List<RewardItems>();
        GetListFromMobileMemory(MasterList);

    }

    #region "Entry Points to Generate Rewards"

    public void RunSequenceForbutton(int i)
    {
        Debug.Log(" Called opened Scene For Generation  1");
        int total = i;
        // The order matters: GLR is generated before the eggs are shown, and SetCards reads it.
        OpenedSceneForGeneration(total);
        TurnOnRewardEggs(total);
        SetCards(total);
    }

    public void OpenedSceneForGeneration(int i)
    {

        GenerateRewardsValues(i);
        Debug.Log(" Called opened Scene For Generation  2");
    }

    #endregion

    #region "Generating Reward List"

    /////// REWARDS GENERATED
    public void GenerateRewardsValues(int number)
    {       /// Generating Rewards
        GeneratedRewardsIndex = number;
        // GLR is rebuilt on each call, so earlier rolls are discarded.
        GLR = new List<RewardItems>();
        GLR.Clear();
        CurrentIndex = 0;
        for (int i = 0; i < number; i++)
        {
            // The integer Range excludes its maximum, which gives rolls from 1 to 100.
            int temp = UnityEngine.Random.Range(1, 101);
            Debug.Log(temp);
            GenerateRewards(temp);
            CurrentIndex++;
        }
    }

    /// <summary>
    /// Maps a roll to a rarity list and adds a random item from it: 50 adds a common item, 85
    /// uncommon, 99 rare and 100 epic. Each list must be non-empty, since Range(0, 0) returns 0 and
    /// ElementAt(0) then throws.
    /// </summary>
    public void GenerateRewards(float value)
    {       ///// Generating The Reward : Value is the random Perobability it will be input through the above Function
        if (value > P_CommonItem && value < P_UnCommonItem)
        {
            Debug.Log("Common Item");
            GLR.Add(CommonItem.ElementAt(UnityEngine.Random.Range(0, CommonItem.Count)));
        }

        else if (value > P_UnCommonItem && value < P_RareItem)
        {
            Debug.Log("UnCommon Item");
            GLR.Add(UnCommonItem.ElementAt(UnityEngine.Random.Range(0, UnCommonItem.Count)));

        }
        else if (value > P_RareItem && value < P_EpicItem)
        {
            Debug.Log("Rare Item");
            GLR.Add(RareItems.ElementAt(UnityEngine.Random.Range(0, RareItems.Count)));
        }
        else if (value == P_EpicItem)
        {
            Debug.Log("Epic Item");
            GLR.Add(EpicItems.ElementAt(UnityEngine.Random.Range(0, EpicItems.Count)));
        }

        else
        {
            GLR.Add(CommonItem.ElementAt(UnityEngine.Random.Range(0, CommonItem.Count)));
        }
    }


    #endregion
    #region "Save/Load data"

    [Serializable]

    public class SavedList
    {
        public List<RewardItems> SavedListFile;
    }
    /////// Save& Load
    public void GetListFromMobileMemory(List<RewardItems> ListToStoreIn)
    {
        // With no saved string, MasterList stays as the empty list Start created.
        if (PlayerPrefs.GetString("MasterList") == string.Empty)
        {
            return;
        }
        MasterList = LoadListFromMemory();
        // A saved texture is only a reference of the run that saved it, so each item takes its
        // texture again from the reward lists by name.
        foreach (RewardItems RI in MasterList)
            RI.tex = EpicItems.Concat(RareItems).Concat(UnCommonItem).Concat(CommonItem).Where(r => r.name == RI.name).Select(r => r.tex).FirstOrDefault();
    }

    public static void SaveListToMemory(List<RewardItems> ListToSave)
    {
        SavedList S_list = new SavedList();
        S_list.SavedListFile = ListToSave;
        // JsonUtility cannot serialize a bare list at the top level, so the list is wrapped in
        // SavedList.
        string saveData = JsonUtility.ToJson(S_list);
        PlayerPrefs.SetString("MasterList", saveData);
        Debug.Log(saveData);
    }
    public static List<RewardItems> LoadListFromMemory()
    {

        // GetListFromMobileMemory checks that the key is non-empty before calling this.
        SavedList loadData = JsonUtility.FromJson<SavedList>(PlayerPrefs.GetString("MasterList"));
        return loadData.SavedListFile;

    }
    void OnApplicationQuit()
    {
        // Saving at quit also keeps changes made to MasterList outside AddToMasterList.
        SaveListToMemory(MasterList);

    }
    #endregion

    /// <summary>
    /// Each add rewrites the whole list to PlayerPrefs.
    /// </summary>
    public void AddToMasterList(string name, Texture tex)
    {
        RewardItems RI = new RewardItems();
        RI.name = name;
        RI.tex = tex;
		MasterList.Add(RI);
        SaveListToMemory(MasterList);
    }


    public void ClearAllData()
    {
        // The in-memory MasterList is emptied too, or quitting would write it back.
        PlayerPrefs.DeleteKey("MasterList");
        MasterList.Clear();
    }
    public void SceneChanged()
    {

    }



    void DebugMasterList()
    {
        // Assigns the same list object, so DebugList reflects later changes to MasterList.
        DebugList = MasterList;
    }
    void Update()
    {

    }
}
