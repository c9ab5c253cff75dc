using System.Collections.Generic;
using LBIM.Interface;
using LBIMEXPIMP.Interface;

namespace AppDataMapToRevit.UtilityTool
{
	public partial class CLBIMDataMgr
	{
		/// <summary>
		/// Opens the LBIM file through the kernel and reads its component types (all ticked for import) and its
		/// floors (all imported). False when the file cannot be read.
		/// </summary>
		public unsafe bool OpenLBIMFile(string strFilePath)
		{
			ReleaseAll();
			m_pLBIMDBManager = CLBIMDBManager.Create();
			m_pLBIMDBProObj = m_pLBIMDBManager->OpenProject(strFilePath);
			if (null == m_pLBIMDBProObj)
			{
				return false;
			}
			m_pLBIMProject = m_pLBIMDBProObj->GetProjectObject();

			m_listCompTypes.Clear();
			foreach (LBIMKernel.LbimComponentType pBigType in m_pLBIMProject->Model.ComponentTypes)
			{
				stComponentType pCompType = new stComponentType();
				pCompType.m_pstBigType.m_sTypeName = pBigType.Name;
				pCompType.m_pstBigType.m_nCompType = pBigType.Code;
				pCompType.m_pstBigType.m_eImportState = EIMPORTSTATE.EIS_IMPORTED;
				foreach (LBIMKernel.LbimComponentType pXiaoType in pBigType.SubTypes)
				{
					stCompType pstType = new stCompType();
					pstType.m_sTypeName = pXiaoType.Name;
					pstType.m_nCompType = pXiaoType.Code;
					pstType.m_eImportState = EIMPORTSTATE.EIS_IMPORTED;
					pCompType.m_plistXiaoType.Add(pstType);
				}
				m_listCompTypes.Add(pCompType);
			}

			m_dicFloorImport.Clear();
			foreach (LBIMKernel.LbimFloor pFloor in m_pLBIMProject->Model.Floors)
			{
				m_dicFloorImport[pFloor.Id] = true;
			}
			return true;
		}

		public unsafe void ReleaseLBIMModel()
		{
			if (null != m_pLBIMDBProObj)
			{
				CLBIMDBManager.ReleaseProject(m_pLBIMDBProObj);
			}
			if (null != m_pLBIMDBManager)
			{
				CLBIMDBManager.Release(m_pLBIMDBManager);
			}
			m_pLBIMProject = null;
			m_pLBIMDBProObj = null;
			m_pLBIMDBManager = null;
		}

		// The stand-in file is read directly, so no package was unzipped.
		public unsafe void ReleaseZip()
		{
			m_pZipProcessing = null;
			m_strUnZipPath = "";
		}
	}
}
