/*
 * Shows one of three canvas screens in the rewards scene and loads scenes asynchronously behind a
 * loading bar. Start reads the static CalledFromAnotherScene to pick the screen, and that value
 * persists across scene loads. LoadClaimingCanvas sets the value to 2 and then reloads
 * "RewardsScene", so the new instance opens the claiming screen. Each Open method activates one
 * screen and deactivates the other two.
 */
#region Header
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
#endregion Header

public class CanvasMorpher : MonoBehaviour
{
#region Singleton
    private static CanvasMorpher _instance;
    /// <summary>
    /// Returns the instance whose Awake ran last. When there is none, it adds the component to a
    /// new GameObject, whose Awake sets _instance before the return.
    /// </summary>
    public static CanvasMorpher Instance
    {
        get
        {
            if(_instance == null)
            {
                GameObject go = new GameObject("CanvasMorpher");
                go.AddComponent<CanvasMorpher>();
            }
            return _instance;
        }
    }
#endregion Singleton
#region Fields
    /// <summary>
    /// Start opens the daily reward screen on 0, the reward screen with generation on 1, and the
    /// claiming screen on 2. Any other value opens no screen.
    /// </summary>
    public static int CalledFromAnotherScene;
    int CurrentCanvasState;

    /// <summary>
    /// Index 0 is daily reward, 1 is reward and 2 is claiming, so this needs at least three
    /// entries.
    /// </summary>
    public GameObject[] CanvasScreens;
    [Header("-- Manager --")]
    public ConsumptionManager S_ConsumptionManager;
    public Reward S_RewardManager;
    public DailyReward S_DailyRewardManager;

    public GameObject LiveLoadingPanel;
    public Image LoadingBar;
    public string scenename;
#endregion Fields
#region Methods

    void Awake() {
        _instance = this;
    }

    // Use this for initialization
    void Start () {
        SoundManager.Instance.PlayLooped(SoundManager.Instance.LevelSelection);
        MoPubAds.showBanner(MoPubAds._bannerAdUnitId);
        if(CalledFromAnotherScene == 0) {
            OpenDailyRewardCanvas();
        } else if(CalledFromAnotherScene == 1) {
            OpenRewardCanvas(true);
        } else if(CalledFromAnotherScene == 2) {
            OpenClaimingCanvas();
        }
        Debug.Log("Canvas Morpher On");
    }

    // Update is called once per frame
    void Update() {

    }

    public void SwitchState(int i) {

    }

    /// <summary>
    /// When Generate is true, this runs the reward sequence with 5, whereas the daily reward path
    /// uses 1.
    /// </summary>
    public void OpenRewardCanvas(bool Generate) {
        CanvasScreens[1].SetActive(true);
        if(Generate) {
            S_RewardManager.RunSequenceForbutton(5);
        }
        CurrentCanvasState = 1;
        CanvasScreens[2].SetActive(false);
        CanvasScreens[0].SetActive(false);
    }

    public void LoadClaimingCanvas() {
        SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
        CalledFromAnotherScene = 2;
        AsynLoadCall("RewardsScene");
    }

    public void OpenClaimingCanvas() {
        CanvasScreens[0].SetActive(false);
        CanvasScreens[1].SetActive(false);
        CanvasScreens[2].SetActive(true);
    }

    public void OpenDailyRewardCanvas() {
        CanvasScreens[0].SetActive(true);
        S_DailyRewardManager.newIniDailyReward();
        CanvasScreens[2].SetActive(false);
        CanvasScreens[1].SetActive(false);
    }

    public void OpenRewardForDaiyReward() {
        CanvasScreens[1].SetActive(true);
        S_RewardManager.RunSequenceForbutton(1);
        CurrentCanvasState = 1;
        CanvasScreens[2].SetActive(false);
        CanvasScreens[0].SetActive(false);
    }

    public void AsynLoadCall(string name) {
        LiveLoadingPanel.SetActive(true);
        scenename = name;
        // Because the coroutine is started by name, StopCoroutine("AsynchronousLoad") can stop it.
        StartCoroutine("AsynchronousLoad");
    }

    IEnumerator AsynchronousLoad() {
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(scenename);
        // While activation is held, progress stops at 0.9, so dividing by 0.9 fills the bar. For
        // example, 0.45 gives a fill of 0.5.
        ao.allowSceneActivation = false;
        while(!ao.isDone) {

            Debug.Log("ao.pregress    " + ao.progress);
            float progress = Mathf.Clamp01(ao.progress / .9f);
            LoadingBar.fillAmount = progress;
            // At 0.9 the bar is filled and activation is allowed, which lets isDone turn true and
            // ends the loop.
            if(ao.progress == 0.9f) {

                LoadingBar.fillAmount = 1;
                ao.allowSceneActivation = true;
            }
            yield return null;
        }
    }
#endregion Methods
}
