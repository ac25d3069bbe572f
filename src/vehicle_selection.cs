/*
 * Runs the garage screen. The arrow handlers move through the vehicle array, show one model, and
 * show the unlock button and price while that vehicle's flag is 0. unlock spends TotalCoins to set
 * a flag. VehicleSelSelect copies the saved index into the static selected_vehicle and, when
 * allowed, shows an ad and loads scene 2. When coins are short or the vehicle is locked, coin_bar
 * flashes for 2 s instead. State passes between methods through PlayerPrefs (VehicleSelection,
 * VehicleSel1 to VehicleSel5, TotalCoins, Sound), so the handlers that act on a choice reread the
 * pref rather than the field.
 */
using UnityEngine;
using UnityEngine.UI;
using ChartboostSDK;
using UnityEngine.Advertisements;
/// <summary>
/// Garage carousel. The shown index lives in vehicle_index and in the VehicleSelection pref;
/// unlock flags VehicleSel1 to VehicleSel5 belong to indices 0 to 4, priced 1000, 1000, 3000, 5000
/// and 10000 coins.
/// </summary>
public class vehicle_selection : MonoBehaviour {


	/// <summary>
	/// This is the carousel position in memory. unlock, VehicleSelSelect and backToLevel reread it
	/// from the VehicleSelection pref, which the arrow handlers keep in step.
	/// </summary>
	int vehicle_index =0;
	public GameObject veh_Sel,lev_Sel;
	public GameObject[] vehicle;
	public GameObject left,right;
	/// <summary>
	/// Holds the price of the shown vehicle, used only for the coin_value text. unlock compares
	/// against its own literal prices.
	/// </summary>
	int i_coin_val;
	public GameObject Unlock,videoPannel,loading;
	public GameObject coin_bar,coin_need;
	/// <summary>
	/// Static, so the value VehicleSelSelect writes outlives the scene load that showAdd schedules.
	/// </summary>
	public static int selected_vehicle=0;
	public Material veh_mat;
	public Texture defaultTexture;
	float speed=40f;
    
	void Start () 
	{
		// The carousel restarts at 0 with no price shown, but the VehicleSelection pref keeps
		// whatever it last held.
		vehicle_index=0;
		GameObject.Find("coin_value").GetComponent<Text>().enabled=false;


        // Loads an interstitial here so showAdd can fall back to it.
        admob.Admob.Instance().initAdmob(mainUI.banner, mainUI.inter);
        admob.Admob.Instance().loadInterstitial();

        Unlock.SetActive(false);
		coin_bar.SetActive(false);
		vehicle[0].SetActive(true);
		// TotalCoins reads 0 when never saved.
		GameObject.Find("Coin_text").GetComponent<Text>().text=PlayerPrefs.GetInt("TotalCoins").ToString();
		coin_need.SetActive(false);
	}
	
