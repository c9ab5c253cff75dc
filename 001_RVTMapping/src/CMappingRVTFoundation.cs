/*
 * Sorts a foundation element into wall, slab or column kind and checks whether column and wall
 * foundations carry the location or analytical geometry that mapping needs. Every element is
 * tagged as an LBIM architecture foundation component. Disposal frees the sketch lists, clears the
 * profile dictionary and disposes the slab mapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace RVTMapping
{
    partial class CMappingRVTFoundation : CMappingRVTArchitecture
    {
        /// <summary>
        /// Cleared in both Dispose paths.
        /// </summary>
        private Dictionary<string,ulong> m_dictColumnProfile = new Dictionary<string, ulong>();

        /// <summary>
        /// Disposed last in Dispose(true), after the base class.
        /// </summary>
        CMappingRVTSlab m_pFoundationSlab = null;
        /// <summary>
        /// Only IsRVTElementExport sets these three flags, and it sets exactly one of them to true
        /// for each kind of element it recognises.
        /// </summary>
        private bool m_bIsFoundationColumn;
        private bool m_bIsFoundationSlab;
        private bool m_bIsFoundationWall;

        /// <summary>
        /// Declared with new, so it hides the base method instead of overriding it; a call through
        /// a base-class reference runs the base version. The type tests run in order:
        /// WallFoundation first, then Floor, then FamilyInstance. An element matching none leaves
        /// the flags as they were. The method returns false in every case.
        /// </summary>
        protected new bool IsRVTElementExport()
        {
            Element pRvtElement = m_pElement;
            Floor pFloor = pRvtElement as Floor;
            FamilyInstance pInstance = pRvtElement as FamilyInstance;
            if (pRvtElement is WallFoundation)
            {
                m_bIsFoundationWall = true;
                m_bIsFoundationSlab = false;
                m_bIsFoundationColumn = false;
            }
            else if (pFloor != null)
            {
                m_bIsFoundationWall = false;
                m_bIsFoundationSlab = true;
                m_bIsFoundationColumn = false;
            }
            else if (pInstance != null)
            {
                m_bIsFoundationWall = false;
                m_bIsFoundationSlab = false;
                m_bIsFoundationColumn = true;
            }
            return false;
        }

        protected override LBIM.Product.ELBIMComponentType GetLBIMGeometryType()
        {
            return LBIM.Product.ELBIMComponentType.LBIM_COMPONENT_ARC_FOUNDATION;
        }
        /// <summary>
        /// Wood material is rejected first. Otherwise the element must be a FamilyInstance with a
        /// symbol and a family, placed by a LocationPoint that has a point.
        /// </summary>
        protected bool IsRVTFoundationColumnValid()
        {
            if (m_eMaterial == EArcMaterial.eWood)
                return false;
            FamilyInstance pFoundationColumn = m_pElement as FamilyInstance;
            if (null == (object)pFoundationColumn)
                return false;
            FamilySymbol pSymbol = pFoundationColumn.Symbol;
            if (null == (object)pSymbol)
                return false;
            if (null == (object)pSymbol.Family)
                return false;
            Location pLocation = m_pElement.Location;
            if (null == (object)pLocation)
                return false;
            LocationPoint pPointLoc = pLocation as LocationPoint;
            if (null == (object)pPointLoc)
                return false;
            if (null == (object)pPointLoc.Point)
                return false;
            return true;
        }
        /// <summary>
        /// Wood is rejected. Otherwise the element needs a WallFoundationType, an analytical model
        /// and a curve. That curve must tessellate to at least two points and must be a Line or an
        /// Arc.
        /// </summary>
        protected bool IsRVTFoundationWallValid()
        {
            if (m_eMaterial == EArcMaterial.eWood)
                return false;
            WallFoundation pFoundationWal = m_pElement as WallFoundation;
            if (null == (object)pFoundationWal)
                return false;
            WallFoundationType pType = null;
            ElementType pElementType = pFoundationWal.Document.GetElement(pFoundationWal.GetTypeId()) as ElementType;
            if (null != pElementType) //族库非空才有效
            {
                pType = pElementType as WallFoundationType;
            }
            if (null == pType)
                return false;
            Autodesk.Revit.DB.Structure.AnalyticalModel pAnalyticalModel = pFoundationWal.GetAnalyticalModel();
            if (null == (object)pAnalyticalModel)
                return false;
            Curve pCurve = pAnalyticalModel.GetCurve();
            if (null == (object)pCurve)
                return false;
            if (pCurve.Tessellate().Count < 2)
                return false;

            Line pLine = pCurve as Line; //直线方式
            Arc pArc = pCurve as Arc; //圆弧方式
            if (null == (object)pLine && null == (object)pArc)
                return false;
            return true;
        }
        /// <summary>
        /// Each step is nested in finally, so later steps still run if an earlier one throws.
        /// Dispose(false) skips the slab mapper.
        /// </summary>
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    FreeAllSketchList();
                    m_dictColumnProfile.Clear();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        m_pFoundationSlab.Dispose();
                    }
                }
            }
            else
            {
                try
                {
                    FreeAllSketchList();
                    m_dictColumnProfile.Clear();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
