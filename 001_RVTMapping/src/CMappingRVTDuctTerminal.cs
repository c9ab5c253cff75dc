/*
 * Classifies a Revit duct-terminal family instance as a supply, fresh-air, return, exhaust or
 * smoke-exhaust air terminal. It does this by matching Chinese and English keywords in its
 * lowercased family name. It also adds the HVAC table to the inherited m_dictMEPDomainTypeMatch,
 * giving each terminal type a code string. GetLBIMNodeType always writes the HVAC domain, so each
 * domain/type pair it produces falls under that one table.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;

namespace RVTMapping
{
    class CMappingRVTDuctTerminal : CMappingRVTMEPNode
    {
        /// <summary>
        /// 根据RVT对象，获取领域构件,转换对象类型,从rvt对象获取类型号信息
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, LBIM.Product.ELBIMComponentType* eType)
        {
            //默认为风口
            *eDomain = ELBIMDomainType.kELBIMDomainTypeHVAC;
            *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Supply;

            // Requires m_pElement to be a FamilyInstance; otherwise the as-cast yields null and
            // the Symbol access below throws NullReferenceException.
            FamilyInstance insFitting = m_pElement as FamilyInstance;
            string name = insFitting.Symbol.Family.Name;
            // Checks run in order and stop at the first hit. A name with both 送风 and 回风 becomes a
            // supply terminal. A null, empty or unmatched name keeps the supply default set above.
            if (!string.IsNullOrEmpty(name))
            {
                // Lowercasing lets mixed-case English names such as Return Grille or Exhaust Fan
                // match the lowercase keywords.
                name = name.ToLower();
                //送风风口
                if (-1 != name.IndexOf("送风") || -1 != name.IndexOf("supply"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Supply;
                }
                //新风风口
                else if (-1 != name.IndexOf("新风") || -1 != name.IndexOf("new") || -1 != name.IndexOf("fresh"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_New_Air;
                }
                //回风风口
                else if (-1 != name.IndexOf("回风") || -1 != name.IndexOf("return"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Return;
                }
                //排风风口
                else if (-1 != name.IndexOf("排风") || -1 != name.IndexOf("exhaust"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Exhaust;
                }
                //排烟风口
                else if (-1 != name.IndexOf("排烟"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Smoke_Exhaust;
                }
            }
        }

        /// <summary>
        /// 初始化不同专业不同领域的数据
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            //暖通管道配件
            Dictionary<int, string> dictHVAC = new Dictionary<int, string>();
            // All six codes share the 4$6$ prefix and differ only in the last field.
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Supply, "4$6$1$");//送风
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_New_Air, "4$6$2$");//新风
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Return, "4$6$3$");//回风
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Exhaust, "4$6$4$");//排风
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Smoke_Exhaust, "4$6$5$");//排烟
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DT_Other, "4$6$6$");//其他
            // Add throws ArgumentException on a repeated domain key, so the HVAC entry can be
            // registered only once per table.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeHVAC, dictHVAC);
        }
    }
}
