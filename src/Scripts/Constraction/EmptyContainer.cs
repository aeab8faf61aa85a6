using UnityEngine;
using System.Collections.Generic;

namespace Constraction
{
    // The truck's load, which an unloading zone empties
    public class EmptyContainer : MonoBehaviour
    {
        public List<Transform> content;

        public void Empty()
        {
            foreach (Transform t in content)
            {
                t.gameObject.SetActive(false);
            }
        }
    }
}
