using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    internal partial class CMappingComponentWall
    {
        /// <summary>
        /// Keeps the wall made for the current component under the component's GUID.
        /// </summary>
        private unsafe void AddWallCache(Element pWall)
        {
            if (null == pWall || null == m_pcurComponent)
            {
                return;
            }
            m_mapGUIDtoRvtWall[m_pcurComponent->Data.Guid] = pWall;
        }
    }
}
