/*
 * Data for one hole: the visuals that drilling and filling swap between, its two trigger zones,
 * and the fill counter freeSpaceInZone.
 */
using UnityEngine;

namespace Constraction
{
    public class Hole : MonoBehaviour
    {
        public Transform blackHole;
        public Transform whiteHole;
        public Transform holeIndicator;
        public FillHoleZone fillZone;
        public DrillZoneEnter drillZone;

        public float freeSpaceInZone;
    }
}
