/*
 * Holds one material's appearance: either a texture file or an RGBA color, plus a GUID and a
 * native transform pointer. The constructor starts with no bitmap, no color and opaque black.
 * Dispose calls performDispose on both the disposing and non-disposing paths.
 */
using System;
using LBIM.GeometryPrimitiveResource;


namespace RVTMappingPDS
{
    public unsafe partial class SMaterialTexture : IDisposable
    {
        public Boolean m_bHasBitMap; //true : m_strFile material texture's file name; false : m_dR & m_dG & m_dB & m_dA is used to draw.
        public String m_strFile;
        public String m_strGUID;
        /// <summary>
        /// A raw native pointer, which is why the class is unsafe; it starts as null.
        /// </summary>
        public CLBIMTransf* m_pTransf;
        public bool m_bHasClr;
        public unsafe SMaterialTexture()
        {
            m_bHasBitMap = false;
            m_pTransf = null;

            m_bHasClr = false;
            m_dR = 0;
            m_dG = 0;
            m_dB = 0;
            // Alpha starts at 255 (opaque), while RGB stays 0.
            m_dA = 255;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                performDispose();
            }
            else
            {
                performDispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        public byte m_dR;
        public byte m_dG;
        public byte m_dB;
        public byte m_dA;
    }
}
