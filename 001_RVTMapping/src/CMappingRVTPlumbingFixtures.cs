/*
 * Classifies a Revit plumbing-fixture family instance under the drainage/water-supply domain as a
 * washbasin, bathtub, shower, urinal, toilet or other fixture. It uses Chinese and English
 * keywords in its family name. It also registers the matching drainage table of code strings in
 * m_dictMEPDomainTypeMatch. GetLBIMNodeType always writes the drainage domain, and every type it
 * can write is a key of that table.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;

namespace RVTMapping
{
    class CMappingRVTPlumbingFixtures : CMappingRVTMEPNode
    {
        /// <summary>
        /// 根据RVT对象，获取领域构件,转换对象类型,从rvt对象获取类型号信息
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, LBIM.Product.ELBIMComponentType* eType)
        {
            *eDomain = ELBIMDomainType.kELBIMDomainTypeDrainWater;
            *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SystemSets_Other;
            // m_pElement must be a FamilyInstance; otherwise this cast is null and the next line
            // throws NullReferenceException.
            FamilyInstance insFitting = m_pElement as FamilyInstance;
            string name = insFitting.Symbol.Family.Name;
            // The washbasin test runs first, so a name with both 洗面 and 浴盆 is a washbasin. The
            // bathtub test excludes shower words because 淋浴盆 contains 浴盆, so that name fails the
            // bathtub test and is caught by the shower branch next. A null, empty or unmatched
            // name ends with the other-fixture type.
            if (!string.IsNullOrEmpty(name))
            {
                // Lowercasing lets names such as Lavatory, Shower Tray or Water Closet hit the
                // lowercase English keywords.
                name = name.ToLower();
                //洗面器
                if (-1 != name.IndexOf("洗面") || -1 != name.IndexOf("洗脸") || -1 != name.IndexOf("lavatory") || -1 != name.IndexOf("washbasin"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Facewash;
                }
                //浴盆
                else if ((-1 != name.IndexOf("浴盆") || -1 != name.IndexOf("浴池") || -1 != name.IndexOf("tub")) && -1 == name.IndexOf("淋浴") && -1 == name.IndexOf("沐浴") && -1 == name.IndexOf("shower"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Bathtub;
                }
                //淋浴盆
                else if (-1 != name.IndexOf("淋浴") || -1 != name.IndexOf("沐浴") || -1 != name.IndexOf("shower"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Shower;
                }
                //小便器
                else if (-1 != name.IndexOf("小便") || -1 != name.IndexOf("urinal"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Urinal;
                }
                //大便器
                else if (-1 != name.IndexOf("大便") || -1 != name.IndexOf("坐便") || -1 != name.IndexOf("马桶") || -1 != name.IndexOf("净身") || -1 != name.IndexOf("蹲便") || -1 != name.IndexOf("closet"))
                {
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Closestool;
                }
                else{
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SystemSets_Other;
                }
            }
        }

        /// <summary>
        /// 初始化不同专业不同领域的数据
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            //给排水器具与设备
            Dictionary<int, string> dictDW = new Dictionary<int, string>();
            // Codes 2$4$1$ through 2$4$6$ follow the order of the branches above, with other last.
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Facewash, "2$4$1$");//洗面器
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Bathtub, "2$4$2$");//浴盆
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Shower, "2$4$3$");//淋浴盆
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Urinal, "2$4$4$");//小便器
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SG_Closestool, "2$4$5$");//大便器
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPEI_SystemSets_Other, "2$4$6$");//其他
            // Add throws if the drainage key already exists, so this runs once per table.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeDrainWater, dictDW);
        }
    }
}
