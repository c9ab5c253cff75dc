using Autodesk.Revit.DB;

namespace RVTMapping
{
    /// <summary>One export floor: id and number, bottom and top elevation (the units of SetRVTFloorInfo, feet from 007).</summary>
    public class sFloorInfo
    {
        public string m_sID;
        public int m_iName;
        public double m_dTop;
        public double m_dBot;
    }

    /// <summary>A valve's relation to the curves it sits on (kept by CLBIMDataManager; no mapper fills it yet).</summary>
    public class sValveRelCurveInfo
    {
    }

    public enum EArcMaterial
    {
        enumERVTMaterialType_Other_Gen,
        enumERVTMaterialType_Steel_Gen,
        enumERVTMaterialType_Concrete_Gen,
        enumERVTMaterialType_Brick_Gen,
        eWood,
    }

    public enum EARCType
    {
        ARC_LCURTAINGRID,
        ARC_LCURTAINMULLION,
        ARC_ROOF,
        ARC_FLOOR,
        ARC_FLOOR_FOUNDATION,
        ARC_SLAB_ROOF,
        ARC_MAX,
    }

    public enum EMEPType
    {
        MEP_TYPE_DUCT_SEG,
        MEP_TYPE_FLEX_DUCT_SEG,
        MEP_TYPE_DUCT_ACCESSORY,
        MEP_TYPE_DUCT_TERMINAL,
        MEP_TYPE_PIPE,
        MEP_TYPE_FLEX_PIPE,
        MEP_TYPE_PIPE_ACCESSORY,
        MEP_TYPE_SPRINKLER,
        MEP_TYPE_PLUMBING_FIXTURE,
        MEP_TYPE_CABLETRAY,
        MEP_TYPE_CONDUIT,
        MEP_TYPE_WIRE,
        MEP_TYPE_LIGHTING_FIXTURE,
        MEP_TYPE_MECHANICAL_EQUIPMENT,
        MEP_TYPE_ELETRICAL_EQUIPMENT,
        MEP_TYPE_ELETRICAL_DEVICE,
        MEP_TYPE_COMMUNICATION_DEVICE,
        MEP_TYPE_DATA_DEVICE,
        MEP_TYPE_FIRE_ALARM_DEVICE,
        MEP_TYPE_LIGHTING_DEVICE,
        MEP_TYPE_NURSE_CALL_DEVICE,
        MEP_TYPE_TELEPHONE_DEVICE,
        MEP_TYPE_SECURITY_DEVICE,
    }

    public enum EExportFileType
    {
        EPT_LBD,
        E_EXPORT_TYPE_RNDG,
        E_EXPORT_TYPE_KEYCON,
    }

    /// <summary>Attribute kinds of the attribute table; no code reads a member.</summary>
    public enum EAttType
    {
    }

    public enum EPipeMaterialType
    {
        PMT_Cast_Iron,
        PMT_Cap_Depressed_Steel,
        PMT_Gal_Steel,
        PMT_Weld_Steel,
        PMT_PPR_Valve,
        PMT_HT_Zinc_Steel,
        PMT_power_Cohesion,
    }

    public enum ETypeOfEndPoint
    {
        eBeginPt,
        eEndPt,
    }

    public static class CCommonTools
    {
        /// <summary>The architectural kind of a category: roofs, floors, curtain panels (grid) and mullions; ARC_MAX for the rest.</summary>
        public static EARCType GetRVTArcType(BuiltInCategory eCategory)
        {
            switch (eCategory)
            {
                case BuiltInCategory.OST_Roofs:
                    return EARCType.ARC_ROOF;
                case BuiltInCategory.OST_Floors:
                    return EARCType.ARC_FLOOR;
                case BuiltInCategory.OST_CurtainWallPanels:
                    return EARCType.ARC_LCURTAINGRID;
                case BuiltInCategory.OST_CurtainWallMullions:
                    return EARCType.ARC_LCURTAINMULLION;
            }
            return EARCType.ARC_MAX;
        }

        /// <summary>The parameter's value as text (an element id as the element's name); false when there is none.</summary>
        public static bool GetParaValue(Parameter pParam, ref string strValue)
        {
            if (null == pParam || !pParam.HasValue)
            {
                return false;
            }
            switch (pParam.StorageType)
            {
                case StorageType.String:
                    strValue = pParam.AsString();
                    break;
                case StorageType.Integer:
                    strValue = pParam.AsInteger().ToString();
                    break;
                case StorageType.Double:
                    strValue = pParam.AsValueString();
                    break;
                case StorageType.ElementId:
                    strValue = pParam.AsValueString();
                    break;
                default:
                    return false;
            }
            return null != strValue;
        }
    }
}
