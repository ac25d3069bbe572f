using UnityEngine;

public class Rotate_Car : MonoBehaviour {
    private float speed;

	// Use this for initialization
	void Start()
    {
        speed = 0.5f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        // Angle is per frame, not per second, so spin speed follows frame rate.
        transform.Rotate(0f, speed, 0);
    }
}
