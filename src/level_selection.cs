/*
 * Runs the level-select menu: Start initialises AdMob, reads the highest unlocked level from
 * "HighestLevelA1", opens the page holding it, unlocks levels up to it and preselects it. Each
 * level button stores its number in "SelectLevel", the key level_handelling.Start reads, and shows
 * the play button only if that level is unlocked. press_left and press_right move between three
 * pages. common shows the loading screen, ShowAdd tries three ad networks in turn, and loadNext
 * loads build index 2 after 2.5 s.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using admob;
using ChartboostSDK;

public class level_selection : MonoBehaviour {
    private int hl;
	/// <summary>
	/// Clamped to at most 10 in Start and used for highlighting and unlocking.
	/// </summary>
	private int highest_level;
	public int totalLevels;
	/// <summary>
	/// Page index from 0 to 2 into pages; Start and both arrows keep it in that range.
	/// </summary>
	public int pageNo;

    public GameObject loading;
    public GameObject vehicle_sel;
    public GameObject level_sel;
    public GameObject Veh_Room;
    public GameObject right;
    public GameObject left;
	public GameObject LevelSelectButton;
    public GameObject[] LevelImage;
    public GameObject[] selectedImage;
    public GameObject[] lock_lev;
	public GameObject[] pages;

        /// <summary>
        /// hlA1 is re-read from PlayerPrefs whenever a level button checks whether its level is
        /// unlocked.
        /// </summary>
        int hlA1, hlA2, hlA3, hlA4, hlA5, hlA6;
    void Start () 
	{
        // The interstitial is preloaded here so ShowAdd can check isInterstitialReady later.
        Admob.Instance().initAdmob(mainUI.banner, mainUI.inter);
        Admob.Instance().loadInterstitial();
        // Clamped to 10 so index highest_level - 1 stays inside the 10-entry arrays.
        highest_level = PlayerPrefs.GetInt ("HighestLevelA1", 1);
		if (highest_level > 10)
		{
			highest_level = 10;
		}
			hlA1 = PlayerPrefs.GetInt ("HighestLevelA1", 1);
			if (hlA1 > 10) 
			{
				hlA1 = 10;
			}
			// Three levels per page: 1 to 3 open page 0, 4 to 6 page 1, 7 and above page 2; e.g. 5
			// opens page 1.
			if (hlA1 <= 3)
			{
				for (int i = 0; i < pages.Length; i++) 
				{
					pages [i].SetActive (false);
				}
				pageNo = 0;
				pages [pageNo].SetActive (true);
			}
			else if (hlA1 > 3 && hlA1 <= 6) 
			{
				for (int i = 0; i < pages.Length; i++) 
				{
					pages [i].SetActive (false);
				}
				pageNo = 1;
				pages [pageNo].SetActive (true);
			}
			else if (hlA1 > 6) 
			{
				for (int i = 0; i < pages.Length; i++) 
				{
					pages [i].SetActive (false);
				}
				pageNo = 2;
				pages [pageNo].SetActive (true);
			}

        for (int i = 0; i < selectedImage.Length; i++) 
		{
			selectedImage [i].SetActive (false);
		}
		selectedImage [highest_level - 1].SetActive (true);
        LevelSelectButton.SetActive (true);
        // Unlocks levels 1 to highest_level, e.g. 4 hides the locks on levels 1 to 4.
        for (int i = 0; i < highest_level; i++)
        {
            lock_lev[i].SetActive(false);
        }
        // Writing SelectLevel here means pressing play without tapping a level starts the highest
        // unlocked one.
        PlayerPrefs.SetInt("SelectLevel", highest_level);
        // Only one arrow is greyed out at start; on page 1 both keep their scene settings.
        if (pageNo <= 0)
        {
            right.GetComponent<Button>().interactable = false;
        }
        else if (pageNo >= 2)
        {
            left.GetComponent<Button>().interactable = false;
        }
	}

    void Update()
    {
       
    }

    public void level1()
    {
        PlayerPrefs.SetInt("SelectLevel", 1);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        // Reads back the value just written, so this always highlights index 0.
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        LevelSelectButton.SetActive(true);
    }
    public void level2()
    {
        PlayerPrefs.SetInt("SelectLevel", 2);
        // Each of level2 to level10 hides the play button first and shows it only if
        // HighestLevelA1 reaches its level; e.g. with 3 unlocked, tapping level 5 still stores 5
        // and highlights it, but the button stays hidden.
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 2)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level3()
    {
        PlayerPrefs.SetInt("SelectLevel", 3);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 3)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level4()
    {
        PlayerPrefs.SetInt("SelectLevel", 4);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 4)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level5()
    {
        PlayerPrefs.SetInt("SelectLevel", 5);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 5)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level6()
    {
        PlayerPrefs.SetInt("SelectLevel", 6);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 6)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level7()
    {
        PlayerPrefs.SetInt("SelectLevel", 7);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 7)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level8()
    {
        PlayerPrefs.SetInt("SelectLevel", 8);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 8)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level9()
    {
        PlayerPrefs.SetInt("SelectLevel", 9);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 9)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    public void level10()
    {
        PlayerPrefs.SetInt("SelectLevel", 10);
        LevelSelectButton.SetActive(false);
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        selectedImage[PlayerPrefs.GetInt("SelectLevel") - 1].SetActive(true);
        hlA1 = PlayerPrefs.GetInt("HighestLevelA1", 1);
        if (hlA1 >= 10)
        {
            LevelSelectButton.SetActive(true);
        }
    }
    /// <summary>
    /// This handler moves toward page 2 and press_right toward page 0; both clear the highlight and
    /// hide the play button because the selected level may lie on a different page.
    /// </summary>
    public void press_left()
	{
        clickSound();
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        LevelSelectButton.SetActive(false);
		right.GetComponent<Button>().interactable = true;
		// Bounded so pages[pageNo] stays inside the three pages.
		if (pageNo < 2)
		{
			pageNo++;
		}
		for (int i = 0; i < pages.Length; i++) 
		{
			pages[i].SetActive (false);
		}
		pages[pageNo].SetActive (true);


		if (pageNo >= 2) 
		{
			left.GetComponent<Button>().interactable = false;
		}
	}
	public void press_right()
	{
        clickSound();
        for (int i = 0; i < selectedImage.Length; i++)
        {
            selectedImage[i].SetActive(false);
        }
        LevelSelectButton.SetActive(false);
		left.GetComponent<Button>().interactable = true;
		// Never drops below 0, so pages[pageNo] stays in range.
		if (pageNo > 0)
		{
			pageNo--;
		}
		for (int i = 0; i < pages.Length; i++)
		{
			pages [i].SetActive (false);
		}
				pages[pageNo].SetActive (true);


		if (pageNo <= 0)
		{
			right.GetComponent<Button>().interactable = false;
		}
		if (pageNo < 2)
		{
			left.GetComponent<Button>().interactable = true;
		}
		if (highest_level <= 0)
		{
			right.GetComponent<Button>().interactable = false;
		}
	}

	public void common()
	{
        // Plays only when "Sound" is exactly 1, unlike the level scene, which mutes only on 0.
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.Find("click").GetComponent<AudioSource>().Play();
        }
        level_sel.SetActive(false);
        loading.SetActive(true);
        // The short delay lets the loading screen appear before an ad is requested.
        Invoke("ShowAdd",0.1f);
        
    }

    public void Garage()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.Find("click").GetComponent<AudioSource>().Play();
        }
        level_sel.SetActive(false);
        vehicle_sel.SetActive(true);
        // Resets the choice to 0, which level_handelling.Start uses to index availableMaterial.
        PlayerPrefs.SetInt("VehicleSelection", 0);
    }

    void ShowAdd()
    {
        // Priority: the Unity Ads "video" placement, then the AdMob interstitial, then Chartboost
        // without a readiness check.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
        else if (Admob.Instance().isInterstitialReady())
        {
            Admob.Instance().showInterstitial();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }
        // The scene load is scheduled whichever ad was shown, without waiting for it to close.
        Invoke("loadNext",2.5f);
    }

    void loadNext(){
        // Build index 2 is the scene this menu hands SelectLevel to.
        Application.LoadLevel(2);
    }
    void clickSound()
    {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            GameObject.Find("click").GetComponent<AudioSource>().Play();
        }
    }

}
