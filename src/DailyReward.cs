/*
 * Drives a five-card daily reward screen whose state is kept across sessions in PlayerPrefs.
 * IniDailyReward reads the current time from a remote time service, advances SequenceIndex when
 * that time is later than the stored one, and redraws the cards through UnLockDailyReward.
 * newIniDailyReward instead steps through the cards by the DRSNumber counter, rolls a random item
 * texture for the current card and stores its index in forclaimed. Claimed then uses that index to
 * grant the item or cash. Each card's children at indexes 0 to 3 are toggled, and child 0 carries
 * the reward texture.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Net;
using System.Text.RegularExpressions;
using System.Linq;
public class DailyReward : MonoBehaviour
{
    public DateTime dateTime;
    public Text tex;
    public GameObject[] Cards;
    public GameObject[] FixedCards;
    public GameObject NoRewardScreen;
    public GameObject MainMenuButton;
    public Reward ref_reward;
    int i;
    int forclaimed;

    public void IniDailyReward()
    {
        if (GetNistTime())
        {
            // On the first run there is no stored time, so the current time is saved and the cards
            // are drawn without advancing the sequence.
            if (PlayerPrefs.GetString("PreviousRewardDateTime") == string.Empty)
            {
                PlayerPrefs.SetString("PreviousRewardDateTime", dateTime.ToString());
                UnLockDailyReward(PlayerPrefs.GetInt("claimed", 0));
            }
            else
            {
                // Parses with the current culture, the same culture ToString used when the value
                // was saved.
                DateTime previousDate = System.Convert.ToDateTime(PlayerPrefs.GetString("PreviousRewardDateTime"));
                // CompareTo returns 1 when dateTime is later, so any later instant advances the
                // sequence, not only a later day.
                if (dateTime.CompareTo(previousDate) == 1)
                {
                    // SequenceIndex cycles through 0 to 5: at 5 it wraps back to 0, and otherwise
                    // it rises by one.
                    if (PlayerPrefs.GetInt("SequenceIndex", 0) == 5)
                    {
                        PlayerPrefs.SetInt("SequenceIndex", 0);
                    }
                    else
                    {
                        int i = PlayerPrefs.GetInt("SequenceIndex", 0);
                        PlayerPrefs.SetInt("SequenceIndex", i + 1);
                    }

                    PlayerPrefs.SetString("PreviousRewardDateTime", dateTime.ToString());
                    UnLockDailyReward(PlayerPrefs.GetInt("claimed", 0));
                }

                else
                {
					UnLockDailyReward(PlayerPrefs.GetInt("claimed", 0));
                }
            }
        }
        else
        {
            Debug.Log(" Cannt Connect To The Servers");
        }
    }



    /// <summary>
    /// Uses no server time: each call moves one card forward by DRSNumber.
    /// </summary>
    public void newIniDailyReward()
    {
        // On the first call only card 0 is touched: it gets a rolled texture and its child 2 is
        // hidden.
        if (PlayerPrefs.GetInt("DRSNumber", 0) == 0)
        {
            Cards[0].transform.GetChild(2).gameObject.SetActive(false);
            Cards[0].transform.GetChild(0).GetComponent<RawImage>().texture = GiveDailyRewardTexture();
            forclaimed = 0;
            PlayerPrefs.SetInt("DRSNumber", PlayerPrefs.GetInt("DRSNumber", 0) + 1);
        }

        else
        {
            int temp = PlayerPrefs.GetInt("DRSNumber", 0);
            Cards[temp].transform.GetChild(2).gameObject.SetActive(false);
            Cards[temp].transform.GetChild(0).GetComponent<RawImage>().texture = GiveDailyRewardTexture();



            // Cards from the current one down to 0 show only child 3. The current card is skipped
            // because temp equals DRSNumber here.
            for (int i = temp; i >= 0; i--)
            {
                if (i == PlayerPrefs.GetInt("DRSNumber", 0))
                {
                    Debug.Log(string.Empty);
                }
                else
                {
                    Cards[i].transform.GetChild(0).gameObject.SetActive(false);
                    Cards[i].transform.GetChild(1).gameObject.SetActive(false);
                    Cards[i].transform.GetChild(2).gameObject.SetActive(false);
                    Cards[i].transform.GetChild(3).gameObject.SetActive(true);

                }
            }

            // Cards after the current one, up to index 4, show only child 2. With DRSNumber 2,
            // cards 0 and 1 show child 3, card 2 holds the new reward, and cards 3 and 4 show
            // child 2.
            for (int i = temp; i <= 4; i++)
            {
                if (i == PlayerPrefs.GetInt("DRSNumber", 0))
                {
                    Debug.Log(string.Empty);
                }
                else
                {
                    Cards[i].transform.GetChild(0).gameObject.SetActive(false);
                    Cards[i].transform.GetChild(1).gameObject.SetActive(false);
                    Cards[i].transform.GetChild(2).gameObject.SetActive(true);
                    Cards[i].transform.GetChild(3).gameObject.SetActive(false);

                }
            }
            forclaimed = temp;
            // The counter is raised after drawing, so the stored value is one past the card now
            // shown; after card index 4 it reads 5.
            PlayerPrefs.SetInt("DRSNumber",PlayerPrefs.GetInt("DRSNumber", 0) + 1 );
        }
    }

    /// <summary>
    /// Range(1, 101) gives 1 to 100. Values 2 to 69 pick a common item, 71 to 97 uncommon, 99 rare
    /// and 100 epic. Values 1, 70 and 98 match no range and reach the common pick at the end, so
    /// common covers 71 of the 100 values. Each list must be non-empty, or ElementAt throws.
    /// </summary>
    public Texture GiveDailyRewardTexture()
    {
        int rand = UnityEngine.Random.Range(1, 101);

        if (rand > 1 && rand < 70)
        {
            return ref_reward.CommonItem.ElementAt(UnityEngine.Random.Range(0, ref_reward.CommonItem.Count)).tex;
        }
        if (rand > 70 && rand < 98)
        {
            Debug.Log("UnCommon Item");
            return ref_reward.UnCommonItem.ElementAt(UnityEngine.Random.Range(0, ref_reward.UnCommonItem.Count)).tex;
        }
        if (rand > 98 && rand < 100)
        {
            Debug.Log("Rare Item");
            return ref_reward.RareItems.ElementAt(UnityEngine.Random.Range(0, ref_reward.RareItems.Count)).tex;
        }
        if (rand == 100)
        {
            Debug.Log("Epic Item");
            return ref_reward.EpicItems.ElementAt(UnityEngine.Random.Range(0, ref_reward.EpicItems.Count)).tex;
        }

        return ref_reward.CommonItem.ElementAt(UnityEngine.Random.Range(0, ref_reward.CommonItem.Count)).tex;

    }

    /// <summary>
    /// Returns true only for a 200 response whose body parses; on any other result dateTime stays
    /// MinValue. GetResponse is synchronous, so the caller blocks until the request finishes.
    /// </summary>
    public bool GetNistTime()
    {
        dateTime = DateTime.MinValue;

        var request = (HttpWebRequest)WebRequest.Create("http://nist.time.gov/actualtime.cgi?lzbc=siqm9b");
        request.Method = "GET";
        request.Accept = "text/html, application/xhtml+xml, */*";
        request.UserAgent = "Mozilla/5.0 (compatible; MSIE 10.0; Windows NT 6.1; Trident/6.0)";
        request.ContentType = "application/x-www-form-urlencoded";
        request.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
        try
        {
            using var response = (HttpWebResponse)request.GetResponse();
            if (response.StatusCode == HttpStatusCode.OK)
            {
                using var stream = new System.IO.StreamReader(response.GetResponseStream());
                string html = stream.ReadToEnd();//<timestamp time=\"1395772696469995\" delay=\"1395772696469995\"/>
                // The lookbehind takes the text after the first time=" up to the next quote. If
                // the attribute is missing the result is empty, Convert.ToInt64 throws, and the
                // catch returns false.
                string time = Regex.Match(html, @"(?<=\btime="")[^""]*").Value;
                // The value is microseconds since the Unix epoch, so dividing by 1000 gives
                // milliseconds; for example, 1,500,000 becomes 1500 ms.
                double milliseconds = Convert.ToInt64(time) / 1000.0;
                // The epoch DateTime has Unspecified kind, which ToLocalTime treats as UTC, so the
                // result is device-local time.
                dateTime = new DateTime(1970, 1, 1).AddMilliseconds(milliseconds).ToLocalTime();
                return true;

            }
            else
                return false;
        }
        catch (Exception)
        {
            return false;
        }
    }

    public void UnLockDailyReward(int claimedcurrent)
    {
        int tempo = PlayerPrefs.GetInt("SequenceIndex", 0);
        Debug.Log(tempo);
        // When nothing has been claimed, earlier cards show child 2, later cards show child 1, and
        // the current card shows neither. With tempo 2, cards 0 and 1 show child 2 and cards 3 and
        // 4 show child 1.
        if (claimedcurrent == 0)
        {
            if (tempo == 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    Cards[i].transform.GetChild(2).gameObject.SetActive(false);
                }
                Cards[tempo].transform.GetChild(2).gameObject.SetActive(false);
                Cards[tempo].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < tempo; i++)
                {
                    Cards[i].transform.GetChild(2).gameObject.SetActive(true);
                }
                for (int i = tempo; i < 5; i++)
                {
                    Cards[i].transform.GetChild(2).gameObject.SetActive(false);
                    Cards[i].transform.GetChild(1).gameObject.SetActive(true);
                }
                Cards[tempo].transform.GetChild(2).gameObject.SetActive(false);
                Cards[tempo].transform.GetChild(1).gameObject.SetActive(false);
            }
        }
        else
        {
            // When something has been claimed, the current card also shows child 2. At tempo 1,
            // every other card instead has child 2 hidden.
            if (tempo == 1)
            {
                for (int i = 0; i < 5; i++)
                {
                    Cards[i].transform.GetChild(2).gameObject.SetActive(false);
                }
                Cards[tempo].transform.GetChild(2).gameObject.SetActive(true);
                Cards[tempo].transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                for (int i = 0; i < tempo; i++)
                {
                    Cards[i].transform.GetChild(2).gameObject.SetActive(true);
                }
                for (int i = tempo; i < 5; i++)
                {
                    Cards[i].transform.GetChild(2).gameObject.SetActive(false);
                    Cards[i].transform.GetChild(1).gameObject.SetActive(true);
                }
                Cards[tempo].transform.GetChild(2).gameObject.SetActive(true);
            }

        }
    }



    public void NoDailyReward()
    {
        NoRewardScreen.SetActive(true);
    }

    public void Claimed()
    {
        SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
        // Uses the card chosen by the last newIniDailyReward call, which must have run first to
        // set forclaimed, and leaves only its reward image showing.
        Cards[forclaimed].transform.GetChild(0).gameObject.SetActive(true);
        Cards[forclaimed].transform.GetChild(1).gameObject.SetActive(false);
        Cards[forclaimed].transform.GetChild(2).gameObject.SetActive(false);
        Cards[forclaimed].transform.GetChild(3).gameObject.SetActive(false);

        // The texture's asset name identifies the reward. CASH adds 250 to Cash, and any other
        // name adds one to the PlayerPrefs count under that name, which ConsumeScript reads.
        string temp = Cards[forclaimed].transform.GetChild(0).GetComponent<RawImage>().texture.name;

        if (temp == "CASH")
        {
            int amount = PlayerPrefs.GetInt("Cash");
            amount += 250;
            PlayerPrefs.SetInt("Cash", amount);
        }
       else {
             PlayerPrefs.SetInt(temp, PlayerPrefs.GetInt(temp, 0) + 1 );
               }

        MainMenu.comingfromdailyreward = 1; 
        // DRSNumber has already moved past the shown card, so 5 means the fifth card was just
        // claimed.
        if (PlayerPrefs.GetInt("DRSNumber", 0) == 5)
        {
            PlayerPrefs.SetInt("Completed5days", 1);
        }
        MainMenuButton.SetActive(true);
    }
    public void GoToMainMenu()
    {
        SoundManager.Instance.PlayOnce(SoundManager.Instance.Button);
        CanvasMorpher.Instance.AsynLoadCall("CustomMainMenu");
    }
    void Update()
    {

    }
}
