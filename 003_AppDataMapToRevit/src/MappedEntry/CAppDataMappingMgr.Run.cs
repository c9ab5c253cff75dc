/*
 * Imports an LBIM file into the Revit document. InitData must run first: it opens the file through
 * the CLBIMDataMgr singleton, builds floor data, and sets up Revit. RunAppDataMapping then reads
 * those singletons: project summary and grids, then per ticked floor one transaction in which each
 * component of a ticked type goes through its handler. Per-floor state (levels, floor, counters)
 * and the collected copy elements live in fields, so runs are not reentrant. The two Modify
 * methods cut the slab openings and pits recorded by the slab and hole handlers.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using AppDataMapToRevit.MappingAppData;
using AppDataMapToRevit.UtilityTool;
using LBIM.Interface;
using LBIM.Product;

namespace AppDataMapToRevit.MappedEntry
{
    public partial class CAppDataMappingMgr
    {
        /// <summary>
        /// Opens the LBIM file and reads its floors and component types; sets up the Revit side (document,
        /// add-in folder, materials). False when the file cannot be read.
        /// </summary>
        public virtual bool InitData(UIApplication pRvtUIApp, string strLBIMFilePath)
        {
            // The path and a fresh copy list are set before opening, so they change even when the
            // open fails.
            m_strLBIMDBFileName = strLBIMFilePath;
            m_listCopyElements = new List<ElementId>();
            CLBIMDataMgr pLBIMDataMgr = CLBIMDataMgr.GetInstance();
            if (!pLBIMDataMgr.OpenLBIMFile(strLBIMFilePath))
            {
                return false;
            }
            // The floor list that GetFloor returns comes from here, so it requires a successfully
            // opened file.
            CMappingDataFactory.GetInstancePtr().GetMappingProjectData().InitFloorData(pLBIMDataMgr);
            return CRevitDataMgr.GetInstance().OnInitializeRevitData(pRvtUIApp);
        }

        /// <summary>
        /// Project summary and levels, grids (when 轴网 is ticked), then floor by floor each component of a
        /// ticked type through its handler, then the post-processing and the clean-up.
        /// </summary>
        public virtual unsafe bool RunAppDataMapping(bool bIsExported)
        {
            // True returns false at once and touches nothing; only the import direction is
            // handled.
            if (bIsExported)
            {
                return false;
            }
            CMappingDataFactory pFactory = CMappingDataFactory.GetInstancePtr();
            CMappingProjectData pProjectData = pFactory.GetMappingProjectData();
            CLBIMDataMgr pLBIMDataMgr = CLBIMDataMgr.GetInstance();
            ILBIMProjectObject* pProject = pLBIMDataMgr.GetLBIMProjectObject();
            // A missing project or a failed summary/level mapping still runs the clean-up before
            // returning false.
            if (null == pProject || !pProjectData.RunAppDataMapping(false))
            {
                ClearupRelatedData();
                return false;
            }
            if (pLBIMDataMgr.CanImportAxisGrids())
            {
                pFactory.GetMappingGridData().RunAppDataMapping(false);
            }

            // m_iImprotFloors counts committed floors; m_nIndexCurFloor counts the components
            // handled on the current floor.
            m_nAllCount = 0;
            m_iImprotFloors = 0;
            foreach (stFloorSetting pstFlrSet in pProjectData.GetFloor())
            {
                // A floor is skipped when it is not ticked or has no Revit level.
                if (!pProjectData.CanImportFloorID(pstFlrSet.m_strFloorId) || null == pstFlrSet.m_Level)
                {
                    continue;
                }
                m_pBotLevel = pstFlrSet.m_Level;
                // The bottom level comes from the floor setting; the top level is looked up by the
                // floor's original name.
                m_pTopLevel = pProjectData.GetRvtTopLevel(pstFlrSet.m_sOriginalFlrName);
                m_pFloor = pProject->GetFloor(pstFlrSet.m_strFloorId);
                CRevitDataMgr.GetInstance().InsertRvtLevelInfo(pstFlrSet.m_strFloorId, m_pBotLevel);
                m_nIndexCurFloor = 0;
                SetCopyElementsState(false);

                // One transaction per floor wraps all its components and is committed after the
                // loop.
                StartTransaction();
                foreach (IntPtr pHandle in pProject->GetComponentsOnFloor(pstFlrSet.m_strFloorId))
                {
                    CLBIMComponentElement* pComponent = (CLBIMComponentElement*)pHandle;
                    int nType = pComponent->Data.Code;
                    if (!pLBIMDataMgr.CanImportCompType((ELBIMComponentType)nType))
                    {
                        continue;
                    }
                    CMappingComponentData pHandler = pFactory.GetMappingComponentClass(nType);
                    if (null == pHandler)
                    {
                        continue;
                    }
                    // The levels, owner, progress bar, copy flag, component and log are set before
                    // every run, so nothing carries over from the previous component.
                    pHandler.SetCurLevel(m_pBotLevel, m_pTopLevel);
                    pHandler.SetInterface(this);
                    pHandler.SetScrollBar(m_pknprocess);
                    pHandler.SetStateCopeElements(m_bNeedCopy);
                    pHandler.SetCurComponent(pComponent, pProject->GetTemplate(pComponent));
                    pHandler.ClearLogMsg();
                    pHandler.beginTrans();
                    // A throwing handler is logged with the component's guid and mapping
                    // continues; endTrans still runs afterwards.
                    try
                    {
                        pHandler.RunAppDataMapping(false);
                    }
                    catch (Exception e)
                    {
                        DataMappedLog.GetInstance().LogMessage(pComponent->Data.Guid + ": " + e.Message);
                    }
                    pHandler.endTrans();
                    if (!string.IsNullOrEmpty(pHandler.GetLogMsg()))
                    {
                        DataMappedLog.GetInstance().LogMessage(pComponent->Data.Guid + ": " + pHandler.GetLogMsg());
                    }
                    List<ElementId> listCopy = null;
                    // Copied elements accumulate across all floors in m_listCopyElements.
                    pHandler.GetCopyElements(ref listCopy);
                    if (null != listCopy)
                    {
                        m_listCopyElements.AddRange(listCopy);
                    }
                    // Counts failed components too, since it is incremented after the try block.
                    m_nIndexCurFloor++;
                }
                CommitTransaction();
                m_iImprotFloors++;
                EndLevel();
            }

            // Post-processing and clean-up run once, after every floor is committed.
            ModefyInstance();
            ClearupRelatedData();
            return true;
        }

        // 楼板开洞：each recorded slab opening is cut into its host slab.
        private void ModifySlabOpeneingInstance()
        {
            Document pDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            List<stSlabOpeningInfo> listOpeningInfo = new List<stSlabOpeningInfo>();
            CMappingComponentSlab.GetInstance().GetSlabOpeningInfo(ref listOpeningInfo);
            // Guards against the handler returning no list through the ref argument.
            if (null == listOpeningInfo)
            {
                return;
            }
            foreach (stSlabOpeningInfo pInfo in listOpeningInfo)
            {
                // Records missing a host or a profile are skipped; true asks Revit for an opening
                // perpendicular to the host face.
                if (null != pInfo.m_eleHost && null != pInfo.m_curveArrProfile)
                {
                    pDocument.Create.NewOpening(pInfo.m_eleHost, pInfo.m_curveArrProfile, true);
                }
            }
        }

        // 井坑：each recorded pit is cut into the 满堂基 slabs it belongs to.
        private void ModifyJinKengInstance()
        {
            Document pDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            List<stJinKengInfo> listJKengInfo = new List<stJinKengInfo>();
            CMappingComponentHole.GetInstance().GetSlabJinKengInfo(ref listJKengInfo);
            if (null == listJKengInfo)
            {
                return;
            }
            foreach (stJinKengInfo pInfo in listJKengInfo)
            {
                foreach (string strGuid in pInfo.m_listMJGuid)
                {
                    // One pit may cut several slabs; guids that resolve to no slab are skipped.
                    Element pHost = CMappingComponentSlab.GetInstance().GetManTangJiByGuid(strGuid);
                    if (null != pHost && null != pInfo.m_curveArrProfile)
                    {
                        pDocument.Create.NewOpening(pHost, pInfo.m_curveArrProfile, true);
                    }
                }
            }
        }
    }
}
