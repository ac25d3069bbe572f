/*
 * Shows the level-complete or level-fail panel depending on a static flag, and on completion
 * raises the stored highest unlocked level and adds coins. It then sets the background volume from
 * the sound setting and tries to show one ad from a fallback chain. Each button handler plays a
 * click, shows the loading panel and loads a scene by index one second later.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using admob;
using ChartboostSDK;

public class level_end : MonoBehaviour {
	public GameObject levelComplete, levelFail, levelLoad;
	private int select_level, high_level,i_totTime,i_totObject,i_ObjectScore,i_tot,i_allCoins;

	// Use this for initialization
	void Start () {
		levelLoad.SetActive(false);
	
		if (level_handelling.IsComplete) {
			levelComplete.SetActive (true);
			levelFail.SetActive(false);
			unlock ();

			i_allCoins = PlayerPrefs.GetInt ("TotalCoins", 0);
			i_totTime=PlayerPrefs.GetInt("TotalTime");

			// Each unit of stored time is worth five coins, so a TotalTime of 12 adds 60 to
			// TotalCoins.
			i_tot=i_totTime*5;
		 	GameObject.Find("CashEarned").GetComponent<Text>().text="Cash Earned :    "+i_tot;
		 	PlayerPrefs.SetInt("TotalCoins",i_tot+i_allCoins);
		 	GameObject.Find("TotalCash").GetComponent<Text>().text=PlayerPrefs.GetInt ("TotalCoins").ToString ();
		} else {

			levelFail.SetActive(true);
			levelComplete.SetActive (false);
			GameObject.Find("TotalCash").GetComponent<Text>().text=PlayerPrefs.GetInt ("TotalCoins").ToString ();
		}

		Admob.Instance().initAdmob(mainUI.banner,mainUI.inter);
		Admob.Instance().loadInterstitial();

		// Only 0 mutes the background; any other value, including a missing key, plays at full
		// volume, while clickSound plays only when the value is exactly 1.
		if (PlayerPrefs.GetInt ("Sound") == 0) {
			GameObject.Find("Bg").GetComponent<AudioSource>().volume=0f;
		} else {
			GameObject.Find("Bg").GetComponent<AudioSource>().volume=1f;
		}

		// At most one ad is shown: a ready Unity video first, else a loaded AdMob interstitial,
		// else Chartboost.
		if (Advertisement.IsReady())
		{
			Advertisement.Show("video");
		}
		else if(Admob.Instance().isInterstitialReady())
		{
			Admob.Instance().showInterstitial();
		}
		else
		{
			Chartboost.showInterstitial(CBLocation.Default);
		}
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void Restart ()
	{
		clickSound ();
		levelLoad.SetActive(true);
		// Reload runs after one second, with the loading panel shown while waiting.
		Invoke("Reload", 1f);
	}

	public void next ()
	{
		clickSound ();
		levelLoad.SetActive(true);
		Invoke("NextLevel", 1f);

	}

	public void menu ()
	{
		clickSound ();
		levelLoad.SetActive(true);
		Invoke("Home", 1f);
		
	}

	void unlock ()
	{
		select_level = PlayerPrefs.GetInt ("SelectLevel");
		high_level = PlayerPrefs.GetInt ("HighestLevelA1", 1);	
	
		// Only completing the highest level or beyond unlocks another; for example, SelectLevel 3
		// with HighestLevelA1 3 stores 4.
		if (select_level >= high_level) {
			PlayerPrefs.SetInt ("HighestLevelA1", select_level + 1);
		}

	}
	
	void clickSound()
	{
		if (PlayerPrefs.GetInt("Sound")==1) {
			GameObject.Find("Click").GetComponent<AudioSource>().Play();
		}
	}

	void Reload()
	{
		Application.LoadLevel (2);
	}

	void Home()
	{
		Application.LoadLevel (1);
	}

	void NextLevel()
	{
		// Unlike Home, this sets the static mainUI flag before loading the same scene.
		mainUI.isNotShowAdd=true;
		Application.LoadLevel (1);
	}
}
