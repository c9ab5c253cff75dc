/*
 * Maps Revit duct elements into the LBIM HVAC domain. GetRENLEVODuctType classifies a duct by
 * keywords in its system type parameter, and InitMEPDoaminTypeMatchData registers a category path
 * for each resulting component type. EndMappingRVTElement finishes a mapping pass by sweeping up
 * duct fittings that the fitting collections inherited from CMappingRVTMEPCurve do not yet record.
 * Disposal runs this class's empty cleanup before the base class clears those collections.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using LBIM.Product;
using LBIM.DomainResource;

namespace RVTMapping
{
	class CMappingRVTDuct : CMappingRVTMEPCurve
	{
		public CMappingRVTDuct()
		{
		}

		/// <summary>
		/// Both branches run the local cleanup first and pass the same flag to the base in a
		/// finally block, so the base collections are still cleared if the local cleanup throws.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				try
				{
					ReallyDispose_CMappingRVTDuct();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
				ReallyDispose_CMappingRVTDuct();
			}
			finally
			{
				base.Dispose(false);
			}
		}

		void ReallyDispose_CMappingRVTDuct()
		{

		}

		public override void EndMappingRVTElement()
		{
			var document = CRVTDataManager.GetInstancePtr().GetActDoc();
			var ecFilter = new ElementCategoryFilter(BuiltInCategory.OST_DuctFitting);
			using (ecFilter)
			{
				using (var fc = new FilteredElementCollector(document))
				{
					// Only placed duct fitting instances are gathered, not fitting types. A
					// fitting whose UniqueId is already in the normal-fitting dictionary or in
					// either fitting list is skipped, so only the rest go to
					// MappingRVTGeometryFitting.
					var especies = fc.WherePasses(ecFilter).WhereElementIsNotElementType().ToElements();
					foreach (var itm in especies)
					{
						var pUID = itm.UniqueId;
						var flagNormalFitting = m_dictNormalFitting.ContainsKey(pUID);
						var flagGeometryFitting = m_listGeometryFitting.Contains(pUID);
						var flagCurveFitting = m_listCurveFitting.Contains(pUID);
						if (flagGeometryFitting || flagNormalFitting || flagCurveFitting)
						{
							continue;

						}
						MappingRVTGeometryFitting(itm);
					}
					// Saving happens once, after every remaining fitting has been mapped.
					CLBIMDataManager.GetInstancePtr().SaveSComponent();
				}
			}
		}

		protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
		{
			GetRENLEVODuctType(eDomain, eType);
		}

		/// <summary>
		/// The plain flex type stays when the parameter is missing, empty or matches no keyword.
		/// The lowered name is tested in order and the first match wins, so a system named "Supply
		/// Return" becomes the supply type. Lowering affects only the English keywords.
		/// </summary>
		unsafe protected void GetRENLEVODuctType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
		{
			*eDomain = ELBIMDomainType.HVAC;
			*eType = ELBIMComponentType.MEP_DUCT_FLEX;

			string strSys = null;
			if (CCommonTools.GetParaValue(m_pElement.get_Parameter(BuiltInParameter.RBS_DUCT_SYSTEM_TYPE_PARAM), ref strSys) && !string.IsNullOrEmpty(strSys))
			{
				strSys = strSys.ToLower();
				if (-1 != strSys.IndexOf("送风") || -1 != strSys.IndexOf("supply"))
				{
					*eType = ELBIMComponentType.MEP_DUCT_FLEX_SENT;
				}
				else if (-1 != strSys.IndexOf("回风") || -1 != strSys.IndexOf("return"))
				{
					*eType = ELBIMComponentType.MEP_DUCT_FLEX_RETURN;
				}
				else if (-1 != strSys.IndexOf("排风") || -1 != strSys.IndexOf("exhaust"))
				{
					*eType = ELBIMComponentType.MEP_DUCT_FLEX_EXHAUST;
				}
				else if (-1 != strSys.IndexOf("新风") || -1 != strSys.IndexOf("new") || -1 != strSys.IndexOf("fresh"))
				{
					*eType = ELBIMComponentType.MEP_DUCT_FLEX_NEW;
				}
			}
		}

		protected override void InitMEPDoaminTypeMatchData()
		{
			var dictType = new Dictionary<int, string>();
			// Keys are component types cast to int; every type GetRENLEVODuctType can produce has
			// a path here, along with two types it never sets.
			dictType.Add((int)ELBIMComponentType.MEP_DUCT_FLEX_SENT, "暖通\\风管\\送风管\\");
			dictType.Add((int)ELBIMComponentType.MEP_DUCT_FLEX_NEW, "暖通\\风管\\新风管\\");
			dictType.Add((int)ELBIMComponentType.MEP_DUCT_FLEX_RETURN, "暖通\\风管\\回风管\\");
			dictType.Add((int)ELBIMComponentType.MEP_DUCT_FLEX_EXHAUST, "暖通\\风管\\排风管\\");
			dictType.Add((int)ELBIMComponentType.MEP_DUCT_ARMOR, "暖通\\风管\\除尘排烟管\\");
			dictType.Add((int)ELBIMComponentType.MEP_DUCT_FLEX, "暖通\\风管\\其它风管\\");
			dictType.Add((int)ELBIMComponentType.MEP_DUCT_SOFT, "暖通\\风管\\柔性风管\\");
			m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.HVAC, dictType);
		}
	}
}
