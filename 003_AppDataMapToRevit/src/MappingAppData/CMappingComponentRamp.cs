/*
 * Maps components through the inherited CMappingComponentData logic, overriding only GetFamilyInfo
 * so they are classed as generic models with the type name 坡道. The class is used as a single
 * shared instance from GetInstance until ReleaseInstance disposes it and clears it.
 */
using System;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentRamp : CMappingComponentData
    {
        private CMappingComponentRamp() { }
        private static CMappingComponentRamp m_pMappingComponentRamp = null;

        #region
        private void OnDispose()
        {
            
        }
        private void OnFinalize()
        {
            
        }
        /// <summary>
        /// The base Dispose runs in finally on both the explicit and the finalizer path.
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
        public static CMappingComponentRamp GetInstance()
        {
            if (null == m_pMappingComponentRamp)
            {
                m_pMappingComponentRamp = new CMappingComponentRamp(); 
            }
            return m_pMappingComponentRamp;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentRamp)
            {
                (m_pMappingComponentRamp as System.IDisposable)?.Dispose();
                m_pMappingComponentRamp = null;
            }
        }

        /// <summary>
        /// Fills the given object with the generic model category and the 坡道 type name and always
        /// returns true; only a caller that passed in its own object sees the values.
        /// </summary>
        public override bool GetFamilyInfo(stFamilyInfo pInfo)
        {
            if (pInfo == null)
            {
                pInfo = new stFamilyInfo();
            }
            pInfo.m_Category = BuiltInCategory.OST_GenericModel;
            pInfo.m_TypeName = "坡道";
            
            return true;
        }
        #endregion
    }
}
