/*
 * Maps a Revit railing. Elements not chosen for export count as done. For the others, parameters
 * and material are read first. Dedicated railing mapping follows, and generic geometry mapping
 * takes over when the railing lacks a top rail or railing type, or when dedicated mapping fails.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;

namespace RVTMapping
{
    partial class CMappingRVTRail : CMappingRVTArchitecture
    {
        /// <summary>
        /// Returning true for an element that is not exported lets the caller treat it as handled
        /// without producing anything.
        /// </summary>
        public override bool RunMappingRVTElement(Element pElement)
        {
            if (!IsArcElementExported(pElement))
            {
                return true;
            }
            m_pElement = pElement;
            GetAllParameters(pElement);
            m_eMaterial = GetMaterial(m_pElement);
            //栏杆没有拉伸端面纹理以及方向
            if (!IsRVTRailValid())
            {
                return MappingRVTGeometry();
            }
            if (!MappingRVTRail()) //映射失败则只用使用SEC_SOLID 方式
            {
                return MappingRVTGeometry();
            }
            return true;
        }
        /// <summary>
        /// The TopRail id is resolved in the active document, and the result must be a TopRail. The
        /// railing's element type must be a RailingType.
        /// </summary>
        protected bool IsRVTRailValid()
        {
            Document pDoc = CRVTDataManager.GetInstancePtr().GetActDoc();
            Railing pRailing = m_pElement as Railing;
            if (null == (object)pRailing)
                return false;
            ElementId topModeId = pRailing.TopRail;
            if (null == (object)topModeId)
                return false;
            Element topElement = pDoc.GetElement(topModeId);
            if (null == (object)topElement)
                return false;
            TopRail topoRail = topElement as TopRail;
            if (null == (object)topoRail)
                return false;
            Element pElementType = GetElementType(pRailing);
            if (null == (object)pElementType)
                return false;
                RailingType railingType = pElementType as RailingType; 
            return null != (object)railingType;
        }
        /// <summary>
        /// Only forwards the disposing flag to the base class; this class frees nothing of its own.
        /// </summary>
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
