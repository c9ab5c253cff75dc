/*
 * Declares the interface IAppDataMappingExtMgr, which takes a Revit UIApplication and export
 * settings, plus five fixed-size value types with no fields.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Revit.UI;
using DorneRa;

namespace RVTMappingPDS
{
	public interface IAppDataMappingExtMgr
	{
		IList<stFloorExportFlag> GetFloorExportFlag();

		/// <summary>
		/// U1 marshals the bool as a single byte instead of a wider default form, both here and on
		/// each SetExportOption flag.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		bool RunAppDataMapping(string strPDSPath);

		[return: MarshalAs(UnmanagedType.U1)]
		bool InitData(UIApplication pRvtUIApp);

		void FreeMyself();

		void SetExportOption([MarshalAs(UnmanagedType.U1)] bool bCivil, [MarshalAs(UnmanagedType.U1)] bool bLevel, [MarshalAs(UnmanagedType.U1)] bool bPart, [MarshalAs(UnmanagedType.U1)] bool bMat, [MarshalAs(UnmanagedType.U1)] bool bOpt);

		void SetFloorOrder(List<string> listFloorOrders);

		void SetExportPartState(Dictionary<string, bool> exportParts);

		void SetMappedPartInfo(List<RVTCategoryMappedData> mappedPartList);
	}

	[StructLayout(LayoutKind.Sequential, Size = 24)]
	internal struct SLBRVOriginCylinderFace
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct SLBRVParamUVBox
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct SLBRVOriginRevolvedFace
	{
	}

	[StructLayout(LayoutKind.Sequential, Size = 48)]
	internal struct SLBRVOriginRuledFace
	{
	}

	/// <summary>
	/// CLSCompliant(false) marks ExportPartInfo, a public type, as outside the Common Language
	/// Specification, so CLS compliance checks skip it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 72), CLSCompliant(false)]
	public struct ExportPartInfo
	{
	}
}
