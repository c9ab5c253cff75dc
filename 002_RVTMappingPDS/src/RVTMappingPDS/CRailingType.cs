/*
 * Gathers every Railing in a document into the inherited m_listComps, one CComp per railing, with
 * the ids of its hand rails and its top rail recorded as sub-components.
 */
using System.Collections.Generic;

//MEP namespaces and ADN services
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;


namespace RVTMappingPDS
{
    public class CRailingType : CSystemType, ISystemType
    {
        public CRailingType():base(true){}

        /* check this component and child */
        public virtual IList<CComp> getComps(Document pDoc)
        {
            m_listComps = m_listComps ?? new List<CComp>();

            var collector1 = new FilteredElementCollector(pDoc)
                                 .OfClass(typeof(Autodesk.Revit.DB.Architecture.Railing));

            var elements = collector1.ToElements();

            foreach (Element element in elements)
            {
                var railingElement = element as Autodesk.Revit.DB.Architecture.Railing;
                if (null == railingElement)
                {
                    continue;
                }
                // Hand rail ids are added first, then the top rail id, all into one collection.
                CComp comp = new CComp(element);

                // check it's children
                IList<ElementId> handDependents = railingElement.GetHandRails();
                if (null != handDependents)
                {
                    foreach (ElementId id in handDependents)
                    {
                        comp.m_icollectionSubComps.Add(id);
                    }
                }

                // TopRail can be an id with no element behind it, in which case GetElement returns
                // null and no top rail id is added; hand rail ids get no such check.
                Element top = pDoc.GetElement(railingElement.TopRail);
                if (null != top)
                {
                    comp.m_icollectionSubComps.Add(railingElement.TopRail);
                }

                m_listComps.Add(comp);
            }
            return m_listComps;
        }//end of getComps()
    }
}
