/*
 * Hole shapes, which CRevitDataMgr maps to void family names, and host kinds.
 */
namespace ImportHoles
{
    public enum EHoleType
    {
        eCircleHole = 0,
        eSquare = 1,
    }

    public enum EHostType
    {
        eHostWall = 0,
        eHostSlab = 1,
        eHostBeam = 2,
    }
}
