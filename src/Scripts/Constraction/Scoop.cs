/*
 * Holds a collider reference and an isOpen flag for a scoop.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class Scoop : MonoBehaviour 
{
    public Collider collider;
    public bool isOpen;
}
