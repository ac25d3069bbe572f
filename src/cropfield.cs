using UnityEngine;

/// <summary>
/// On each crop piece of the harvest field: the piece counts once, when the tractor (tagged Player)
/// drives onto it while working. level_handelling reads cropFieldPercent and resets it when a level
/// starts.
/// </summary>
public class cropfield : MonoBehaviour {
	public static int cropFieldPercent = 0;
	bool harvested;

	void OnTriggerEnter(Collider other)
	{
		if (!harvested && level_handelling.IsPloughing && other.gameObject.CompareTag("Player"))
		{
			harvested = true;
			cropFieldPercent++;
		}
	}
}
