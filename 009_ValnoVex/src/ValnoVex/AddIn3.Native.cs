using System;
using System.Runtime.InteropServices;
using System.Text;
using LBNetProxyServer;

namespace ValnoVex
{
    public partial class CRevitBimAppProxy
    {
        // The native lbim-path accessors of the UnCloudCheck module; none is set here.
        private unsafe void* m_pSetLbimFilePath;
        private unsafe void* m_pGetLbimFilePath;

        private unsafe void Destruct()
        {
            m_pSetLbimFilePath = null;
            m_pGetLbimFilePath = null;
        }
    }

    public partial class CValnoVexForSteelRevit
    {
        private unsafe CLoadLuBanNet* GetLoadLuBanNet()
        {
            if (m_pLoadLuBanNet == null)
                m_pLoadLuBanNet = (CLoadLuBanNet*)Marshal.AllocHGlobal(sizeof(CLoadLuBanNet));
            return m_pLoadLuBanNet;
        }
    }

    /// <summary>The loader of the account module; the certificate checks go to its named-pipe service.</summary>
    internal struct CLoadLuBanNet
    {
        public int Reserved;
    }

    /// <summary>The native helpers the proxy classes call: string conversion, memory and the account module.</summary>
    internal static unsafe class NativeModule
    {
        public static bool WideStringEmpty(std.WideString* s) { return s->Data.Value.Length == 0; }

        public static char* WideStringCStr(std.WideString* s) { return (char*)s->Data.CStr(); }

        public static bool StringEmpty(std.NarrowString* s) { return s->Data.Value.Length == 0; }

        public static sbyte* StringCStr(std.NarrowString* s) { return (sbyte*)s->Data.CStr(); }

        public static void AssignString(std.NarrowString* s, sbyte* text) { s->Data.Assign(Marshal.PtrToStringAnsi((IntPtr)text)); }

        public static void* AllocateBytes(uint size) { return (void*)Marshal.AllocHGlobal((int)size); }

        public static void FreeBytes(void* p) { Marshal.FreeHGlobal((IntPtr)p); }

        /// <summary>The text up to srcLength chars (-1: up to and with the null) in the ANSI code page; the byte count.</summary>
        public static int WideCharToMultiByte(uint codePage, uint flags, char* src, int srcLength, sbyte* dst, int dstSize, sbyte* defaultChar, int* usedDefault)
        {
            string text = srcLength < 0 ? new string(src) + "\0" : new string(src, 0, srcLength);
            byte[] bytes = Encoding.Default.GetBytes(text);
            if (dstSize == 0)
                return bytes.Length;
            int count = Math.Min(bytes.Length, dstSize);
            Marshal.Copy(bytes, 0, (IntPtr)dst, count);
            return count;
        }

        public static void DeleteLoadLuBanNet(CLoadLuBanNet* p, uint flags) { Marshal.FreeHGlobal((IntPtr)p); }

        public static bool CheckSteelRevitCertificate(CLoadLuBanNet* p, bool bOnlyCheckLocalCert, bool bShowPayDialog)
        {
            return LubanNetNamedPileServer.GetInstance().CheckSteelRevitCert(bOnlyCheckLocalCert, true, bShowPayDialog);
        }
    }
}
