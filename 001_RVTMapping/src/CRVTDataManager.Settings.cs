/*
 * Holds the conversion settings that callers fill in through the Set methods before export. The
 * conversion reads them back through the Get methods and through the CanExport, CanARCExportEx,
 * IsDeduction and IsExported checks. Setters keep the caller's collections by reference rather
 * than copying them. The selected-type maps must be set before any export check runs, because
 * those checks dereference them without a null test. m_eExportFileType also decides, in
 * InitRVTModelData, whether PreTransaction runs.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace RVTMapping
{
    // 进行数据设置
    public partial class CRVTDataManager
    {
        // 填充数据
        // 建筑专业的构件类型
        Dictionary<int, List<sRvtConvertInfo>> m_dictSelARCTypeEx = null;
        // 机电专业的构件类型
        Dictionary<int, string> m_dictSelMEPType = null;

        //一些数据
        double m_dARCDetailLevel = 0.5;// 建筑详细程度
        double m_dMEPDetailLevel = 0.5;// 机电详细程度
        double m_dWallMinCriticalThick = 0;// 墙最小临界厚度
        double m_dSlabMinCriticalThick = 0;// 楼板最小临界厚度

        //-----建筑专业匹配字段
        string m_strARCCompType= null;// 建筑构件类型匹配字段
        //-----机电专业匹配字段
        string m_strMEPCompDomain = null;// 机电构件专业匹配字段
        string m_strMEPCompType = null;// 机电构件类型匹配字段
        string m_strMEPSysNum1 = null;// 机电系统识别码匹配字段1
        string m_strMEPSysNum2 = null;// 机电系统识别码匹配字段2
        string m_strMEPSysNum3 = null;// 机电系统识别码匹配字段3
        //-----其他
        bool m_bOptimize = true; //是否优化标记构件 true为优化
        //-----建筑体量使用的扣减属性
        readonly Dictionary<int,List<sArcAttribute>> m_dictArcAttribute = new Dictionary<int, List<sArcAttribute>>();
        // 扣减图元ID：幕墙、天花板等等
        readonly List<string> m_listDeductionID = new List<string>();
        // 其他设置 true为扣减体量
        readonly List<string> m_listDeductGenModel = new List<string>();

        // 转换构件Revit的ID
        readonly List<int> m_listCompsIds = new List<int>();

        // 导出文件的类型
        EExportFileType m_eExportFileType = EExportFileType.EPT_LBD;

        // 枚举和Revit枚举转换表
        Dictionary<int,int> m_dictXMLARCCategoryEnum = new Dictionary<int, int>();
        /// <summary>
        /// Both category tables start as empty dictionaries rather than null, and the getters in
        /// the main part return them directly.
        /// </summary>
        Dictionary<int,int> m_dictXMLMEPCategoryEnum = new Dictionary<int, int>();

        /// <summary>
        /// This stays null until SetSelectedElementId is called, and GetSelectedElementId returns
        /// it unchanged.
        /// </summary>
        ICollection<ElementId> m_listSelElementId = null;

        /// <summary>
        /// 设置建筑专业的构件类型
        /// </summary>
        public void SetSelARCTypeEx(Dictionary<int, List<sRvtConvertInfo>> dictSel)
        {
            // CanARCExportEx and GetARCCompCvtInfo look up an element type ID in this dictionary,
            // then match material names within its list.
            m_dictSelARCTypeEx = dictSel;
        }
        /// <summary>
        /// 设置机电专业的构件类型
        /// </summary>
        public void SetSelMEPType(Dictionary<int, string> dictSel)
        {
            // The checks here use only the keys: CanExport and CanMEPExport test membership by MEP
            // type.
            m_dictSelMEPType = dictSel;
        }
        /// <summary>
        /// 是否楼板临界厚度影响导出
        /// </summary>
        public void SetSlabCriticalThick(double dThick)
        {
            // No range is enforced; GetSlabCriticalThick returns the default of 0 until this is
            // called.
            m_dSlabMinCriticalThick = dThick;
        }
        /// <summary>
        /// 是否墙临界厚度影响导出
        /// </summary>
        public void SetWallCriticalThick(double dThick)
        {
            m_dWallMinCriticalThick = dThick;
        }
        /// <summary>
        /// 是否建筑详细程度影响导出
        /// </summary>
        public void SetARCDetialLevel(double dDetail)
        {
            // The value is stored as given; the default is 0.5 until this is called.
            m_dARCDetailLevel = dDetail;
        }
        /// <summary>
        /// 是否机电详细程度影响导出
        /// </summary>
        public void SetMEPDetialLevel(double dDetail)
        {
            m_dMEPDetailLevel = dDetail;
        }
        /// <summary>
        /// 机电专业的构件类型匹配字段
        /// </summary>
        public void SetMEPMatchField(string strCompDomain, string strCompType, string strSysNum1, string strSysNum2, string strSysNum3)
        {
            m_strMEPCompDomain = strCompDomain;
            m_strMEPCompType = strCompType;
            m_strMEPSysNum1 = strSysNum1;
            m_strMEPSysNum2 = strSysNum2;
            m_strMEPSysNum3 = strSysNum3;
        }
        /// <summary>
        /// 建筑专业的构件类型匹配字段
        /// </summary>
        public void SetARCMatchField(string strCompType)
        {
            m_strARCCompType = strCompType;
        }
        /// <summary>
        /// 设置优化标记,优化标记构件，以优化模式进行镶嵌，不影响转换
        /// </summary>
        public void SetOptimizeState(bool bOptimize)
        {
            m_bOptimize = bOptimize;
        }
        /// <summary>
        /// 设置导出文件的类型
        /// </summary>
        public void SetExportFileType(EExportFileType exportFileType)
        {
            m_eExportFileType = exportFileType;
        }
        /// <summary>
        /// 设置所选导出构件的Element ID集合
        /// </summary>
        /// <param name="colSelElementId"></param>
        public void SetSelectedElementId(ICollection<ElementId> colSelElementId)
        {
            // The collection is kept by reference, so later changes the caller makes are visible
            // through GetSelectedElementId.
            m_listSelElementId = colSelElementId;
        }

        /// <summary>
        /// 获取当前数据转换参数设置--优化标记状态
        /// </summary>
        public bool GetOptimizeState()
        {
            return m_bOptimize;
        }
        /// <summary>
        /// 获取建筑专业的构件转换信息
        /// </summary>
        public bool GetARCCompCvtInfo(int iEleTypeID, string strMatName, ref sRvtConvertInfo strCvtInfo)
        {
            List<sRvtConvertInfo> listEleCvtInfo = null;
            // The type ID is looked up first, then its list is scanned in order. The first entry
            // whose material name equals strMatName (ordinal, case-sensitive) is returned, and the
            // ref is left untouched when nothing matches. Example: with entries for "Concrete" and
            // "Brick", "Brick" returns the second entry and "brick" returns false.
            if (m_dictSelARCTypeEx.TryGetValue(iEleTypeID, out listEleCvtInfo))
            {
                using (List<sRvtConvertInfo>.Enumerator enumerator = listEleCvtInfo.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        sRvtConvertInfo cvtInfo = enumerator.Current;
                        if (cvtInfo.m_strRvtMatName.Equals(strMatName))
                        {
                            strCvtInfo = cvtInfo;
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 获取楼板临界厚度影响导出
        /// </summary>
        public double GetSlabCriticalThick()
        {
            return m_dSlabMinCriticalThick;
        }
        /// <summary>
        /// 获取墙临界厚度影响导出
        /// </summary>
        public double GetWallCriticalThick()
        {
            return m_dWallMinCriticalThick;
        }
        /// <summary>
        /// 获取建筑详细程度影响导出
        /// </summary>
        public double GetARCDetialLevel()
        {
            return m_dARCDetailLevel;
        }
        /// <summary>
        /// 获取机电详细程度影响导出
        /// </summary>
        public double GetMEPDetialLevel()
        {
            return m_dMEPDetailLevel;
        }
        /// <summary>
        /// 获取建筑专业的构件类型匹配字段
        /// </summary>
        public string GetARCCompType()
        {
            return m_strARCCompType;
        }
        /// <summary>
        /// 获取机电专业的构件类型匹配字段
        /// </summary>
        public string GetMEPCompType()
        {
            return m_strMEPCompType;
        }
        /// <summary>
        /// 获取机电专业的构件专业匹配字段
        /// </summary>
        public string GetMEPCompDomain()
        {
            return m_strMEPCompDomain;
        }
        /// <summary>
        /// 获取机电专业的识别码匹配字段
        /// </summary>
        public string GetMEPSysNum1()
        {
            return m_strMEPSysNum1;
        }
        /// <summary>
        /// 获取机电专业的识别码匹配字段
        /// </summary>
        public string GetMEPSysNum2()
        {
            return m_strMEPSysNum2;
        }
        /// <summary>
        /// 获取机电专业的识别码匹配字段
        /// </summary>
        public string GetMEPSysNum3()
        {
            return m_strMEPSysNum3;
        }
        /// <summary>
        /// 获取导出文件类型
        /// </summary>
        public EExportFileType GetExportFileType()
        {
            return m_eExportFileType;
        }
        /// <summary>
        /// 获取所选导出构件的Element ID集合
        /// </summary>
        public ICollection<ElementId> GetSelectedElementId()
        {
            return m_listSelElementId;
        }

        /// <summary>
        /// 构件是否需要导出
        /// </summary>
        public bool CanExport(EMEPType eType)
        {
            // Same membership test as CanMEPExport, after converting the enum to its int value.
            return m_dictSelMEPType.ContainsKey((int)eType);
        }
        /// <summary>
        /// 建筑构件类型转换可以导出
        /// </summary>
        public bool CanARCExportEx(int iEleTypeID, string strMatName)
        {
            List<sRvtConvertInfo> listEleConvertInfo = null;
            // Same lookup as GetARCCompCvtInfo, but it only reports whether a matching material
            // entry exists.
            if (m_dictSelARCTypeEx.TryGetValue(iEleTypeID, out listEleConvertInfo))
            {
                using (List<sRvtConvertInfo>.Enumerator enumerator = listEleConvertInfo.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        sRvtConvertInfo cvtInfo = enumerator.Current;
                        if (cvtInfo.m_strRvtMatName.Equals(strMatName))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// 机电构件是否需要导出
        /// </summary>
        public bool CanMEPExport(int iType)
        {
            return m_dictSelMEPType.ContainsKey(iType);
        }

        /// <summary>
        /// 是否当前用于扣减的项
        /// </summary>
        public bool IsDeductionByGenericModel(string strID)
        {
            // A linear search of the list, matching the exact string.
            return m_listDeductionID.Contains(strID);
        }
        /// <summary>
        /// 前用于扣减的构件是否被导出
        /// </summary>
        public bool IsDeductGenericModel(string strID)
        {
            return m_listDeductGenModel.Contains(strID);
        }

        /// <summary>
        /// 构件是否已经被导出
        /// </summary>
        public bool IsExported(int iId)
        {
            // The ID is recorded as a side effect: the first call for an ID adds it and returns
            // false, and every later call returns true until ReleaseData clears the list. Example:
            // IsExported(42) gives false, then true on the next call.
            if (!m_listCompsIds.Contains(iId))
            {
                m_listCompsIds.Add(iId);
                return false;
            }
            return true;
        }
    }
}
