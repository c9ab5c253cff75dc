using System;

namespace AppDataMapToRevit.MappingAppData
{
    /// <summary>
    /// Singleton mapping for foundations. It overrides beginFamily with an empty body, so the base
    /// family-start step never runs for this type.
    /// </summary>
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
        /// Nothing of its own to release. The base Dispose always runs through the finally block.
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
        /// <summary>
        /// Lazy, unlocked singleton. It is recreated after ReleaseInstance.
        /// </summary>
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

        /// <summary>
        /// Left empty on purpose, to suppress the base beginFamily for foundations.
        /// </summary>
        public override void beginFamily()
        {
        }
        #endregion
    }
}
