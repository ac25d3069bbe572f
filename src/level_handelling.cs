/*
 * Runs one farming level: Start reads the chosen tractor and level from PlayerPrefs, recolours the
 * tractor, places the vehicle and end-point camera from per-level arrays, and hides every task
 * object. A chain of Invoke calls then plays the intro: the start animation, EndPoint after 4 s,
 * then GameStart after 4 more, which hands control to the driving camera and UI. UI handlers
 * (lockButton, Shop, waterfill) freeze the vehicle, switch to a cutscene camera and Invoke a
 * method that restores driving and reveals the next marker. Update counts down the static time,
 * raises donePloughing once field progress is reached, and loads build index 3 on time-out or
 * after LevelComplete.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.Advertisements;
using admob;
using ChartboostSDK;
using UnityEngine.UI;

public class level_handelling : MonoBehaviour {

	/// <summary>
	/// One root object per level, indexed by level number minus one; Start deactivates all of them
	/// and activates only the selected one.
	/// </summary>
	public GameObject[] level;
	/// <summary>
	/// Overwritten in Start from PlayerPrefs "SelectLevel" (default 1); it is 1-based and every
	/// per-level branch below compares against it.
	/// </summary>
	public int i_level=1;
    /// <summary>
    /// Also indexed by i_level - 1, like EndPointCamPos, so each array needs an entry for every
    /// selectable level.
    /// </summary>
    public GameObject[] vehicle_pos;
    public GameObject[] EndPointCamPos;

    public GameObject TimeUp;
    public GameObject RCCCanvas;
    public GameObject RCCCam;
    public GameObject MiniMapCam;
    public GameObject marketCam;

    public GameObject vehicle;

    public GameObject startlevelAnim;
    public GameObject endPointCam;

    public GameObject gameplayScript;
    public GameObject taskEndCam;

    public GameObject instruct_panel;
    public GameObject fieldTaskEnd;
    public GameObject marketpoint;
    public GameObject waterpoint;

    public GameObject taskInstPanel;
    public GameObject levelEndPoint;

    public GameObject LockBtn;
    public GameObject shopbtn;
    public GameObject waterbtn;
    public GameObject fieldTaskStart;

    public GameObject waterFillCam;
    public GameObject WaterFallParTicle;
    public GameObject watertankfill;
 
    public GameObject sprayDust;
    public GameObject WaterSpray;
    public GameObject Tractor_mat;
    /// <summary>
    /// Index into availableMaterial, read from PlayerPrefs "VehicleSelection".
    /// </summary>
    private int selected_tractor;

    public GameObject connectorTrigger;
    public GameObject PlougherTrigger;
    public GameObject trolleyStand;
    public GameObject plough;
    public GameObject trolley;
    public GameObject watertank;
    public GameObject seedSpread;
    public GameObject fertilizerSpread;
    public GameObject harvestSpread;

    public GameObject ploughBtn;
    public GameObject ploughStopBtn;
    public GameObject seedBag;
    public GameObject FertilizerDrum;
    public GameObject lev10fieldPoint;
    /// <summary>
    /// Whole seconds left, written to "TotalTime" every frame once IsComplete is set.
    /// </summary>
    private int TimeLeft;
    private int maxTime;

    public Material[] availableMaterial;
    public Material[] ChangingMaterial;

    /// <summary>
    /// Static fields keep their values across scene loads, so Start resets IsComplete, IsPloughing
    /// and the field counts explicitly.
    /// </summary>
    public static int i_hit = 0;

    public static bool IsComplete = false;
    public ParticleSystem PloughDust;
    public static bool IsPloughing = false;
    /// <summary>
    /// True from Start until donePloughing clears it.
    /// </summary>
    private bool fieldPending;

    int min, sec;

    void Start () {

        selected_tractor = PlayerPrefs.GetInt("VehicleSelection", 0);

        // Only slot 1 of the tractor's material array is swapped; the whole array is assigned back
        // so the renderer uses the changed slot.
        ChangingMaterial = Tractor_mat.GetComponent<MeshRenderer>().materials;
        ChangingMaterial[1] = availableMaterial[selected_tractor];
        Tractor_mat.GetComponent<MeshRenderer>().materials = ChangingMaterial;

        // The trolley stays kinematic until lockButton hitches it in levels 3, 7 and 10.
        trolley.GetComponent<Rigidbody>().isKinematic = true;

        // time is static, so it must be reset per level; 100 seconds shows as "01 : 40".
        time = 100;
        connectorTrigger.GetComponent<CapsuleCollider>().enabled = true;
        PlougherTrigger.GetComponent<CapsuleCollider>().enabled = true;
        TimeUp.SetActive(false);
        marketCam.SetActive(false);
        LockBtn.SetActive(false);
        levelEndPoint.SetActive(false);
        taskInstPanel.SetActive(false);
        marketpoint.SetActive(false);
        waterpoint.SetActive(false);
        watertankfill.SetActive(false);
        waterFillCam.SetActive(false);
        WaterFallParTicle.SetActive(false);
        fieldTaskEnd.SetActive(false);
        fieldTaskStart.SetActive(false);
        fieldPending = true;
        ploughBtn.SetActive(false);
        ploughStopBtn.SetActive(false);
        seedBag.SetActive(false);
        FertilizerDrum.SetActive(false);
        IsComplete = false;
        IsPloughing = false;
        // Update compares these counters against its thresholds, so they start from zero for each
        // level.
        FieldHandelling.fieldPercent = 0;
        cropfield.cropFieldPercent = 0;
        lev10fieldPoint.SetActive(false);
        PloughDust.Stop();
        WaterSpray.SetActive(false);
        sprayDust.SetActive(false);

        for (int i = 0; i < level.Length; i++)
        {
            level[i].SetActive(false);
        }
        // GetInt without a default returns 0 for a missing key, so an unset "Sound" also mutes the
        // background audio.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            GameObject.Find("Bg").GetComponent<AudioSource>().volume = 0;

        }
        else
        {
            GameObject.Find("Bg").GetComponent<AudioSource>().volume = 1;
        }

        // Update's countdown uses Time.deltaTime and the intro uses Invoke delays, and both stop
        // advancing if timeScale is 0.
        Time.timeScale = 1;
        // SelectLevel 4, for example, uses index 3 in EndPointCamPos, vehicle_pos and level.
        i_level = PlayerPrefs.GetInt("SelectLevel", 1);

        endPointCam.transform.position = EndPointCamPos[i_level - 1].transform.position;
        endPointCam.transform.rotation = EndPointCamPos[i_level - 1].transform.rotation;

        vehicle.transform.position = vehicle_pos[i_level - 1].transform.position;
        vehicle.transform.rotation = vehicle_pos[i_level - 1].transform.rotation;

        level[i_level - 1].SetActive(true);
        // Parenting makes the attachment follow the tractor; level 2 carries the plough, level 6
        // the already filled water tank.
        if (i_level ==2){plough.GetComponent<Transform>().parent=vehicle.GetComponent<Transform>();}
        if (i_level == 6)
        {
        watertank.transform.parent=vehicle.GetComponent<Transform>();
        watertankfill.SetActive(true);
        }
        instruct_panel.SetActive(false);
        MiniMapCam.SetActive(false);
        endPointCam.SetActive(false);
        RCCCam.SetActive(false);
        RCCCanvas.GetComponent<Canvas>().enabled=false;
        startlevelAnim.SetActive(true);
        // The driving camera and canvas stay off until GameStart, about 8 s from now.
        Invoke("EndPoint", 4);
	}

    /// <summary>
    /// Static seconds remaining; it outlives this instance, which is why Start resets it.
    /// </summary>
    public static float time ;
    void Update()
    {
        if (fieldPending == true)
        {
            // && binds tighter than ||, so this reads fieldPercent >= 45 OR (cropFieldPercent >=
            // 700 AND fieldPending); fieldPending is already true inside this branch either way.
            if (FieldHandelling.fieldPercent >=45 || cropfield.cropFieldPercent >= 700 && fieldPending == true)
            {
                donePloughing();
            }
        }

        // The cast happens before / and %, e.g. time 75.9 becomes 75, giving min 1, sec 15 and "01
        // : 15".
        time -= Time.deltaTime;
        min = ((int)time / 60);
        sec = ((int)time % 60);
        // Freezing the label once IsComplete is set keeps the finishing time on screen.
        if (IsComplete == false)
        {
            GameObject.Find("Time").GetComponent<Text>().text = min.ToString("00") + " : " + sec.ToString("00");
        }
        if (IsComplete == true)
        {
            // time keeps decreasing after completion, so the stored "TotalTime" is the value from
            // the last frame before the scene changes.
            TimeLeft=(int)time;
            print(TimeLeft);
            PlayerPrefs.SetInt("TotalTime", TimeLeft);
        }
        // (int) truncates toward zero, so this holds once time drops below 1; it stays true on
        // later frames, so levelFail is invoked again each frame until the scene loads.
        if ((int)time <=0) 
        {
            TimeUp.SetActive(true);
            Invoke("levelFail",1.5f);
        }
    }

    void levelFail()
    {
       // SceneLoad loads the same build index, so failure and completion lead to the same scene.
       Application.LoadLevel(3);
    }

    /// <summary>
    /// Hides the first active object tagged "HarvestConnector" in level 9 or "Connector" otherwise,
    /// freezes the vehicle and hides driving UI and cameras, then attaches this level's implement
    /// while TaskEndCamAnim schedules what follows.
    /// </summary>
    public void lockButton()
    {
        if(i_level==9)
        {
        GameObject.FindGameObjectWithTag("HarvestConnector").SetActive(false);
        }
        else
        {
        GameObject.FindGameObjectWithTag("Connector").SetActive(false);
        }
        // The steering wheel is turned off only when PlayUI.useSteer is set; NextTarget,
        // EndMarketAnim and EndWaterFill turn it back on under the same condition.
        if (GameObject.Find ("ScriptExecuter").GetComponent<PlayUI>().useSteer) 
		{
			GameObject.FindGameObjectWithTag ("Player").GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
		}

        LockBtn.SetActive(false);
        RCCCanvas.GetComponent<Canvas>().enabled = false;
        vehicle.GetComponent<Rigidbody>().isKinematic = true;
        RCCCam.SetActive(false);
        MiniMapCam.SetActive(false);
        TaskEndCamAnim();
        // Hitching: the triggers are disabled so they cannot fire again, the trolley is parented
        // and jointed to the vehicle's Rigidbody, made non-kinematic and driven by
        // RCCTruckTrailer. Other levels only parent an implement and match its rotation.
        if (i_level == 3 || i_level== 7 || i_level==10 )
        {
            connectorTrigger.GetComponent<CapsuleCollider>().enabled = false;
            PlougherTrigger.GetComponent<CapsuleCollider>().enabled = false;
            trolley.transform.parent = vehicle.GetComponent<Transform>();
            trolley.transform.rotation = vehicle.transform.rotation;
            trolley.GetComponent<ConfigurableJoint>().connectedBody = vehicle.GetComponent<Rigidbody>();
            trolleyStand.SetActive(false);
            trolley.GetComponent<Rigidbody>().isKinematic = false;
            trolley.GetComponent<RCCTruckTrailer>().enabled = true;
        }
        else if(i_level==4)
        {
        seedSpread.transform.parent=vehicle.GetComponent<Transform>();
        seedSpread.transform.rotation=vehicle.transform.rotation;
        }
        else if(i_level==5)
        {
        watertank.transform.parent=vehicle.transform;
        watertank.transform.rotation=vehicle.transform.rotation;
        }
        else if(i_level==8)
        {
        fertilizerSpread.transform.parent=vehicle.GetComponent<Transform>();
        fertilizerSpread.transform.rotation=vehicle.transform.rotation;
        }
        else if(i_level==9)
        {
        harvestSpread.transform.parent=vehicle.GetComponent<Transform>();
        harvestSpread.transform.rotation=vehicle.transform.rotation;
        }
    }

    void TaskEndCamAnim()
    {
        taskEndCam.SetActive(true);
        // Reads the same key Start used for i_level; level 1 ends here with LevelComplete after
        // 3.5 s, other levels return to driving through NextTarget after 3 s.
        if (PlayerPrefs.GetInt("SelectLevel", 1) == 1)
        {
            Invoke("LevelComplete", 3.5f);
        }
        else
        {
            Invoke("NextTarget", 3);
        }

    }

    /// <summary>
    /// Undoes lockButton's freeze, then reveals the next destination: the market in levels 3 and 7,
    /// water in 5, lev10fieldPoint in 10, fieldTaskStart otherwise.
    /// </summary>
    void NextTarget()
    {
        if (GameObject.Find("ScriptExecuter").GetComponent<PlayUI>().useSteer)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        taskEndCam.SetActive(false);
        RCCCam.SetActive(true);
        RCCCanvas.GetComponent<Canvas>().enabled = true;
        vehicle.GetComponent<Rigidbody>().isKinematic = false;
        MiniMapCam.SetActive(true);
        if (i_level == 3 || i_level == 7)
        {
            marketpoint.SetActive(true);
        }
        else if (i_level == 5)
        {
            waterpoint.SetActive(true);

        }
        else if (i_level == 10)
        {
            lev10fieldPoint.SetActive(true);
        }
        else
        {
            fieldTaskStart.SetActive(true);
        }
    }

    public void LevelComplete()
    {
        // Setting IsComplete freezes the timer label and starts the "TotalTime" writes in Update
        // during the 0.3 s before the scene loads.
        IsComplete = true;
        Invoke("SceneLoad", 0.3f);
    }

    void SceneLoad()
    {
        Application.LoadLevel (3);
    }

    void EndPoint()
    {
        // Second intro step; GameStart follows 4 s later.
        startlevelAnim.SetActive(false);
        endPointCam.SetActive(true);
        Invoke("GameStart", 4);
    }

    void GameStart()
    {
        instruct_panel.SetActive(true);
        endPointCam.SetActive(false);
        RCCCam.SetActive(true);
        RCCCanvas.GetComponent<Canvas>().enabled = true;
        // gameplayScript is activated only here, once the intro has finished.
        gameplayScript.SetActive(true);
    }

    /// <summary>
    /// Sets the static IsPloughing and swaps to the stop button; the visible effect depends on the
    /// level: dust in 2, 4 and 9, water spray in 6, spray dust in 8, none otherwise. StopPlough
    /// reverses each step.
    /// </summary>
    public void StartPlough()
    {
        ploughStopBtn.SetActive(true);
        ploughBtn.SetActive(false);
        IsPloughing = true;
        if (i_level == 2 || i_level==4|| i_level==9)
        {
            PloughDust.Play();
        }
        else if(i_level==6)
        {
        WaterSpray.SetActive(true);
        }
        else if(i_level==8)
        {
        sprayDust.SetActive(true);
        }
    }
    public void StopPlough()
    {
        ploughStopBtn.SetActive(false);
        ploughBtn.SetActive(true);
        IsPloughing = false;
        if (i_level == 2 || i_level == 4 || i_level == 9)
        {
            PloughDust.Stop();
        }
        else if (i_level == 6)
        {
            WaterSpray.SetActive(false);
        }
        else if (i_level == 8)
        {
            sprayDust.SetActive(false);
        }
    }

    /// <summary>
    /// Clearing fieldPending makes this fire once instead of every frame after the field threshold
    /// is reached.
    /// </summary>
    void donePloughing()
    {
        fieldPending = false;
        fieldTaskEnd.SetActive(true);
    }

    /// <summary>
    /// Market stop for levels 3 and 7: hides the first active "Market"-tagged object, shows the
    /// seed bag or fertilizer drum on the market camera, and after 2 s EndMarketAnim restores
    /// driving and reveals levelEndPoint.
    /// </summary>
    public void Shop()
    {
        shopbtn.SetActive(false);
        taskInstPanel.SetActive(true);
        if (GameObject.Find("ScriptExecuter").GetComponent<PlayUI>().useSteer)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        levelEndPoint.SetActive(true);
        GameObject.FindGameObjectWithTag("Market").SetActive(false);
        RCCCanvas.GetComponent<Canvas>().enabled = false;
        vehicle.GetComponent<Rigidbody>().isKinematic = true;
        RCCCam.SetActive(false);
        MiniMapCam.SetActive(false);
        marketCam.SetActive(true);
        if (i_level == 3)      // for seed bag
        {
            seedBag.SetActive(true);
        }
        else if(i_level==7)         // for Fertilizer bag
        {
            FertilizerDrum.SetActive(true);
        }
        Invoke("EndMarketAnim", 2);
    }

    public void waterfill()
    {
        // The "Water"-tagged object is deactivated, so the tag lookup cannot find it again in this
        // level.
        GameObject.FindGameObjectWithTag("Water").SetActive(false);
        RCCCanvas.GetComponent<Canvas>().enabled = false;
        vehicle.GetComponent<Rigidbody>().isKinematic = true;
        RCCCam.SetActive(false);
        if (GameObject.Find("ScriptExecuter").GetComponent<PlayUI>().useSteer)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }
        MiniMapCam.SetActive(false);
        waterFillCam.SetActive(true);
        WaterFallParTicle.SetActive(true);
        // The fill cutscene lasts 6 s before driving resumes.
        Invoke("EndWaterFill", 6f);
    }
    public void EndWaterFill()
    {
        WaterFallParTicle.SetActive(false);
        // After filling, the tank shows as full and levelEndPoint becomes the next target.
        watertankfill.SetActive(true);
        RCCCanvas.GetComponent<Canvas>().enabled = true;
        RCCCam.SetActive(true);
        if (GameObject.Find("ScriptExecuter").GetComponent<PlayUI>().useSteer)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        vehicle.GetComponent<Rigidbody>().isKinematic = false;
        MiniMapCam.SetActive(true);
        waterFillCam.SetActive(false);
        waterbtn.SetActive(false);
        taskInstPanel.SetActive(true);
        levelEndPoint.SetActive(true);
    }

    /// <summary>
    /// Reverses Shop's freeze and camera swap after its 2 s delay.
    /// </summary>
    void EndMarketAnim()
    {
        RCCCanvas.GetComponent<Canvas>().enabled = true;
        RCCCam.SetActive(true);
        if (GameObject.Find("ScriptExecuter").GetComponent<PlayUI>().useSteer)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
        vehicle.GetComponent<Rigidbody>().isKinematic = false;
        MiniMapCam.SetActive(true);
        marketCam.SetActive(false);
        shopbtn.SetActive(false);
        taskInstPanel.SetActive(true);
        levelEndPoint.SetActive(true);
    }
}
