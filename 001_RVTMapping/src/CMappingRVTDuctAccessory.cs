/*
 * Picks which kind of HVAC duct accessory a Revit family instance is by searching its family name
 * for keywords. It also fills the inherited m_dictMEPDomainTypeMatch table, which pairs each HVAC
 * component type with a $-separated code string. GetLBIMNodeType reads the inherited m_pElement
 * and writes its answer through the eType pointer. It leaves eDomain as the caller set it. Every
 * type it can write is a key of the HVAC table built here.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;

namespace RVTMapping
{
    class CMappingRVTDuctAccessory : CMappingRVTMEPNode
    {
        /// <summary>
        /// 根据RVT对象，获取领域构件,转换对象类型,从rvt对象获取类型号信息
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, LBIM.Product.ELBIMComponentType* eType)
        {
            *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_DM_Valve;
            // m_pElement must be a FamilyInstance; for any other element the as-cast gives null
            // and reading Symbol on the next line throws NullReferenceException.
            FamilyInstance insFitting = m_pElement as FamilyInstance;
            string name = insFitting.Symbol.Family.Name;
            // A null or empty family name skips every keyword check and keeps the valve default
            // written above.
            if (!string.IsNullOrEmpty(name))
            {
                // Branches are tested top to bottom and the first hit wins, so a name holding both
                // 阀 and 法兰 is classed as a valve, and a name matching nothing stays a valve.
                name = name.ToLower();
                //阀
                if (-1 != name.IndexOf("阀"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_DM_Valve;
                }
                //法兰
                else if (-1 != name.IndexOf("法兰"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_DM_Flange;
                }
                //风帽
                else if (-1 != name.IndexOf("风帽"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_Cap;
                }
                //静压箱
                else if (-1 != name.IndexOf("静压"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_DHB;
                }
                //消声器
                else if (-1 != name.IndexOf("消声"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_Sound_Attenu;
                }
                //过滤器
                else if (-1 != name.IndexOf("过滤器"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_Fitler;
                }
            }
        }

        /// <summary>
        /// 初始化不同专业不同领域的数据
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            //暖通管道配件-阀门
            Dictionary<int, string> dictHVAC = new Dictionary<int, string>();
            // Keys are enum values cast to int. The six accessory codes share the 4$2$ prefix and
            // differ only in their last field.
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_DM_Valve, "4$2$1$");//阀门
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_DM_Flange, "4$2$2$");//法兰
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_Cap, "4$2$3$");//风帽
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_DHB, "4$2$400$");//静压箱
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_Sound_Attenu, "4$2$401$");//消声器
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DFT_DA_Fitler, "4$2$402$");//过滤器
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_HVAC_Blender, "4$3$5$");//混合箱
            // Dictionary.Add throws ArgumentException if the HVAC key is already present, so this
            // initialiser can run only once against a table that lacks it.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeHVAC, dictHVAC);
        }
    }
}
