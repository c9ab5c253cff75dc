/*
 * Plain data holders for Revit-to-bill mapping: custom bill items, a type's instance list, a
 * family's types keyed by type unique ID, merged bill quantities and per-type bill lists. Each
 * constructor gives its collections an empty instance, so callers can add entries without null
 * checks.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using Autodesk.Revit.DB;

namespace RVTMappingPDS
{
    /// <summary>
    /// 自定义清单用变量
    /// </summary>
    public class SCustomBillData
    {
        // 清单索引编码
        public int nIndex;
        // 清单项名称
        public string strName;
        // 项目特征
        public string strTrait;
        // 工程量单位
        public string strUnit;
        //工程量计算公式
        public string strFormula;
        public SCustomBillData()
        {
            // Defaults are index -1 and empty strings, so the text fields start non-null.
            nIndex = -1;
            strName = "";
            strTrait = "";
            strUnit = "";
            strFormula = "";
        }
    }
    /// <summary>
    /// 类型存储关联的实例或族存储关联的类型
    /// </summary>
    public class SRvtElementTypeData
    {
        // 构件类型唯一ID
        public string strUniqueId;
        // 构件类型类型id
        public ElementId ElementTypeId;
        // 构件类型类型关联的构件实例列表
        public List<ElementId> listFamilyInstace;

        /// <summary>
        /// strUniqueId is not set here and stays null; only the instance list is created.
        /// </summary>
        public SRvtElementTypeData()
        {
            ElementTypeId = null;
            listFamilyInstace = new List<ElementId>();
        }
    }
    /// <summary>
    /// Revit平台构建族中信息
    /// </summary>
    public class SRVTFamilyData
    {
        // 构件族唯一ID
        public string strUniqueId;
        // 构件族类型id
        public ElementId FamilyId;
        // 构件族中关联的构件类型，关键字为构件类型唯一ID
        public Dictionary<string, SRvtElementTypeData> MapElementTypeData;

        /// <summary>
        /// strUniqueId stays null; the type map starts empty.
        /// </summary>
        public SRVTFamilyData()
        {
            FamilyId = null;
            MapElementTypeData = new Dictionary<string, SRvtElementTypeData>();
        }
    }


    /// <summary>
    /// 定制清单设计结构--清单ID为key
    /// </summary>
    public class SMergedBillQuantity
    {
        public int nExtendCode;       // 扩展代码
        public string strName;         // 项目名称
        public string strTrait;        // 项目特征编码
        public string strUnit;         // 单位
        public double dQuantities;     // 工程量
        public SMergedBillQuantity()
        {
            // Only the quantity is set, to 0.0; nExtendCode stays 0 and the string fields stay
            // null.
            dQuantities = 0.0;
        }
    }
    /// <summary>
    /// 构件的清单信息
    /// </summary>
    public class SElementTypeBillData
    {
        //构件类型
        public ElementId ElementTypeId;
        // key TypeGuid 
        public Dictionary<string, List<SCustomBillData>> mapElementTypeGuidToBillData;

        public SElementTypeBillData()
        {
            // ElementTypeId stays null; the map starts empty, with no bill lists for any key.
            mapElementTypeGuidToBillData = new Dictionary<string, List<SCustomBillData>>();
        }
    }
}
