using UnityEngine;

namespace Constraction
{
    // Base of the GUI screens that GUIController shows one at a time
    public class GUIScreen : MonoBehaviour
    {
    }
}
