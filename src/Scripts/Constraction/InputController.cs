/*
 * A Controller holding three lists of InputElement, each a name with a float value;
 * InputElement.Update does nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace Constraction
{
    public class InputController : Controller
    {
        public List<InputElement> joi_v;
        public List<InputElement> joi_h;

        public List<InputElement> buttons;    
    }
}

public class InputElement
{
    public string name;
    public float value;

    public void Update()
    {

    }
}
