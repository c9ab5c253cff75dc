/*
 * Maps a component to a Revit structural foundation family built from its section outline.
 * GetFamilyInfo supplies the category and the type name 桩. RunAppDataMapping reads these into a
 * fresh stFamilyInfo, passes them to the block-symbol factory through GetSymbol, then places the
 * instance as a footing. A single shared instance is created by GetInstance and discarded by
 * ReleaseInstance.
 */
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentPile : CMappingComponentData
    {
        private CMappingComponentPile() { }
        private static CMappingComponentPile m_pMappingComponentPile = null;

        #region
        private void OnDispose()
        {
            
        }
        private void OnFinalize()
        {
            
        }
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
        public static CMappingComponentPile GetInstance()
        {
            if (null == m_pMappingComponentPile)
            {
                m_pMappingComponentPile = new CMappingComponentPile(); 
            }
            return m_pMappingComponentPile;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentPile)
            {
                (m_pMappingComponentPile as System.IDisposable)?.Dispose();
                m_pMappingComponentPile = null;
            }
        }

        /// <summary>
        /// Writes the category and type name into the object it is given; callers pass their own
        /// instance and read the values from it, as RunAppDataMapping does.
        /// </summary>
        public override bool GetFamilyInfo(stFamilyInfo pInfo)
        {
            if (pInfo == null)
            {
                pInfo = new stFamilyInfo();
            }
            pInfo.m_Category = BuiltInCategory.OST_StructuralFoundation;
            pInfo.m_TypeName = "桩";

            return true;
        }

        /// <summary>
        /// 桩: a family of its section (CreateBlockSymbol_Polyline, category and template from GetFamilyInfo) placed
        /// at its bottom.
        /// </summary>
        public override bool RunAppDataMapping(bool bIsExported)
        {
            // Exported components are skipped and reported as not mapped.
            if (bIsExported)
                return false;
            stFamilyInfo pInfo = new stFamilyInfo();
            GetFamilyInfo(pInfo);
            // The factory closes over pInfo, so pInfo must be filled before GetSymbol runs; a null
            // symbol ends the mapping with false.
            FamilySymbol pSymbol = GetSymbol((strFamily, strType) => CFamilyMgr.GetInstance().CreateBlockSymbol_Polyline(strFamily, strType, pInfo.m_TypeName, pInfo.m_Category));
            if (null == pSymbol)
                return false;
            FinishInstance(UtilityTool.CRevitDataMgr.GetInstance().GetDBDocument().Create.NewFamilyInstance(GetComponentFrame().Origin, pSymbol, m_BotLevel, Autodesk.Revit.DB.Structure.StructuralType.Footing));
            return true;
        }
        #endregion
    }
}
