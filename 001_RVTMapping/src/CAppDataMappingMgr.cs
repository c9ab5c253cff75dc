/*
 * Drives the export of a Revit model in two stages. The public setters store export options in the
 * process-wide CRVTDataManager and CLBIMDataManager singletons. The private MappingRVT methods
 * then work through Revit categories: each builds a category-specific mapper, passes it one or
 * more BuiltInCategory values through MappingCompData, then calls FreeMappingRVTElement and
 * Dispose on it. The MEP methods ask the same CRVTDataManager singleton through CanExport or
 * CanMEPExport before mapping, so what they export depends on state held there rather than in this
 * object. Construction also publishes a native pointer in the static Module1.g_pProgressBar, and
 * teardown ends in ReleaseManager whichever path is taken.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace RVTMapping
{
	//-------------------------------------------------------------------------------------------
    //Function    : AppDataMappingMgr
    //Desc        : 数据映射管理器，负责数据映射相关的全部工作
    //Parameters  : 无
    //Return      : 无
    //-------------------------------------------------------------------------------------------
    public partial class CAppDataMappingMgr : IAppDataMappingMgr, System.IDisposable
    {
        #region 本类公开成员：构造及析构函数
        //-------------------------------------------------------------------------------------------
        //Function    : AppDataMappingMgr
        //Desc        : 构造
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public unsafe CAppDataMappingMgr()
        {
			// The return value of GetIGIDirector is not kept; the call runs first, before any
			// native memory is allocated.
			Module1.GetIGIDirector();
			// Raw 16-byte native block from Module1.@new, cast to KnSbInterface*; it is handed to
			// CloneKnSb below, and the clone's result, not this pointer, is what gets published.
			KnSbInterface* pNewKnSbInterface = (KnSbInterface*)Module1.@new(16ul);
			// Holds the value that ends up in the global; it stays null unless CloneKnSb returns
			// normally.
			KnSbInterface* pKnSbInterface = null;
			// Records whether the try block ran to completion, which decides in the finally block
			// whether the raw 16-byte block is deleted.
			bool bConstructed = false;
			
			try
			{
				// A null result from @new skips CloneKnSb, so Module1.g_pProgressBar is set to
				// null and code reading that global must allow for a null pointer.
				if (pNewKnSbInterface != null)
				{
					pKnSbInterface = Module1.CloneKnSb(pNewKnSbInterface);
				}
				else
				{
					pKnSbInterface = null;
				}
				// Reached only when CloneKnSb returned without throwing; if it threw, the flag
				// stays false and control goes straight to the finally block.
				bConstructed = true;
			}
			finally
			{
				// Deletes the raw block only on the exception path. If CloneKnSb throws, the block
				// is freed with the same 16-byte size it was allocated with, and the exception
				// keeps propagating, so the constructor fails without keeping that allocation.
				if (!bConstructed)
				{
					Module1.delete((void*)pNewKnSbInterface, 16ul);
				}
			}
            // A static field shared by every instance: each construction overwrites the pointer
            // left by the previous one, so with two managers alive only the newest pointer is
            // reachable there.
            Module1.g_pProgressBar = pKnSbInterface;
            return;
        }
        #endregion
  
        #region 本类私有成员：构造及析构函数
        //-------------------------------------------------------------------------------------------
        //Function    : ~AppDataMappingMgr
        //Desc        : 析构
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void DestroyManager()
        {
			// Uses the same ReleaseManager call as both branches of Dispose(bool), so a change to
			// teardown belongs in ReleaseManager to keep every release path in step.
			this.ReleaseManager();
        }
        #endregion

        #region 本类公共接口成员：GetLevelElevation()为公共接口成员
        //-------------------------------------------------------------------------------------------
        //Function    : GetLevelElevation()
        //Desc        : 获取楼层标高
        //Parameters  : [Input] Revit应用程序
        //Return      : 楼层标高链表
        //-------------------------------------------------------------------------------------------
        public virtual List<double> GetLevelElevation(UIApplication pRvtApp)
        {
            // The list comes straight from the CRVTDataManager singleton for the given
            // application; this method adds no check on pRvtApp and no processing of the result.
            return CRVTDataManager.GetInstancePtr().GetLevelElevation(pRvtApp);
        }
        #endregion

        #region 本类公共接口成员：FreeMyself()为公共接口成员
        //-------------------------------------------------------------------------------------------
        //Function    : FreeMyself()
        //Desc        : FreeMyself()为公共接口成员
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void FreeMyself()
        {
            if (null != this)
            {
                // Goes through the public Dispose, so it also ends in ReleaseManager and
                // suppresses finalization for this object.
                this.Dispose();
            }
        }
        #endregion
        #region 本类公共接口成员：几何获取与数据交换接口实现

        //-------------------------------------------------------------------------------------------
        //Function    : SetRVTFloorInfo()
        //Desc        : 设定建筑的楼层信息
        //Parameters  : [Input] 外包楼层标高， [Input] 楼层信息信息
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetRVTFloorInfo(double dOuterLevel, Dictionary<int, KeyValuePair<double, double>> dictFloorInfo)
        {
            // Floor data goes to CLBIMDataManager, unlike the other setters, which all use
            // CRVTDataManager. The outer level and the dictionary of int keys to pairs of doubles
            // are passed on unchanged, with no validation in this method.
            CLBIMDataManager.GetInstancePtr().SetRVTFloorInfo(dOuterLevel, dictFloorInfo);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetARCElementTypeEx()
        //Desc        : 设定建筑构件的类型扩展接口
        //Parameters  : [Input] 类型信息链表
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetARCElementTypeEx(Dictionary<int, List<sRvtConvertInfo>> dictSelARCType)
        {
            // The architectural type selection is stored in the CRVTDataManager singleton, not in
            // this object, so it is visible to every caller of GetInstancePtr and remains set
            // after this manager is disposed.
            CRVTDataManager.GetInstancePtr().SetSelARCTypeEx(dictSelARCType);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetMEPElementType()
        //Desc        : 设定需要导出的设备三维类型
        //Parameters  : [Input] 类型信息链表
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetMEPElementType(Dictionary<int, string> dictSelMEPType)
        {
            // The MEP type selection, int keys to strings, is stored in the same singleton that
            // MappingRVTMEP and the duct, pipe and electrical mapping methods later query through
            // CanExport and CanMEPExport.
            CRVTDataManager.GetInstancePtr().SetSelMEPType(dictSelMEPType);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetARCDetailLevel()
        //Desc        : 设定建筑细度
        //Parameters  : [Input] 设定选中的建筑细度
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetARCDetailLevel(double dDetailLevel)
        {
            // The detail level is forwarded without a range check, so any double, including zero
            // or a negative value, reaches the singleton as given.
            CRVTDataManager.GetInstancePtr().SetARCDetialLevel(dDetailLevel);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetMEPDetailLevel()
        //Desc        : 设定机电细度
        //Parameters  : [Input] 设定选中的机电细度
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetMEPDetailLevel(double dDetailLevel)
        {
            // Same forwarding as the architectural detail level, with no range check or conversion
            // here.
            CRVTDataManager.GetInstancePtr().SetMEPDetialLevel(dDetailLevel);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetARCMatchField()
        //Desc        : 价格清单对应字段
        //Parameters  : [Input] strCompType-构件类别，
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetARCMatchField(string strCompType)
        {
            // Architecture takes a single component-type field, while the MEP variant below takes
            // a domain, a type and three system strings.
            CRVTDataManager.GetInstancePtr().SetARCMatchField(strCompType);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetMEPMatchField()
        //Desc        : 价格清单对应字段
        //Parameters  : [Input] 
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetMEPMatchField(string strCompDomain, string strCompType, string strSysNum1, string strSysNum2, string strSysNum3)
        {
            // All five strings are forwarded in the same order they are received; null or empty
            // values are not checked here.
            CRVTDataManager.GetInstancePtr().SetMEPMatchField(strCompDomain, strCompType, strSysNum1, strSysNum2, strSysNum3);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetOptimizeState()
        //Desc        : 设定优化处理标志
        //Parameters  : [Input] 是否需要进行优化处理
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetOptimizeState([MarshalAs(UnmanagedType.U1)]bool bOptimize)
        {
            // The U1 MarshalAs attribute only matters when this virtual is called through interop,
            // where it gives the bool a one-byte form; the flag itself is just stored in the
            // singleton.
            CRVTDataManager.GetInstancePtr().SetOptimizeState(bOptimize);
            return;
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetExportFileType()
        //Desc        : 设定导出文件的类型
        //Parameters  : [Input] 导出文件的类型，
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetExportFileType(string strExpoFileType)
        {
            // Uses C# string equality, which is exact and case-sensitive. Only "RNDG" selects
            // E_EXPORT_TYPE_RNDG; every other input, for example "rndg", "RNDG " with a trailing
            // space, an empty string or null, selects E_EXPORT_TYPE_KEYCON.
            if ("RNDG" == strExpoFileType)
            {
                CRVTDataManager.GetInstancePtr().SetExportFileType(EExportFileType.E_EXPORT_TYPE_RNDG);
            }
            else
            {
                CRVTDataManager.GetInstancePtr().SetExportFileType(EExportFileType.E_EXPORT_TYPE_KEYCON);
            }
            return;
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetSelectedElementId()
        //Desc        : 设定需要导出的部分构件Id
        //Parameters  : [Input] 构件ElementId链表
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetSelectedElementId(ICollection<ElementId> colElementId)
        {
            // The collection is passed to the singleton without being copied in this method; how
            // the selected ids limit the export is decided inside CRVTDataManager.
            CRVTDataManager.GetInstancePtr().SetSelectedElementId(colElementId);
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetWallCriticalThick()
        //Desc        : 是否需要对墙体构件进行细化处理
        //Parameters  : [Input] 墙体细化厚度
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetWallCriticalThick(double dThick)
        {
            // The wall threshold thickness is forwarded unchecked and unconverted, so it must
            // already be in whatever units CRVTDataManager compares against.
            CRVTDataManager.GetInstancePtr().SetWallCriticalThick(dThick);
            return;
        }

        //-------------------------------------------------------------------------------------------
        //Function    : SetSlabCriticalThick()
        //Desc        : 是否需要对板构件进行细化处理
        //Parameters  : [Input] 板细化厚度
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        public virtual void SetSlabCriticalThick(double dThick)
        {
            // The slab counterpart of SetWallCriticalThick, likewise forwarded with no conversion
            // or range check.
            CRVTDataManager.GetInstancePtr().SetSlabCriticalThick(dThick);
            return;
        }
        #endregion
        //-------------------------------
        #region 本类私有成员：MappingRVTGrid()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTGrid()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTGrid()
        {
            // The grid mapper is held in its own CMappingRVTGrid variable rather than a
            // CMappingRVTElement, but it follows the same create, map, free and dispose sequence
            // as the other mapping methods.
            CMappingRVTGrid pMappingRVTGrid = new CMappingRVTGrid();
            MappingCompData(pMappingRVTGrid, BuiltInCategory.OST_Grids);
            // Every mapping method calls FreeMappingRVTElement first and Dispose last, and the
            // mapper is not used after Dispose.
            pMappingRVTGrid.FreeMappingRVTElement();
            if (pMappingRVTGrid != null)
            {
                pMappingRVTGrid.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTColumn()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTColumn()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTColumn()
        {
            // One mapper instance receives both the structural and the architectural column
            // categories, and FreeMappingRVTElement is not called between the two passes, so the
            // mapper's state carries from the first category into the second.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTColumn();
            //柱
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_StructuralColumns);
            //建筑柱
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Columns);
            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTBeam()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTBeam()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTBeam()
        {
            // Beams are read from the structural framing category only, on a mapper of their own.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTBeam();
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_StructuralFraming);
            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTSlab()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTSlab()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTSlab()
        {
            // Floors go through CMappingRVTSlab; MappingRVTRoof uses the same mapper class, each
            // method in a separate instance.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTSlab();
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Floors);
            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTWall()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTWall()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTWall()
        {
            // Walls are mapped in two passes on one CMappingRVTWall: first OST_Walls, then a
            // category given by its raw integer value.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTWall();
            //墙
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Walls);
            // Casting an int to BuiltInCategory never throws, whether or not the value has a named
            // member, so the value reaches MappingCompData exactly as written.
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2000181));
            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTFoundation()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTFoundation()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTFoundation()
        {
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTFoundation();
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_StructuralFoundation);
            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTRoof()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTRoof()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTRoof()
        {
            // Roofs are handled by CMappingRVTSlab, the slab mapper, in an instance created and
            // disposed separately from the one in MappingRVTSlab.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTSlab();
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Roofs);
            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTRail()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTRail()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTRail()
        {
            // Railings are read from OST_StairsRailing only.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTRail();
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_StairsRailing);
            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTArchitecture()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTArchitecture()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTArchitecture()
        {
            // A single CMappingRVTArchitecture gathers every category listed below, from curtain
            // systems to casework, in the order written, including several given as raw integers;
            // it is freed only after the last MappingCompData call.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTArchitecture();
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_CurtaSystem);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_CurtainWallMullions);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_CurtainWallPanels);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Stairs);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Ceilings);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Ramps);
            // Raw integer categories are cast without validation; like the named ones, each adds
            // one more MappingCompData pass on the same mapper.
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2001391));
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2001390));
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2001392));
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2001393));
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Furniture);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_SpecialityEquipment);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Site);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Planting);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Entourage);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Mass);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_GenericModel);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Parking);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_StructuralTruss);
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2000996));
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Topography);
            MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Casework);
            // To add a category here, add one more call before FreeMappingRVTElement so it shares
            // this mapper with the rest.
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2009030));
            MappingCompData(pMappingRVTElement_MC, (BuiltInCategory)(-2001354));

            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTDuct()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTDuct()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTDuct()
        {
            // The duct mapper is created before any CanExport check, so it is built and released
            // even when neither rigid nor flexible ducts are enabled; in that case MappingCompData
            // is never called on it.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTDuct();
            // Rigid and flexible duct segments are gated on separate EMEPType values, so either
            // can be enabled alone, and when both are on they share this one mapper.
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_DUCT_SEG))
            {
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_DuctCurves);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_FLEX_DUCT_SEG))
            {
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_FlexDuctCurves);
            }

            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTPipe()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTPipe()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTPipe()
        {
            // Same shape as MappingRVTDuct: the mapper always exists, and rigid and flexible pipes
            // are each gated on their own EMEPType.
            CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTPipe();
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_PIPE))
            {
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_PipeCurves);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_FLEX_PIPE))
            {
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_FlexPipeCurves);
            }

            pMappingRVTElement_MC.FreeMappingRVTElement();
            if (pMappingRVTElement_MC != null)
            {
                pMappingRVTElement_MC.Dispose();
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTCableTray()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTCableTray()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTCableTray()
        {
            // Unlike ducts and pipes, the mapper is created only inside the CanExport check, so
            // when cable trays are not enabled no mapper is created.
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_CABLETRAY))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTCableTray();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_CableTray);

                pMappingRVTElement_MC.FreeMappingRVTElement();
                if (pMappingRVTElement_MC != null)
                {
                    pMappingRVTElement_MC.Dispose();
                }
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTConduit()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTConduit()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTConduit()
        {
            // Same gated pattern as cable trays, keyed on MEP_TYPE_CONDUIT.
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_CONDUIT))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTConduit();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Conduit);

                pMappingRVTElement_MC.FreeMappingRVTElement();
                if (pMappingRVTElement_MC != null)
                {
                    pMappingRVTElement_MC.Dispose();
                }
            }
            return;
        }
        #endregion
        #region 本类私有成员：MappingRVTWire()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTWire()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTWire()
        {
            // Same gated pattern, keyed on MEP_TYPE_WIRE, with the mapper created only when wires
            // can be exported.
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_WIRE))
            {
                CMappingRVTElement pMappingRVTWire_MC = new CMappingRVTWire();
                MappingCompData(pMappingRVTWire_MC, BuiltInCategory.OST_Wire);

                pMappingRVTWire_MC.FreeMappingRVTElement();
                if (pMappingRVTWire_MC != null)
                {
                    pMappingRVTWire_MC.Dispose();
                }
            }
            return;
        }
        #endregion

        #region 本类私有成员：MappingRVTMEP()
        //-------------------------------------------------------------------------------------------
        //Function    : MappingRVTMEP()
        //Parameters  : 无
        //Return      : 无
        //-------------------------------------------------------------------------------------------
        private void MappingRVTMEP()
        {
            // Each block below checks its own EMEPType. Apart from the shared device mapper at the
            // end, each block creates its own mapper, and whether one block runs does not depend
            // on the other blocks' checks.
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_DUCT_ACCESSORY))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTDuctAccessory();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_DuctAccessory);
                pMappingRVTElement_MC.FreeMappingRVTElement();
                pMappingRVTElement_MC = null;
            }

            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_PIPE_ACCESSORY))
            {
                CMappingRVTElement pMappingRVTElement = new CMappingRVTPipeAccessory();
                MappingCompData(pMappingRVTElement, BuiltInCategory.OST_PipeAccessory);
                pMappingRVTElement.FreeMappingRVTElement();
                if (pMappingRVTElement != null)
                {
                    pMappingRVTElement.Dispose();
                }
            }

            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_DUCT_TERMINAL))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTDuctTerminal();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_DuctTerminal);

                pMappingRVTElement_MC.FreeMappingRVTElement();
                if (pMappingRVTElement_MC != null)
                {
                    pMappingRVTElement_MC.Dispose();
                }
            }

            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_SPRINKLER))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTSprinklers();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_Sprinklers);

                pMappingRVTElement_MC.FreeMappingRVTElement();
                if (pMappingRVTElement_MC != null)
                {
                    pMappingRVTElement_MC.Dispose();
                }
            }

            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_PLUMBING_FIXTURE))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTPlumbingFixtures();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_PlumbingFixtures);

                pMappingRVTElement_MC.FreeMappingRVTElement();
                if (pMappingRVTElement_MC != null)
                {
                    pMappingRVTElement_MC.Dispose();
                }
            }

            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_LIGHTING_FIXTURE))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTLightingFixtures();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_LightingFixtures);

                pMappingRVTElement_MC.FreeMappingRVTElement();
                if (pMappingRVTElement_MC != null)
                {
                    pMappingRVTElement_MC.Dispose();
                }
            }

            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_MECHANICAL_EQUIPMENT))
            {
                CMappingRVTElement pMappingRVTElement_MC = new CMappingRVTMechanicalEquipment();
                MappingCompData(pMappingRVTElement_MC, BuiltInCategory.OST_MechanicalEquipment);

                pMappingRVTElement_MC.FreeMappingRVTElement();
                if (pMappingRVTElement_MC != null)
                {
                    pMappingRVTElement_MC.Dispose();
                }
            }

            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_ELETRICAL_EQUIPMENT))
            {
                CMappingRVTElement pMappingRVTElement = new CMappingRVTElectricalEquipment();
                MappingCompData(pMappingRVTElement, BuiltInCategory.OST_ElectricalEquipment);
                pMappingRVTElement.FreeMappingRVTElement();
                if (pMappingRVTElement != null)
                {
                    pMappingRVTElement.Dispose();
                }
            }

            // This mapper is created before any check. It collects up to eight device categories,
            // each behind its own EMEPType, plus any extra categories from GetRevitMEPCompType; if
            // no check passes, it is created and released without mapping anything.
            CMappingRVTElement pMappingRVTElement_MC1 = new CMappingRVTElectricalDevice();
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_ELETRICAL_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_ElectricalFixtures);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_COMMUNICATION_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_CommunicationDevices);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_DATA_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_DataDevices);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_FIRE_ALARM_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_FireAlarmDevices);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_LIGHTING_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_LightingDevices);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_NURSE_CALL_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_NurseCallDevices);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_TELEPHONE_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_TelephoneDevices);
            }
            if (CRVTDataManager.GetInstancePtr().CanExport(EMEPType.MEP_TYPE_SECURITY_DEVICE))
            {
                MappingCompData(pMappingRVTElement_MC1, BuiltInCategory.OST_SecurityDevices);
            }

            // Extra categories come from a dictionary held by CRVTDataManager. For an entry {k,
            // v}, category (BuiltInCategory)v is mapped only when CanMEPExport(k) returns true; a
            // null dictionary skips this step.
            Dictionary<int, int> dictRevitMEPCompType = CRVTDataManager.GetInstancePtr().GetRevitMEPCompType();
            if (null != dictRevitMEPCompType)
            {
                foreach (KeyValuePair<int, int> data in dictRevitMEPCompType)
                {
                    if (CRVTDataManager.GetInstancePtr().CanMEPExport(data.Key))
                    {
                        // If a dictionary value equals a category already mapped above, such as
                        // OST_ElectricalFixtures, MappingCompData runs a second time for that
                        // category on the same mapper.
                        MappingCompData(pMappingRVTElement_MC1, (BuiltInCategory)data.Value);
                    }
                }
            }

            // Freed only after both the fixed device categories and the dictionary-driven ones
            // have gone through this mapper.
            pMappingRVTElement_MC1.FreeMappingRVTElement();
            if (pMappingRVTElement_MC1 != null)
            {
                pMappingRVTElement_MC1.Dispose();
            }
            return;
        }
        #endregion

        #region IDisposable members

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            // Both branches call ReleaseManager, so a call with true and a call with false release
            // the manager in the same way.
            if (bDisposing)
            {
				this.ReleaseManager();
            }
            else
            {
				this.ReleaseManager();
            }
			return;
        }

        public void Dispose()
        {
			// ReleaseManager runs through Dispose(true); SuppressFinalize then tells the runtime
			// not to finalize this object later.
			Dispose(true);
			System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
