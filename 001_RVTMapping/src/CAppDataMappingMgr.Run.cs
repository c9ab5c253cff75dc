using System.Collections.Generic;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RVTMapping
{
    public partial class CAppDataMappingMgr
    {
        /// <summary>
        /// Reads the model and the data tables, creates the project at strRENLEVOPath with the floors set before,
        /// runs every pass and saves the file. False when the model, the tables or the file cannot be had.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool RunAppDataMapping(UIApplication pRvtApp, string strRENLEVOPath)
        {
            CRVTDataManager pRVTDataMgr = CRVTDataManager.GetInstancePtr();
            if (!pRVTDataMgr.InitRVTModelData(pRvtApp) || !pRVTDataMgr.InitLoadXMLData())
            {
                return false;
            }
            CLBIMDataManager pLBIMDataMgr = CLBIMDataManager.GetInstancePtr();
            if (!pLBIMDataMgr.CreateRENLEVOData(strRENLEVOPath, pRVTDataMgr.GetActDoc().Title))
            {
                return false;
            }
            MappingRVTGrid();
            MappingRVTColumn();
            MappingRVTBeam();
            MappingRVTSlab();
            MappingRVTWall();
            MappingRVTFoundation();
            MappingRVTRoof();
            MappingRVTRail();
            MappingRVTArchitecture();
            MappingRVTRebar();
            MappingRVTDuct();
            MappingRVTPipe();
            MappingRVTCableTray();
            MappingRVTConduit();
            MappingRVTWire();
            MappingRVTMEP();
            return pLBIMDataMgr.SaveRENLEVOData();
        }

        /// <summary>
        /// Runs the mapper on each element of the category that the selection keeps, saving the components
        /// every GetSaveNumber() elements, then ends the category.
        /// </summary>
        private void MappingCompData(CMappingRVTElement pMappingRVTElement, BuiltInCategory eCategory)
        {
            ICollection<ElementId> listSel = CRVTDataManager.GetInstancePtr().GetSelectedElementId();
            int iCount = 0;
            using (FilteredElementCollector collector = new FilteredElementCollector(CRVTDataManager.GetInstancePtr().GetActDoc()))
            {
                foreach (Element pElement in collector.OfCategory(eCategory).WhereElementIsNotElementType().ToElements())
                {
                    if (null != listSel && 0 != listSel.Count && !listSel.Contains(pElement.Id))
                    {
                        continue;
                    }
                    pMappingRVTElement.RunMappingRVTElement(pElement);
                    if (++iCount % pMappingRVTElement.GetSaveNumber() == 0)
                    {
                        CLBIMDataManager.GetInstancePtr().SaveSComponent();
                    }
                }
            }
            pMappingRVTElement.EndMappingRVTElement();
        }

        /// <summary>
        /// Rebar goes with its host: each rebar set (Rebar, RebarInSystem) whose host element has been written is
        /// mapped into the host's component, with the bottom of the host's floor.
        /// </summary>
        private unsafe void MappingRVTRebar()
        {
            CMappingRVTSteel pMappingRVTSteel = new CMappingRVTSteel();
            Document pDoc = CRVTDataManager.GetInstancePtr().GetActDoc();
            CLBIMDataManager pLBIMDataMgr = CLBIMDataManager.GetInstancePtr();
            using (FilteredElementCollector collector = new FilteredElementCollector(pDoc))
            {
                foreach (Element pElement in collector.OfCategory(BuiltInCategory.OST_Rebar).WhereElementIsNotElementType().ToElements())
                {
                    Autodesk.Revit.DB.Structure.Rebar pRebar = pElement as Autodesk.Revit.DB.Structure.Rebar;
                    Autodesk.Revit.DB.Structure.RebarInSystem pRebarSys = pElement as Autodesk.Revit.DB.Structure.RebarInSystem;
                    Element pHost = pDoc.GetElement(null != pRebar ? pRebar.GetHostId() : null != pRebarSys ? pRebarSys.GetHostId() : ElementId.InvalidElementId);
                    LBIM.Product.CLBIMComponentElement* pHostSComp = null == pHost ? null : LBIMKernel.Writer.FindComponent(pLBIMDataMgr.GetRENLEVOModelPtr(), pHost.UniqueId);
                    sFloorInfo pFloor = null;
                    if (null == pHostSComp || !pLBIMDataMgr.GetFloorById(LBIMKernel.Writer.GetFloorId(pHostSComp), ref pFloor))
                    {
                        continue;
                    }
                    pMappingRVTSteel.SetHostSComponent(pHostSComp);
                    pMappingRVTSteel.SetBotFloorElevation(pFloor.m_dBot);
                    pMappingRVTSteel.RunMappingRVTElement(pElement);
                }
            }
            pMappingRVTSteel.EndMappingRVTElement();
            pMappingRVTSteel.FreeMappingRVTElement();
            pMappingRVTSteel.Dispose();
        }

        /// <summary>Frees both data managers (the project is released unsaved if still open) and the progress bar.</summary>
        private unsafe void ReleaseManager()
        {
            CRVTDataManager.ReleaseInstance();
            CLBIMDataManager.ReleaseInstance();
            if (null != Module1.g_pProgressBar)
            {
                Module1.delete(Module1.g_pProgressBar, 16ul);
                Module1.g_pProgressBar = null;
            }
        }
    }
}
