using UnityEngine;

public class PlayUI : MonoBehaviour {
	/// <summary>
	/// Set in the scene when the tractor is steered with the on-screen wheel.
	/// </summary>
	public bool useSteer;
}
