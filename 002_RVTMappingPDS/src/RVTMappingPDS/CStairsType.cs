/*
 * Builds one CComp per Stairs element in the document and appends these to the inherited
 * m_listComps. The ids of its runs, landings and supports are attached as sub-components, in that
 * order.
 */
using System.Collections.Generic;

//MEP namespaces and ADN services
using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RVTMappingPDS
{
    public class CStairsType : CSystemType, ISystemType
    {
        public CStairsType() : base(false) { }

        /* check this component and child */
        public virtual IList<CComp> getComps(Document pDoc)
        {
            m_listComps = m_listComps ?? new List<CComp>();

            // This collector filters by category rather than by class, so its results can include
            // elements of the stairs category that are not Stairs instances, such as stair types.
            var collector1 = new FilteredElementCollector(pDoc);
            ElementCategoryFilter filter1 = new ElementCategoryFilter(BuiltInCategory.OST_Stairs);
            collector1.WherePasses(filter1);

            var elements = collector1.ToElements();
            
            foreach (Element element in elements)
            {
                // The cast drops every result that is not a Stairs object, so only elements
                // exposing runs, landings and supports go further.
                var stairs = element as Autodesk.Revit.DB.Architecture.Stairs;
                if (null == stairs)
                {
                    continue;
                }
                CComp comp = new CComp(element);

                // check it's children
                ICollection<ElementId> runDependents = stairs.GetStairsRuns();
                if (null != runDependents)
                {
                    foreach (ElementId id in runDependents)
                    {
                        comp.m_icollectionSubComps.Add(id);
                    }
                }

                ICollection<ElementId> landDependents = stairs.GetStairsLandings();
                if (null != landDependents)
                {
                    foreach (ElementId id in landDependents)
                    {
                        comp.m_icollectionSubComps.Add(id);
                    }
                }


                // Support ids come last, after runs and landings, all in one flat collection with
                // no marker of which kind each id is.
                ICollection<ElementId> suppDependents = stairs.GetStairsSupports();
                if (null != suppDependents)
                {
                    foreach (ElementId id in suppDependents)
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
