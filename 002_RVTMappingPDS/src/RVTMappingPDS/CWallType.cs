/*
 * Picks out curtain walls from all walls in a document and records each as a CComp in the
 * inherited m_listComps. Each CComp carries the mullion and panel ids of its curtain grid. Walls
 * of other kinds yield nothing.
 */
using System.Collections.Generic;

//MEP namespaces and ADN services
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace RVTMappingPDS
{
    public class CWallType : CSystemType, ISystemType
    {
        public CWallType() : base(false) { }

        /* check this component and child */
        public virtual IList<CComp> getComps(Document pDoc)
        {
            // Entries already in the inherited list are kept; this call appends after them.
            m_listComps = m_listComps ?? new List<CComp>();

            var collector1 = new FilteredElementCollector(pDoc).OfClass(typeof(Autodesk.Revit.DB.Wall));
                                 
            var elements = collector1.ToElements();

            foreach (Element element in elements)
            {
                var pWall = element as Autodesk.Revit.DB.Wall;
                if (null == pWall)
                {
                    continue;
                }
                Autodesk.Revit.DB.WallType pWallType = pWall.WallType;
                if (null == pWallType)
                {
                    continue;
                }
                // Only the WallKind of the wall's type decides here; walls of any other kind are
                // skipped before their CurtainGrid is read.
                if (pWallType.Kind != Autodesk.Revit.DB.WallKind.Curtain)
                {
                    continue;
                }
                CurtainGrid pCurtainGrid = pWall.CurtainGrid;
                if (null == pCurtainGrid)
                {
                    continue;
                }

                CComp comp = new CComp(element);

                // check it's children
                ICollection<ElementId> grids = pCurtainGrid.GetMullionIds();
                if (null != grids)
                {
                    foreach (ElementId id in grids)
                    {
                        comp.m_icollectionSubComps.Add(id);
                    }
                }

                // Panel ids follow the mullion ids in the same collection, so a wall with 4
                // mullions and 6 panels adds 10 ids, mullions first.
                ICollection<ElementId> panel = pCurtainGrid.GetPanelIds();
                if (null != panel)
                {
                    foreach (ElementId id in panel)
                    {
                        comp.m_icollectionSubComps.Add(id);
                    }
                }

                m_listComps.Add(comp);
            }
            return m_listComps;
        }//end of getComps()
    }
}
