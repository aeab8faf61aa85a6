/*
 * Holds one inspector-set transform, hookAnchor, and no behaviour.
 */
using UnityEngine;

namespace Constraction
{
    public class Hook : MonoBehaviour
    {
        public Transform hookAnchor;
    }
}
