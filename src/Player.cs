using UnityEngine;

public class Player : MonoBehaviour {
	/// <summary>
	/// The tractor's current task; waterfillTrigger sets 3 at the water point.
	/// </summary>
	public static int TaskNo;
}
