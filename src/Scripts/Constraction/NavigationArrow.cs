/*
 * Turns its object to face targetPos each frame while a target is set; OffArrow hides the arrow
 * and drops the target, and Awake sets the static Instance.
 */
using UnityEngine;

namespace Constraction
{
    public class NavigationArrow : Controller
    {
        public static NavigationArrow Instance;

        public Transform targetPos;

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            if (targetPos)
            {
                transform.LookAt(targetPos);
            }
        }

        public void OffArrow()
        {
            gameObject.SetActive(false);
            targetPos = null;
        }
    }
}
