/*
 * Maps application project data into the active Revit document during import. RunAppDataMapping
 * gets the Revit and LBIM singletons, calls ImportProjectSummary, and only if that succeeds
 * creates one Revit level with a floor plan view for each floor setting. The floor settings list,
 * set through SetFloor, is the state the later queries read: import flags looked up by original
 * name or floor ID, and the Revit level for a floor or for the floor after it. Two dictionaries
 * and an ordered list map floor numbers to IDs and heights.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;

using AppDataMapToRevit.UtilityTool;
using AppDataMapToRevit.MappingModel;
using LBIM.Product;

namespace AppDataMapToRevit.MappingAppData
{
	public partial class CMappingProjectData : IMappingAppData, IDisposable
	{
		private List<stFloorSetting> m_listFloorInfo;	// 所有被导入和未被导入的楼层（楼层高度、名称、是否导入）
		private Dictionary<double, string> m_mapFloorInfo = new Dictionary<double, string>(); // 楼层映射表(key:楼层数；Value:楼层ID）
		private Dictionary<double, double> m_mapFloorHeight = new Dictionary<double, double>(); // 楼层高度映射(key:楼层数；Value:楼层高度)
		/// <summary>
		/// Holds floor numbers in the order AddFloorHeight first received them, with no sorting;
		/// GetNextFloorName walks this order.
		/// </summary>
		private List<double> m_listFloorsName = new List<double>(); // 所有楼层名称

		public CMappingProjectData()
		{
			m_listFloorInfo = new List<stFloorSetting>();
		}

		private void ReleaseManagedResource()
		{
			if (null != m_mapFloorHeight)
			{
				m_mapFloorHeight.Clear();
			}
			if (null != m_mapFloorInfo)
			{
				m_mapFloorInfo.Clear();
			}
			if (null != m_listFloorInfo)
			{
				m_listFloorInfo.Clear();
				// The list itself is dropped, so after Dispose GetFloor returns null and the floor
				// queries cannot be used.
				m_listFloorInfo = null;
			}
		}

		#region IMappingAppData interface
		public virtual bool RunAppDataMapping(bool bIsExported)
		{
			// Export returns false before any singleton is fetched; false is also the result of
			// every failed step below.
			if (bIsExported)
			{
				return false;	// 导出不需要做任何映射
			}
			CRevitDataMgr pRevitDataMgr = CRevitDataMgr.GetInstance();
			if (null == pRevitDataMgr)
			{
				return false;
			}

			//	1、获取当前项目
			Document pRvtActDoc = pRevitDataMgr.GetDBDocument();
			if (null == pRvtActDoc)
			{
				return false;
			}
			//	2、应用数据集监听
			CLBIMDataMgr pLBIMDataMgr = CLBIMDataMgr.GetInstance();
			if (null == pLBIMDataMgr)
			{
				return false;
			}

			// Floors are imported only when the summary step returned true, so the result is true
			// only if both steps succeed.
			bool bReturn = ImportProjectSummary(pRvtActDoc, pLBIMDataMgr);

			if (bReturn)
				bReturn = bReturn && ImportFloorInformation(pRvtActDoc, pLBIMDataMgr);

			return bReturn;
		}

		// 根据楼层数查找ID
		public string GetFloorIDByName(double nNumOfFloor)
		{
			string strID = "";
			// Returns an empty string for a floor number that was never inserted; keys match only
			// on exact double equality.
			if (m_mapFloorInfo.ContainsKey(nNumOfFloor))
			{
				strID = m_mapFloorInfo[nNumOfFloor];
			}
			return strID;
		}

		// 获取楼层高度
		public double GetFloorsHeight(double nFloor)
		{
			// An unknown floor number gives a height of 0 rather than an error.
			if (m_mapFloorHeight.ContainsKey(nFloor))
				return m_mapFloorHeight[nFloor];
			else
				return 0;
		}

		// 获取下一个楼层的名字
		public double GetNextFloorName(double dCurFloorName)
		{
			// Linear search in m_listFloorsName: with [1, 2, 3], 2 gives 3, while 3 (the last
			// entry) and 5 (absent) are returned unchanged.
			int nIndex = 0;
			int nSize = m_listFloorsName.Count;
			while (nIndex < nSize)
			{
				if (dCurFloorName == m_listFloorsName[nIndex])
				{
					if(nIndex == nSize-1)
					{
						break;
					}
					return m_listFloorsName[nIndex + 1];
				}
				nIndex++;
			}
			return dCurFloorName;
		}
	#endregion

		public virtual unsafe void SetScrollBar(KnSbInterface* knprocess)
		{

		}
		public List<stFloorSetting> GetFloor()
		{
			return m_listFloorInfo;
		}
		public void SetFloor(List<stFloorSetting> listFloor)
		{
			if (null != listFloor)
			{
				// A different list replaces the current one and the current one is cleared first,
				// so any other holder of the old list sees it emptied; null or the same list
				// changes nothing.
				if (!ReferenceEquals(m_listFloorInfo, listFloor))
					m_listFloorInfo.Clear();
				m_listFloorInfo = listFloor;
			}
		}

		public bool CanImportFloor(string sFloorName, int nIndex)
		{
			// nIndex counts from 0 among settings with the same original name: with A(import), B,
			// A(skip), ("A", 1) gives false; an index past the last match also gives false.
			foreach (stFloorSetting pstFlrSet in m_listFloorInfo)
			{
				if (pstFlrSet.m_sOriginalFlrName == sFloorName)
				{
					if (0 == nIndex)
					{
						return pstFlrSet.m_bImport;
					}
					nIndex--;
				}
			}
			return false;
		}
		public bool CanImportFloor(string sFloorName)
		{
			bool bImported = true;
			// True when any setting with this original name has its import flag set, even if other
			// settings with that name do not.
			foreach (stFloorSetting pstFlrSet in m_listFloorInfo)
			{
				if (pstFlrSet.m_sOriginalFlrName == sFloorName && (bImported == pstFlrSet.m_bImport))
				{
					return true;
				}
			}
			return false;
		}
		public bool CanImportFloorID(string sFloorId)
		{
			bool bImported = true;
			foreach (stFloorSetting pstFlrSet in m_listFloorInfo)
			{
				if (pstFlrSet.m_strFloorId == sFloorId && (bImported == pstFlrSet.m_bImport))
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Uses the same occurrence counting as CanImportFloor(name, index); null when that
		/// occurrence does not exist or its m_Level is null.
		/// </summary>
		public Level GetRvtLevelByOriginalName(string sFloorName, int nIndex)
		{
			foreach (stFloorSetting pstFlrSet in m_listFloorInfo)
			{
				if (pstFlrSet.m_sOriginalFlrName == sFloorName)
				{
					if (0 == nIndex)
					{
						return pstFlrSet.m_Level;
					}
					nIndex--;
				}
			}
			return null;
		}
		public Level GetRvtTopLevel(string sFloorName)
		{
			bool bFindFloor = false;
			// Returns the level of the setting directly after the first one with this name, so it
			// depends on list order; null when the name is absent or is the last entry.
			foreach (stFloorSetting pstFlrSet in m_listFloorInfo)
			{
				if (bFindFloor)
				{
					return pstFlrSet.m_Level;
				}
				if(pstFlrSet.m_sOriginalFlrName == sFloorName)
				{
					bFindFloor = true;
				}
			}
			return null;
		}

		private bool ImportFloorInformation(Document pRvtActDoc, CLBIMDataMgr pLBIMDataMgr)
		{
			CRevitDataMgr pRevitDataMgr = CRevitDataMgr.GetInstance();
			pRevitDataMgr.changeTo3DView();	// 调整为3D视图，不然导入的RVT族模型难以显示
			pRevitDataMgr.DeleteRevitType(pRvtActDoc, typeof(Level));	
			using (FilteredElementCollector pFilteredElementCollector = new FilteredElementCollector(pRvtActDoc))
			{
				// 寻找楼层视图类型族类型
				Autodesk.Revit.DB.ViewFamilyType pViewFloorPlanType = null;
				using (IEnumerator<Autodesk.Revit.DB.Element> pElementIter = pFilteredElementCollector.OfClass(typeof(Autodesk.Revit.DB.ViewFamilyType)).ToElements().GetEnumerator())
				{
					// 这里直接写foreach会报错：集合已修改。不允许执行操作
					while (pElementIter.MoveNext())
					{
						ViewFamilyType pViewType = pElementIter.Current as ViewFamilyType;
						// Only the first FloorPlan view family type is kept; if none exists the
						// variable stays null and CreatLevel returns false for every floor, so no
						// levels are created while this method still returns true.
						if (null != pViewType && ViewFamily.FloorPlan == pViewType.ViewFamily)
						{
							pViewFloorPlanType = pViewType;	
							break;
						}
					}
				}

				// 创建楼层
				foreach (stFloorSetting pstFlrSet in m_listFloorInfo)
				{
					CreatLevel(pViewFloorPlanType, pstFlrSet);
				}	
			}
			return true;
		}

		/// <summary>
		/// 创建Level
		/// </summary>
		/// <param name="pCreateViewType">视图族类型指针</param>
		/// <param name="pstFlrSet">楼层设置数据</param>
		/// <returns></returns>
		private bool CreatLevel(Autodesk.Revit.DB.ViewFamilyType pCreateViewType, stFloorSetting pstFlrSet)
		{
			Transaction pRvtTrans = null;
			// Returns false only when the floor plan type or the active document is missing; a
			// failure inside the transaction is rolled back and the method still returns true.
			if (null == pCreateViewType)
			{
				return false;
			}
			Document activeDocument = CRevitDataMgr.GetInstance().GetDBDocument();
			if (null == activeDocument)
			{
				return false;
			}
			
			// Revit accepts model changes only inside a started transaction; each floor has its
			// own, so one failing floor does not undo the others.
			using (Transaction pRvtTransaction = new Transaction(activeDocument, "ProjectInfo"))
			{
				pRvtTrans = pRvtTransaction;
				pRvtTrans.Start();
				// The bottom elevation is multiplied by 0.0032808398950131 before Level.Create;
				// for example 3000 becomes about 9.84.
				try
				{
					// 创建标高
					Level pCreateLevel = Level.Create(activeDocument, pstFlrSet.m_dBottomElevation
												* 0.0032808398950131);
					var newViewPlan = ViewPlan.Create(activeDocument, pCreateViewType.Id, pCreateLevel.Id);
					// 设置视图范围
					var viewRange = newViewPlan.GetViewRange();
					// All three offsets are 0 relative to the new level, so the cut plane, bottom
					// clip and view depth sit at the level's elevation.
					viewRange.SetOffset(PlanViewPlane.CutPlane, 0);
					viewRange.SetOffset(PlanViewPlane.BottomClipPlane, 0);
					viewRange.SetOffset(PlanViewPlane.ViewDepthPlane, 0);
					newViewPlan.SetViewRange(viewRange);

					// 修改标高名称
					pCreateLevel.Name = pstFlrSet.m_strFlrName + "(" + pstFlrSet.m_strPropertyOfFloor + ")";	// 标高 = 转换名字 + 原始名字
					// m_Level is the field that GetRvtLevelByOriginalName and GetRvtTopLevel read;
					// on failure it is reset to null.
					pstFlrSet.m_Level = pCreateLevel;
					pRvtTrans.Commit();
				}
				catch(Exception)
				{
					pRvtTrans.RollBack();
					pstFlrSet.m_Level = null;
				}
			}
			return true;
		}
		private bool InsertFloorInfo(double nNumOfFloor, string strFloorName)
		{
			// The first ID stored for a floor number is kept; a duplicate is ignored and reported
			// by the false result.
			if (!m_mapFloorInfo.ContainsKey(nNumOfFloor))
			{
				//插入数据
				m_mapFloorInfo[nNumOfFloor] = strFloorName;
				return true;
			}
			return false;
		}

		private void AddFloorHeight(double nFloor, double dFloorHeight)
		{
			// The height map and the ordered list are updated under the same key check, so a
			// repeated floor number adds nothing to either.
			if (!m_mapFloorHeight.ContainsKey(nFloor))
			{
				m_mapFloorHeight.Add(nFloor, dFloorHeight);
				m_listFloorsName.Add(nFloor);
			}
		}
		protected virtual void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				ReleaseManagedResource();
			}
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
