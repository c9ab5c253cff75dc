/*
 * Forms the base for elements set into walls. CheckRVTHostObject stores the element and runs the
 * subclass check. A valid child is recorded in m_dictHostObject under its host wall's UniqueId and
 * held back; any other element is mapped at once. Once the host wall is mapped, the caller reports
 * SucceedRVTMainObject with the resulting wall pieces, which maps each recorded child against
 * them. On failure, FailedRVTMainObject maps each child through the base mapping instead.
 * GetHostWall uses elevation to pick which wall piece a child attaches to.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RVTMapping
{
    /// <summary>
    /// Describes one mapped wall piece: its component and geometry pointers, a list of hole
    /// geometry values, top, bottom and floor elevations, and thickness.
    /// </summary>
    class sMultiWallInfo
    {
        unsafe public LBIM.Product.CLBIMComponentElement* m_pSComp;
        unsafe public LBIM.GeometryModelResource.CLBIMGeometryModel* m_pSGeo;
        public List<UInt64> m_listHoleGeo = new List<UInt64>();
        public double m_dTopElv = 0.0;
        public double m_dBotElv = 0.0;
        public double m_dFlrElv = 0.0;
        public double m_dThickness = 0.0;
    };

    class CMappingRVTWallHost : CMappingRVTArchitecture
    {
        //将属于主体的子构件存储，如果主体映射失败，
        //则子构件单独映射
        protected Dictionary<string,List<ElementId>> m_dictHostObject = new Dictionary<string, List<ElementId>>();
        /// <summary>
        /// SucceedRVTMainObject assigns the caller's list object itself here, and GetHostWall reads
        /// it.
        /// </summary>
        protected List<sMultiWallInfo> m_listMultiWallInfo;
        public CMappingRVTWallHost()
        {

        }
        /// <summary>
        /// Both paths clear the host dictionary before calling the base class.
        /// </summary>
        protected override void Dispose(bool A_0)
        {
            if (A_0)
            {
                try
                {
                    m_dictHostObject.Clear();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    m_dictHostObject.Clear();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
        /// <summary>
        /// Returns true for a valid hosted child without mapping it yet. Any other element returns
        /// the result of base mapping.
        /// </summary>
        public bool CheckRVTHostObject(Element pElement)
        {
            m_pElement = pElement;
            if (!IsRVTWallHostValid())
            {
                //非主体类型构件，直接进入映射即可
                return base.RunMappingRVTElement(pElement);
            }
            else
            {
                //主体类型构件，开启子构件主体验证
                return true; //需要等待子构件映射完成
            }
        }
        /// <summary>
        /// An unknown host id does nothing. Children no longer found in the active document are
        /// skipped, and the results of base mapping are ignored.
        /// </summary>
        public void FailedRVTMainObject(string strHostId)
        {
            if(m_dictHostObject.ContainsKey(strHostId))
            {
                List<ElementId> listChild = m_dictHostObject[strHostId];
                if (null != listChild)
                {
                    int iCnt = listChild.Count;
                    for (int idx = 0; idx < iCnt; idx++)
                    {
                        ElementId childId = listChild[idx];
                        Element pChildRvtElement = CRVTDataManager.GetInstancePtr().GetActDoc().GetElement(childId);
                        if (null != pChildRvtElement)
                        {
                            //认为主体映射失败
                            //执行子构件替换主体
                            base.RunMappingRVTElement(pChildRvtElement);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Does nothing when the host is unknown or no wall pieces were produced. The list is
        /// stored before the children are mapped, so GetHostWall can see it during child mapping.
        /// When a child fails, generic geometry mapping runs once in its place.
        /// </summary>
        public void SucceedRVTMainObject(string strHostId, List<sMultiWallInfo> multiWallInfo)
        {
            if (!m_dictHostObject.ContainsKey(strHostId))
                return;
            if (multiWallInfo.Count == 0)
                return;

            List<ElementId> listChild = m_dictHostObject[strHostId];
            if (null != listChild)
            {
                //意味着主体映射成功
                m_listMultiWallInfo = multiWallInfo;
                int iCnt = listChild.Count;
                for (int idx = 0; idx < iCnt; idx++)
                {
                    ElementId childId = listChild[idx];
                    Element pChildRvtElement = CRVTDataManager.GetInstancePtr().GetActDoc().GetElement(childId);
                    if (null != pChildRvtElement)
                    {
                        if (!RunMappingRVTElement(pChildRvtElement))
                        {
                            MappingRVTGeometry(); //子构件映射失败情况下执行一次几何挤压成体
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Deletes every recorded child from the active document but keeps the dictionary entry.
        /// Revit only allows deletion inside an open transaction, and this method starts none, so
        /// the caller must supply one.
        /// </summary>
        public void DeleteHostObject(string strHostId)
        {
            if (m_dictHostObject.ContainsKey(strHostId))
            {
                List<ElementId> listChild = m_dictHostObject[strHostId];
                if (null != listChild)
                {
                    int iCnt = listChild.Count;
                    for (int idx = 0; idx < iCnt; idx++)
                    {
                        ElementId childId = listChild[idx];
                        if (null != childId)
                        {
                            CRVTDataManager.GetInstancePtr().GetActDoc().Delete(childId);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Defaults to false, so an element handled by this base class is never treated as hosted.
        /// </summary>
        protected virtual bool IsRVTWallHostValid()
        {
            return false;
        }

        /// <summary>
        /// Both opening categories map to a hole. Doors and windows map to their own types, and any
        /// other category maps to unknown.
        /// </summary>
        protected LBIM.Product.ELBIMComponentType GetLBIMHostObjType()
        {
            int iRVTHostObjType = m_pElement.Category.Id.IntegerValue;
            switch (iRVTHostObjType)
            {
                case (int)BuiltInCategory.OST_ArcWallRectOpening:
                    return LBIM.Product.ELBIMComponentType.LBIM_COMPONENT_ARC_HOLE;
                case (int)BuiltInCategory.OST_SWallRectOpening:
                    return LBIM.Product.ELBIMComponentType.LBIM_COMPONENT_ARC_HOLE;
                case (int)BuiltInCategory.OST_Doors:
                    return LBIM.Product.ELBIMComponentType.LBIM_COMPONENT_ARC_DOOR;
                case (int)BuiltInCategory.OST_Windows:
                    return LBIM.Product.ELBIMComponentType.LBIM_COMPONENT_ARC_WINDOW;
            }
            return LBIM.Product.ELBIMComponentType.LBIM_COMPONENT_UNKNOWN;
        }
        /// <summary>
        /// A single piece is returned directly. With several pieces, a piece whose range contains
        /// dBotElv (tolerance 0.0001) is chosen, and later matches override earlier ones. Example:
        /// with pieces [0,3] and [3,6], dBotElv 3 fits both, so [3,6] wins. With no match, a value
        /// below the lowest bottom takes the bottom piece and a value above the highest top takes
        /// the top piece. A value of 3.5 with pieces [0,3] and [4,6] returns false.
        /// </summary>
        protected bool GetHostWall(double dBotElv,ref sMultiWallInfo pWallInfo)
        {
            if (null == m_listMultiWallInfo)
            {
                return false;
            }
            int iCnt = m_listMultiWallInfo.Count;
            if(iCnt ==0)
            {
                return false;
            }
            if(iCnt ==1) //当前墙主体只有一个
            {
                pWallInfo = m_listMultiWallInfo[0];
                return null != pWallInfo;
            }
            //多墙情况下的挂接过程
            sMultiWallInfo pBotWall = null;
            sMultiWallInfo pTopWall = null;
            for (int idx = 0; idx < iCnt; idx++)
            {
                sMultiWallInfo pMultiInfo = m_listMultiWallInfo[idx];
                if (null == pMultiInfo)
                    continue;
                if (idx == 0)
                {
                    pBotWall = pMultiInfo;
                    pTopWall = pMultiInfo;
                }
                else
                {
                    if (pBotWall.m_dBotElv > pMultiInfo.m_dBotElv)
                        pBotWall = pMultiInfo;
                    if (pTopWall.m_dTopElv < pMultiInfo.m_dTopElv)
                        pTopWall = pMultiInfo;
                }
                if (dBotElv > pMultiInfo.m_dBotElv - 0.0001 && dBotElv < pMultiInfo.m_dTopElv + 0.0001)
                {
                    pWallInfo = pMultiInfo;
                }
            }
            // Because pWallInfo is passed by ref, a non-null value passed in counts as already
            // found and skips this fallback.
            if (null == pWallInfo)
            {
                if (dBotElv < pBotWall.m_dBotElv + 0.0001)
                {
                    pWallInfo = pBotWall;
                }
                else if (dBotElv > pTopWall.m_dTopElv - 0.0001)
                {
                    pWallInfo = pTopWall;
                }
            }
            if (null == pWallInfo)
                return false;
            return true;
        }
    }
}
