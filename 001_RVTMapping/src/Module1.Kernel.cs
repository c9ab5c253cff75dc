using LBIM.GeometryPrimitiveResource;

// The native entry points that 001 calls through the compiler's Module1, forwarded to the LBIM kernel stand-in.
internal partial class Module1
{
    /// <summary>The shared progress bar; each export manager sets it.</summary>
    internal static unsafe KnSbInterface* g_pProgressBar;

    internal static unsafe void* @new(ulong size)
    {
        return (void*)System.Runtime.InteropServices.Marshal.AllocHGlobal((System.IntPtr)(long)size);
    }

    internal static unsafe void delete(void* p, ulong size)
    {
        System.Runtime.InteropServices.Marshal.FreeHGlobal((System.IntPtr)p);
    }

    /// <summary>Sets up the progress bar in the block given (the stand-in's bar has no state) and returns it.</summary>
    internal static unsafe KnSbInterface* CloneKnSb(KnSbInterface* p)
    {
        *p = new KnSbInterface();
        return p;
    }

    internal static unsafe ulong GetPolylineVertexCount(CLBIMPolyline* p)
    {
        return CDllImportClass.GetPolylineVertexCount(p);
    }

    /// <summary>The polyline's sequence: its first field points at the contiguous vertex array.</summary>
    internal static unsafe void* GetPolylineSequence(CLBIMPolyline* p)
    {
        return &p->Sequence;
    }

    internal static unsafe double GetPositionXComponent(CLBIMPosition* p)
    {
        return CDllImportClass.GetPositionXComponent(p);
    }
}
