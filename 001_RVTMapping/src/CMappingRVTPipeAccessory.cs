/*
 * Classifies a Revit pipe-accessory family instance as a valve, flange, tap, drainage fitting,
 * fire-protection device or other accessory, using keywords in its lowercased family name. It also
 * builds drainage, HVAC and fire tables in the inherited m_dictMEPDomainTypeMatch that map these
 * types to code strings. GetLBIMNodeType never writes eDomain. Instead it reads the domain the
 * caller already stored there, to choose between drainage-only and fire-only types, and leaves it
 * unchanged.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;

namespace RVTMapping
{
    class CMappingRVTPipeAccessory : CMappingRVTMEPNode
    {
        /// <summary>
        /// 根据RVT对象，获取领域构件,转换对象类型,从rvt对象获取类型号信息
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, LBIM.Product.ELBIMComponentType* eType)
        {
            //默认为附件
            *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_Other;
            // Requires m_pElement to be a FamilyInstance; any other element makes this cast null
            // and the Symbol access throws NullReferenceException.
            FamilyInstance insFitting = m_pElement as FamilyInstance;
            string name = insFitting.Symbol.Family.Name;
            // A null or empty family name keeps the DPTING_Other default.
            if (!string.IsNullOrEmpty(name))
            {
                // Lowercasing lets names written with S弯 or P弯 match the s弯 and p弯 keywords.
                name = name.ToLower();
                // Names mentioning 压力表, 温度计, 流量计 or 水表 skip all classification and stay
                // DPTING_Other. For the rest, the valve test wins over the flange test. Only names
                // matching neither reach the domain-dependent checks.
                if (-1 == name.IndexOf("压力表") && -1 == name.IndexOf("温度计") && -1 == name.IndexOf("流量计") && -1 == name.IndexOf("水表"))
                {
                    //阀门-阀门,回流防止器，蒸汽疏水器，过滤器，分离器
                    if (-1 != name.IndexOf("阀") || -1 != name.IndexOf("回流防止器") || -1 != name.IndexOf("蒸汽疏水器") || -1 != name.IndexOf("过滤器") || -1 != name.IndexOf("分离器"))
                    {
                        *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Valve;
                        //法兰
                    } else if (-1 != name.IndexOf("法兰"))
                    {
                        *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Flange;
                    }
                    //给排水，消防（给排水附属设备、消防附属设备）按所属领域区分
                    else
                    {
                        // The result now depends on the incoming domain. Under drainage, 冷热水嘴 is
                        // tested before 水嘴 because 水嘴 lies inside it. Under fire, only the
                        // indicator, alarm and test devices are recognised. Under HVAC, or with no
                        // keyword hit, the type stays DPTING_Other. For example, 地漏 gives
                        // OtherGPPS with a drainage domain but DPTING_Other with HVAC.
                        if (ELBIMDomainType.kELBIMDomainTypeDrainWater == *eDomain)
                        {
                            //冷热水嘴
                            if (-1 != name.IndexOf("冷热水嘴"))
                            {
                                *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_CWMouth;
                            }
                            //水嘴
                            else if (-1 != name.IndexOf("水嘴"))
                            {
                                *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_Water_Mouth;
                            }
                            //gpps-1
                            else if (-1 != name.IndexOf("地漏") || -1 != name.IndexOf("清扫口") || -1 != name.IndexOf("雨水斗") || -1 != name.IndexOf("通气帽")
                                || -1 != name.IndexOf("检查口") || -1 != name.IndexOf("s弯") || -1 != name.IndexOf("p弯") || -1 != name.IndexOf("阻火圈") || -1 != name.IndexOf("伸缩节"))
                            {
                                *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_OtherGPPS;
                            }
                        }
                        //消防设施（特指消防用水设施）
                        else if (ELBIMDomainType.kELBIMDomainTypeFire == *eDomain)
                        {
                            //消防阀，消防组件，消防水池
                            if (-1 != name.IndexOf("水流指示器") || -1 != name.IndexOf("湿式报警装置") || -1 != name.IndexOf("末端试水装置"))
                            {
                                *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_OtherFirefighting;
                            }
                        }
                    }
                }
                else
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_Other ;
                }
            }
        }

        /// <summary>
        /// 初始化不同专业不同领域的数据
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            //给排水管道附件
            Dictionary<int, string> dictDW = new Dictionary<int, string>();
            // Drainage table: the tap, mixing-tap and drainage-fitting types appear only here,
            // matching the drainage-only branch.
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Valve, "2$2$1$");//阀门
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Flange, "2$2$2$");//法兰
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_Water_Mouth, "2$3$2$");//水嘴
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_CWMouth, "2$3$3$");//冷热水嘴
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_OtherGPPS, "2$3$4$");//给排水附属设备
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_Other, "2$3$6$");//其他
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Other, "2$5$3$");//其他
            // Each domain key is added once; a repeat call on the same table throws
            // ArgumentException.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeDrainWater, dictDW);

            //暖通管道附件
            Dictionary<int, string> dictHVAC;
            dictHVAC = new Dictionary<int, string>();
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Valve, "4$4$1$");//阀门
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Flange, "4$4$2$");//法兰
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_Other, "4$4$4$");//其他
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeHVAC, dictHVAC);

            //消防管道
            Dictionary<int, string> dictFire;
            dictFire = new Dictionary<int, string>();
            // Fire table: OtherFirefighting appears only here, matching the fire-only branch.
            // Valve and flange appear in all three tables with a per-domain code, e.g. a valve is
            // 2$2$1$, 4$4$1$ or 5$4$1$.
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Valve, "5$4$1$");//阀门
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_DM_Flange, "5$4$2$");//法兰
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_OtherFirefighting, "5$5$1$");//消防附属设施
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_Other, "5$5$2$");//其他
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeFire, dictFire);
        }
    }
}
