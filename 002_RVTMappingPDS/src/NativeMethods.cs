/*
 * Declares three opaque structs tagged as native C++ classes, fixing each one's byte size for
 * interop.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The Size value, not the one declared field, sets the 24-byte length.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct SLBRVOriginCylinderFace
{
    private double tzn;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct SLBRVOriginRevolvedFace
{
    private long tzm;
}

[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct SLBRVOriginRuledFace
{
    private long tzl;
}
