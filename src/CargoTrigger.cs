/*
 * Tracks whether a collider tagged Scoop is inside this trigger: entering sets InTruck, leaving
 * clears it, and colliders with other tags change nothing.
 */
using UnityEngine;
using CnControls;

public class CargoTrigger : MonoBehaviour
{
    bool InTruck;

    void Start()
    {
     
    }


    void OnTriggerEnter(Collider other)
    {
        OnScoopTriggered(true, other);
    }


    void OnTriggerExit(Collider other)
    {
        OnScoopTriggered(false, other);
    }


    void OnScoopTriggered(bool InTrigger, Collider other)
    {
        if (other.CompareTag("Scoop"))
        {
            InTruck = InTrigger;
        }
    }

 
    void OnCargoInTruckListener(string key, int value)
    {
       
    }

}
