/*
 * Holds a reference to an InputController and nothing else.
 */
using UnityEngine;
using Constraction;

namespace Constraction
{
	public class VehicleControl : MonoBehaviour 
	{
		public InputController control;
	}

}
