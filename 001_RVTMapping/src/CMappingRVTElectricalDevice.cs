/*
 * Classifies a Revit electrical device family instance into an LBIM domain and component type by
 * searching its lower-cased family name for Chinese and English keywords. It also fills the tables
 * that map each resulting component type to a '$'-delimited code string. GetLBIMNodeType writes
 * its result through two pointer arguments and falls back to the MEP domain with the generic
 * other-component type when no keyword matches. InitMEPDoaminTypeMatchData fills the inherited
 * m_dictMEPDomainTypeMatch with three domain tables. They are keyed by the same domain values
 * GetLBIMNodeType can produce, so each domain and type pair it returns has a matching entry.
 */
using RVTMapping;
using LBIM;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MIMP.Encapsulation;
using LBIM.APIAdapt;
using LBIM.Product;
using LBIM.DomainResource;

namespace RVTMapping
{
    /// <summary>
    /// Overrides two hooks of CMappingRVTMEPNode and adds no state of its own; it reads the
    /// inherited m_pElement and writes the inherited m_dictMEPDomainTypeMatch.
    /// </summary>
    class CMappingRVTElectricalDevice : CMappingRVTMEPNode
    {
        /// <summary>
        /// Both pointers must point to writable storage. They are set to the fallback pair first,
        /// so every path, including an empty family name, leaves a defined result.
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
        {
            *eDomain = ELBIMDomainType.ELDT_MechanicalElectricalPlumbing;
            *eType = ELBIMComponentType.ECT_MEPComponentTypeOther;
            // m_pElement must be a FamilyInstance, because the as-cast gives null for any other
            // element and the next line dereferences it.
            FamilyInstance oInstance = m_pElement as FamilyInstance;
            string strFamilyName = oInstance.Symbol.Family.Name;
            // A null or empty family name skips every keyword check and keeps the fallback pair.
            if (!string.IsNullOrEmpty(strFamilyName))
            {
                // Lower-casing lets English keywords match regardless of case, so "Light Switch"
                // becomes "light switch" and contains "switch"; Chinese characters are unchanged.
                strFamilyName = strFamilyName.ToLower();
                // Branches are tested top to bottom and the first hit wins, so a name holding both
                // an outlet keyword and a switch keyword is classed as an outlet. The hydrant-box
                // keyword is tested before the hydrant keyword, which is a substring of it, so
                // hydrant boxes are not classed as plain hydrants. The security, access-control
                // and hydrant branches also move the domain away from MEP.
                if (-1 != strFamilyName.IndexOf("插座") || -1 != strFamilyName.IndexOf("receptacle"))
                {
                    *eDomain = ELBIMDomainType.ELDT_MechanicalElectricalPlumbing;
                    *eType = ELBIMComponentType.ECT_MEPTypeOutlet;
                }
                else if (-1 != strFamilyName.IndexOf("开关") || -1 != strFamilyName.IndexOf("switch"))
                {
                    *eDomain = ELBIMDomainType.ELDT_MechanicalElectricalPlumbing;
                    *eType = ELBIMComponentType.ECT_MEPTypeSwitch;
                }
                else if(-1 != strFamilyName.IndexOf("电动机"))
                {
                    *eDomain = ELBIMDomainType.ELDT_MechanicalElectricalPlumbing;
                    *eType = ELBIMComponentType.ECT_MEPTypeMotor;
                }
                else if(-1 != strFamilyName.IndexOf("接线盒"))
                {
                    *eDomain = ELBIMDomainType.ELDT_MechanicalElectricalPlumbing;
                    *eType = ELBIMComponentType.ECT_MEPTypeJunctionBox;
                }
                else if (-1 != strFamilyName.IndexOf("安全报警") || -1 != strFamilyName.IndexOf("摄像机") || -1 != strFamilyName.IndexOf("电锁") || -1 != strFamilyName.IndexOf("探测器") || -1 != strFamilyName.IndexOf("传感器") || -1 != strFamilyName.IndexOf("sensor"))
                {
                    *eDomain = ELBIMDomainType.ELDT_ArchitectureStructură;
                    *eType = ELBIMComponentType.ECT_LBMechanicalTypeAlert;
                }
                else if (-1 != strFamilyName.IndexOf("读卡器") || -1 != strFamilyName.IndexOf("门卡"))
                {
                    *eDomain = ELBIMDomainType.ELDT_ArchitectureStructură;
                    *eType = ELBIMComponentType.ECT_LBMechanicalTypeAccessControlSystem;
                }
                else if (-1 != strFamilyName.IndexOf("消火栓箱"))
                {
                    *eDomain = ELBIMDomainType.ELDT_HabitatFactor;
                    *eType = ELBIMComponentType.ECT_LBEnvironmentTypeHydrantBox;
                }
                else if (-1 != strFamilyName.IndexOf("消火栓"))
                {
                    *eDomain = ELBIMDomainType.ELDT_HabitatFactor;
                    *eType = ELBIMComponentType.ECT_LBEnvironmentTypeHydrant;
                }
            }

        }

