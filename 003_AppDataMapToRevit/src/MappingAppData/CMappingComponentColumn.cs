/*
 * Maps a column component to a Revit structural column. RunAppDataMapping gets a symbol built from
 * the component's section, places it at the component frame's origin on the bottom level, then
 * sets the base and top offsets from that origin and the extrusion height. One shared mapper is
 * created by GetInstance and torn down by ReleaseInstance.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using AppDataMapToRevit.UtilityTool;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentColumn : CMappingComponentData
    {
         private CMappingComponentColumn()
        {
           
        }

        /// <summary>
        /// this class instance static private pointer 
        /// </summary>
        private static CMappingComponentColumn m_pMappingComponentColumn = null;

        /// <summary>
        /// 获取实例
        /// </summary>
        public static CMappingComponentColumn GetInstance()
        {
            // The mapper is created on first request and reused afterwards, so every caller works
            // with the same object.
            if (null == m_pMappingComponentColumn)
            {
                m_pMappingComponentColumn = new CMappingComponentColumn();
            }
            return m_pMappingComponentColumn;
        }

        /// <summary>
        /// 释放实例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentColumn)
            {
                // The field is nulled after disposal, so the next GetInstance builds a fresh
                // mapper rather than returning a disposed one.
                m_pMappingComponentColumn.Dispose();
                m_pMappingComponentColumn = null;
            }
        }

        /// <summary>
        /// 柱: a family of its section (CreateBlockSymbol_Polyline) placed on the bottom level; its base and top are
        /// those of the component, the top kept from the next level up (the bottom level on the top floor).
        /// </summary>
        public override bool RunAppDataMapping(bool bIsExported)
        {
            // Export is not handled by this mapper, so it returns false without touching the
            // document.
            if (bIsExported)
                return false;
            FamilySymbol pSymbol = GetSymbol((strFamily, strType) => CFamilyMgr.GetInstance().CreateBlockSymbol_Polyline(strFamily, strType, "柱", BuiltInCategory.OST_StructuralColumns));
            if (null == pSymbol)
                return false;
            XYZ pBase = GetComponentFrame().Origin;
            FamilyInstance pInstance = CRevitDataMgr.GetInstance().GetDBDocument().Create.NewFamilyInstance(pBase, pSymbol, m_BotLevel, StructuralType.Column);
            // On the top floor there is no level above, so the top is measured from the bottom
            // level and the top offset carries the whole height.
            Level pTopLevel = m_TopLevel ?? m_BotLevel;
            // Each offset is measured from its level's elevation. With the origin at Z 10.0, the
            // bottom level at 10.0 and an extrusion Z of 12.0, the base offset is 0. If the level
            // above is at 20.0, the top offset is 10.0 + 12.0 − 20.0 = 2.0.
            pInstance.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM).Set(pBase.Z - m_BotLevel.Elevation);
            pInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM).Set(pTopLevel.Id);
            pInstance.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM).Set(pBase.Z + GetExtrusion().Z - pTopLevel.Elevation);
            FinishInstance(pInstance);
            return true;
        }

        /// <summary>
        /// /// 计算polyLine的顺时针方向与X正方向的角度
        /// </summary>
        /// <param name="pEnd1Pt">1端点</param>
        /// <param name="pEnd2Pt">2端点</param>
        /// <returns>计算后的角度</returns>
        private double GetAngleToXAxis(XYZ pEnd1Pt, XYZ pEnd2Pt)
        {
            // Z is dropped before measuring. AngleTo gives the unsigned angle between 0 and π, so
            // the result does not show the turning direction: (1,1) and (1,−1) both give π/4.
            XYZ pAxisX = new XYZ(1, 0, 0);
            XYZ pMidDirXY;
            pMidDirXY = new XYZ((pEnd2Pt.X - pEnd1Pt.X), (pEnd2Pt.Y - pEnd1Pt.Y), 0);
            double dRet = pMidDirXY.AngleTo(pAxisX);
            IDisposable pAxisXDisposable = (object)pAxisX as IDisposable;
            if (null != pAxisXDisposable)
            {
                pAxisXDisposable.Dispose();
            }

            IDisposable pMidDirDisposable = (object)pMidDirXY as IDisposable;
            if (null != pMidDirDisposable)
            {
                pMidDirDisposable.Dispose();
            }
           

            return dRet;
        }

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // The finally blocks pass the same flag to the base class even if this class's own
            // cleanup throws.
            if (bDisposing)
            {
                try
                {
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
                    DisposeUnmanaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        private void DisposeManaged()
        {
        }

        private void DisposeUnmanaged()
        {
        }
    }
}
