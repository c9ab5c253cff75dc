using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AppDataMapToRevit.UtilityTool;
using LBIM.Interface;

namespace AppDataMapToRevit.MappingAppData
{
	public partial class CMappingProjectData
	{
		/// <summary>
		/// Fills the floor list from the opened LBIM model, lowest floor first, every floor marked for import.
		/// </summary>
		public unsafe bool InitFloorData(CLBIMDataMgr pLBIMDataMgr)
		{
			ILBIMProjectObject* pProject = pLBIMDataMgr.GetLBIMProjectObject();
			if (null == pProject)
			{
				return false;
			}
			m_listFloorInfo.Clear();
			foreach (LBIMKernel.LbimFloor pFloor in pProject->Model.Floors.OrderBy(f => f.Bottom))
			{
				stFloorSetting pstFlrSet = new stFloorSetting();
				pstFlrSet.m_strFloorId = pFloor.Id;
				pstFlrSet.m_strFlrName = pFloor.Name;
				pstFlrSet.m_sOriginalFlrName = pFloor.OriginalName;
				pstFlrSet.m_strPropertyOfFloor = pFloor.Property;
				pstFlrSet.m_dBottomElevation = pFloor.Bottom;
				pstFlrSet.m_dHeight = pFloor.Height;
				pstFlrSet.m_bImport = pLBIMDataMgr.GetFloorImport()[pFloor.Id];
				m_listFloorInfo.Add(pstFlrSet);
			}
			return true;
		}

		/// <summary>
		/// The project's name, and the floor number → floor ID and floor number → height tables.
		/// </summary>
		private unsafe bool ImportProjectSummary(Document pRvtActDoc, CLBIMDataMgr pLBIMDataMgr)
		{
			ILBIMProjectObject* pProject = pLBIMDataMgr.GetLBIMProjectObject();
			if (null == pProject)
			{
				return false;
			}
			using (Transaction pRvtTrans = new Transaction(pRvtActDoc, "ProjectSummary"))
			{
				pRvtTrans.Start();
				pRvtActDoc.ProjectInformation.Name = pProject->Model.Project.Name;
				pRvtTrans.Commit();
			}
			foreach (LBIMKernel.LbimFloor pFloor in pProject->Model.Floors.OrderBy(f => f.Number))
			{
				InsertFloorInfo(pFloor.Number, pFloor.Id);
				AddFloorHeight(pFloor.Number, pFloor.Height);
			}
			return true;
		}
	}
}
