// Stand-in for the vehicle-controller asset, which no registry serves here: nothing drives or
// pulls; the scripts only switch these on and off.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl = true;
}

public class RCCTruckTrailer : MonoBehaviour { }
