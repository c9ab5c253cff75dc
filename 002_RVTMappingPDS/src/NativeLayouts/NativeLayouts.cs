/*
 * Declares sixty-eight numbered value types with no fields, whose only content is a fixed byte
 * length. Slots 01 to 38 and 42 to 43 take 24 bytes, slots 39 to 41 take 32, and slots 44 to 68
 * take 16. None holds data C# can name, so a value copies as a raw block of its size. They share
 * no state and need no call order.
 */
using System.Runtime.InteropServices;

namespace NativeLayouts
{
	/// <summary>
	/// Slots 01 through 38 all reserve 24 bytes, but they are distinct types, so one cannot be
	/// assigned to another even though their sizes match.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot01
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot02
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot03
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot04
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot05
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot06
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot07
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot08
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot09
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot10
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot11
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot12
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot13
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot14
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot15
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot16
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot17
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot18
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot19
	{
	}

	/// <summary>
	/// Sequential layout with no fields leaves Size as the whole definition. Without the attribute,
	/// each of these would take one byte instead of 24.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot20
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot21
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot22
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot23
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot24
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot25
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot26
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot27
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot28
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot29
	{
	}

	/// <summary>
	/// Like every slot, this one is internal and visible only within its own assembly.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot30
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot31
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot32
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot33
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot34
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot35
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot36
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot37
	{
	}

	/// <summary>
	/// StdSlot38 closes the run of 24-byte slots; the next three are larger.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot38
	{
	}

	/// <summary>
	/// Slots 39, 40 and 41 reserve 32 bytes, eight more than their neighbours, so code that sizes
	/// or offsets these slots cannot treat them as 24-byte values.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct StdSlot39
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct StdSlot40
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct StdSlot41
	{
	}

	/// <summary>
	/// Slots 42 and 43 return to 24 bytes after the 32-byte run.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot42
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct StdSlot43
	{
	}

	/// <summary>
	/// From slot 44 through 68, every type reserves 16 bytes, the smallest size in this file.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot44
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot45
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot46
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot47
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot48
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot49
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot50
	{
	}

	/// <summary>
	/// Size is in bytes and applies both to the managed value and to its marshaled form, so
	/// Marshal.SizeOf on these reports 16.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot51
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot52
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot53
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot54
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot55
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot56
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot57
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot58
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot59
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot60
	{
	}

	/// <summary>
	/// As with the other slots, there is no constructor or member, so a default value is 16 zero
	/// bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot61
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot62
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot63
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot64
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot65
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot66
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot67
	{
	}

	/// <summary>
	/// StdSlot68 ends the numbered sequence. Size is the only definition each slot has, so a new
	/// slot needs its own byte count.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct StdSlot68
	{
	}
}
