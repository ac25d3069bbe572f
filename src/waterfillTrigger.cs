/*
 * Shows FillWaterBtn while this trigger overlaps a collider tagged Water. Entering also sets the
 * static Player.TaskNo to 3; leaving hides the button but keeps TaskNo.
 */
using UnityEngine;

public class waterfillTrigger : MonoBehaviour {
    
    public GameObject FillWaterBtn;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Water"))
        {
			Player.TaskNo = 3 ;
            FillWaterBtn.SetActive(true);
        }
    }
    void OnTriggerExit(Collider other)
    {
        
        if (other.gameObject.CompareTag("Water"))
        {
            FillWaterBtn.SetActive(false);
        }
    }

    
}
