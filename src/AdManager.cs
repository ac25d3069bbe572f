/*
 * Plays a Unity Ads rewarded video and handles the result. A finished view adds 500 coins to the
 * saved total and shows the new total, while a skip or failure shows the rewarded object and hides
 * it again 2.5 seconds later.
 */
using UnityEngine.Advertisements;
using UnityEngine;
using UnityEngine.UI;

public class AdManager : MonoBehaviour {
    public GameObject rewarded;
    string zone = "rewardedVideo";

    void Awake()
	{
        zone = "rewardedVideo";
    }

    //Rewarded ad
    public void ShowAd()
	{
        ShowOptions opts = new ShowOptions();
        opts.resultCallback = AdCallbackhandler;
        Advertisement.Show(zone, opts);
    }

    private void AdCallbackhandler(ShowResult result)
	{
        switch (result) 
        {
            case ShowResult.Finished:
                // GetInt returns 0 when the key is missing, so the first reward yields 500.
                int coins = PlayerPrefs.GetInt("TotalCoins");
                coins += 500;
                GameObject.Find("Coin_text").GetComponent<Text>().text = coins.ToString();
                PlayerPrefs.SetInt("TotalCoins", coins);
                break;
            case ShowResult.Skipped:
                rewarded.SetActive(true);
                // Invoke finds the method by its name string, so renaming RemoveRewardedVid needs
                // this string changed too.
                Invoke("RemoveRewardedVid", 2.5f);
                break;
            case ShowResult.Failed:
                rewarded.SetActive(true);
                Invoke("RemoveRewardedVid", 2.5f);
                break;
        }
    }

    private void RemoveRewardedVid()
	{
        rewarded.SetActive(false);
    }
}
