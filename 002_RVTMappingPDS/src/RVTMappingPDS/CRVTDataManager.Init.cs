/*
 * Prepares and tears down the document-dependent state of the data manager: the floor manager, the
 * list of texture search folders, and on release the textures and Revit references.
 */
using System;
using System.IO;

namespace RVTMappingPDS
{
    public partial class CRVTDataManager
    {
        /// <summary>
        /// 初始化楼层.
        /// </summary>
        private void InitFloorPlan()
        {
            CFloorMgr.GetInstance().Init(m_pRVTActDoc);
        }

        /// <summary>
        /// 纹理库路径：Autodesk材质纹理目录（存在时）和工程所在目录.
        /// </summary>
        private void InitRvtTexturePaths()
        {
            // Cleared first, so repeated calls do not stack up duplicate folders.
            m_plistTexturePaths.Clear();
            if (Directory.Exists(m_strAutoDeskTexture))
            {
                m_plistTexturePaths.Add(m_strAutoDeskTexture);
            }
            // An unsaved project has an empty PathName and adds no folder.
            if (!string.IsNullOrEmpty(m_pRVTActDoc.PathName))
            {
                m_plistTexturePaths.Add(Path.GetDirectoryName(m_pRVTActDoc.PathName));
            }
        }

        private static bool Is64WinOS()
        {
            return Environment.Is64BitOperatingSystem;
        }

        private void ReleaseUnmanagedResources()
        {
            // Each texture is disposed before the dictionary is cleared; the Revit references are
            // nulled last.
            foreach (SMaterialTexture texture in m_listTexture.Values)
            {
                texture.Dispose();
            }
            m_listTexture.Clear();
            m_dicEditFamilyDoc.Clear();
            m_plistTexturePaths.Clear();
            m_pRVTUIApp = null;
            m_pRVTActDoc = null;
            m_pRVTActView = null;
        }
    }
}
