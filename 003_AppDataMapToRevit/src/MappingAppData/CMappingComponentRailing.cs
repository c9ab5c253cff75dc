/*
 * Provides one shared mapper that adds nothing to CMappingComponentData, so all mapping behaviour
 * is inherited. The static field keeps the instance between GetInstance calls, and ReleaseInstance
 * disposes it and sets the field back to null.
 */
using System;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentRailing : CMappingComponentData
    {
        private CMappingComponentRailing() { }
        private static CMappingComponentRailing m_pMappingComponentOther = null;

        #region
        private void OnDispose()
        {
            
        }
        private void OnFinalize()
        {
            
        }
        /// <summary>
        /// Both hooks are empty, leaving cleanup to the base Dispose, which runs in finally on
        /// either path.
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
        public static CMappingComponentRailing GetInstance()
        {
            if (null == m_pMappingComponentOther)
            {
                m_pMappingComponentOther = new CMappingComponentRailing(); 
            }
            return m_pMappingComponentOther;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentOther)
            {
                (m_pMappingComponentOther as IDisposable)?.Dispose();
                m_pMappingComponentOther = null;
            }
        }
        #endregion
    }
}
