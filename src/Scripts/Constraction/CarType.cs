/*
 * Names the vehicle kinds that cars and tasks refer to.
 */
namespace Constraction
{
    public enum CarType
    {
        Excavator,
        ExcavatorQuarry,
        PileDriver,
        AutoCraneWithSphere,
        Track
    }
}
