/*
 * Declares fixed-size value types with no fields. Each one reserves exactly its stated number of
 * bytes while exposing nothing C# can read or set by name. Only the Size values carry meaning
 * here; the types share no state and call nothing.
 */
using System.Runtime.InteropServices;

namespace LibraryVisitor
{
	/// <summary>
	/// The first three types each take 8 bytes. Changing any Size changes every struct, array or
	/// buffer that is sized from that type.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ICommonVisitor
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct IRecordSet
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct ILibraryVisitor
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 16)]
	internal struct SPageParam
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 12)]
	internal struct SSqlParam
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 136)]
	internal struct SLibDirParam
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 240)]
	internal struct SLibraryConfigInfo
	{
	}

	/// <summary>
	/// SDirectoryData is the only public type in this file, so it can appear in public signatures
	/// of the assembly.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 152)]
	public struct SDirectoryData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct SMaterialLibraryData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 392)]
	internal struct SMaterialData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 176)]
	internal struct SQuotaData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 104)]
	internal struct SConvElemInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct SBillItemCharacter
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 144)]
	internal struct SBillIndex
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 168)]
	internal struct SBillData
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct SCharacterValue
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct SVersionInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 88)]
	internal struct SCombineMaterialData
	{
	}
}
