/*
 * Accepts a rectangular Opening in a non-curtain wall when the opening's category matches the
 * shape of the wall's location curve. An accepted opening is recorded under the host wall's
 * UniqueId so it is mapped only after that wall.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RVTMapping
{
    class CMappingRVTWallHole : CMappingRVTWallHost
    {
        protected override bool IsRVTWallHostValid()
        {
            Opening pOpening = m_pElement as Opening;
            if (null == (object)pOpening)
                return false;
            // Only rectangular openings are handled. Their BoundaryRect must hold exactly two
            // points, the opposite corners.
            if (false == pOpening.IsRectBoundary)
                return false;
            IList<XYZ> listXYZ = pOpening.BoundaryRect;
            if (null == listXYZ)
                return false;
            if (listXYZ.Count != 2)
                return false;
            Element pHost = pOpening.Host;
            if (null == (object)pHost)
                return false;
            Wall pWallHost = pHost as Wall;
            if (null == (object)pWallHost)
                return false;
            WallType type = pWallHost.WallType;
            if (null == (object)type)
                return false;
            if (type.Kind == WallKind.Curtain)
                return false;
            LocationCurve pWallLoc = pWallHost.Location as LocationCurve;
            // Arc-wall openings require an Arc location curve and straight-wall openings require a
            // Line; any other category is rejected.
            switch ((BuiltInCategory)m_pElement.Category.Id.IntegerValue)
            {
                case BuiltInCategory.OST_ArcWallRectOpening:
                    {
                        Arc pArc = pWallLoc.Curve as Arc;
                        if (null == (object)pArc)
                        {
                            return false;
                        }
                    }
                    break;
                case BuiltInCategory.OST_SWallRectOpening:
                    {
                        Line pLine = pWallLoc.Curve as Line;
                        if (null == (object)pLine)
                        {
                            return false;
                        }
                    }
                    break;
                default: return false;
            }

            // Registered the same way as hosted family instances: one list per host wall, with no
            // duplicate child ids.
            string strHostId = pWallHost.UniqueId;
            ElementId childId = m_pElement.Id;
            if (m_dictHostObject.ContainsKey(strHostId))
            {
                List<ElementId> childs = m_dictHostObject[strHostId];
                if (!childs.Contains(childId))
                {
                    childs.Add(childId);
                }
            }
            else
            {
                List<ElementId> childs = new List<ElementId>();
                m_dictHostObject.Add(strHostId, childs);
                childs.Add(childId);
            }
            return true;
        }
    }
}
