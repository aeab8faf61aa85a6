/*
 * Marks every Destroyble under each entry of Objects as a quest target and attaches a copy of the
 * Lighting prefab to it. MultiMission.Step calls AddLight at mission start when this component is
 * present.
 */
using UnityEngine;
using Constraction;

public class AddLighting : MonoBehaviour 
{
    public GameObject Lighting;
    public GameObject[] Objects;

    public void AddLight()
    {
        Quaternion rot = new Quaternion();

        foreach ( GameObject obj in Objects )
        {
            Destroyble[] all_dest = obj.GetComponentsInChildren<Destroyble>();

            foreach(Destroyble d in all_dest)
            {
                d.isQuestTarget = true;

                var go = Instantiate(Lighting);
                go.transform.SetParent(d.transform);
                go.transform.localPosition = Vector3.zero;
                go.transform.localRotation = rot;
                go.transform.localScale    = Vector3.one;

                // The copy takes the target's mesh, so both the Lighting prefab and every
                // Destroyble need a MeshFilter.
                go.GetComponent<MeshFilter>().sharedMesh = d.GetComponent<MeshFilter>().sharedMesh;
            }
        }
    }
}
