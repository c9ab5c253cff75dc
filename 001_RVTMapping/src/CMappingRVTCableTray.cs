/*
 * Maps Revit cable trays into the LBIM model. The constructor registers, for each LBIM domain, the
 * component types a cable tray can become and the category path string for each.
 * EndMappingRVTElement maps every cable tray fitting in the active document that the inherited
 * fitting collections have not already recorded, then saves the components. Disposal only forwards
 * to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Structure;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    class CMappingRVTCableTray : CMappingRVTMEPCurve
    {
        public CMappingRVTCableTray()
        {
            try
            {
                {
                    // BDT_ELEC_ELEC
                    {
                        // The electrical domain accepts three component types. Dictionary.Add
                        // throws if this domain key is already in m_dictMEPDomainTypeMatch, and
                        // that throw lands in the catch below.
                        Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_BRIDGET, @"电气\电缆桥架\桥架\");
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_SCUTCHEON, @"电气\电缆桥架\托盘\");
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_COMBINED_BRIDGET, @"电气\电缆桥架\组合式桥架\");
                        m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_ELEC_ELEC, pDictTemp);
                    }
                    // BDT_WEAK_CURRENT
                    {
                        // Weak current registers only the plain tray type.
                        Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_BRIDGET, @"弱电\线槽桥架\桥架\");
                        m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_WEAK_CURRENT, pDictTemp);
                    }
                }
            }
            catch
            {
                // On any failure the base resources are released before the exception is rethrown,
                // because the caller never receives an object it could dispose.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Both branches call base.Dispose from a finally block with the matching flag, so base
        /// cleanup runs even if a local helper throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // 释放托管资源
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    // 释放非托管资源
                    DisposeUnManaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeManaged()
        {
            // 释放托管资源代码
        }

        private void DisposeUnManaged()
        {
            // 释放非托管资源代码
        }

        public override void EndMappingRVTElement()
        {
            Document pDoc = CRVTDataManager.GetInstancePtr().GetActDoc();
            // The filter and the collector are IDisposable Revit API objects, so the using blocks
            // release them when the sweep ends.
            using (ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_CableTrayFitting))
            using (FilteredElementCollector eEleCollector = new FilteredElementCollector(pDoc))
            {
                // WhereElementIsNotElementType keeps fitting family types out, so only placed
                // instances are visited, and ToElements gathers them into a list before the walk.
                using (IEnumerator<Element> iterLinkElements = eEleCollector.WherePasses(filter).WhereElementIsNotElementType().ToElements().GetEnumerator())
                {
                    while (iterLinkElements.MoveNext())
                    {
                        Element pElement = iterLinkElements.Current;
                        String strUid = pElement.UniqueId;

                        // A fitting is skipped when its UniqueId is already a curve fitting, a key
                        // of the normal fitting table, or a geometry fitting. Only the rest go to
                        // MappingRVTGeometryFitting.
                        if (m_listCurveFitting.Contains(strUid) || m_dictNormalFitting.ContainsKey(strUid) || m_listGeometryFitting.Contains(strUid))
                        {
                            continue;
                        }
                        MappingRVTGeometryFitting(pElement);
                    }
                }

                // 保存构件
                CLBIMDataManager.GetInstancePtr().SaveSComponent();
            }
        }
    }
}
