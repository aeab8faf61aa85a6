// Stand-in for the Realistic Car Controller asset: the fields of its camera and car scripts that the
// game sets. No car physics and no camera code.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public Transform playerCar;
}

public class RCCCameraOrbit : MonoBehaviour
{
    public Transform target;
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool excavator;
}
