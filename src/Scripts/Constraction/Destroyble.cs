/*
 * A hit from an object tagged breakObjTag faster than force releases this piece's kinematic
 * Rigidbody, throws the piece along the impact velocity and retags it "destrbrick", so the Brick
 * check blocks a second break. Quest targets report to the current TaskDestroy half a second
 * later.
 */
using UnityEngine;

namespace Constraction
{
    public class Destroyble : MonoBehaviour
    {
        Rigidbody rb;
        public bool isQuestTarget;              // Объект является целью задания
        public string breakObjTag = "Player";   // Тег объекта, который может разрушить
        public float force = 0.1f;              // Минимальная скорость удара

        void Start()
        {
            rb = GetComponent<Rigidbody>();
            // Setting the tag through the Rigidbody changes this GameObject's tag, which the
            // collision check compares with "Brick".
            rb.tag = "Brick";
        }

        void OnCollisionEnter(Collision coll)
        {
            if (gameObject.tag == "Brick" && coll.gameObject.tag == breakObjTag)
            {
                if (coll.relativeVelocity.magnitude > force && rb.isKinematic)
                {
                    if (isQuestTarget)
                    {
                        Invoke("SetMissionDone", 0.5f);
                    }

                    rb.isKinematic = false;

                    if (GetComponent<Meshinator>())
                    {
                        // Pieces with a Meshinator are thrown five times faster than the impact.
                        rb.velocity = coll.relativeVelocity * 5f;
                    }
                    else
                    {
                        rb.velocity = coll.relativeVelocity * 1f;
                    }

                    rb.tag = "destrbrick";
                    gameObject.layer = 0;

                    if (GetComponent<Meshinator>())
                    {
                        GetComponent<Meshinator>().enabled = true;
                    }
                }
            }
        }

        void SetMissionDone()
        {
            Task task = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            // Counted only while the current TaskDestroy lists this object; removing it keeps one
            // piece from counting twice.
            if (task is TaskDestroy && (task as TaskDestroy).objects.Contains(this))
            {
                (task as TaskDestroy).objects.Remove(this);
                task.Progress();
            }
        }
    }
}
