using UnityEngine;

/// <summary>
/// On each tile of a level's field: the tile counts once, when the tractor (tagged Player) drives
/// onto it while ploughing. level_handelling reads fieldPercent and resets it when a level starts.
/// </summary>
public class FieldHandelling : MonoBehaviour {
	public static int fieldPercent = 0;
	bool ploughed;

	void OnTriggerEnter(Collider other)
	{
		if (!ploughed && level_handelling.IsPloughing && other.gameObject.CompareTag("Player"))
		{
			ploughed = true;
			fieldPercent++;
		}
	}
}
