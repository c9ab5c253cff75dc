/*
 * Declares value types with no fields, each reserving only its stated byte count, from 2 bytes for
 * SLBLGLbgGeoFlag up to 424 bytes for SLBLGLbgXiaoLeiInfo. They hold nothing readable by name and
 * share no state.
 */
using System.Runtime.InteropServices;

namespace TordaTra
{
	[StructLayout(LayoutKind.Sequential, Size = 128)]
	internal struct SLBLGLbgGeoFeature
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 144)]
	internal struct SLBLGLbgGeoRelInclude
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 144)]
	internal struct SLBLGLbgGeoText
	{
	}

	/// <summary>
	/// GeoRecord is the only type here without the SLBLG prefix, and at 360 bytes it is one of the
	/// three largest.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 360)]
	internal struct GeoRecord
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 168)]
	internal struct SLBLGLbgGeoTrangle
	{
	}

	/// <summary>
	/// At 2 bytes this is the smallest type here; no field alignment can widen it, because it has
	/// no fields.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 2)]
	internal struct SLBLGLbgGeoFlag
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 160)]
	internal struct SLBLGLbgGeoImage
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 224)]
	internal struct SLBLGLbgGeoImageStream
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct SLBLGLbgGeoPipe
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 8)]
	internal struct SLBLGLbgGeoIndex
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 80)]
	internal struct SLBLGLbgFenQuIndex
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct SLBLGLbgGeoVertexJoint
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct SLBLGLbgFloorInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 96)]
	internal struct SLBLGLbgLayerIndex
	{
	}

	/// <summary>
	/// SLBLGParamUVBox has the same 32-byte size as SLBRVParamUVBox in RVTMappingPDS, but the two
	/// are separate types that do not convert.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct SLBLGParamUVBox
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct SLBLGLbgZhuanYeInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 424)]
	internal struct SLBLGLbgXiaoLeiInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct SLBLGLbgFenQuInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct SLBLGLbgMatFlag
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 408)]
	internal struct SLBLGLbgSysInfo
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 64)]
	internal struct SLBLGLbgProjIndex
	{
	}
}
