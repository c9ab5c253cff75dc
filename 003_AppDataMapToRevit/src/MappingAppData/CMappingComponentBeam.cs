using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using AppDataMapToRevit.UtilityTool;

namespace AppDataMapToRevit.MappingAppData
{
    /// <summary>
    /// Singleton for beam mapping. Its disposal hooks are empty, so only the base class releases
    /// anything.
    /// </summary>
    class CMappingComponentBeam:CMappingComponentData
    {
        private bool m_bIsNeedArched = true;//是否是拱形
        private bool m_bIsStripFooting = false;

        private CMappingComponentBeam()
        {
            
        }

        /// <summary>
        /// this class instance static private pointer 
        /// </summary>
        private static CMappingComponentBeam m_pMappingComponentBeam = null;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static CMappingComponentBeam GetInstance()
        {
            // Lazy creation with no locking, so the first call must not race with another thread.
            if (null == m_pMappingComponentBeam)
            {
                m_pMappingComponentBeam = new CMappingComponentBeam();
            }
            return m_pMappingComponentBeam;
        }

        /// <summary>
        /// 释放实例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentBeam)
            {
                m_pMappingComponentBeam.Dispose();
                // Clearing the static field after disposal lets the next GetInstance build a fresh
                // instance instead of returning a disposed one.
                m_pMappingComponentBeam = null;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    // The base class is disposed in the finally block, so it is released even when
                    // the derived cleanup throws.
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    DisposeUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// 梁: a family swept from its section (CreateLinearSymbol_Polyline) placed along its axis, from the centre of
        /// its section (its first polyline) along its extrusion.
        /// </summary>
        public override bool RunAppDataMapping(bool bIsExported)
        {
            if (bIsExported)
                return false;
            FamilySymbol pSymbol = GetSymbol((strFamily, strType) => CFamilyMgr.GetInstance().CreateLinearSymbol_Polyline(strFamily, strType, "梁", BuiltInCategory.OST_StructuralFraming));
            if (null == pSymbol)
                return false;
            XYZ pStart = GetComponentFrame().Origin;
            Line pAxis = Line.CreateBound(pStart, pStart + GetExtrusion());
            FinishInstance(CRevitDataMgr.GetInstance().GetDBDocument().Create.NewFamilyInstance(pAxis, pSymbol, m_BotLevel, StructuralType.Beam));
            return true;
        }

        /// <summary>
        /// The section's frame: x across the axis to its right, y up square to it, z along it, so that the family's
        /// sweep (drawn from 杆件右 to 杆件左) placed along the axis gives the section back where it is.
        /// </summary>
        internal override Transform GetComponentFrame()
        {
            XYZ pAlong = GetExtrusion().Normalize();
            XYZ pAcross = pAlong.CrossProduct(XYZ.BasisZ).Normalize();
            Transform pFrame = base.GetComponentFrame();
            pFrame.BasisX = pAcross;
            pFrame.BasisY = pAcross.CrossProduct(pAlong);
            pFrame.BasisZ = pAlong;
            return pFrame;
        }

        private void DisposeManaged()
        {
        }

        private void DisposeUnmanaged()
        {
        }
    }
}
