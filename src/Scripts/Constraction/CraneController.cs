using UnityEngine;

namespace Constraction
{
    // The crane's own behaviour; PlayerController.CarsBeheivor looks it up
    public class CraneController : MonoBehaviour
    {
    }
}
