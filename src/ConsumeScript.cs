/*
 * Lets the player spend one stored unit of an item whose count lives in PlayerPrefs under the tab
 * texture's name, and records the spent item's label in a numbered slot while the static
 * ConsumptionManager counter is below three. Start must run before Consume, since it fills
 * PlayerPrefKey and Amount. When the count is zero, an Android toast is shown by posting work onto
 * the activity's UI thread.
 */
using UnityEngine;
using UnityEngine.UI;
public class ConsumeScript : MonoBehaviour
{
    public GameObject Panel;
    public RawImage TabImage;
    public Text TabText;
    public int SelfIndex;
    public string PlayerPrefKey;
    public Text Amount;
    void Start()
    {
        Debug.Log(TabImage.texture.name);
        // The texture's asset name is the PlayerPrefs key, the same key RewardClick and
        // DailyReward.Claimed increment when they grant an item.
        PlayerPrefKey = TabImage.texture.name;
        // Expects the Text showing the count to be the child at index 3 of this object's parent.
        Amount = gameObject.transform.parent.GetChild(3).GetComponent<Text>();
        Amount.text = PlayerPrefs.GetInt(PlayerPrefKey, 0).ToString();
    }
    public void SetTab(Texture tex, string name, int index)
    {

    }

    public void Consume()
    {
        SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
        // The counter is static, so it is shared by every instance; after three successful calls
        // it reaches 3 and later calls do nothing.
        if (ConsumptionManager.cosumenumber < 3)
        {
                if(PlayerPrefs.GetInt(PlayerPrefKey, 0) == 0)
                {
                    MyShowToastMethod();
                }
                else
                {
                    PlayerPrefs.SetInt(PlayerPrefKey, PlayerPrefs.GetInt(PlayerPrefKey, 0) - 1);
                     // Slot keys run from Element0 to Element2, using the counter's value before
                     // it is incremented.
                     PlayerPrefs.SetString("Element" + ConsumptionManager.cosumenumber, TabText.text);
                     ConsumptionManager.cosumenumber++;
                    Amount.text = PlayerPrefs.GetInt(PlayerPrefKey, 0).ToString();
                }
            
        }
        else
        {
            return;
        }
    }

    AndroidJavaObject currentActivity;

    string toastString;
    public void MyShowToastMethod()
    {
        showToastOnUiThread("Nothing To Consume");
    }
    void showToastOnUiThread(string toastString)
    {
        AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        this.toastString = toastString;
        // Android widgets must be made on the UI thread, so showToast is posted through
        // runOnUiThread; the message goes through a field because the runnable takes no arguments.
        currentActivity.Call("runOnUiThread", new AndroidJavaRunnable(showToast));
    }
    void showToast()
    {
        Debug.Log("Running on UI thread");
        AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplicationContext");
        AndroidJavaClass Toast = new AndroidJavaClass("android.widget.Toast");
        AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
        AndroidJavaObject toast = Toast.CallStatic<AndroidJavaObject>("makeText", context, javaString, Toast.GetStatic<int>("LENGTH_SHORT"));
        toast.Call("show");
    }
}
