/*
 * Each struct below is an opaque, fixed-size block that stands in for a native C++ type, so
 * pointers and values of these types can pass through managed code without exposing their members.
 * Only the byte count in StructLayout carries meaning: every struct declares one private field,
 * and the Size argument sets how much unmanaged memory the whole value occupies. NativeCppClass
 * marks each type as native, and UnsafeValueType, where present, marks a type whose memory can
 * hold an unmanaged buffer that might overflow.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

/// <summary>
/// Size gives the full unmanaged size of 62 bytes; the declared field covers only the first 8 of
/// them.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 62)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord62
{
	/// <summary>
	/// The field is never read in managed code and serves only to give the struct a member; the
	/// other bytes belong to the native layout.
	/// </summary>
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 66)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord66
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 68)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord68
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 130)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord130
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 134)]
[NativeCppClass]
[UnsafeValueType]
internal struct NativeRecord134
{
	private long data;
}

/// <summary>
/// This group declares an int field instead of a long, so the first 4 bytes are typed and the rest
/// of the 20 is untyped space.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeRecord20
{
	private int data;
}

/// <summary>
/// The same byte count can appear on several types, as 36 does here and on NativeRecord36A and
/// NativeRecord36C; they stay separate types and cannot be swapped for each other in a signature.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeRecord36B
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct NativeRecord24
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 20)]
[NativeCppClass]
internal struct NativeRecord20B
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct NativeRecord28
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct NativeRecord36C
{
	private int data;
}

[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
internal struct NativeRecord44
{
	private int data;
}

/// <summary>
/// At 12 bytes, this is the smallest layout in this file.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct NativeRecord12
{
	private int data;
}

/// <summary>
/// ADImageArg reserves 64 bytes and carries UnsafeValueType like the numbered records that follow.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[UnsafeValueType]
[NativeCppClass]
internal struct ADImageArg
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 32)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord32
{
	private long data;
}

/// <summary>
/// From here each record grows by one byte (33, 34, 35 and so on), giving a separate type for each
/// buffer length the native side uses.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 33)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord33
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 34)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord34
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 35)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord35
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord36A
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 37)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord37
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 38)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord38
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 39)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord39
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 40)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord40
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 41)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord41
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 42)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord42
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 43)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord43
{
	private long data;
}

/// <summary>
/// The 48-byte record is declared before the 47-byte one; order has no effect, since each type
/// stands alone.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord48
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 47)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord47
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 49)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord49
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 50)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord50
{
	private long data;
}

[StructLayout(LayoutKind.Sequential, Size = 51)]
[UnsafeValueType]
[NativeCppClass]
internal struct NativeRecord51
{
	private long data;
}