        /// <summary>
        /// Each inner dictionary is keyed by a component type cast to int and is registered under a
        /// domain value. Dictionary.Add throws on a repeated key, so this must run only once
        /// against a given m_dictMEPDomainTypeMatch, and no type may appear twice within one table.
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            System.Collections.Generic.Dictionary<int, System.String> dictType_Electrical = new System.Collections.Generic.Dictionary<int, System.String>();
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPTypeOutlet, "3$3$2$");//插座--Electrical--ECT_MEPTypeOutlet
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPTypeSwitch, "3$3$3$");//开关--Electrical--ECT_MEPTypeSwitch
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPTypeElectricalComponentOther, "3$3$4$");//其他机电构件--Electrical--ECT_MEPTypeElectricalComponentOther
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentTransformEquipment, "3$4$1$");//变压器/控制柜/配电设备--Electrical--ECT_ElectricalEquipmentTransformEquipment
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPTypeMotor, "3$4$2$");//电动机--Electrical--ECT_MEPTypeMotor
            // ECT_MEPComponentTypeOther is the fallback type from GetLBIMNodeType, so this entry
            // is what unmatched names resolve to under the MEP domain.
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPComponentTypeOther, "3$4$3$");//其他机电构件--HVAC--ECT_MEPComponentTypeOther
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPTypeJunctionBox, "3$5$1$");//接线盒--Electrical--ECT_MEPTypeJunctionBox
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentElectricalEquipment, "3$6$1$");//电气设备--Electrical--ECT_ElectricalEquipmentElectricalEquipment
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentLightingDevice, "3$6$2$");//照明设备--Electrical--ECT_ElectricalEquipmentLightingDevice
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_HabitatFactorTypeHabitatFactorOther, "3$6$3$");//其他栖居物--Electrical--ECT_HabitatFactorTypeHabitatFactorOther
            // Covers every type GetLBIMNodeType writes together with the MEP domain: outlet,
            // switch, motor, junction box and the fallback.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.ELDT_MechanicalElectricalPlumbing, dictType_Electrical);

            System.Collections.Generic.Dictionary<int, System.String> dictType_LBairManageSystem = new System.Collections.Generic.Dictionary<int, System.String>();
            dictType_LBairManageSystem.Add((int)ELBIMComponentType.ECT_LBMechanicalTypeAlert, "6$2$1$");//警报器--LBairManageSystem--ECT_LBMechanicalTypeAlert
            dictType_LBairManageSystem.Add((int)ELBIMComponentType.ECT_LBMechanicalTypeAccessControlSystem, "6$2$2$");//门禁系统--LBairManageSystem--ECT_LBMechanicalTypeAccessControlSystem
            // The same component type appears in the MEP table with a different code, so lookups
            // must select the domain table first.
            dictType_LBairManageSystem.Add((int)ELBIMComponentType.ECT_MEPComponentTypeOther, "6$2$3$");//其他机电构件--LBairManageSystem--ECT_MEPComponentTypeOther
            dictType_LBairManageSystem.Add((int)ELBIMComponentType.ECT_MEPTypeJunctionBox, "6$3$1$");//接线盒--LBairManageSystem--ECT_MEPTypeJunctionBox
            // Alert and access-control results are filed here because GetLBIMNodeType writes the
            // ArchitectureStructură domain for them.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.ELDT_ArchitectureStructură, dictType_LBairManageSystem);

            System.Collections.Generic.Dictionary<int, System.String> dictType_LBHabitatFactor = new System.Collections.Generic.Dictionary<int, System.String>();
            dictType_LBHabitatFactor.Add((int)ELBIMComponentType.ECT_LBEnvironmentTypeHydrantBox, "5$2$1$");//消火栓箱--LBHabitatFactor--ECT_LBEnvironmentTypeHydrantBox
            dictType_LBHabitatFactor.Add((int)ELBIMComponentType.ECT_LBEnvironmentTypeHydrant, "5$2$2$");//消火栓--LBHabitatFactor--ECT_LBEnvironmentTypeHydrant
            // Holds the two hydrant types that GetLBIMNodeType pairs with the HabitatFactor
            // domain.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.ELDT_HabitatFactor, dictType_LBHabitatFactor);
        }
    }
}
