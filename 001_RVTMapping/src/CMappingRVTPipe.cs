/*
 * Maps Revit pipes into LBIM and supplies pipe size data. The constructor creates the diameter,
 * thickness and keyword tables and fills the first two through InitPipeMaterialData.
 * InitMEPDoaminTypeMatchData lists, for each LBIM domain, the pipe component types and their
 * category path strings. GetLBIMNodeType classifies a pipe by keywords in its piping system type
 * name, and MappingPipeMaterial turns a Revit diameter into a size label and a wall thickness for
 * one material. EndMappingRVTElement maps the remaining pipe fittings, then saves components and
 * materials, and disposal clears the three tables before forwarding to the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Mechanical;
using LBIM.DomainResource;
using LBIM.Product;

namespace RVTMapping
{
    class CMappingRVTPipe : CMappingRVTMEPCurve
    {
        public CMappingRVTPipe()
            : base()
        {
            // The tables must exist before InitPipeMaterialData runs, because it adds straight
            // into them. They are readonly, so only the constructor can assign them.
            m_dictPipeDiameter = new Dictionary<int, Dictionary<String, String>>();
            m_dictPipeThickness = new Dictionary<int, Dictionary<String, String>>();           
            m_dictPipeMaterialJudgement = new Dictionary<String, List<String>>();
            try
            {
                // A throw during filling, such as a duplicate key from Dictionary.Add, releases
                // base resources and is rethrown, so no half-filled mapper reaches the caller.
                InitPipeMaterialData();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Both branches run base.Dispose in a finally block with the same flag, so base cleanup
        /// happens even if clearing the tables throws.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // 释放托管资源
                    DisposeManaged();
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
                    // 释放非托管资源
                    DisposeUnManaged();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }

        /// <summary>
        /// Managed disposal delegates to DisposeUnManaged, so either disposal path clears the same
        /// three tables.
        /// </summary>
        private void DisposeManaged()
        {
            // 释放托管资源代码
            DisposeUnManaged();
        }

        /// <summary>
        /// The null checks let this run even when the fields were never assigned. Clearing empties
        /// the tables but keeps the dictionary objects.
        /// </summary>
        private void DisposeUnManaged()
        {
            // 释放非托管资源代码
            if (null != m_dictPipeDiameter)
            {
                m_dictPipeDiameter.Clear();
            }

            if (null != m_dictPipeThickness)
            {
                m_dictPipeThickness.Clear();
            }

            if (null != m_dictPipeMaterialJudgement)
            {
                m_dictPipeMaterialJudgement.Clear();
            }
        }

        public override void EndMappingRVTElement()
        {
            // Every placed pipe fitting in the active document whose UniqueId is not yet in one of
            // the three inherited fitting collections goes to MappingRVTGeometryFitting.
            Document pDoc = CRVTDataManager.GetInstancePtr().GetActDoc();
            // The category filter and the collector are IDisposable Revit API objects, which the
            // using blocks release at the end.
            using (ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_PipeFitting))
            using (FilteredElementCollector eEleCollector = new FilteredElementCollector(pDoc))
            {
                // WhereElementIsNotElementType keeps fitting family types out, and ToElements
                // gathers the matches into a list before the walk.
                using (IEnumerator<Element> iterLinkElements = eEleCollector.WherePasses(filter).WhereElementIsNotElementType().ToElements().GetEnumerator())
                {
                    while (iterLinkElements.MoveNext())
                    {
                        Element pElement = iterLinkElements.Current;
                        String strUid = pElement.UniqueId;

                        // Fittings already recorded as curve fittings, normal fitting keys or
                        // geometry fittings are skipped, so none of them is mapped a second time
                        // here.
                        if (m_listCurveFitting.Contains(strUid) || m_dictNormalFitting.ContainsKey(strUid) || m_listGeometryFitting.Contains(strUid))
                        {
                            continue;
                        }
                        MappingRVTGeometryFitting(pElement);
                    }
                }

                // 保存构件
                CLBIMDataManager.GetInstancePtr().SaveSComponent();
                // Materials are saved after the components, and both saves come after every
                // leftover fitting has been passed to the mapper.
                CLBIMDataManager.GetInstancePtr().SaveMepMaterial();
            }
        }

        /// <summary>
        /// Pipe classification is delegated entirely to GetRENLEVOPipeType, which writes through
        /// the same two pointers.
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
        {
            GetRENLEVOPipeType(eDomain, eType);
        }

        /// <summary>
        /// 获取revit族对应的构件类型
        /// </summary>
        /// <param name="eDomain">专业类型</param>
        /// <param name="eType">构件类型</param>
        protected unsafe void GetRENLEVOPipeType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
        {
            *eDomain = ELBIMDomainType.BDT_MEP_PLUMBING;
            *eType = ELBIMComponentType.CT_PLUMBING_Other_Pipe;
            // The defaults assigned just above stand whenever the parameter cannot be read, the
            // name is empty, or the name matches no keyword: plumbing domain and other pipe.
            String strPipeSystemType = null;
            // The piping system type parameter is read into strPipeSystemType, and the name is
            // examined only when GetParaValue returns true.
            if (CCommonTools.GetParaValue(this.m_pElement.get_Parameter(BuiltInParameter.RBS_PIPING_SYSTEM_TYPE_PARAM), ref strPipeSystemType))
            {
                if (!String.IsNullOrEmpty(strPipeSystemType))
                {
                    // Lowercasing lets the English keywords match in any capitalization and leaves
                    // the Chinese keywords unaffected. "Domestic Cold Water" stops at the first
                    // branch. "Hydronic Supply" misses every earlier keyword and becomes an HVAC
                    // supply pipe. "Fire Protection Wet" reaches the wet branch and becomes an SP
                    // pipe in the fire protection domain. Sanitary and vent names both give DoDr
                    // pipes.
                    strPipeSystemType = strPipeSystemType.ToLower();
                    // Branches are tested in order and the first substring hit wins. Order
                    // matters: a name containing both "hot" and "return" counts as hot water. The
                    // "other" branch comes before the fire protection branches and leaves fire
                    // protection names to them, so "fire protection other" is a fire protection pipe.
                    if (-1 != strPipeSystemType.IndexOf("家用冷水") || -1 != strPipeSystemType.IndexOf("cold"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_CW_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_PLUMBING;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("家用热水") || -1 != strPipeSystemType.IndexOf("hot"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_HW_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_PLUMBING;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("卫生设备") || -1 != strPipeSystemType.IndexOf("sanitary"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_DoDrPipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_PLUMBING;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("通风孔") || -1 != strPipeSystemType.IndexOf("vent"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_DoDrPipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_PLUMBING;
                    }
                    else if ((-1 != strPipeSystemType.IndexOf("其他") || -1 != strPipeSystemType.IndexOf("other"))
                        && -1 == strPipeSystemType.IndexOf("消防") && -1 == strPipeSystemType.IndexOf("fire protection"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_Other_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_PLUMBING;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("循环供水") || -1 != strPipeSystemType.IndexOf("supply"))
                    {
                        *eType = ELBIMComponentType.CT_HVAC_HWS_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_HVAC;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("循环回水") || -1 != strPipeSystemType.IndexOf("return"))
                    {
                        *eType = ELBIMComponentType.CT_HVAC_HWR_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_HVAC;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("干式消防系统") || -1 != strPipeSystemType.IndexOf("fire protection dry"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_FP_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_FP;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("湿式消防系统") || -1 != strPipeSystemType.IndexOf("fire protection wet"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_SP_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_FP;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("预作用消防系统") || -1 != strPipeSystemType.IndexOf("fire protection pre-action"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_FP_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_FP;
                    }
                    else if (-1 != strPipeSystemType.IndexOf("其他消防系统") || -1 != strPipeSystemType.IndexOf("fire protection other"))
                    {
                        *eType = ELBIMComponentType.CT_PLUMBING_FP_Pipe;
                        *eDomain = ELBIMDomainType.BDT_MEP_FP;
                    }
                }
            }
        }

        /// <summary>
        /// Every domain and type pair GetRENLEVOPipeType can produce has an entry here: CW, HW,
        /// DoDr and Other under plumbing, HWS and HWR under HVAC, FP and SP under fire protection.
        /// SP, FP and Other types appear under both plumbing and fire protection with different
        /// paths, so the path depends on the domain as well as the type.
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            // 设置revit专业字段到目标专业字段的类型创建字典

            // BDT_MEP_PLUMBING
            {
                // Plumbing lists ten types, including CT_HVAC_HWR_Pipe. Dictionary.Add throws if
                // this domain is already registered in m_dictMEPDomainTypeMatch.
                Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_CW_Pipe, @"给排水\管道\给水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_HW_Pipe, @"给排水\管道\热给水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_HWR_Pipe, @"给排水\管道\热回水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_DoDrPipe, @"给排水\管道\污水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_WasPipe, @"给排水\管道\废水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_RainPipe, @"给排水\管道\雨水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_RecyPipe, @"给排水\管道\中水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_FP_Pipe, @"给排水\管道\消防管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_SP_Pipe, @"给排水\管道\喷淋管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_Other_Pipe, @"给排水\管道\其它管\");
                m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_MEP_PLUMBING, pDictTemp);
            }

            // BDT_MEP_HVAC
            {
                // HVAC lists seven water pipe types, of which the keyword classification produces
                // only HWS and HWR.
                Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_HWS_Pipe, @"暖通\水管\热供水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_HWR_Pipe, @"暖通\水管\热回水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_CHS_Pipe, @"暖通\水管\冷供水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_CHR_Pipe, @"暖通\水管\冷回水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_CDWS_Pipe, @"暖通\水管\冷却水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_CON_Pipe, @"暖通\水管\凝结水管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_HVAC_Other_Pipe, @"暖通\水管\其它水管\");
                m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_MEP_HVAC, pDictTemp);
            }

            // BDT_MEP_FP
            {
                // The fire protection domain adds gas and foam pipe types that the keyword
                // classification never produces.
                Dictionary<int, String> pDictTemp = new Dictionary<int, String>();
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_SP_Pipe, @"消防\管网\喷淋管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_FP_Pipe, @"消防\管网\消防管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_FP_Gas_Pipe, @"消防\管网\气体灭火管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_FP_Foam_Pipe, @"消防\管网\泡沫灭火管\");
                pDictTemp.Add((int)ELBIMComponentType.CT_PLUMBING_Other_Pipe, @"消防\管网\其它管\");
                m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.BDT_MEP_FP, pDictTemp);
            }
        }

        /// <summary>
        /// Fills two lookups for each material. m_dictPipeDiameter maps a Revit nominal diameter
        /// string to a size label, and m_dictPipeThickness maps that label to a wall thickness
        /// string, so a label from the first table needs a key in the second for
        /// MappingPipeMaterial to succeed. Both use exact string keys, so "100" matches but "100.0"
        /// or "100 mm" does not.
        /// </summary>
        protected void InitPipeMaterialData()
        {
            // 灌注型球墨铸铁直管及管件kg / m
            {
                // Cast iron and stainless labels are De values that differ from the key: "100"
                // becomes "De110" and "300" becomes "De315".
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("15", "De20");
                pDictTemp.Add("20", "De25");
                pDictTemp.Add("25", "De32");
                pDictTemp.Add("32", "De40");
                pDictTemp.Add("40", "De50");
                pDictTemp.Add("50", "De63");
                pDictTemp.Add("65", "De75");
                pDictTemp.Add("80", "De90");
                pDictTemp.Add("100", "De110");
                pDictTemp.Add("110", "De125");
                pDictTemp.Add("125", "De140");
                pDictTemp.Add("150", "De160");
                pDictTemp.Add("175", "De180");
                pDictTemp.Add("200", "De200");
                pDictTemp.Add("225", "De225");
                pDictTemp.Add("250", "De250");
                pDictTemp.Add("275", "De280");
                pDictTemp.Add("300", "De315");
                pDictTemp.Add("325", "De355");
                pDictTemp.Add("400", "De400");
                pDictTemp.Add("450", "De450");
                pDictTemp.Add("500", "De500");
                pDictTemp.Add("550", "De560");
                pDictTemp.Add("625", "De630");
                m_dictPipeDiameter.Add((int)EPipeMaterialType.PMT_Cast_Iron, pDictTemp);
            }

            // 卡压不锈钢管kg / m
            {
                // The stainless table has no 80 or 125 entry, so those Revit diameters fail at the
                // diameter stage for this material.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("10", "De16");
                pDictTemp.Add("15", "De20");
                pDictTemp.Add("20", "De25");
                pDictTemp.Add("25", "De32");
                pDictTemp.Add("32", "De40");
                pDictTemp.Add("40", "De50");
                pDictTemp.Add("50", "De63");
                pDictTemp.Add("65", "De75");
                pDictTemp.Add("100", "De110");
                pDictTemp.Add("150", "De160");
                pDictTemp.Add("200", "De200");
                pDictTemp.Add("250", "De250");
                pDictTemp.Add("300", "De315");
                pDictTemp.Add("350", "De355");
                pDictTemp.Add("400", "De400");
                m_dictPipeDiameter.Add((int)EPipeMaterialType.PMT_Cap_Depressed_Steel, pDictTemp);
            }

            // 镀锌钢管kg / m
            {
                // The steel and plastic tables give DN labels that repeat the key, so "50" becomes
                // "DN50". Galvanized steel starts at 20, so "15" fails for it.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("20", "DN20");
                pDictTemp.Add("25", "DN25");
                pDictTemp.Add("32", "DN32");
                pDictTemp.Add("40", "DN40");
                pDictTemp.Add("50", "DN50");
                pDictTemp.Add("65", "DN65");
                pDictTemp.Add("80", "DN80");
                pDictTemp.Add("100", "DN100");
                pDictTemp.Add("125", "DN125");
                pDictTemp.Add("150", "DN150");
                m_dictPipeDiameter.Add((int)EPipeMaterialType.PMT_Gal_Steel, pDictTemp);
            }

            // 焊接钢管
            {
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("15", "DN15");
                pDictTemp.Add("20", "DN20");
                pDictTemp.Add("25", "DN25");
                pDictTemp.Add("32", "DN32");
                pDictTemp.Add("40", "DN40");
                pDictTemp.Add("50", "DN50");
                pDictTemp.Add("65", "DN65");
                pDictTemp.Add("80", "DN80");
                pDictTemp.Add("100", "DN100");
                pDictTemp.Add("125", "DN125");
                pDictTemp.Add("150", "DN150");
                pDictTemp.Add("200", "DN200");
                m_dictPipeDiameter.Add((int)EPipeMaterialType.PMT_Weld_Steel, pDictTemp);
            }

            // PP-R塑料管
            {
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("15", "DN15");
                pDictTemp.Add("20", "DN20");
                pDictTemp.Add("25", "DN25");
                pDictTemp.Add("32", "DN32");
                pDictTemp.Add("40", "DN40");
                pDictTemp.Add("50", "DN50");
                pDictTemp.Add("65", "DN65");
                pDictTemp.Add("80", "DN80");
                pDictTemp.Add("100", "DN100");
                pDictTemp.Add("125", "DN125");
                pDictTemp.Add("150", "DN150");
                m_dictPipeDiameter.Add((int)EPipeMaterialType.PMT_PPR_Valve, pDictTemp);
            }

            // 热镀锌钢管（丝扣连接）
            {
                // This hot-dip galvanized table has the widest range, seventeen sizes from 6 to
                // 300.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("6", "DN6");
                pDictTemp.Add("8", "DN8");
                pDictTemp.Add("10", "DN10");
                pDictTemp.Add("15", "DN15");
                pDictTemp.Add("20", "DN20");
                pDictTemp.Add("25", "DN25");
                pDictTemp.Add("32", "DN32");
                pDictTemp.Add("40", "DN40");
                pDictTemp.Add("50", "DN50");
                pDictTemp.Add("65", "DN65");
                pDictTemp.Add("80", "DN80");
                pDictTemp.Add("100", "DN100");
                pDictTemp.Add("125", "DN125");
                pDictTemp.Add("150", "DN150");
                pDictTemp.Add("200", "DN200");
                pDictTemp.Add("250", "DN250");
                pDictTemp.Add("300", "DN300");
                m_dictPipeDiameter.Add((int)EPipeMaterialType.PMT_HT_Zinc_Steel, pDictTemp);
            }

            // 排水用硬聚氯乙烯排水管（PVCU-U)kg / m
            {
                // The drainage PVC table covers only 50 to 300 and has 75 where the others have 65
                // or 80.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("50", "DN50");
                pDictTemp.Add("75", "DN75"); 
                pDictTemp.Add("100", "DN100");
                pDictTemp.Add("125", "DN125");
                pDictTemp.Add("150", "DN150");
                pDictTemp.Add("200", "DN200");
                pDictTemp.Add("250", "DN250");
                pDictTemp.Add("300", "DN300");
                m_dictPipeDiameter.Add((int)EPipeMaterialType.PMT_power_Cohesion, pDictTemp);
            }

            // 灌注型球墨铸铁管
            /***** 公称直径 壁厚 *****/
            {
                // Thickness tables are keyed by the labels the diameter tables produce, not by the
                // Revit diameters. Cast iron thickness rises from 2.3 at De20 to 36.4 at De400.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("De20", "2.3");
                pDictTemp.Add("De25", "2.3");
                pDictTemp.Add("De32", "2.9");
                pDictTemp.Add("De40", "3.7");
                pDictTemp.Add("De50", "4.6");
                pDictTemp.Add("De63", "5.8");
                pDictTemp.Add("De75", "6.8");
                pDictTemp.Add("De90", "8.2");
                pDictTemp.Add("De110", "10");
                pDictTemp.Add("De125", "11.4");
                pDictTemp.Add("De140", "12.7");
                pDictTemp.Add("De160", "14.6");
                pDictTemp.Add("De180", "16.4");
                pDictTemp.Add("De200", "18.2");
                pDictTemp.Add("De225", "20.5");
                pDictTemp.Add("De250", "22.7");
                pDictTemp.Add("De280", "25.4");
                pDictTemp.Add("De315", "28.6");
                // The cast iron diameter table produces "De450", "De500", "De560" and "De630",
                // none of which appear in this thickness table, so those sizes cannot be fully
                // mapped.
                pDictTemp.Add("De355", "32.3");
                pDictTemp.Add("De400", "36.4");
                m_dictPipeThickness.Add((int)EPipeMaterialType.PMT_Cast_Iron, pDictTemp);
            }

            // 卡压不锈钢管kg / m
            /***** 公称直径 壁厚 *****/
            {
                // Each of the fifteen stainless labels from the diameter table has a thickness
                // here, so stainless lookups can fail only at the diameter stage.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("De16", "2");
                pDictTemp.Add("De20", "2");
                pDictTemp.Add("De25", "2");
                pDictTemp.Add("De32", "2");
                pDictTemp.Add("De40", "2");
                pDictTemp.Add("De50", "2");
                pDictTemp.Add("De63", "2");
                pDictTemp.Add("De75", "2.2");
                pDictTemp.Add("De110", "3.2");
                pDictTemp.Add("De160", "4.7");
                pDictTemp.Add("De200", "5.9");
                pDictTemp.Add("De250", "7.3");
                pDictTemp.Add("De315", "9.2");
                pDictTemp.Add("De355", "9.4");
                pDictTemp.Add("De400", "10.6");
                m_dictPipeThickness.Add((int)EPipeMaterialType.PMT_Cap_Depressed_Steel, pDictTemp);
            }

            // 镀锌钢管kg / m
            /***** 公称直径 壁厚 *****/
            {
                // Covers exactly the ten labels the galvanized diameter table yields, DN20 to
                // DN150.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("DN20", "3");
                pDictTemp.Add("DN25", "3");
                pDictTemp.Add("DN32", "3");
                pDictTemp.Add("DN40", "3.5");
                pDictTemp.Add("DN50", "3.5");
                pDictTemp.Add("DN65", "4");
                pDictTemp.Add("DN80", "4");
                pDictTemp.Add("DN100", "4");
                pDictTemp.Add("DN125", "4.5");
                pDictTemp.Add("DN150", "4.5");
            
                m_dictPipeThickness.Add((int)EPipeMaterialType.PMT_Gal_Steel, pDictTemp);
            }

            // 焊接钢管
            /***** 公称直径 壁厚 *****/
            {
                // Covers the same twelve labels as the welded steel diameter table, DN15 to DN200.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("DN15", "2.5");
                pDictTemp.Add("DN20", "3");
                pDictTemp.Add("DN25", "3");
                pDictTemp.Add("DN32", "3");
                pDictTemp.Add("DN40", "3.5");
                pDictTemp.Add("DN50", "3.5");
                pDictTemp.Add("DN65", "4");
                pDictTemp.Add("DN80", "4");
                pDictTemp.Add("DN100", "4");
                pDictTemp.Add("DN125", "4.5");
                pDictTemp.Add("DN150", "4.5");
                pDictTemp.Add("DN200", "6");
                m_dictPipeThickness.Add((int)EPipeMaterialType.PMT_Weld_Steel, pDictTemp);
            }

            // PP-R塑料管
            /***** 公称直径 壁厚 *****/
            {
                // Covers the same eleven labels as the PP-R diameter table, DN15 to DN150.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("DN15", "4.3");
                pDictTemp.Add("DN20", "4.3");
                pDictTemp.Add("DN25", "4.7");
                pDictTemp.Add("DN32", "5");
                pDictTemp.Add("DN40", "5");
                pDictTemp.Add("DN50", "5.3");
                pDictTemp.Add("DN65", "5.5");
                pDictTemp.Add("DN80", "6");
                pDictTemp.Add("DN100", "6");
                pDictTemp.Add("DN125", "6");
                pDictTemp.Add("DN150", "7");
                m_dictPipeThickness.Add((int)EPipeMaterialType.PMT_PPR_Valve, pDictTemp);
            }

            // 镀锌钢管（热浸）Q / CWHTB 0.2-2005
            /***** 公称直径 壁厚 *****/
            {
                // Covers all seventeen labels of the hot-dip galvanized diameter table, DN6 to
                // DN300.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("DN6", "0.6");
                pDictTemp.Add("DN8", "0.6");
                pDictTemp.Add("DN10", "0.6");
                pDictTemp.Add("DN15", "0.7");
                pDictTemp.Add("DN20", "0.9");
                pDictTemp.Add("DN25", "0.9");
                pDictTemp.Add("DN32", "1.2");
                pDictTemp.Add("DN40", "1.2");
                pDictTemp.Add("DN50", "1.2");
                pDictTemp.Add("DN65", "1.2");
                pDictTemp.Add("DN80", "1.5");
                pDictTemp.Add("DN100", "1.5");
                pDictTemp.Add("DN125", "1.5");
                pDictTemp.Add("DN150", "2");
                pDictTemp.Add("DN200", "4");
                pDictTemp.Add("DN250", "5");
                pDictTemp.Add("DN300", "6");
                m_dictPipeThickness.Add((int)EPipeMaterialType.PMT_HT_Zinc_Steel, pDictTemp);
            }

            // 排水用硬聚氯乙烯排水管（PVCU-U）
            /***** 公称直径 壁厚 *****/
            {
                // Covers the same eight labels as the drainage PVC diameter table.
                Dictionary<String, String> pDictTemp = new Dictionary<string, string>();
                pDictTemp.Add("DN50", "4.3");
                pDictTemp.Add("DN75", "4.4"); 
                pDictTemp.Add("DN100", "4.8");
                pDictTemp.Add("DN125", "4.8");
                pDictTemp.Add("DN150", "4.8");
                pDictTemp.Add("DN200", "5.8");
                pDictTemp.Add("DN250", "6.4");
                pDictTemp.Add("DN300", "7");
                m_dictPipeThickness.Add((int)EPipeMaterialType.PMT_power_Cohesion, pDictTemp);
            }

        }

        /// <summary>
        /// Does a two-step lookup for one material: the Revit diameter string becomes a label
        /// through m_dictPipeDiameter, then the label becomes a wall thickness through
        /// m_dictPipeThickness. Example: PMT_Cast_Iron with "100" gives "De110" and then "10", and
        /// the method returns true with both outputs set.
        /// </summary>
        protected Boolean MappingPipeMaterial(EPipeMaterialType eMaterial, String strRevitDiameter, ref String strLuBanDiameter, ref String strLuBanThickness)
        {
            // An unknown material returns false and leaves both ref outputs as the caller passed
            // them.
            if (m_dictPipeDiameter.ContainsKey((int)eMaterial))
            {
                Dictionary<String, String> pDictTemp = m_dictPipeDiameter[(int)eMaterial];
                if (pDictTemp.ContainsKey(strRevitDiameter))
                {
                    // The label is written before the thickness check, so a later false can leave
                    // strLuBanDiameter holding a new value: cast iron "450" sets "De450", and the
                    // method then returns false with no thickness.
                    strLuBanDiameter = pDictTemp[strRevitDiameter];
                }
                else
                {
                    return false;
                }
                // A material that has diameters but no thickness table would fail here; each
                // material InitPipeMaterialData fills has both tables.
                if (m_dictPipeThickness.ContainsKey((int)eMaterial))
                {
                    Dictionary<String, String> pDictTempTwo = m_dictPipeThickness[(int)eMaterial];
                    if (pDictTempTwo.ContainsKey(strLuBanDiameter))
                    {
                        strLuBanThickness = pDictTempTwo[strLuBanDiameter];
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 材质匹配
        /// </summary>
        private readonly Dictionary<int, Dictionary<String, String>> m_dictPipeDiameter;

        /// <summary>
        /// 材质匹配
        /// </summary>
        private readonly Dictionary<int, Dictionary<String, String>> m_dictPipeThickness;

        /// <summary>
        /// revit族材质判断关键词匹配表
        /// </summary>
        private readonly Dictionary<String, List<String>> m_dictPipeMaterialJudgement;
    }
}
