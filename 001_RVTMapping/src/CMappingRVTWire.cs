/*
 * Registers how Revit wires map onto LBIM: four line component types for the electrical domain and
 * one wire type for the weak-current domain, each with a category path string. Everything else is
 * inherited from the base class, and disposal only forwards there.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    class CMappingRVTWire : CMappingRVTMEPCurve
    {
        public CMappingRVTWire()
        {
            // Dictionary.Add throws if a domain key is already in m_dictMEPDomainTypeMatch. Any
            // throw releases base resources and is rethrown, because the caller receives no object
            // to dispose.
            try
            {
                {
                    // CT_ELEC_LIGHT_LINE
                    {
                        // Light, power, fire and other lines share the electrical domain; this
                        // class only lists them and their paths.
                        Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_LIGHT_LINE, @"电气\管线\照明导线\");
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_POWER_LINE, @"电气\管线\动力导线\");
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_FIRE_LINE, @"电气\管线\消防导线\");
                        pDictTemp.Add((int)ELBIMComponentType.CT_ELEC_OTHER_LINE, @"电气\管线\其它导线\");
                        m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_ELEC_ELEC, pDictTemp);
                    }
                    // CT_WEAK_WIRE
                    {
                        // Weak current registers a single wire type.
                        Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                        pDictTemp.Add((int)ELBIMComponentType.CT_WEAK_WIRE, @"弱电\穿管引线\配线\");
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
        /// Both branches pass the same flag to base.Dispose from a finally block, so base cleanup
        /// runs even if a helper throws. The local helpers are empty.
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
