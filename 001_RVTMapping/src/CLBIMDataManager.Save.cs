using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;
using LBIM.Interface;
using LBIM.Product;
using LBIMEXPIMP.Interface;

namespace RVTMapping
{
    // 数据库：创建、保存、释放；楼层
    public partial class CLBIMDataManager
    {
        /// <summary>
        /// Creates the project that will be saved at strPath and fills in the floors set by SetRVTFloorInfo.
        /// False when no floor was set.
        /// </summary>
        public unsafe bool CreateRENLEVOData(string strPath, string strName)
        {
            ReleaseRENLEVOData();
            if (!InitFloorInfo())
            {
                return false;
            }
            m_pLBIMDBManager = CLBIMDBManager.Create();
            m_pLBIMDBPtr = LBIMKernel.Writer.CreateProject(strPath, strName);
            m_pRENLEVOModelPtr = m_pLBIMDBPtr->GetProjectObject();
            m_strRENLEVODataPath = strPath;
            const double dFeetPerMM = 0.0032808398950131;
            foreach (sFloorInfo pFloor in m_listFloorInfo)
            {
                LBIMKernel.Writer.AddFloor(m_pRENLEVOModelPtr, pFloor.m_sID, pFloor.m_iName, pFloor.m_sID,
                    pFloor.m_dBot / dFeetPerMM, (pFloor.m_dTop - pFloor.m_dBot) / dFeetPerMM);
            }
            return true;
        }

        // 楼层表：楼层号从低到高，每层 (底, 顶)；1层为m_1FloorInfo，其下到室外地坪为基础层
        private bool InitFloorInfo()
        {
            m_listFloorInfo.Clear();
            m_BaseFloorInfo = null;
            m_1FloorInfo = null;
            if (null == m_dictRVTFloor || 0 == m_dictRVTFloor.Count)
            {
                return false;
            }
            List<int> listNumbers = new List<int>(m_dictRVTFloor.Keys);
            listNumbers.Sort();
            foreach (int iNumber in listNumbers)
            {
                sFloorInfo pFloor = new sFloorInfo();
                pFloor.m_sID = iNumber.ToString();
                pFloor.m_iName = iNumber;
                pFloor.m_dBot = m_dictRVTFloor[iNumber].Key;
                pFloor.m_dTop = m_dictRVTFloor[iNumber].Value;
                m_listFloorInfo.Add(pFloor);
            }
            m_1FloorInfo = m_listFloorInfo[0];
            m_BaseFloorInfo = new sFloorInfo();
            m_BaseFloorInfo.m_sID = "0";
            m_BaseFloorInfo.m_iName = 0;
            m_BaseFloorInfo.m_dTop = m_dShiWaiDiPing;
            m_BaseFloorInfo.m_dBot = m_dShiWaiDiPing < m_1FloorInfo.m_dBot ? m_dShiWaiDiPing : m_1FloorInfo.m_dBot;
            return true;
        }

        /// <summary>
        /// A new component of eType in eDomain on the floor, named by the element's unique id (or strGuid), with the
        /// template of its family and type; eType is listed under its big type (code / 100) in the project's types.
        /// </summary>
        public unsafe CLBIMComponentElement* CreateSComponent(ELBIMComponentType eType, ELBIMDomainType eDomain, string strFloorId, Element pElement, string strGuid = null)
        {
            Element pType = pElement.Document.GetElement(pElement.GetTypeId());
            FamilySymbol pSymbol = pType as FamilySymbol;
            string strFamily = null != pSymbol && null != pSymbol.Family ? pSymbol.Family.Name : (null == pElement.Category ? "" : pElement.Category.Name);
            string strType = null == pType ? pElement.Name : pType.Name;
            LBIMKernel.Writer.AddComponentType(m_pRENLEVOModelPtr, (int)eType / 100, strFamily, (int)eType, eType.ToString());
            CLBIMTemplateComponent* pTemplate = LBIMKernel.Writer.GetOrAddTemplate(m_pRENLEVOModelPtr, strFamily, strType);
            return LBIMKernel.Writer.CreateComponent(m_pRENLEVOModelPtr, (int)eType, (int)eDomain, strFloorId, strGuid ?? pElement.UniqueId, pTemplate);
        }

        /// <summary>Writes what has been mapped so far to the file.</summary>
        public unsafe void SaveSComponent()
        {
            if (null != m_pLBIMDBPtr)
            {
                LBIMKernel.Writer.SaveProject(m_pLBIMDBPtr);
            }
        }

        /// <summary>The graph library lives in the components' templates: writes them with the components.</summary>
        public void SaveMepGraphLib()
        {
            SaveSComponent();
        }

        /// <summary>The pipe materials live in the components' parameters: writes them with the components.</summary>
        public void SaveMepMaterial()
        {
            SaveSComponent();
        }

        /// <summary>Saves the project at its path; false when none is open.</summary>
        public unsafe bool SaveRENLEVOData()
        {
            return null != m_pLBIMDBPtr && LBIMKernel.Writer.SaveProject(m_pLBIMDBPtr);
        }

        /// <summary>Releases the project (unsaved changes are dropped) and what was kept for it.</summary>
        protected unsafe void ReleaseRENLEVOData()
        {
            if (null != m_pLBIMDBPtr)
            {
                CLBIMDBManager.ReleaseProject(m_pLBIMDBPtr);
            }
            if (null != m_pLBIMDBManager)
            {
                CLBIMDBManager.Release(m_pLBIMDBManager);
            }
            m_pLBIMDBPtr = null;
            m_pRENLEVOModelPtr = null;
            m_pLBIMDBManager = null;
            m_strRENLEVODataPath = null;
            m_dictValveRelCurveInfo.Clear();
            m_dictSystemNumber.Clear();
            m_dictSteelTComponent.Clear();
        }
    }
}
