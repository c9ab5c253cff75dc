/*
 * Declares one opaque 8-byte value type with no readable fields.
 */
using System.Runtime.InteropServices;

namespace NS_NET_ENCRYPT_ALG
{
	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct IEncryptAlg
	{
	}
}
