/*
 * Plain data holders for mapping Revit families to their element types and those types' family
 * instances, and for per-type custom bill rows and merged quantity totals. A family record keeps
 * its type records in a string-keyed dictionary. Bill rows are grouped in lists under a string
 * key. No members other than fields and constructors.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;

namespace RVTMappingPDS
{
    public class stRvtElementTypeData
    {
        public string strUniqueId;
        public ElementId ElementTypeId;

        /// <summary>
        /// 当該タイプのFamilyInstanceのId
        /// </summary>
        public List<ElementId> listFamilyInstace = new List<ElementId>();
    }

    public class stRVTFamilyData
    {
        public string strUniqueId;
        public ElementId FamilyId;

        /// <summary>
        /// Starts empty; with a duplicate key, Dictionary Add throws while indexer assignment
        /// replaces the entry.
        /// </summary>
        public Dictionary<string, stRvtElementTypeData> MapElementTypeData = new Dictionary<string, stRvtElementTypeData>();
    }

    public class stCustomBillData
    {
        public int nIndex;               // Index
        public string strName;           // 名称
        public string strTrait;          // 規格
        public string strUnit;           // 単位
        public string strFormula;        // 集計に使う数式

        public stCustomBillData()
        {
            // -1 is the index before any real one is set; strings start empty rather than null.
            nIndex = -1;
            string str = "";
            strName = str;
            strTrait = str;
            strUnit = str;
            strFormula = str;
        }
    }

    // 拡張コードと名称、単位から集計行を合成した、集計結果。（要出力形式）
    public class stMergedBillQuantity
    {
        public int nExtendCode;          // 拡張コード
        public string strName;           // 名称
        public string strTrait;          // 規格
        public string strUnit;           // 単位
        public double dQuantities;       // 集計結果
    }

    public class stElementTypeBillData
    {
        public ElementId ElementTypeId;
        public Dictionary<string, List<stCustomBillData>> mapElementTypeGuidToBillData;// Key:ElementTypeUniqueId, Value:stCustomBillData

        // データ受け取り用のクラス。※Valueのリストは、1行ずつの集計データ
        public stElementTypeBillData()
        {
            // Created here so a new instance never has a null map, though the public field can
            // later be reassigned.
            mapElementTypeGuidToBillData = new Dictionary<string, List<stCustomBillData>>();
        }
    }
}
