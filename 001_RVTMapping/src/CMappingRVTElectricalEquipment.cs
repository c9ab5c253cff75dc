/*
 * Classifies a Revit electrical equipment family instance into an LBIM component type by keyword
 * search of its lower-cased family name. It also registers the tables that map component types to
 * '$'-delimited code strings. GetLBIMNodeType always reports the MEP domain, varies only the
 * component type, and falls back to the generic other-component type when nothing matches.
 * InitMEPDoaminTypeMatchData fills the inherited m_dictMEPDomainTypeMatch with an MEP table and an
 * ArchitectureStructură table.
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
    class CMappingRVTElectricalEquipment : CMappingRVTMEPNode
    {
        /// <summary>
        /// Writes through both pointers, which must be writable; after the default assignment only
        /// the type changes, never the domain.
        /// </summary>
        protected override unsafe void GetLBIMNodeType(ELBIMDomainType* eDomain, ELBIMComponentType* eType)
        {
            *eDomain = ELBIMDomainType.ELDT_MechanicalElectricalPlumbing;
            *eType = ELBIMComponentType.ECT_MEPComponentTypeOther;
            // m_pElement must be a FamilyInstance; for any other element the as-cast yields null
            // and the next line dereferences it.
            FamilyInstance oInstance = m_pElement as FamilyInstance;
            string strFamilyName = oInstance.Symbol.Family.Name;
            // A null or empty name keeps the MEP fallback pair.
            if (!string.IsNullOrEmpty(strFamilyName))
            {
                strFamilyName = strFamilyName.ToLower();
                // The first match wins, and the broad single-character keywords in the box,
                // cabinet and panel branches come after the transformer branch. For example,
                // "Transformer Cabinet" lowercases to contain "transformer" and is classed as
                // transform equipment, not as a cabinet. A name holding both the box and cabinet
                // characters goes to the box branch.
                if (-1 != strFamilyName.IndexOf("变压器") || -1 != strFamilyName.IndexOf("transformer") || -1 != strFamilyName.IndexOf("发电机") || -1 != strFamilyName.IndexOf("驱动器") || -1 != strFamilyName.IndexOf("电源") || -1 != strFamilyName.IndexOf("断路器") || -1 != strFamilyName.IndexOf("断路开关") || -1 != strFamilyName.IndexOf("switchboard"))
                {
                    *eType = ELBIMComponentType.ECT_ElectricalEquipmentTransformEquipment;
                }
                else if (-1 != strFamilyName.IndexOf("配电箱") || -1 != strFamilyName.IndexOf("panelboard") || -1 != strFamilyName.IndexOf("箱"))
                {
                    *eType = ELBIMComponentType.ECT_ElectricalEquipmentPowerDistributionBox;
                }
                else if (-1 != strFamilyName.IndexOf("配电柜") || -1 != strFamilyName.IndexOf("开关柜") || -1 != strFamilyName.IndexOf("电动机控制中心") || -1 != strFamilyName.IndexOf("柜"))
                {
                    *eType = ELBIMComponentType.ECT_ElectricalEquipmentPowerDistributionCabinet;
                }
                else if (-1 != strFamilyName.IndexOf("配电盘") || -1 != strFamilyName.IndexOf("开关板") || -1 != strFamilyName.IndexOf("盘"))
                {
                    *eType = ELBIMComponentType.ECT_ElectricalEquipmentPowerDistributionPanel;
                }
                else if (-1 != strFamilyName.IndexOf("电流表") || -1 != strFamilyName.IndexOf("电压表") || -1 != strFamilyName.IndexOf("电度表") || -1 != strFamilyName.IndexOf("电铃"))
                {
                    *eType = ELBIMComponentType.ECT_ElectricalEquipmentSAwakeningInstrument;
                }
            }

        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so this must run once per
        /// m_dictMEPDomainTypeMatch, and no type may repeat within a table.
        /// </summary>
        protected override void InitMEPDoaminTypeMatchData()
        {
            System.Collections.Generic.Dictionary<int, System.String> dictType_Electrical = new System.Collections.Generic.Dictionary<int, System.String>();
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentTransformEquipment, "3$4$1$");//变压器/控制柜/配电设备--Electrical--ECT_ElectricalEquipmentTransformEquipment
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPTypeMotor, "3$4$2$");//电动机--Electrical--ECT_MEPTypeMotor
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_MEPComponentTypeOther, "3$4$3$");//其他机电构件--HVAC--ECT_MEPComponentTypeOther
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentPowerDistributionBox, "3$2$1$");//配电箱--Electrical--ECT_ElectricalEquipmentPowerDistributionBox
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentPowerDistributionCabinet, "3$2$2$");//配电柜--Electrical--ECT_ElectricalEquipmentPowerDistributionCabinet
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentPowerDistributionPanel, "3$2$3$");//照明配电盘--Electrical--ECT_ElectricalEquipmentPowerDistributionPanel
            dictType_Electrical.Add((int)ELBIMComponentType.ECT_ElectricalEquipmentSAwakeningInstrument, "3$2$4$");//指示仪表--Electrical--ECT_ElectricalEquipmentSAwakeningInstrument
            // Includes every type GetLBIMNodeType can return, including the fallback, all under
            // the MEP domain it always reports.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.ELDT_MechanicalElectricalPlumbing, dictType_Electrical);

            System.Collections.Generic.Dictionary<int, System.String> dictType_ArchitectureStructură = new System.Collections.Generic.Dictionary<int, System.String>();
            dictType_ArchitectureStructură.Add((int)ELBIMComponentType.ECT_LBBuildComponentTypeMotorBase, "6$1$1$");//电动机机座--LBBuildComponent--ECT_LBBuildComponentTypeMotorBase
            dictType_ArchitectureStructură.Add((int)ELBIMComponentType.ECT_LBBuildComponentTypeOther, "6$1$2$");//其他地块构件--LBBuildComponent--ECT_LBBuildComponentTypeOther
            // Registered under ArchitectureStructură with its own two component types; its keys do
            // not overlap with the MEP table.
            m_dictMEPDomainTypeMatch.Add((int)ELBIMDomainType.ELDT_ArchitectureStructură, dictType_ArchitectureStructură);
        }

    }
}
