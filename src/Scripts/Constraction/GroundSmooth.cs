/*
 * Every half second checks whether three fixed vertices of this ground mesh all have y below zero.
 * If so, and a current TaskSmooth lists this ground, it reports once, leaves that list and hides
 * correctZone.
 */
using UnityEngine;
using System.Collections;
using Constraction;

public class GroundSmooth : MonoBehaviour
{
    private MeshFilter m_mesh;
    private bool isSmooth;

    public Transform correctZone;

    void Start()
    {
        m_mesh = GetComponent<MeshFilter>();
        StartCoroutine(CheckSmooth());
    }

    IEnumerator CheckSmooth()
    {
        WaitForSeconds time = new WaitForSeconds(0.5f);

        while (true)
        {
            yield return time;

            // These indices need a mesh with at least 86 vertices; the heights are in the mesh's
            // local space.
            if (m_mesh.sharedMesh.vertices[45].y < 0 &&
                m_mesh.sharedMesh.vertices[60].y < 0 &&
                m_mesh.sharedMesh.vertices[85].y < 0)
            {
                isSmooth = true;
            }
            else
            {
                isSmooth = false;
            }

            Task currentTask = MainController.instance.GetController<MissionController>().currentMission.currentTask;
            if (isSmooth && currentTask is TaskSmooth && (currentTask as TaskSmooth).groundToSmooth.Contains(this))
            {
                currentTask.Progress();
                (currentTask as TaskSmooth).groundToSmooth.Remove(this);
                correctZone.gameObject.SetActive(false);
            }


        }
    }
}
