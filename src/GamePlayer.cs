using UnityEngine;
using UnityEngine.UI;
public class GamePlayer : MonoBehaviour
{
	public GameObject RCCCanvas;
	public GameObject RCCCam;
	public GameObject MiniMapCam;

	// Use this for initialization
	void Start()
	{
		

	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	public void lockButton()
	
	{
		RCCCanvas.GetComponent<Canvas>().enabled = false;
		RCCCam.SetActive (false);
		MiniMapCam.SetActive (false);

		// With no saved "SelectLevel", the default of 1 counts as the first level.
		if (PlayerPrefs.GetInt ("SelectLevel",1)==1) {
			// Invoke waits in scaled game time.
			Invoke ("LevelComplete", 5f);
		}
	}

	// Ends the level through level_handelling, which shares this object.
	void LevelComplete()
	{
		GetComponent<level_handelling>().LevelComplete();
	}

}