	void Update () {

	}
	/// <summary>
	/// Moves forward through the array. Example: from 3 the index becomes 4 and the price becomes
	/// 10000. If VehicleSel5 is 0, the unlock button and price appear, and the left button is
	/// disabled because the index is at least 4. The right button is enabled first because any
	/// forward step leaves room to go back.
	/// </summary>
	public void press_left()
	{
		clickSound();
		right.GetComponent<Button>().interactable=true;
		if(vehicle_index<5){
			vehicle_index+=1;
		}
		// Saved on every step because unlock, VehicleSelSelect and backToLevel read the index from
		// the pref, not from vehicle_index.
		PlayerPrefs.SetInt("VehicleSelection",vehicle_index);
		
		// Hide all, then show only the one at vehicle_index.
		for(int i=0;i<vehicle.Length;i++){
			vehicle[i].SetActive(false);
		}
		vehicle[vehicle_index].SetActive(true);
		// Each branch sets the price, then shows the unlock UI only while that index's flag is 0.
		// Flags read 0 when never set, so every vehicle starts locked here.
		if(vehicle_index==0){
			i_coin_val=1000;
			if(PlayerPrefs.GetInt("VehicleSel1")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==1){
			i_coin_val=1000;
			if(PlayerPrefs.GetInt("VehicleSel2")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==2){
			i_coin_val=3000;
			if(PlayerPrefs.GetInt("VehicleSel3")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==3){
			i_coin_val=5000;
			if(PlayerPrefs.GetInt("VehicleSel4")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==4){
			i_coin_val=10000;
			if(PlayerPrefs.GetInt("VehicleSel5")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		if(vehicle_index>0){
			right.GetComponent<Button>().interactable=true;
		}
	
		if(vehicle_index>=4){
			left.GetComponent<Button>().interactable=false;
		}
	}
	/// <summary>
	/// Moves back, never below 0. Example: from 1 the index becomes 0, and the block at the end
	/// then hides the unlock UI whatever VehicleSel1 holds and disables the right button.
	/// </summary>
	public void press_right()
	{
		left.GetComponent<Button>().interactable=true;
		clickSound();
		if(vehicle_index>0){
			vehicle_index-=1;
		}
		PlayerPrefs.SetInt("VehicleSelection",vehicle_index);
		for(int i=0;i<vehicle.Length;i++){
			vehicle[i].SetActive(false);
		}
		vehicle[vehicle_index].SetActive(true);
		if(vehicle_index==0){
			i_coin_val=1000;
			if(PlayerPrefs.GetInt("VehicleSel1")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==1){
			i_coin_val=1000;
			if(PlayerPrefs.GetInt("VehicleSel2")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==2){
			i_coin_val=3000;
			if(PlayerPrefs.GetInt("VehicleSel3")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==3){
			i_coin_val=5000;
			if(PlayerPrefs.GetInt("VehicleSel4")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		else if(vehicle_index==4){
			i_coin_val=10000;
			if(PlayerPrefs.GetInt("VehicleSel5")==0){
				Unlock.SetActive(true);
				coin_need.SetActive(true);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=true;
				GameObject.Find("coin_value").GetComponent<Text>().text=i_coin_val.ToString();
			}
			else{
				coin_need.SetActive(false);
				Unlock.SetActive(false);
			}
		}
		// Any index below 4 leaves room to move forward, so the left button stays usable.
		if(vehicle_index<4){
			left.GetComponent<Button>().interactable=true;
		}
		if(vehicle_index==0){
			Unlock.SetActive(false);
			coin_need.SetActive(false);
			right.GetComponent<Button>().interactable=false;
		}

	}
	/// <summary>
	/// Acts on the saved index, not vehicle_index. Index 0 always loads. Indices 1 to 4 load only
	/// when their flag is 1; otherwise coin_bar shows for 2 s and nothing loads. Example: index 3
	/// with VehicleSel4 at 1 shows loading, and showAdd runs 0.1 s later. Any other index does
	/// nothing.
	/// </summary>
	public void VehicleSelSelect()
	{
		clickSound();
		selected_vehicle=PlayerPrefs.GetInt("VehicleSelection",0);
		if(selected_vehicle==0){
			GameObject.Find("Canvas").GetComponent<Canvas>().enabled=true;
			loading.SetActive(true);
			Invoke("showAdd",0.1f);
		}
		else if(selected_vehicle==1){
			if(PlayerPrefs.GetInt("VehicleSel2")==0){
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
			else{
				GameObject.Find("Canvas").GetComponent<Canvas>().enabled=true;
				loading.SetActive(true);
				Invoke("showAdd",0.1f);
			}
     	}
		else if(selected_vehicle==2){
			if(PlayerPrefs.GetInt("VehicleSel3")==0){
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
			else{
				GameObject.Find("Canvas").GetComponent<Canvas>().enabled=true;
				loading.SetActive(true);
				Invoke("showAdd",0.1f);
			}
		}
		else if(selected_vehicle==3){
			if(PlayerPrefs.GetInt("VehicleSel4")==0){
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
			else{
				GameObject.Find("Canvas").GetComponent<Canvas>().enabled=true;
				loading.SetActive(true);
				Invoke("showAdd",0.1f);
			}
		}
		else if(selected_vehicle==4){
			if(PlayerPrefs.GetInt("VehicleSel5")==0){
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
			else{
				GameObject.Find("Canvas").GetComponent<Canvas>().enabled=true;
				loading.SetActive(true);
				Invoke("showAdd",0.1f);
			}
		}
	}
	/// <summary>
	/// Hides the garage canvas, then shows at most one ad. It tries the Unity Ads "video" placement
	/// if ready, else an AdMob interstitial if loaded, else a Chartboost interstitial at the
	/// default location. Scene 2 loads 1 s later whether or not the ad has closed.
	/// </summary>
	void showAdd ()
	{
        GameObject.Find("VehicleSelection").GetComponent<Canvas>().enabled=false;
			if(Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
        else if (admob.Admob.Instance().isInterstitialReady())
        {
            admob.Admob.Instance().showInterstitial();
        }
        else
        {
            Chartboost.showInterstitial(CBLocation.Default);
        }

        Invoke("loadNext",1f);
        
	}
	void loadNext()
	{
		Application.LoadLevel(2);
	}
	/// <summary>
	/// Buys the vehicle at the saved index when the balance is at least its price; an equal balance
	/// is enough. Example: index 2 with 3500 coins sets VehicleSel3 to 1, saves and shows 500, and
	/// hides the price and button. With 2999 coins, nothing is spent and coin_bar shows for 2 s.
	/// </summary>
	public void unlock()
	{
		clickSound();
		// Resyncs vehicle_index with the saved index.
		vehicle_index =PlayerPrefs.GetInt("VehicleSelection");
		int coins = PlayerPrefs.GetInt("TotalCoins");
		if(vehicle_index==0){
			if(coins >= 1000)
			{
				PlayerPrefs.SetInt("VehicleSel1",1);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=false;
				coin_need.SetActive(false);
				int coins_left =coins-1000;
				GameObject.Find("Coin_text").GetComponent<Text>().text=coins_left.ToString();
				PlayerPrefs.SetInt("TotalCoins",coins_left);
				Unlock.SetActive(false);
			}
			else{
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
		}
		else if(vehicle_index==1){
			if(coins >= 1000)
			{
				PlayerPrefs.SetInt("VehicleSel2",1);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=false;
				coin_need.SetActive(false);
				int coins_left =coins-1000;
				GameObject.Find("Coin_text").GetComponent<Text>().text=coins_left.ToString();
				PlayerPrefs.SetInt("TotalCoins",coins_left);
				Unlock.SetActive(false);
			}
			else{
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
		}
		else if(vehicle_index==2){
			if(coins >= 3000)
			{
				PlayerPrefs.SetInt("VehicleSel3",1);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=false;
				coin_need.SetActive(false);
				int coins_left =coins-3000;
				GameObject.Find("Coin_text").GetComponent<Text>().text=coins_left.ToString();
				PlayerPrefs.SetInt("TotalCoins",coins_left);
				Unlock.SetActive(false);
			}
			else{
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
		}
		else if(vehicle_index==3){
			if(coins >= 5000)
			{
				PlayerPrefs.SetInt("VehicleSel4",1);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=false;
				coin_need.SetActive(false);
				int coins_left =coins-5000;
				GameObject.Find("Coin_text").GetComponent<Text>().text=coins_left.ToString();
				PlayerPrefs.SetInt("TotalCoins",coins_left);
				Unlock.SetActive(false);
			}
			else{
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
		}
		else if(vehicle_index==4){
			if(coins >= 10000)
			{
				PlayerPrefs.SetInt("VehicleSel5",1);
				GameObject.Find("coin_value").GetComponent<Text>().enabled=false;
				coin_need.SetActive(false);
				int coins_left =coins-10000;
				GameObject.Find("Coin_text").GetComponent<Text>().text=coins_left.ToString();
				PlayerPrefs.SetInt("TotalCoins",coins_left);
				Unlock.SetActive(false);
			}
			else{
				coin_bar.SetActive(true);
				Invoke("remove_coinBar",2f);
			}
		}
	}

	/// <summary>
	/// Each Invoke queues its own call, so after repeated presses within 2 s the bar hides when the
	/// earliest pending timer fires.
	/// </summary>
	void remove_coinBar()
	{
		coin_bar.SetActive(false);
	}
	public void no()
	{
		videoPannel.SetActive(false);
	}
	/// <summary>
	/// Leaving while a locked vehicle is shown resets the saved choice to 0, so leaving does not
	/// keep a locked vehicle selected. Index 0 is not checked. The carousel goes back to index 0,
	/// the index level_selection.Garage saves when it opens the garage again.
	/// </summary>
	public void backToLevel()
	{
		vehicle_index =PlayerPrefs.GetInt("VehicleSelection");
		clickSound();
		veh_Sel.SetActive(false);
		lev_Sel.SetActive(true);
		if(vehicle_index==1 && PlayerPrefs.GetInt("VehicleSel2")==0)
			PlayerPrefs.SetInt("VehicleSelection",0);
		else if(vehicle_index==2 && PlayerPrefs.GetInt("VehicleSel3")==0)
			PlayerPrefs.SetInt("VehicleSelection",0);
		else if(vehicle_index==3 && PlayerPrefs.GetInt("VehicleSel4")==0)
			PlayerPrefs.SetInt("VehicleSelection",0);
		else if(vehicle_index==4 && PlayerPrefs.GetInt("VehicleSel5")==0)
			PlayerPrefs.SetInt("VehicleSelection",0);
		// After the pref check, the carousel goes back to index 0 in memory and on screen. The
		// right button keeps its last state.
		vehicle_index=0;
		for(int i=0;i<vehicle.Length;i++){
			vehicle[i].SetActive(false);
		}
		vehicle[0].SetActive(true);
		Unlock.SetActive(false);
		coin_need.SetActive(false);
		// Left is enabled because from index 0 the only move is forward.
		left.GetComponent<Button>().interactable=true;
	}
	void clickSound()
	{
		// The click plays only when the Sound pref is exactly 1.
		if(PlayerPrefs.GetInt("Sound")==1)
			GameObject.Find("click").GetComponent<AudioSource>().Play();
	}
}
