// Stand-in for the Meshinator mesh impact deformation asset: the settings that the game sets.
// No deformation.
using UnityEngine;

public class Meshinator : MonoBehaviour
{
    public enum CacheOptions
    {
        CacheOnLoad
    }

    public enum ImpactShapes
    {
        FlatImpact
    }

    public enum ImpactTypes
    {
        Fracture
    }

    public CacheOptions m_CacheOption;
    public ImpactShapes m_ImpactShape;
    public ImpactTypes m_ImpactType;
    public float m_ForceResistance;
}
