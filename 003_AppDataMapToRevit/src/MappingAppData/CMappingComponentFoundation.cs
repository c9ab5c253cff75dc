/*
 * Maps a component to a Revit structural foundation. GetSymbol receives a factory that builds the
 * symbol from the foundation template. The instance is placed at the frame origin shifted by the
 * component's extrusion, and the extrusion length becomes the 基础厚度 value. GetInstance hands out
 * one shared instance until ReleaseInstance disposes it and clears it.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentFoundation : CMappingComponentData
    {
        private CMappingComponentFoundation() { }
        private static CMappingComponentFoundation m_pMappingComponentFoundation = null;

        #region
        private void OnDispose()
        {
            
        }
        private void OnFinalize()
        {
            
        }
        /// <summary>
        /// The base Dispose sits in finally, so base cleanup runs on both the explicit and the
        /// finalizer path even if a local hook throws.
        /// </summary>
        protected override void Dispose(bool bDisposing)
        {
            try
            {
                if (bDisposing)
                {
                    OnDispose();
                }
                else
                {
                    OnFinalize();
                }
            }
            finally
            {
                base.Dispose(bDisposing);
            }
        }
        public static CMappingComponentFoundation GetInstance()
        {
            if (null == m_pMappingComponentFoundation)
            {
                m_pMappingComponentFoundation = new CMappingComponentFoundation(); 
            }
            return m_pMappingComponentFoundation;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentFoundation)
            {
                (m_pMappingComponentFoundation as IDisposable)?.Dispose();
                m_pMappingComponentFoundation = null;
            }
        }

        public override void beginFamily()
        {
        }

        /// <summary>
        /// 基础: a family from the foundation template (CreateFoundationSymbol_Polyline) placed at the top of the
        /// component, its 基础厚度 the component's height.
        /// </summary>
        public override bool RunAppDataMapping(bool bIsExported)
        {
            // Exported components are not mapped and report false.
            if (bIsExported)
                return false;
            FamilySymbol pSymbol = GetSymbol((strFamily, strType) => CFamilyMgr.GetInstance().CreateFoundationSymbol_Polyline(strFamily, strType, "基础", BuiltInCategory.OST_StructuralFoundation));
            if (null == pSymbol)
                return false;
            XYZ pExtrusion = GetExtrusion();
            // For an extrusion of (0, 0, 3) the insertion point is 3 units above the frame origin,
            // on the bottom level.
            FamilyInstance pInstance = UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument().Create.NewFamilyInstance(GetComponentFrame().Origin + pExtrusion, pSymbol, m_BotLevel, StructuralType.Footing);
            FinishInstance(pInstance);
            Parameter pThick = pInstance.LookupParameter("基础厚度");
            // The thickness is set only if the family has that parameter; in the example it
            // becomes 3.
            if (null != pThick)
                pThick.Set(pExtrusion.GetLength());
            return true;
        }
        #endregion
    }
}
