/*
 * Maps a component to Revit as a direct shape by handing the whole job to the inherited
 * RunAppDataMappingDirectShape. One shared instance is created lazily by GetInstance and dropped
 * by ReleaseInstance.
 */
using System;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    class CMappingComponentGeometry : CMappingComponentData
    {
        private CMappingComponentGeometry() { }
        private static CMappingComponentGeometry m_pMappingComponentGeometry = null;

        #region
        private void OnDispose()
        {
            
        }
        private void OnFinalize()
        {
            
        }
        /// <summary>
        /// The base Dispose runs in finally, so base cleanup happens on both the explicit and the
        /// finalizer path.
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
        public static CMappingComponentGeometry GetInstance()
        {
            if (null == m_pMappingComponentGeometry)
            {
                m_pMappingComponentGeometry = new CMappingComponentGeometry(); 
            }
            return m_pMappingComponentGeometry;
        }
        public static void ReleaseInstance()
        {
            if (null != m_pMappingComponentGeometry)
            {
                (m_pMappingComponentGeometry as IDisposable)?.Dispose();
                m_pMappingComponentGeometry = null;
            }
        }

        public override bool RunAppDataMapping(bool bIsExported)
        {
            // The export flag is passed through unchanged, and whatever the direct-shape step
            // does, this method reports true to its caller.
            RunAppDataMappingDirectShape(bIsExported);
            return true;
        }
        #endregion
    }
}
