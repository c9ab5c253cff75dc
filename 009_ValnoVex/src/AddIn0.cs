using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System;

/// <summary>
/// Private value struct HDC__
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HDC__
{
	private int data;
}
/// <summary>
/// Private value struct HWND__
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HWND__
{
	private int data;
}
/// <summary>
/// Private value struct IADImageUpdateNotify
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IADImageUpdateNotify
{
	private long data;
}
/// <summary>
/// Private value struct ICloudCommonService
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICloudCommonService
{
	private long data;
}
/// <summary>
/// Private value struct ICloudModuleService
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICloudModuleService
{
	private long data;
}
/// <summary>
/// Private value struct ILBAccountStatusBarNotify
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ILBAccountStatusBarNotify
{
	private long data;
}
/// <summary>
/// Private value struct ILBNotify
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ILBNotify
{
	private long data;
}
/// <summary>
/// Private value struct ILBSearchsBarNotify
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ILBSearchsBarNotify
{
	private long data;
}
/// <summary>
/// Private value struct ILocalService
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ILocalService
{
	private long data;
}
/// <summary>
/// Private value struct ILocalServiceProxy
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ILocalServiceProxy
{
	private long data;
}
/// <summary>
/// Private value struct IMemModule
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IMemModule
{
	private long data;
}
/// <summary>
/// Private value struct INetService
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct INetService
{
	private long data;
}
/// <summary>
/// Private value struct IUnknown
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IUnknown
{
	private long data;
}
/// <summary>
/// Private value struct NSCheckLibCertArg
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 176)]
[UnsafeValueType]
[NativeCppClass]
internal struct NSCheckLibCertArg
{
	private long data;
}
/// <summary>
/// Private value struct ShowLoginDlgArg
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
[UnsafeValueType]
internal struct ShowLoginDlgArg
{
	private long data;
}
/// <summary>
/// Private value struct _Cvtvec
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 44)]
[NativeCppClass]
[UnsafeValueType]
internal struct _Cvtvec
{
	private int data;
}
/// <summary>
/// Private value struct _Dconst
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct _Dconst
{
	[FieldOffset(0)]
	private long data;
}
/// <summary>
/// Private value struct _EXCEPTION_POINTERS
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct _EXCEPTION_POINTERS
{
	private long data;
}
/// <summary>
/// Private value struct _GUID
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct _GUID
{
	private int data;
}
/// <summary>
/// Private value struct _SECURITY_ATTRIBUTES
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct _SECURITY_ATTRIBUTES
{
	private long data;
}
/// <summary>
/// Private value struct _TP_CALLBACK_ENVIRON_V1
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct _TP_CALLBACK_ENVIRON_V1
{
	private long data;
}
/// <summary>
/// Private value struct __m128
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct __m128
{
	[FieldOffset(0)]
	private long data;
}
/// <summary>
/// Private value struct __m64
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
[NativeCppClass]
[UnsafeValueType]
internal struct __m64
{
	[FieldOffset(0)]
	private long data;
}
/// <summary>
/// Private value struct __s_GUID
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct __s_GUID
{
	private int data;
}
/// <summary>
/// Private value struct __type_info_node
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct __type_info_node
{
	private long data;
}
/// <summary>
/// Private value struct _iobuf
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 48)]
[NativeCppClass]
internal struct _iobuf
{
	private long data;
}
/// <summary>
/// Private value struct _ldiv_t
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct _ldiv_t
{
	private int data;
}
/// <summary>
/// Private value struct _lldiv_t
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
[UnsafeValueType]
internal struct _lldiv_t
{
	private long data;
}
/// <summary>
/// Private value struct _s__CatchableType
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct _s__CatchableType
{
	private int data;
}
/// <summary>
/// Private value struct _s__RTTIBaseClassDescriptor2
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
[UnsafeValueType]
internal struct _s__RTTIBaseClassDescriptor2
{
	private int data;
}
/// <summary>
/// Private value struct _s__RTTICompleteObjectLocator2
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 36)]
[NativeCppClass]
internal struct _s__RTTICompleteObjectLocator2
{
	private int data;
}
/// <summary>
/// Private value struct _s__ThrowInfo
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[NativeCppClass]
internal struct _s__ThrowInfo
{
	private int data;
}
/// <summary>
/// Private value struct NativeRecord8
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct NativeRecord8
{
	private long data;
}
/// <summary>
/// Private value struct tagMSG
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 48)]
internal struct tagMSG
{
	private long data;
}
/// <summary>
/// Private value struct EHExceptionRecord
/// </summary>
[NativeCppClass]
[StructLayout(LayoutKind.Sequential, Size = 64)]
internal struct EHExceptionRecord
{
	/// <summary>
	/// Private value struct EHParameters
	/// </summary>
	[CLSCompliant(false)]
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	public struct EHParameters
	{
		private long data;
	}
	private long data;
}
