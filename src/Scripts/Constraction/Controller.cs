using UnityEngine;

namespace Constraction
{
    // Base of the scene's controllers, which MainController hands out
    public class Controller : MonoBehaviour
    {
    }
}
