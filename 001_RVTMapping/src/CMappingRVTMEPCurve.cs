/*
 * Serves as the shared base for mapping Revit MEP curves and their fittings. It holds
 * UniqueId-keyed records of fittings already handled, which derived classes such as the duct
 * mapper consult when sweeping up leftover fittings, and it empties them on disposal before the
 * base class disposes. GetVerticalRotation derives a plan angle for an element from its coarse
 * solid. IsRVTFittingValid checks that a fitting is fully connected to MEP curves or systems and
 * has the connector count its part type expects.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace RVTMapping
{
	partial class CMappingRVTMEPCurve : CMappingRVTElement
	{
		unsafe protected LBIM.Product.CLBIMTemplateComponent* m_pCurveTComp;
		protected double m_dRotationAngle;
		protected string m_strSystemCode;

		/// <summary>
		/// Keyed by element UniqueId strings; derived classes read the fitting collections to skip
		/// fittings already mapped. Because they are readonly, disposal clears them rather than
		/// replacing them.
		/// </summary>
		protected readonly Dictionary<string, ulong> m_dictMultiCurve;
		protected readonly Dictionary<string, ulong> m_dictNormalFitting;
		protected readonly List<string> m_listCurveFitting;
		protected readonly List<string> m_listGeometryFitting;
		unsafe public CMappingRVTMEPCurve()
			: base()
		{
			m_pCurveTComp = null;
			m_dRotationAngle = 0;
			m_dictMultiCurve = new Dictionary<string, ulong>();
			m_dictNormalFitting = new Dictionary<string, ulong>();
			m_listCurveFitting = new List<string>();
			m_listGeometryFitting = new List<string>();
		}

		/// <summary>
		/// Returns 0 for elements that carry the elevation-from-grade parameter, for those with
		/// neither offset parameter, when no coarse solid is found, or when no edge qualifies.
		/// </summary>
		protected double GetVerticalRotation()
		{
			if (null != m_pElement.get_Parameter(BuiltInParameter.RBS_AUX_ELEVATION_FROM_GRADE_FOR_ELEMENT_PARAM))
			{
				return 0;
			}

			var lvlOrgParam = m_pElement.get_Parameter(BuiltInParameter.RBS_OFFSET_FROM_LEVEL);
			var seeTransOption = m_pElement.get_Parameter(BuiltInParameter.RBS_REFERENCE_OFFSET_FROM_LEVEL);
			if (null == lvlOrgParam && null == seeTransOption)
			{
				return 0;
			}
			// Only a missing level-offset parameter together with a missing reference offset
			// returns early; if just the level offset is missing, the reference offset is read.
			var dbLvlOrg = (lvlOrgParam ?? seeTransOption).AsDouble();
			var opt = new Options
			{
				DetailLevel = ViewDetailLevel.Coarse
			};
			Solid solid = GetElementSolid(m_pElement, opt, true, false);
			if (null == solid)
			{
				return 0;
			}
			foreach (Face it in solid.Faces)
			{
				if (null == it)
				{
					continue;
				}
				var planarFace = it as PlanarFace;
				if (null == planarFace)
				{
					continue;
				}
				XYZ normal;
				if (planarFace.FaceNormal.IsUnitLength())
				{
					normal = planarFace.FaceNormal;
				}
				else
				{
					normal = planarFace.FaceNormal.Normalize();
				}
				// Keeps only horizontal faces, whose normals point along Z to within 0.001 in X
				// and Y.
				if (Math.Abs(normal.X) > 0.001 || Math.Abs(normal.Y) > 0.001)
				{
					continue;
				}
				foreach (EdgeArray itLoop in it.EdgeLoops)
				{
					foreach (Autodesk.Revit.DB.Edge edge in itLoop)
					{
						Line line = edge.AsCurve() as Line;
						// Only straight edges whose length equals the offset value to within 0.001
						// are measured.
						if (null == line || Math.Abs(line.Length - dbLvlOrg) > 0.001)
						{
							continue;
						}
						var dstX = line.GetEndPoint(0).X;
						var dstY = line.GetEndPoint(0).Y;
						var srcX = line.GetEndPoint(1).X;
						var srcY = line.GetEndPoint(1).Y;

						// The tests run in order on the edge taken from end 1 to end 0. A flat
						// edge gives 0, an edge rising to the right gives an angle between 0 and
						// pi/2, an edge with equal X gives pi/2 whatever its Y direction, and an
						// edge rising to the left gives an angle between pi/2 and pi. Edges
						// falling in Y with differing X pass on to the next edge. For example, end
						// 1 at (0,0) and end 0 at (1,1) give direction (0.707,0.707), which is
						// pi/4.
						if (Math.Abs(dstY - srcY) < 0.0001)
						{
							return 0;
						}
						else if (dstX > srcX && dstY > srcY)
						{
							var newLine = Line.CreateBound(new XYZ(srcX, srcY, 0), new XYZ(dstX, dstY, 0));
							return XYZ.BasisX.AngleTo(newLine.Direction);
						}
						else if (Math.Abs(dstX - srcX) < 0.0001)
						{//垂直90
							return Math.PI / 2;
						}
						else if (dstX < srcX && dstY > srcY)
						{
							var newLine = Line.CreateBound(new XYZ(srcX, srcY, 0), new XYZ(dstX, dstY, 0));
							return XYZ.BasisX.AngleTo(newLine.Direction);
						}
					}
				}
			}
			return 0;
		}

		/// <summary>
		/// Returns false as soon as any link from point location to connector set is missing, any
		/// connector is unconnected, or any connector it references belongs to an element outside
		/// duct curves, pipe curves, cable trays, piping systems and duct systems.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		unsafe protected bool IsRVTFittingValid(Autodesk.Revit.DB.Element pElement)
		{
			Location l = pElement.Location;
			if (null == l)
			{
				return false;
			}
			var lPoint = l as Autodesk.Revit.DB.LocationPoint;
			if (null == lPoint)
			{
				return false;
			}
			var origin = lPoint.Point;
			if (null == origin)
			{
				return false;
			}
			var pFamilyInstance = pElement as Autodesk.Revit.DB.FamilyInstance;
			if (null == pFamilyInstance)
			{
				return false;
			}
			var pMEPModel = pFamilyInstance.MEPModel;
			if (null == pMEPModel)
			{
				return false;
			}
			var pConnectorMgr = pMEPModel.ConnectorManager;
			if (null == pConnectorMgr)
			{
				return false;
			}
			var pConnectors = pConnectorMgr.Connectors;
			if (null == pConnectors)
			{
				return false;
			}
			// Counts this fitting's own connectors, which are compared below with the count each
			// part type needs.
			int iSize = 0;
			foreach (Connector it in pConnectors)
			{
				if (null == it)
				{
					return false;
				}
				if (false == it.IsConnected)
				{
					return false;
				}
				iSize++;
				ConnectorSet pElemSet = it.AllRefs;
				if (null == pElemSet)
				{
					return false;
				}
				foreach (Connector Cit in pElemSet)
				{
					if (null == Cit)
					{
						return false;
					}
					Autodesk.Revit.DB.Element e = Cit.Owner;
					if (null == e)
					{
						return false;
					}
					var catagoryID = (BuiltInCategory)e.Category.Id.IntegerValue;
					if (BuiltInCategory.OST_DuctCurves != catagoryID &&
						BuiltInCategory.OST_PipeCurves != catagoryID &&
						BuiltInCategory.OST_CableTray != catagoryID &&
						BuiltInCategory.OST_PipingSystem != catagoryID &&
						BuiltInCategory.OST_DuctSystem != catagoryID
						)
					{
						return false;
					}
				}
			}

			// The part-type checks only apply when the fitting's own category is duct or pipe
			// fittings; any other category passes once its connectors are valid.
			var fittingCatagoryID = (BuiltInCategory)pElement.Category.Id.IntegerValue;
			if (BuiltInCategory.OST_CableTray == fittingCatagoryID)
			{
				return true;
			}
			else if (BuiltInCategory.OST_DuctFitting == fittingCatagoryID ||
			fittingCatagoryID == BuiltInCategory.OST_PipeFitting)
			{
				var pMechFitting = pMEPModel as MechanicalFitting;
				if (null == pMechFitting)
				{
					return false;
				}

				// Expected counts are 2 for an elbow, transition, adjustable tap, offset or union,
				// 3 for a tee, 4 for a cross and 1 for a cap. A perpendicular tap or any other
				// part type is rejected. For example, a tee with only two connected connectors
				// returns false.
				if (PartType.Elbow == pMechFitting.PartType)
				{
					if (2 != iSize)
					{
						return false;
					}
				}
				else if (PartType.Tee == pMechFitting.PartType)
				{
					if (3 != iSize)
					{
						return false;
					}
				}
				else if (PartType.Transition == pMechFitting.PartType)
				{
					if (2 != iSize)
					{
						return false;
					}
				}
				else if (PartType.Cross == pMechFitting.PartType)
				{
					if (4 != iSize)
					{
						return false;
					}
				}
				else if (PartType.Cap == pMechFitting.PartType)
				{
					if (1 != iSize)
					{
						return false;
					}
				}
				else if (PartType.TapPerpendicular == pMechFitting.PartType)
				{
					return false;
				}
				else if (PartType.TapAdjustable == pMechFitting.PartType)
				{
					if (2 != iSize)
					{
						return false;
					}
				}
				else if (PartType.Offset == pMechFitting.PartType)
				{
					if (2 != iSize)
					{
						return false;
					}
				}
				else if (PartType.Union == pMechFitting.PartType)
				{
					if (2 != iSize)
					{
						return false;
					}
				}
				else
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Both fitting hooks return null here; a derived class overrides them to build the
		/// component for a fitting with the given strFloorId.
		/// </summary>
		protected virtual unsafe LBIM.Product.CLBIMComponentElement* GetRENLEVONormalFitting(Element pElement, string strFloorId)
		{
			return null;
		}

		protected virtual unsafe LBIM.Product.CLBIMComponentElement* GetRENLEVOGeometryFitting(Element pElement, string strFloorId)
		{
			return null;
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool A_0)
		{
			if (A_0)
			{
				try
				{
					ReallyDispose_CMappingRVTMEPCurve();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
				ReallyDispose_CMappingRVTMEPCurve();
			}
			finally
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Runs on both disposal paths before the base Dispose, so the records are emptied whether
		/// disposal is explicit or comes from finalization.
		/// </summary>
		void ReallyDispose_CMappingRVTMEPCurve()
		{
			m_dictMultiCurve.Clear();
			m_dictNormalFitting.Clear();
			m_listCurveFitting.Clear();
			m_listGeometryFitting.Clear();
		}
	}
}
