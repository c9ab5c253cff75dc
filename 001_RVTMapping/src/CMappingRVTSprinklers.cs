/*
 * Classifies a Revit sprinkler-category family instance. It becomes a drainage-domain sprinkler
 * head when its family name mentions 喷淋, a fire-domain gas detector when it mentions 气体, and an
 * other fire detector otherwise. The class also registers the drainage and fire tables in
 * m_dictMEPDomainTypeMatch, holding the code strings for those three types. GetLBIMNodeType sets
 * the domain on every path, so the domain written always has a table containing the type written.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using LBIM.DomainResource;

namespace RVTMapping
{
    class CMappingRVTSprinklers : CMappingRVTMEPNode
    {
        /// <summary>
        /// 根据RVT对象，获取领域构件,转换对象类型,从rvt对象获取类型号信息
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, LBIM.Product.ELBIMComponentType* eType)
        {
            //默认为消防-火灾探测器
            *eDomain = ELBIMDomainType.kELBIMDomainTypeFire;
            *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_SystemSets_Other;
            // Requires m_pElement to be a FamilyInstance, or the cast yields null and the Symbol
            // read throws NullReferenceException.
            FamilyInstance insFitting = m_pElement as FamilyInstance;
            string name = insFitting.Symbol.Family.Name;
            if (!string.IsNullOrEmpty(name))
            {
                name = name.ToLower();
                // 喷淋 is tested before 气体, so a name with both becomes a sprinkler. A name with
                // neither, or an empty name, keeps the fire-domain other-detector default.
                if (-1 != name.IndexOf("喷淋"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeDrainWater;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_Sprinkler;//洒水喷头
                }
                else if (-1 != name.IndexOf("气体"))
                {
                    *eDomain = ELBIMDomainType.kELBIMDomainTypeFire;
                    *eType = LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Gas_Fire_Detect;
                }
            }
            //消防与给排水的设备都在此图元下绘制，需要强制转换其中消防给排水喷淋到给排水中
        }

        /// <summary>
        /// 初始化不同专业不同领域的数据
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            //给排水管道设施
            Dictionary<int, string> dictDW = new Dictionary<int, string>();
            dictDW.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_DPTING_DA_AA_Sprinkler, "2$3$1$");//洒水喷头
            // Each domain key is added once; repeating this initialiser on the same table throws
            // ArgumentException.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeDrainWater, dictDW);

            //消防管道设施
            Dictionary<int, string> dictFire;
            dictFire = new Dictionary<int, string>();
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_SystemSets_Other, "5$1$1$");//火灾探测器-其他
            dictFire.Add((int)LBIM.Product.ELBIMComponentType.eELBIMBldMEPFM_FPS_FA_AA_Gas_Fire_Detect, "5$1$2$");//火灾探测器-气体火灾探测器
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.kELBIMDomainTypeFire, dictFire);
        }
    }
}
