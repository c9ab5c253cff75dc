/*
 * A lazily created singleton holds the state that the import mapping checks: native LBIM and zip
 * object pointers, a map from floor IDs to import flags, and a list of component big types with
 * their sub-types and import states. Callers read or replace these through the getters and
 * setters. The CanImport queries turn the stored EIMPORTSTATE values into yes/no answers.
 * Disposing releases the model and zip objects and clears the collections.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using LBIM.Interface;
using LBIM.Product;

using LBNetProxyTrans;
using System.Reflection.Emit;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.UtilityTool
{
	public class stCompType
	{
		/// <summary>
		/// A new entry has empty strings, type -1 and EIS_DONOTIMPORT, so it counts as not imported
		/// until a state is assigned.
		/// </summary>
		public stCompType()
		{
			String strRemark = "";
			m_sTypeName = strRemark;
			m_nCompType = -1;
			m_eImportState = EIMPORTSTATE.EIS_DONOTIMPORT;
			m_sRemark = strRemark;
		}
		public string			m_sTypeName;	// 名称
		public int				m_nCompType;	// 小类型
		public EIMPORTSTATE		m_eImportState;	// 当前状态
		public string			m_sRemark;		// 这个类型构件下有未成功导入的构件
	};
	public class stComponentType : IDisposable
	{
		public stCompType		   m_pstBigType;		// 当前族大类信息
		public List<stCompType>    m_plistXiaoType;		// 当前族子类信息
		/// <summary>
		/// Pairs one big type with its sub-types; CanImportCompType and GetXiaoTypeState search the
		/// sub-types of every entry.
		/// </summary>
		public stComponentType()
		{
			m_pstBigType = new stCompType();
			m_plistXiaoType = new List<stCompType>();
		}
		private void ReleaseManagedResource()
		{
			if (null != m_pstBigType)
			{
				IDisposable pMemRelease = m_pstBigType as IDisposable;
				if (null != pMemRelease)
				{
					pMemRelease.Dispose();
				}
				m_pstBigType = null;
			}
			if (null != m_plistXiaoType)
			{
				m_plistXiaoType.Clear();
				IDisposable pMemRelease = m_plistXiaoType as IDisposable;
				if (null != pMemRelease)
				{
					pMemRelease.Dispose();
				}
				m_plistXiaoType = null;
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
	};


	public partial class CLBIMDataMgr : IDisposable
	{
		#region 私有变量
		private static CLBIMDataMgr m_pLBIMDataMgr = null;
		private unsafe LBIM.Interface.ILBIMProjectObject*	 m_pLBIMProject;	// 读取IFC模型
		private unsafe LBIMEXPIMP.Interface.ILBIMRWProjectObject*		         m_pLBIMDBProObj;   // 读取数据库模型
		private unsafe LBIMEXPIMP.Interface.CLBIMDBManager*  m_pLBIMDBManager;  //LBIM管理对象
		private unsafe ZipInterface.CZipProcessing* m_pZipProcessing;

		private Dictionary<string, bool> m_dicFloorImport;	// 楼层ID是否导入的映射，false：不导入；true：导入；由于要存储从ProjectSummary解析所有楼层，因此这个是分开的
		private string m_strUnZipPath;	// 解压缩的IFCZ文件在x.pal中的路径
		private List<stComponentType> m_listCompTypes;      // 对应【 构件分类】复选框；已经解析得到的构件类型，已经导入，还是未导入

		private void ReleaseManagedResource()
		{
			// Native objects are released first through ReleaseAll; then both collections are
			// cleared and set to null, after which their getters return null.
			ReleaseAll();
			if (null != m_dicFloorImport)
			{
				m_dicFloorImport.Clear();
				IDisposable pMemRelease = m_dicFloorImport as IDisposable;
				if (null != pMemRelease)
				{
					pMemRelease.Dispose();
				}
				m_dicFloorImport = null;
			}
			if (null != m_listCompTypes)
			{
				m_listCompTypes.Clear();
				IDisposable pMemRelease = m_listCompTypes as IDisposable;
				if (null != pMemRelease)
				{
					pMemRelease.Dispose();
				}
				m_listCompTypes = null;
			}
		}

		public static CLBIMDataMgr GetInstance()
		{
			// Created on the first call and reused until ReleaseInstance; the next call after that
			// builds a fresh instance with null pointers and empty collections.
			if (null == m_pLBIMDataMgr)
			{
				m_pLBIMDataMgr = new CLBIMDataMgr();
			}
			return m_pLBIMDataMgr;
		}

		public static void ReleaseInstance()
		{
			if (null != m_pLBIMDataMgr)
			{
				m_pLBIMDataMgr.Dispose();
				m_pLBIMDataMgr = null;
			}
		}

		public void ReleaseAll()
		{
			ReleaseLBIMModel();
			ReleaseZip();
		}

		public unsafe ILBIMProjectObject* GetLBIMProjectObject()
		{
			return m_pLBIMProject;
		}


		// 主要用来记录这个楼层ID是否被导入的
		public Dictionary<string, bool> GetFloorImport()
		{
			return m_dicFloorImport;
		}
		public void SetFloorImport(Dictionary<string, bool> dicFloor)
		{
			if (null != dicFloor)
			{
				// A different dictionary replaces the current one, which is cleared first, so any
				// other holder of it sees it emptied; null or the same dictionary changes nothing.
				if (!ReferenceEquals(m_dicFloorImport, dicFloor))
				{
					m_dicFloorImport.Clear();
				}
				m_dicFloorImport = dicFloor;
			}
		}
		// 对应【导入构件参数】复选框
		public List<stComponentType> GetCompTypes()
		{
			return m_listCompTypes;
		}

		public bool CanImportCompType(ELBIMComponentType eType)
		{
			// The first sub-type whose number equals eType decides the result: true only for
			// EIS_IMPORTED, and false when no sub-type matches.
			foreach (stComponentType pit in m_listCompTypes)
			{
				foreach (stCompType pstType in pit.m_plistXiaoType)
				{
					if (pstType.m_nCompType == (int)eType)
					{
						return EIMPORTSTATE.EIS_IMPORTED == pstType.m_eImportState ? true : false;
					}
				}
			}
			return false;
		}
		public bool CanImportAxisGrids()
		{
			foreach (stComponentType pit in m_listCompTypes)
			{
				// Matches the big type by its name literal, not its type number, so it depends on
				// that exact string being stored.
				if ("轴网" == pit.m_pstBigType.m_sTypeName)
				{
					return EIMPORTSTATE.EIS_IMPORTED == pit.m_pstBigType.m_eImportState ? true : false;
				}
			}
			return false;
		}


		/// <summary>
		/// 构造和初始化应用数据集结构类
		/// </summary>
		#endregion

		private unsafe CLBIMDataMgr()
		{
			// The constructor is private, so instances come only from GetInstance.
			m_pLBIMProject = null;
			m_pLBIMDBProObj = null;
			m_pLBIMDBManager = null;
			m_pZipProcessing = null;
			m_strUnZipPath = "";
			m_dicFloorImport = new Dictionary<string, bool>();
			m_listCompTypes = new List<stComponentType>();
		}

		#region 辅助方法
		/// <summary>
		/// Both lookups return the state as an int and fall back to EIS_DONOTIMPORT when nothing
		/// matches: this one by big-type number, the next by sub-type name.
		/// </summary>
		private int GetBigTypeState(int nBigType) 	// 这个根据id获取
		{
			foreach (stComponentType pit in m_listCompTypes)
			{
				if (pit.m_pstBigType.m_nCompType == nBigType)
				{
					return (int)pit.m_pstBigType.m_eImportState;
				}
			}
			return (int)EIMPORTSTATE.EIS_DONOTIMPORT;
		}
		private int GetXiaoTypeState(string sXiaoType) // 这个根据名字获取
		{
			foreach (stComponentType pit in m_listCompTypes)
			{
				foreach (stCompType pstType in pit.m_plistXiaoType)
				{
					if (pstType.m_sTypeName == sXiaoType)
					{
						return (int)pstType.m_eImportState;
					}
				}
			}
			return (int)EIMPORTSTATE.EIS_DONOTIMPORT;
		}
		#endregion

		#region 内存管理
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool bDisposing)
		{
			// The flag is not checked, so the finalizer path also runs ReleaseAll and clears the
			// collections.
			ReleaseManagedResource();
		}
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		~CLBIMDataMgr()
		{
			Dispose(false);
		}
		#endregion
	}
}
