/*
 * Classifies a Revit mechanical-equipment family instance from keywords in its lowercased family
 * name. It picks both a domain (HVAC, drainage/water supply or fire protection) and a component
 * type. It also builds three per-domain tables in the inherited m_dictMEPDomainTypeMatch that map
 * component types to code strings. GetLBIMNodeType walks one long if/else-if chain whose order
 * settles overlaps: broad keywords placed early claim names that later, narrower branches would
 * also match. Each domain/type pair written by any branch is present as a key pair in the tables
 * built by InitMEPDoaminTypeMatchData.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;

namespace RVTMapping
{
    class CMappingRVTMechanicalEquipment : CMappingRVTMEPNode
    {
        /// <summary>
        /// 根据RVT对象，获取领域构件,转换对象类型,从rvt对象获取类型号信息
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, LBIM.Product.ELBIMComponentType* eType)
        {
            //默认为暖通
            *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
            *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other;
            // m_pElement must be a FamilyInstance; for any other element the as-cast gives null
            // and the Symbol read below throws NullReferenceException.
            FamilyInstance insFitting = m_pElement as FamilyInstance;
            // Only the family name feeds the classification; every branch below tests just this
            // string.
            string name = insFitting.Symbol.Family.Name;
            // A null or empty name skips the chain and keeps the HVAC/HVAC_Other defaults, and an
            // unmatched name reaches the final else, which writes the same pair. Substring order
            // matters throughout: 消火栓箱 is tested before 消火栓, since the shorter keyword lies inside
            // the longer one. 膨胀水箱 is taken as auxiliary equipment before the general 水箱 check.
            // Named pumps such as 热泵 or 离心泵 become HVAC heat pumps before the catch-all 泵 branch
            // sends any remaining pump, e.g. 排污泵, to drainage.
            if (!string.IsNullOrEmpty(name))
            {
                // Lowercasing lets the English keywords (ahu, fan, vav, wshp, cooling tower, water
                // heater, tank) match in any case, e.g. AHU-1. Exclusions steer overlapping names.
                // 地暖盘管 contains 盘管 but is kept out of fan coils and reaches drainage auxiliary
                // equipment. 暖风机 contains 风机 but skips other fans and reaches the warm-air branch.
                // 空气幕 skips other fans and lands in the vav/mixing-box branch. The other-fan test
                // also matches any 空气, so 空气源热泵 becomes Other_Fan before the pump branch.
                name = name.ToLower();
                //空调机组
                if (-1 != name.IndexOf("空调") || -1 != name.IndexOf("空调机组") || -1 != name.IndexOf("空气处理") || -1 != name.IndexOf("ahu") || -1 != name.IndexOf("空调设备"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Air_Conditioning;
                }
                //风机盘管
                else if ((-1 != name.IndexOf("盘管") || -1 != name.IndexOf("风机盘管")) && -1 == name.IndexOf("地暖盘管"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Fan_Coil_Unit;
                }
                //其他风机
                else if (-1 == name.IndexOf("暖风") && -1 == name.IndexOf("空气幕") && (-1 != name.IndexOf("风机") || -1 != name.IndexOf("鼓风") || -1 != name.IndexOf("吹风") || -1 != name.IndexOf("加热") || -1 != name.IndexOf("排风")
                    || -1 != name.IndexOf("加湿") || -1 != name.IndexOf("除湿") || -1 != name.IndexOf("空气") || -1 != name.IndexOf("空气干燥") || -1 != name.IndexOf("空气压缩")
                    || -1 != name.IndexOf("风扇") || -1 != name.IndexOf("fan")))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other_Fan;
                }
                //除尘器
                else if (-1 != name.IndexOf("除尘"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Dust_Removal;
                }
                //vav
                else if (-1 != name.IndexOf("vav") || -1 != name.IndexOf("混合箱") || -1 !=name.IndexOf("空气幕"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Blender;
                }
                //冷水机组
                else if (-1 != name.IndexOf("冷水机组"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Water_Chiller;
                }
                //锅炉
                else if (-1 != name.IndexOf("锅炉"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Boiler;
                }
                //泵
                else if (-1 != name.IndexOf("端吸泵") || -1 != name.IndexOf("离心泵") || -1 != name.IndexOf("污水泵") || -1 != name.IndexOf("管道泵") || -1 != name.IndexOf("回收泵") || -1 != name.IndexOf("热泵") || -1 != name.IndexOf("水源热泵") || -1 != name.IndexOf("wshp"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Heat_Pump;
                }
                //冷却塔
                else if (-1 != name.IndexOf("冷却塔") || -1 != name.IndexOf("cooling tower") || -1 != name.IndexOf("冷凝器"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Cooling_Tower;
                }
                //散热器
                else if (-1 != name.IndexOf("散热"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Hydroradiator;
                }
                //暖风机
                else if (-1 != name.IndexOf("暖风"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Warm_Air_Conveyor;
                }
                //给排水设备,水箱，冷热水机组（含：热交换器、水箱、冷却塔、膨胀水箱、软水器、地暖盘管、热水器）
                else if (-1 != name.IndexOf("热交换器") || -1 != name.IndexOf("膨胀水箱") || -1 != name.IndexOf("软水") || -1 != name.IndexOf("地暖盘管") || -1 != name.IndexOf("热水器") || -1 != name.IndexOf("water heater"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeDrainWater;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Auxiliary_Equipment;
                }
                //水箱
                else if (-1 != name.IndexOf("水箱") || -1 != name.IndexOf("tank"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeDrainWater;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_WT_Other;
                }
                //给排水泵
                else if (-1 != name.IndexOf("泵") || -1 != name.IndexOf("开水器"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeDrainWater;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Pump;
                }
                //消防设施设备（特指消防用水设施设备）
                else if (-1 != name.IndexOf("消火栓箱"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeFire;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Indoor_Hydrant_Fire_Box;
                }
                else if (-1 != name.IndexOf("消火栓"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeFire;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Indoor_Hydrant;
                }
                else if (-1 != name.IndexOf("灭火器"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeFire;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Fire_Extinguisher;
                }
                else if (-1 != name.IndexOf("气压罐"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeFire;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Pressure_Tank;
                }
                else if (-1 != name.IndexOf("储气瓶"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeFire;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Gas_Cylinder;
                }
                else
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other;
                } 
            }
        }

        /// <summary>
        /// 初始化不同专业不同领域的数据
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            //暖通设备
            Dictionary<int, string> dictHVAC = new Dictionary<int, string>();
            // HVAC table: air-side equipment codes share the 4$3$ prefix, and plant-side codes
            // share 4$5$.
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Air_Conditioning, "4$3$1$");//空调机组
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Fan_Coil_Unit, "4$3$2$");//风机盘管
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other_Fan, "4$3$3$");//风机-其他
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Dust_Removal, "4$3$4$");//通风系统设备-除尘器
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Blender, "4$3$5$");//排烟系统设备-混合箱
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Water_Chiller, "4$5$1$");//制冷系统设备-冷水机组
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Boiler, "4$5$2$");//采暖系统设备-锅炉
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Heat_Pump, "4$5$3$");//采暖系统设备-泵
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Cooling_Tower, "4$5$4$");//采暖系统设备-冷却塔
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Hydroradiator, "4$5$5$");//采暖系统设备-散热器
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Warm_Air_Conveyor, "4$5$6$");//采暖系统设备-暖风
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other, "4$5$7$");//其他
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Auxiliary_Equipment, "4$5$800$");//附属设备
            // Each of the three domain keys is added once; running this initialiser again on the
            // same table would throw ArgumentException.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeHVAC, dictHVAC);

            //给排水设备
            Dictionary<int, string> dictDW;
            dictDW = new Dictionary<int, string>();
            // Drainage table. The enum value eELBIMBldMEPFM_HVAC_Other also serves as its other
            // key, so that one value maps to 4$5$7$, 2$5$3$ or 5$3$3$ depending on the domain
            // table it sits in.
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Pump, "2$5$1$");//泵
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_WT_Other, "2$5$2$");//水池-其他
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other, "2$5$3$");//其他
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Auxiliary_Equipment, "2$5$400$");//附属设备
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeDrainWater, dictDW);

            //消防设施设备
            Dictionary<int, string> dictFire;
            dictFire = new Dictionary<int, string>();
            // Fire table: the HVAC heat-pump value is reused as its pump key. Auxiliary equipment
            // appears in all three tables with a separate code each (4$5$800$, 2$5$400$,
            // 5$6$300$).
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Indoor_Hydrant, "5$2$1$");//室内消火栓
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Indoor_Hydrant_Fire_Box, "5$2$2$");//室内消火栓箱
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Heat_Pump, "5$3$1$");//泵
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Fire_Extinguisher, "5$3$2$");//灭火器	
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other, "5$3$3$");//其他
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Pressure_Tank, "5$6$1$");//气压给水设备-隔膜式气压罐	
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Gas_Cylinder, "5$6$2$");//气体灭火系统组件储存装置	
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Auxiliary_Equipment, "5$6$300$");//附属设备
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeFire, dictFire);
        }
    }
}
