/*
 * Editor context-menu tools that turn child meshes into breakable physics objects. ChangeMesh
 * visits each child MeshFilter that also has a MeshRenderer and swaps in any newMeshes entry whose
 * leading letters occur in the object's name. It then adds whichever of a convex MeshCollider, a
 * kinematic Rigidbody, a Destroyble and a disabled Meshinator is missing, and moves the object to
 * the Destroyer layer. AddMeshToMeshCollider re-points existing child colliders using the same
 * letter match, read in the other direction.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Constraction;

public class AddScripts : MonoBehaviour
{
    public Mesh[] newMeshes;

    [ContextMenu("ChangeMesh")]
    public void ChangeMesh()
    {
      
        MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
        for (int i = 0; i < meshFilters.Length; i++)
        {
            if (meshFilters[i].GetComponent<MeshRenderer>()) {
                foreach (Mesh newmesh in newMeshes)
                {
                    Debug.Log(newmesh.name);
                    var searchLetter = newmesh.name.IndexOf(" ");
                    Debug.Log(searchLetter);
                    if (searchLetter == -1) {
                        searchLetter = newmesh.name.Length;
                    }
                    // The pattern takes the first run of ASCII letters in the mesh name, so
                    // "Crate_02 (1)" gives "Crate", and a child named "Crate (3)" then matches.
                    // Every matching mesh is assigned in turn, so the last match in newMeshes wins
                    // for the filter.
                    if (meshFilters[i].name.Contains(Regex.Match(newmesh.name, @"[A-Za-z]+").Value))
                    {
                        meshFilters[i].mesh = newmesh;
                        // Only the first matching mesh reaches this point with no collider
                        // present, so the collider keeps that mesh even when a later match
                        // replaces the filter's mesh.
                        if (!meshFilters[i].GetComponent<MeshCollider>())
                        {
                            MeshCollider c = meshFilters[i].gameObject.AddComponent<MeshCollider>();
                            c.sharedMesh = newmesh;
                            c.convex = true;
                        }

                    }

                }
                // Fallback for objects no mesh matched: the collider takes whatever mesh the
                // filter currently holds.
                if (!meshFilters[i].GetComponent<MeshCollider>())
                {
                    MeshCollider c = meshFilters[i].gameObject.AddComponent<MeshCollider>();
                    c.sharedMesh = meshFilters[i].GetComponent<MeshFilter>().mesh;
                    c.convex = true;
                }
                meshFilters[i].gameObject.layer = LayerMask.NameToLayer("Destroyer");
                if (!meshFilters[i].GetComponent<Destroyble>())
                {
                    Destroyble destObj = meshFilters[i].gameObject.AddComponent<Destroyble>();
                    destObj.breakObjTag = "Player";
                }
                if (!meshFilters[i].GetComponent<Rigidbody>())
                {
                    Rigidbody rb = meshFilters[i].gameObject.AddComponent<Rigidbody>();
                    rb.mass = 500;
                    rb.drag = 2;
                    rb.isKinematic = true;
                }

                if (!meshFilters[i].GetComponent<Meshinator>())
                {
                    Meshinator meshinator = meshFilters[i].gameObject.AddComponent<Meshinator>();
                    meshinator.enabled = false;
                    meshinator.m_CacheOption = Meshinator.CacheOptions.CacheOnLoad;
                    meshinator.m_ImpactShape = Meshinator.ImpactShapes.FlatImpact;
                    meshinator.m_ImpactType = Meshinator.ImpactTypes.Fracture;
                    meshinator.m_ForceResistance = 0.1f;
                }
            }
           
        }
    }

    [ContextMenu("Add Mesh to MeshCollider")]
    private void AddMeshToMeshCollider() {
        var meshColliders = GetComponentsInChildren<MeshCollider>();

        foreach (var collider in meshColliders)
        {
            foreach (var mesh in newMeshes)
            {
                var result = Regex.Match(collider.name, "[A-Za-z]+").ToString();
                Debug.Log(result);
                bool isMatch = mesh.name.Contains(result);
                Debug.LogFormat("collider.name == mesh.name {0} == {1} is {2}", collider.name, mesh.name, isMatch);

                if (isMatch)
                {
                    Debug.LogFormat("<b>set<\b>");
                    collider.sharedMesh = mesh;
                    break;
                }
                else
                {
                    // A non-matching mesh clears the collider, and the loop stops at the first
                    // match. A collider therefore ends with the first matching mesh, or null if
                    // none match, and is left unchanged only when newMeshes is empty.
                    collider.sharedMesh = null;
                }

            }


            
        }

       
    }
}
