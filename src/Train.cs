/*
 * Once the object is enabled, pushes a locomotive and its carriages forward along world z with an
 * impulse every physics step, and plays the horn at random intervals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TouchControlsKit;
using CnControls;
using DG.Tweening;
using TowerBuilder;
using UnityStandardAssets.Utility;

public class Train : MonoBehaviour
{
    private bool startMove;
    public Rigidbody train;
    public Rigidbody[] carriages;
    public float speed;
    public int counter;
    public AudioSource horn;
    private bool hornReady = true;

    public float heightCoof = 0.3f;

    void Update()
    {
        if (hornReady)
        {
            // cr_horn clears hornReady before waiting, so only one horn coroutine runs at a time;
            // the integer Random.Range gives a wait of 3 or 4 seconds.
            StartCoroutine(cr_horn());
        }
    }

    private void FixedUpdate()
    {

        if (startMove && train != null)
        {
            train.AddForce(Vector3.forward * speed, ForceMode.Impulse);
            train.AddForce(Vector3.down, ForceMode.Impulse);

            foreach (Rigidbody item in carriages)
            {
                item.AddForce(Vector3.forward * speed, ForceMode.Impulse);
                // counter cycles from 0 to 9, so carriages get the downward impulse every tenth
                // step while the locomotive gets it every step.
                if (counter == 0)
                {
                    item.AddForce(Vector3.down, ForceMode.Impulse);
                }
            }
            counter++;

            if (counter >= 10)
            {
                counter = 0;
            }
          
        }
    }


    IEnumerator cr_horn()
    {
        hornReady = false;
        yield return new WaitForSeconds(Random.Range(3, 5));
        horn.Play();
        hornReady = true;
    }

    void OnEnable()
    {
        startMove = true;
    }
  
}
