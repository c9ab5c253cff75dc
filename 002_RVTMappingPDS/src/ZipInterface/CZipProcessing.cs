/*
 * Declares a 528-byte value type with no fields.
 */
using System.Runtime.InteropServices;

namespace ZipInterface
{
	[StructLayout(LayoutKind.Sequential, Size = 528)]
	internal struct CZipProcessing
	{
		/// <summary>
		/// Nesting adds no bytes to the outer type.
		/// </summary>
		[StructLayout(LayoutKind.Sequential, Size = 64)]
		internal struct _FileInfo
		{
		}
	}
}
