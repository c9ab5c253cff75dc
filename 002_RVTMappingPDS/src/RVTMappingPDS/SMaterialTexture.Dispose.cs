/*
 * Dispose only clears the transform, the file name and the bitmap flag, freeing nothing.
 */
namespace RVTMappingPDS
{
    public unsafe partial class SMaterialTexture
    {
        /// <summary>
        /// 释放：贴图位置不归本类所有，只断开引用.
        /// </summary>
        void performDispose()
        {
            m_pTransf = null;
            m_strFile = null;
            m_bHasBitMap = false;
        }
    }
}
