/*
 * Lists each structural truss in a document as a CComp whose sub-components are the ids of the
 * truss members, appended to the inherited m_listComps and returned.
 */
using System.Collections.Generic;

//MEP namespaces and ADN services
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RVTMappingPDS
{
    public class CTrussType : CSystemType, ISystemType
    {
        public CTrussType() : base(false) { }

        /* check this component and child */
        public virtual IList<CComp> getComps(Document pDoc)
        {
            // The list is reused when present, so these results add to any already in it.
            m_listComps = m_listComps ?? new List<CComp>();

            var collector1 = new FilteredElementCollector(pDoc)
                                 .OfClass(typeof(Autodesk.Revit.DB.Structure.Truss));

            var elements = collector1.ToElements();

            foreach (Element element in elements)
            {
                var truss = element as Autodesk.Revit.DB.Structure.Truss;
                if (null == truss)
                {
                    continue;
                }
                CComp comp = new CComp(element);

                // check it's children
                ICollection<ElementId> memberDependents = truss.Members;
                if (null != memberDependents)
                {
                    foreach (ElementId id in memberDependents)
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
