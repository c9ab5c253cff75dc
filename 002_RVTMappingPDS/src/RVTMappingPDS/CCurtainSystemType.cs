/*
 * Collects each curtain system in a Revit document that has at least one curtain grid and stores
 * it as a CComp in the inherited m_listComps. The mullion and panel ids of its grids are attached
 * as sub-components. getComps is the ISystemType entry point and returns that same list.
 */
using System.Collections.Generic;

//MEP namespaces and ADN services

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace RVTMappingPDS
{
    public class CCurtainSystemType:CSystemType, ISystemType
    {
        public CCurtainSystemType() : base(false) { }
        /* check this component and child */
        public virtual IList<CComp> getComps(Document pDoc)
        {
            // The inherited list is only created when missing, so entries already in it are kept
            // and this call appends after them.
            m_listComps = m_listComps ?? new List<CComp>();

            var collector1 = new FilteredElementCollector(pDoc)
                                 .OfClass(typeof(Autodesk.Revit.DB.CurtainSystem));

            var elements = collector1.ToElements();

            foreach (Element element in elements)
            {
                var pCurtainSystem = element as Autodesk.Revit.DB.CurtainSystem;
                if (null == pCurtainSystem)
                {
                    continue;
                }

                CurtainGridSet pCurtainGridSet = pCurtainSystem.CurtainGrids;
                if (null == pCurtainGridSet)
                {
                    continue;
                }
                // A system whose grid set is empty is skipped entirely, so no CComp is added for
                // it.
                if (pCurtainGridSet.Size == 0)
                {
                    continue;
                }
                CComp comp = new CComp(element);

                // check it's children
                foreach (Autodesk.Revit.DB.CurtainGrid pCurtainGrid in pCurtainGridSet)
                {
                    // For each grid, mullion ids are added before panel ids; with two grids the
                    // order is mullions and panels of the first, then of the second.
                    ICollection<ElementId> grids = pCurtainGrid.GetMullionIds();
                    if (null != grids)
                    {
                        foreach (ElementId id in grids)
                        {
                            comp.m_icollectionSubComps.Add(id);
                        }
                    }

                    ICollection<ElementId> panel = pCurtainGrid.GetPanelIds();
                    if (null != panel)
                    {
                        foreach (ElementId id in panel)
                        {
                            comp.m_icollectionSubComps.Add(id);
                        }
                    }
                }

                m_listComps.Add(comp);
            }
            return m_listComps;
        }//end of getComps()
    }
}
