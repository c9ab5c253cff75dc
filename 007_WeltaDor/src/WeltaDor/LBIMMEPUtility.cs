/*
 * Enumerates Revit component categories and family modeling forms, numbered implicitly from zero
 * in declaration order.
 */
using Autodesk.Revit.DB;

namespace WeltaDor
{
    internal enum ERVTCompCategory
    {
        E_Column,
        /// <summary>
        /// Geo variants sit right after column, beam, slab and wall.
        /// </summary>
        E_GeoColumn,
        E_Beam,
        E_GeoBeam,
        E_Slab,
        E_GeoSlab,
        E_Wall,
        E_GeoWall,
        E_Door,
        E_Window,
        E_Diliji,
        E_FaBan,
        E_TiaoJi,
        E_Railing,
        E_ARC
    }
    internal enum EFamilyModel
    {
        M_Extrusion,
        M_Sweep,
        M_Revolution,
        M_Blend,
        M_SweptBlend,
        M_Mix,
        M_Unknow
    }
}
