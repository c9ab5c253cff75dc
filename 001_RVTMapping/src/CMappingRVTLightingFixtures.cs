/*
 * Classifies a Revit lighting-fixture family instance under the electrical domain as a wall lamp,
 * a bulk lamp or an other lamp, using keywords in its family name. It also registers the
 * electrical table in m_dictMEPDomainTypeMatch, which maps these lamp types to code strings.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;

namespace RVTMapping
{
    class CMappingRVTLightingFixtures : CMappingRVTMEPNode
    {
        /// <summary>
        /// 根据RVT对象，获取领域构件,转换对象类型,从rvt对象获取类型号信息
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, LBIM.Product.ELBIMComponentType* eType)
        {
            //默认为电气-灯具
            *eDomain = ELBIMDomainType.kELBIMDomainTypeElectricity;
            *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_EP_Lamps_Other;
            // m_pElement must be a FamilyInstance, or this cast gives null and the next line
            // throws NullReferenceException.
            FamilyInstance insFitting = m_pElement as FamilyInstance;
            string name = insFitting.Symbol.Family.Name;
            if (!string.IsNullOrEmpty(name))
            {
                // The wall check runs first, so a name containing both 壁 and 块状 is a wall lamp.
                // Names with neither keyword, and empty names, keep the other-lamp default.
                name = name.ToLower();
                //布灯-镶板灯
                if (-1 != name.IndexOf("壁") || -1 != name.IndexOf("壁灯"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_EP_Lamps_Wallp;
                }
                //布灯-块灯
                else if (-1 != name.IndexOf("块状"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_EP_Lamps_Other_Bulk;
                }
            }
        }

        /// <summary>
        /// 初始化不同专业不同领域的数据
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            //电气设备-灯具，布灯
            Dictionary<int, string> dictHVAC = new Dictionary<int, string>();
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_EP_Lamps_Other, "3$3$1$");//其他
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SystemSets_Other, "3$3$4$");//给排水器具-其他
            // This code equals the other-lamp code above, so wall lamps and other lamps resolve to
            // the same string.
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_EP_Lamps_Wallp, "3$3$1$");//布灯-镶板灯：墙灯
            dictHVAC.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_EP_Lamps_Other_Bulk, "3$3$600$");//布灯-块灯
            // Add throws if the electrical key already exists, so this runs once per table.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeElectricity, dictHVAC);
        }
    }
}
