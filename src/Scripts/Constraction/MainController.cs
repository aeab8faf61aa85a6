using UnityEngine;
using System.Collections.Generic;

namespace Constraction
{
    public class MainController : MonoBehaviour
    {
        public static MainController instance;

        List<Controller> controllers;

        void Awake()
        {
            instance = this;
            // collected now, so that a controller whose object is hidden later is still found
            controllers = new List<Controller>(GetComponentsInChildren<Controller>());
        }

        public T GetController<T>() where T : Controller
        {
            return controllers.Find(c => c is T) as T;
        }
    }
}
