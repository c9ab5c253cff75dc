/*
 * Registers how Revit conduits map onto LBIM, with one conduit component type for the electrical
 * domain and one for the weak-current domain, each with its category path string. All other
 * mapping behaviour is inherited from the base class, and disposal only forwards there.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    class CMappingRVTConduit : CMappingRVTMEPCurve
    {
        public CMappingRVTConduit()
        {
            // If either Add throws, for example because a domain key is already in
            // m_dictMEPDomainTypeMatch, the catch releases base resources and rethrows, since no
            // object reaches the caller.
            try
            {
                // ConduitType 对应
                {
                    // CT_ELEC_Conduit
                    {
                        Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_Conduit, @"电气\管线\导管\");
                        m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_ELEC_ELEC, pDictTemp);
                    }
                    // CT_WEAK_Conduit
                    {
                        Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                        pDictTemp.Add((int)ELBIMComponentType.CT_WEAK_Conduit, @"弱电\穿管引线\配管\");
                        m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_WEAK_CURRENT, pDictTemp);
                    }
                }
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// The finally blocks pass the same disposing flag to base.Dispose even if the local
        /// helpers throw. Both helpers are empty.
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
    }
}
