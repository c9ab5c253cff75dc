/*
 * Holds the wall mapper's state: a list of per-wall piece info, an arc-wall flag, and three
 * sub-mappers for hosted instances, rectangular openings and decorations. The constructor creates
 * the sub-mappers, and Dispose(true) releases them after the base class. The class also provides
 * the wall component type, a test on two-vertex bottom and top sketches read through Module1, and
 * cleanup of the piece list.
 */
using LBIM.Foundation;
using LBIM.GeometryBasicResource;
using LBIM.GeometryModelResource;
using LBIM.GeometryPrimitiveResource;
using LBIM.NumericResource;
using LBIM.Product;
using LBIM.Service;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System;

namespace RVTMapping
{
    partial class CMappingRVTWall : CMappingRVTArchitecture
    {
        private List<sMultiWallInfo> m_listMultiWallInfo;
        private bool m_bIsArcWall = false;
        /// <summary>
        /// These three sub-mappers are owned by the wall mapper and disposed in Dispose(true).
        /// </summary>
        private CMappingRVTDoorWindow m_cMappingDoorWindow;
        private CMappingRVTWallHole m_cMappingWallHole;
        private CMappingRVTWallDecoration m_cMappingWallDecoration;
        /// <summary>
        /// Stays null until it is assigned somewhere else.
        /// </summary>
        private sCompoundStructureLayerInfo m_sRvtWallLayerInfo;
        public CMappingRVTWall()
        {
            m_listMultiWallInfo = new List<sMultiWallInfo>();
            m_cMappingDoorWindow = new CMappingRVTDoorWindow();
            m_cMappingWallHole = new CMappingRVTWallHole();
            m_cMappingWallDecoration = new CMappingRVTWallDecoration();
            m_sRvtWallLayerInfo = null;
        }
        protected override LBIM.Product.ELBIMComponentType GetLBIMGeometryType()
        {
            return LBIM.Product.ELBIMComponentType.LBIM_COMPONENT_ARC_WALL;
        }
        /// <summary>
        /// Returns false only when both sketches have exactly two vertices and each pair shares an
        /// X value within 0.0001; any other vertex count returns true. Example: bottom (0,0)-(0,5)
        /// and top (0,0)-(0,5) give X differences of 0, so the result is false. A bottom of
        /// (0,0)-(3,0) differs by 3, so the result is true.
        /// </summary>
        unsafe protected bool CheckIsHillWall(CLBIMPolyline* pBotSketch, CLBIMPolyline* pTopSkecth)
        {
            if (2 == Module1.GetPolylineVertexCount(pTopSkecth) && 2 == Module1.GetPolylineVertexCount(pBotSketch))
            {
                // The sequence is read as a pointer to the first position, and the second vertex
                // is taken as the next element in memory.
                CLBIMPosition* pP0 = *(CLBIMPosition**)Module1.GetPolylineSequence(pBotSketch);
                CLBIMPosition* pP1 = pP0 + 1;
                CLBIMPosition* pP2 = *(CLBIMPosition**)Module1.GetPolylineSequence(pTopSkecth);
                CLBIMPosition* pP3 = pP2 + 1;
                if (Math.Abs(Module1.GetPositionXComponent(pP0) - Module1.GetPositionXComponent(pP1)) > 0.0001)
                {
                    return true;
                }
                if (Math.Abs(Module1.GetPositionXComponent(pP2) - Module1.GetPositionXComponent(pP3)) > 0.0001)
                {
                    return true;
                }
                return false;
            }
            return true;
        }
        /// <summary>
        /// Disposes each entry that implements IDisposable, then empties the list.
        /// </summary>
        protected void ClearMultiWallInfo()
        {
            int iCnt = m_listMultiWallInfo.Count;
            for (int idx = 0; idx < iCnt; idx++)
            {
                IDisposable pObj = m_listMultiWallInfo[idx] as IDisposable;
                if (null != pObj)
                {
                    pObj.Dispose();
                }
            }
            m_listMultiWallInfo.Clear();
        }
        /// <summary>
        /// Disposes the base first, then the decoration, hole and door-window mappers. Each is
        /// nested in finally, so every one runs even if an earlier one throws.
        /// </summary>
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    base.Dispose(true);
                }
                finally
                {
                    try
                    {
                        m_cMappingWallDecoration.Dispose();
                    }
                    finally
                    {
                        try
                        {
                            m_cMappingWallHole.Dispose();
                        }
                        finally
                        {
                            m_cMappingDoorWindow.Dispose();
                        }
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
