/*
 * Runs the main menu scene. Start sets up the ad services, shows a banner and loads an
 * interstitial. It then either opens level selection at once or shows a loading panel, an
 * interstitial after 1 s and the main menu after 3 s. Sound state lives in the "Sound" pref (1 on,
 * 0 off) and is mirrored by soundVal with the opposite meaning (0 on, 1 off), which sound_on
 * flips. clickSound plays only while the pref is 1.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class mainUI : MonoBehaviour
{
    /// <summary>
    /// These are static, so the ad unit ids set in Start stay set across scene loads, and
    /// vehicle_selection.Start passes them to initAdmob again.
    /// </summary>
    public static string inter = null;
    public static string banner  = null;

	public GameObject mainMenu,levelSelection,loading,quitPannel,soundOn,soundOff; 
	/// <summary>
	/// When true at Start, the loading panel and delayed ad are skipped. Start clears it, so it
	/// takes effect for one Start only.
	/// </summary>
	public static bool isNotShowAdd;
	int soundVal;
    /// <summary>
    /// Static and false until the first Start, so only the first menu of a run takes the forced-on
    /// branch below.
    /// </summary>
    public static bool is_music;
	string body = "Download and The most thrilling 3D game with realistic effect. It contains Beautiful  HD environment with Easy and smooth controls of differnet kind of vehicle https://play.google.com/store/apps/details?id=com.droixstromgames.city.real.street.car.parking.simulator3d";
	// Use this for initialization
	void Start () 
	{

        GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1;
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");


        banner = "YOUR_ADMOB_BANNER_UNIT_ID";
        inter = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

      admob.Admob.Instance().initAdmob(banner, inter);
      admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_RIGHT, 0, "defaultBanner");
      admob.Admob.Instance().loadInterstitial();
    


       

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    	soundVal=0;
		soundOn.SetActive(true);
		soundOff.SetActive(false);
		quitPannel.SetActive(false);
		Time.timeScale=1;
		mainMenu.SetActive(false);

	
		// Example: with the flag false, the loading panel shows, showAdd runs at 1 s and showMenu
		// swaps in the main menu at 3 s.
		if(isNotShowAdd==true){
			isNotShowAdd=false;
			levelSelection.SetActive(true);
			loading.SetActive(false);
		}
		else{
			Invoke("showAdd",1f);
			loading.SetActive(true);
			levelSelection.SetActive(false);
			Invoke("showMenu",3f);
		}
		// On the first Start the music is forced on and Sound is saved as 1, replacing a saved
		// mute. Later Starts restore the icons and volume from the pref.
		if(is_music== false){
			is_music=true;
			GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1;
			PlayerPrefs.SetInt("Sound",1);
		}
		else{
			if(PlayerPrefs.GetInt("Sound")==0){
				GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 0;
				soundOff.SetActive(true);
				soundOn.SetActive(false);
				soundVal=1;
			}
			else{
				GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1;
				soundOff.SetActive(false);
				soundOn.SetActive(true);
				soundVal=0;
			}
		}
	}
	void showAdd ()
	{
      // If no interstitial has loaded yet, no ad is shown.
      if(admob.Admob.Instance().isInterstitialReady())
      admob.Admob.Instance().showInterstitial();
      
	}
	void showMenu ()
	{
		loading.SetActive(false);
		mainMenu.SetActive(true);
	}
	// Update is called once per frame
	void Update () 
	{

		
	}
	public void Play()
	{
		clickSound();
		mainMenu.SetActive(false);
		levelSelection.SetActive(true);
	}
	public void rate_us()
	{
		clickSound();
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.droixgamesstudio.modern.tractor.farmimg.simulator3d");
	}
	public void more_games()
	{
		clickSound();
        Application.OpenURL("https://play.google.com/store/search?q=droixgames%20studio&hl=en");
    }
    public void share()
    {
        clickSound();
    }
    public void sound_on()
    {

       // soundVal 0 means sound is on, so this branch mutes. The click is played only in the
       // unmute branch, after the pref is set to 1, because clickSound checks that pref.
       if(soundVal ==0 ){
			PlayerPrefs.SetInt("Sound",0);
			soundVal=1;
			soundOff.SetActive(true);
			soundOn.SetActive(false);
			GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 0;
  	   }
       else{
			PlayerPrefs.SetInt("Sound",1);
			soundVal=0;
			soundOff.SetActive(false);
			soundOn.SetActive(true);
			GameObject.Find("bg_music").GetComponent<AudioSource>().volume = 1;
			clickSound();
		}
	}
	public void backFromLevlSel()
	{
		clickSound();
		levelSelection.SetActive(false);
		loading.SetActive(false);
		mainMenu.SetActive(true);
	}
	void loadNext()
	{
		Application.LoadLevel(1);
	}
	public void quit()
	{
		clickSound();
		quitPannel.SetActive(true);
	}
	public void yes()
	{
		Application.Quit();
	}
	public void no()
	{
		clickSound();
		quitPannel.SetActive(false);
	}
	void clickSound()
	{
		// GetInt gives 0 for an unset key, so no click plays before Sound has been saved.
		if(PlayerPrefs.GetInt("Sound")==1)
			GameObject.Find("click").GetComponent<AudioSource>().Play();
	}
}
