/*
 * Holds a single shared mapper that adds no mapping logic of its own, so every mapping call falls
 * through to CMappingComponentData. GetInstance creates it on first use, and ReleaseInstance
 * disposes it and clears the slot so the next call builds a new one.
 */
using System;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentMEPBlock : CMappingComponentData
    {
        private CMappingComponentMEPBlock() { }
        private static CMappingComponentMEPBlock m_pMappingComponentMEPBlock = null;

        #region
        private void OnDispose()
        {
            
        }
        private void OnFinalize()
        {
            
        }
        /// <summary>
        /// Both hooks are empty; the base Dispose in finally does the actual cleanup.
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
        public static CMappingComponentMEPBlock GetInstance()
        {
            if (null == m_pMappingComponentMEPBlock)
            {
                m_pMappingComponentMEPBlock = new CMappingComponentMEPBlock(); 
            }
            return m_pMappingComponentMEPBlock;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentMEPBlock)
            {
                (m_pMappingComponentMEPBlock as IDisposable)?.Dispose();
                m_pMappingComponentMEPBlock = null;
            }
        }
        #endregion
    }
}
