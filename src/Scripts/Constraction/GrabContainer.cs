/*
 * TaskPlace.Init calls Init to show the AttachZone, and hookPosition marks where the container
 * hangs.
 */
using UnityEngine;

namespace Constraction
{
    public class GrabContainer : MonoBehaviour 
    {
        public AttachZone attach;
        public Transform hookPosition;
        
        public void Init()
        {
            attach.gameObject.SetActive(true);
        }
    }
}
