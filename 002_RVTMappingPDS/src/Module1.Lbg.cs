// The .lbg block-store calls of 002's PDS export (native in the original; the kernel stand-in's store does the work).
using System.Runtime.InteropServices;
using NativeLayouts;
using TordaTra;

internal partial class Module1
{
    /// <summary>Writes one component record into the store.</summary>
    public static unsafe void twm(CLBLGBlockSaver* pSaver, SLBLGLbgComp* pComp)
    {
        pSaver->AddComp(pComp);
    }

    /// <summary>Stores a shared geometry record under its id.</summary>
    public static unsafe void twi(CLBLGBlockSaver* pSaver, NativeLbimString* strId, GeoRecord* pGeo)
    {
        byte[] record = new byte[sizeof(GeoRecord)];
        Marshal.Copy((System.IntPtr)pGeo, record, 0, record.Length);
        pSaver->AddIncludeBlock(strId->Value, record);
    }

    /// <summary>Whether a shared geometry record of that id is stored.</summary>
    public static unsafe bool twh(CLBLGBlockSaver* pSaver, NativeLbimString* strId)
    {
        return pSaver->HasIncludeBlock(strId->Value);
    }
}

/// <summary>Module-wide state of 002 (the progress bar the managers share).</summary>
internal static class UnsafeModuleExport
{
    public static CLBIMProgressBar g_pProgressBar;
}
