/*
 * Holds a single shared factory that owns the project data and grid objects and a table from
 * integer component type codes to handler objects, one handler class per kind of component.
 * GetInstancePtr creates it on first use; the private constructor runs InitData, which creates the
 * project and grid objects and fills the table from each handler class's GetInstance. Callers then
 * fetch the project data, the grid data, or a handler by type code. ReleaseInstance disposes the
 * project and grid data, empties the table, releases the handler singletons and clears the static
 * reference, so the next GetInstancePtr rebuilds everything from scratch.
 */
using System;
using System.Collections.Generic;
using LBNetProxyServerForTrans;

namespace AppDataMapToRevit.MappingAppData
{
	public class CMappingDataFactory : IDisposable
	{
		//导出与导入共用
		private CMappingProjectData  m_MappingProjectData;
		/// <summary>
		/// Grid object created in InitData and disposed in Disposing only when CMappingGrids can be
		/// cast to IDisposable.
		/// </summary>
		private CMappingGrids m_MappingGrids;
		//导出部分，使用工厂模式是为了统一各种配件导出数据
		private readonly Dictionary<int,CMappingComponentData> m_mapMappingComponentData = new Dictionary<int, CMappingComponentData>();
	
		//复制构造
		private CMappingDataFactory(ref CMappingDataFactory other)
		{
			// Only clears the caller's reference through ref; the fields of the new instance keep
			// their declaration defaults and InitData is not run.
			other = null;
		}
		/// <summary>
		/// 默认构造
		/// </summary>
		private CMappingDataFactory()
		{
			// Fields start as null here and are set only by InitData, so the getters return null
			// until that call has finished.
			this.m_MappingProjectData = null;
			this.m_MappingGrids = null;		
			this.m_mapMappingComponentData.Clear();
			// Must run last in the constructor, because it is the only place that creates the
			// project and grid objects and fills the code table.
			InitData();
		}
		/// <summary>
		/// Dispose(bool) ignores its flag, so a finalizer run performs the same cleanup as an
		/// explicit Dispose call.
		/// </summary>
		~CMappingDataFactory() { Dispose(false); }
		/// <summary>
		/// 初始化数据
		/// </summary>
		private void InitData()
		{
			// Fresh project and grid objects are created for each factory instance, so data from a
			// released factory is not carried over.
			this.m_MappingProjectData = new CMappingProjectData();
			this.m_MappingGrids = new CMappingGrids();

			// Plain indexer assignment, not Add: a repeated key overwrites the earlier entry
			// instead of throwing.
			this.m_mapMappingComponentData[7] = CMappingComponentPile.GetInstance();

			// Groups of codes map to one handler class; the grouping below follows the numeric
			// ranges only loosely, so check each key, not its block, to see which class handles
			// it.
			this.m_mapMappingComponentData[700] = CMappingComponentColumn.GetInstance();
			this.m_mapMappingComponentData[701] = CMappingComponentColumn.GetInstance();
			this.m_mapMappingComponentData[702] = CMappingComponentColumn.GetInstance();
			this.m_mapMappingComponentData[704] = CMappingComponentColumn.GetInstance();
			this.m_mapMappingComponentData[710] = CMappingComponentColumn.GetInstance();
			this.m_mapMappingComponentData[707] = CMappingComponentColumn.GetInstance();
			this.m_mapMappingComponentData[708] = CMappingComponentColumn.GetInstance();

			this.m_mapMappingComponentData[900] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[901] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[902] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[904] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[905] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[906] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[908] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[909] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[910] = CMappingComponentBeam.GetInstance();

			this.m_mapMappingComponentData[400] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[401] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[402] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[913] = CMappingComponentBeam.GetInstance();

			this.m_mapMappingComponentData[300] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[301] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[302] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[303] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[304] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[305] = CMappingComponentBeam.GetInstance();

			this.m_mapMappingComponentData[800] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[801] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[802] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[803] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[806] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[807] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[809] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[810] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[812] = CMappingComponentWall.GetInstance();
			this.m_mapMappingComponentData[814] = CMappingComponentWall.GetInstance();

			this.m_mapMappingComponentData[1800] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1801] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1802] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1803] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1804] = CMappingComponentOpening.GetInstance();
			// Key 1805 is assigned again further down with CMappingComponentGeometry, and that
			// later assignment is the one lookups see.
			this.m_mapMappingComponentData[1805] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1806] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1807] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1808] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1809] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1810] = CMappingComponentOpening.GetInstance();
			this.m_mapMappingComponentData[1811] = CMappingComponentOpening.GetInstance();

			this.m_mapMappingComponentData[100] = CMappingComponentSlab.GetInstance();
			this.m_mapMappingComponentData[1000] = CMappingComponentSlab.GetInstance();
			this.m_mapMappingComponentData[1006] = CMappingComponentSlab.GetInstance();
			this.m_mapMappingComponentData[1003] = CMappingComponentSlab.GetInstance();

			this.m_mapMappingComponentData[306] = CMappingComponentHole.GetInstance();

			this.m_mapMappingComponentData[200] = CMappingComponentFoundation.GetInstance();
			this.m_mapMappingComponentData[203] = CMappingComponentFoundation.GetInstance();

			this.m_mapMappingComponentData[2806] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2807] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2808] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2809] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2810] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2811] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2812] = CMappingComponentMEPCurve.GetInstance();

			this.m_mapMappingComponentData[2600] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2601] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2602] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2603] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2604] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2605] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2606] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2607] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2608] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2609] = CMappingComponentMEPCurve.GetInstance();

			this.m_mapMappingComponentData[2825] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2826] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2827] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2828] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2829] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2830] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2831] = CMappingComponentMEPCurve.GetInstance();

			this.m_mapMappingComponentData[2719] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2721] = CMappingComponentMEPCurve.GetInstance();
			this.m_mapMappingComponentData[2714] = CMappingComponentMEPCurve.GetInstance();

			this.m_mapMappingComponentData[2900] = CMappingComponentMEPBlock.GetInstance();
			this.m_mapMappingComponentData[2901] = CMappingComponentMEPBlock.GetInstance();

			this.m_mapMappingComponentData[3100] = CMappingComponentFitting.GetInstance();
			this.m_mapMappingComponentData[3101] = CMappingComponentFitting.GetInstance();
			this.m_mapMappingComponentData[3102] = CMappingComponentFitting.GetInstance();
			this.m_mapMappingComponentData[3103] = CMappingComponentFitting.GetInstance();
			this.m_mapMappingComponentData[3104] = CMappingComponentFitting.GetInstance();

			this.m_mapMappingComponentData[2700] = CMappingComponentMEPBlock.GetInstance();
	
			// Codes in this range are split across Beam, YTYP, Railing and Ramp handlers, so
			// neighbouring codes can resolve to different classes.
			this.m_mapMappingComponentData[1205] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[1200] = CMappingComponentYTYP.GetInstance();
			this.m_mapMappingComponentData[1201] = CMappingComponentYTYP.GetInstance();

			this.m_mapMappingComponentData[1601] = CMappingComponentRailing.GetInstance();
			this.m_mapMappingComponentData[1214] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[1213] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[1203] = CMappingComponentRamp.GetInstance();
			this.m_mapMappingComponentData[1209] = CMappingComponentBeam.GetInstance();
			this.m_mapMappingComponentData[1204] = CMappingComponentBeam.GetInstance();
			
			this.m_mapMappingComponentData[309] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[307] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[308] = CMappingComponentGeometry.GetInstance();

			this.m_mapMappingComponentData[5] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[602] = CMappingComponentGeometry.GetInstance();

			this.m_mapMappingComponentData[1004] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[1100] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[1101] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[1102] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[1103] = CMappingComponentGeometry.GetInstance();

			// Overwrites the Opening handler stored for 1805 earlier;
			// GetMappingComponentClass(1805) returns the Geometry handler.
			this.m_mapMappingComponentData[1805] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[1202] = CMappingComponentGeometry.GetInstance();

			this.m_mapMappingComponentData[3200] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3201] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3202] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3203] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3204] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3205] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3206] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3207] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3208] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3209] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3210] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3211] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3212] = CMappingComponentGeometry.GetInstance();
			this.m_mapMappingComponentData[3213] = CMappingComponentGeometry.GetInstance();
		}

		/// <summary>
		/// 释放管理的对象
		/// </summary>
		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			// Both the explicit and the finalizer paths end up here with no check on disposing and
			// no guard against running twice.
			Disposing();
		}

		private void Disposing()
		{
			// Project data is always disposed when present, because CMappingProjectData exposes
			// Dispose directly.
			if (null != m_MappingProjectData)
			{
				m_MappingProjectData.Dispose();
			}
			if (null != this.m_MappingGrids)
			{
				// The as-cast yields null unless CMappingGrids implements IDisposable, in which
				// case the grid object is left for the garbage collector.
				IDisposable obj = m_MappingGrids as IDisposable;
				if (null != obj)
				{
					obj.Dispose();
				}
			}

			// The table is emptied before the handler classes release their instances, so the
			// factory holds no reference to a released handler.
			this.m_mapMappingComponentData.Clear();
			// Releases the shared instances for eleven handler classes by their static
			// ReleaseInstance, so the next InitData obtains them again through GetInstance.
			CMappingComponentPile.ReleaseInstance();
			CMappingComponentColumn.ReleaseInstance();
			CMappingComponentBeam.ReleaseInstance();
			CMappingComponentWall.ReleaseInstance();
			CMappingComponentOpening.ReleaseInstance();
			CMappingComponentSlab.ReleaseInstance();
			CMappingComponentHole.ReleaseInstance();
			CMappingComponentFoundation.ReleaseInstance();
			CMappingComponentMEPCurve.ReleaseInstance();
			CMappingComponentMEPBlock.ReleaseInstance();
			CMappingComponentFitting.ReleaseInstance();
		}

		public void Dispose()
		{
			Dispose(true);
			// Stops the finalizer from running Disposing a second time after an explicit Dispose.
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// 获取对象实例
		/// </summary>
		/// <returns></returns>
		public static CMappingDataFactory GetInstancePtr()
		{
			// Lazy creation: the first call builds the factory and runs InitData; later calls
			// return the same object until ReleaseInstance sets the field back to null.
			if (null == m_pMappingDataFactory)
			{
				m_pMappingDataFactory = new CMappingDataFactory();
			}
			return m_pMappingDataFactory;
		}
		/// <summary>
		/// 释放对象实例
		/// </summary>
		public static void ReleaseInstance()
		{
			if (m_pMappingDataFactory != null)
			{
				// The cast always succeeds because the class implements IDisposable, so Dispose
				// runs whenever an instance exists.
				IDisposable obj = m_pMappingDataFactory as IDisposable;
				if (null != obj)
				{
					obj.Dispose();
				}
				// Cleared after disposal so the next GetInstancePtr builds a new factory instead
				// of handing out the disposed one.
				m_pMappingDataFactory = null;
			}
		}

		/// <summary>
		/// 获取工程信息
		/// </summary>
		/// <returns></returns>
		public CMappingProjectData GetMappingProjectData()
		{
			// Returns the shared object itself, not a copy, so changes made by the caller are seen
			// by every later caller.
			return m_MappingProjectData;
		}

		/// <summary>
		/// 获取轴网
		/// </summary>
		/// <returns></returns>
		public CMappingGrids GetMappingGridData()
		{
			return m_MappingGrids;
		}

		/// <summary>
		/// 获取对应类型的构件导出数据
		/// </summary>
		/// <param name="nComponentType"></param>
		/// <returns></returns>
		public CMappingComponentData GetMappingComponentClass(int nComponentType)
		{
			// Example: code 701 returns the Column handler, 1805 returns the Geometry handler, and
			// an unregistered code such as 3 takes the else branch.
			if (this.m_mapMappingComponentData.ContainsKey(nComponentType))
			{
				return this.m_mapMappingComponentData[nComponentType];
			}
			else
			{
				// Callers must check for null, since any code not added in InitData lands here.
				return null;
			}
		}

		/// <summary>
		/// Static slot behind GetInstancePtr and ReleaseInstance; null means no factory is
		/// currently alive.
		/// </summary>
		private static CMappingDataFactory m_pMappingDataFactory = null;
	}
}
