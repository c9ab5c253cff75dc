/*
 * Keeps the Revit-side context for conversion behind a lazily created singleton. It holds the UI
 * application and active document captured by InitRVTModelData, plan views sorted by elevation,
 * and family documents opened for editing. InitRVTModelData must run before GetStructureLayerInfo,
 * which resolves material names through the stored document. The helpers return sorted level
 * elevations, the plan view for an elevation, and per-side layer thicknesses in millimetres.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace RVTMapping
{
    public partial class CRVTDataManager : IDisposable
    {
        // 单例对象
        static CRVTDataManager m_pRVTDataMgr = null;

        // Revit程序接口指针
        UIApplication m_pRVTUIApp	= null;	// RVT软件App

        // 当前Revit项目数据
        Document m_pRVTActDoc = null;
        /// <summary>
        /// SortedList keeps the elevation keys ascending, which GetViewPlanByElevation relies on
        /// when it walks them from the top down.
        /// </summary>
        readonly SortedList<double, ViewPlan> m_listViewPlan = new SortedList<double, ViewPlan>();
        readonly Dictionary<string, Document> m_dicEditFamilyDoc = new Dictionary<string, Document>();

        /// <summary>
        /// 生产单例
        /// </summary>
        public static CRVTDataManager GetInstancePtr()
        {
            if (null == m_pRVTDataMgr)
            {
                m_pRVTDataMgr = new CRVTDataManager();
            }
            return m_pRVTDataMgr;
        }
        /// <summary>
        /// 释放单例
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pRVTDataMgr)
            {
                m_pRVTDataMgr.Dispose();
                m_pRVTDataMgr = null;
            }
        }

        /// <summary>
        /// Returns null when there is no app, active document or level. Otherwise it returns every
        /// Level's Elevation in Revit's internal length units, sorted ascending, with equal
        /// elevations kept as separate entries.
        /// </summary>
        public List<double> GetLevelElevation(UIApplication pRvtUIApp)
        {
            if (null == pRvtUIApp)
            {
                return (null);
            }
            UIDocument uiDoc = pRvtUIApp.ActiveUIDocument;
            if (null == uiDoc)
            {
                return (null);
            }
            Document doc = uiDoc.Document;
            if (null == doc)
            {
                return (null);
            }

            using (var filter = new FilteredElementCollector(doc))
            {
                var levels = filter.OfClass(typeof(Level)).ToElements();
                int count = levels.Count;
                if (0 == count)
                {
                    return (null);
                }
                // 获取标高列表
                List<double> elevationList = new List<double>();
                foreach (var element in levels)
                {
                    Level level = element as Level;
                    if (null == level)
                    {
                        continue;
                    }
                    elevationList.Add(level.Elevation);
                }
                // 排序
                elevationList.Sort();
                return elevationList;
            }
        }

        /// <summary>
        /// 初始化Revit模型数据
        /// </summary>
        public bool InitRVTModelData(UIApplication pRvtUIApp)
        {
            // The app and document fields are assigned before their null checks, so a failed call
            // still replaces what an earlier call stored.
            m_pRVTUIApp = pRvtUIApp;
            if (null == pRvtUIApp)
            {
                return (false);
            }
            UIDocument uidoc = pRvtUIApp.ActiveUIDocument;
            if (null == uidoc)
            {
                return (false);
            }
            Document doc = uidoc.Document;
            m_pRVTActDoc = doc;
            if (null == doc)
            {
                return (false);
            }
            Autodesk.Revit.ApplicationServices.Application app = pRvtUIApp.Application;
            if (null == app)
            {
                return false;
            }

            // Floor plans are set up for every export type, but PreTransaction runs only when the
            // export type is EPT_LBD.
            InitFloorPlan();
            if (m_eExportFileType == EExportFileType.EPT_LBD)
            {
                PreTransaction();
            }
            return (true);
        }

        /// <summary>
        /// 装载XML数据
        /// </summary>
        public bool InitLoadXMLData()
        {
            // The component load's result is not checked; only the attribute load decides the
            // return value.
            InitLoadXMLRevitComponent();
            if (!InitLoadXMLRevitAttribute())
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// 获取UIApp对象
        /// </summary>
        public UIApplication GetUIApp()
        {
            return m_pRVTUIApp;
        }
        /// <summary>
        /// 获取Document对象
        /// </summary>
        public Document GetActDoc()
        {
            return m_pRVTActDoc;
        }
        /// <summary>
        /// 获取标高视口
        /// </summary>
        public ViewPlan GetViewPlanByElevation(double dElevation)
        {
            if (0 == m_listViewPlan.Count)
            {
                return (null);
            }
            // An exact match within 0.0001 is returned first. Otherwise the keys are scanned from
            // the highest down to index 1 for the first level below dElevation, and anything lower
            // falls back to the lowest view. Example with views at 0, 3 and 6: elevation 4 returns
            // the view at 3, and elevation -1 returns the view at 0.
            foreach (var pair in m_listViewPlan)
            {
                if (Math.Abs(pair.Key - dElevation) < 0.0001)
                {
                    return pair.Value;
                }
            }

            // 没有匹配的标高。取最近标高
            IList<double> levels = m_listViewPlan.Keys;
            int count = levels.Count;
            for (int i = count - 1; i > 0; i--)
            {
                if (dElevation - levels[i] > 0.0001)
                {
                    return m_listViewPlan.Values[i];
                }
                else if (Math.Abs(dElevation - levels[i]) < 0.0001)
                {
                    return m_listViewPlan.Values[i];
                }
            }

            return m_listViewPlan.Values[0];
        }

        public sCompoundStructureLayerInfo GetStructureLayerInfo(CompoundStructure pCompoundStructure, bool bFlipped)
        {
            if (null == pCompoundStructure)
            {
                return (null);
            }
            int iLayerCount = pCompoundStructure.LayerCount;
            if (0 == iLayerCount)
            {
                return (null);
            }
            int i;
            string strLayerName;
            double dLayerWidth;
            sCompoundStructureLayerInfo pInfo = new sCompoundStructureLayerInfo();
            int iCoreFirstIndex = pCompoundStructure.GetFirstCoreLayerIndex();
            int iCoreLastIndex = pCompoundStructure.GetLastCoreLayerIndex();
            for (i = 0; i < iLayerCount; ++i)
            {
                // Revit widths are in feet, and dividing by feet per millimetre gives millimetres:
                // a 0.656168 ft layer becomes 200 mm.
                dLayerWidth = pCompoundStructure.GetLayerWidth(i) / 0.0032808398950131;//毫米
                MaterialFunctionAssignment iFunction = pCompoundStructure.GetLayerFunction(i);
                strLayerName = "";
                ElementId pMaterialId = pCompoundStructure.GetMaterialId(i);
                if (null != pMaterialId)
                {
                    // When the material ID resolves to no element, the layer keeps an empty name.
                    Element pMaterialElem = m_pRVTActDoc.GetElement(pMaterialId);
                    if (null != pMaterialElem)
                    {
                        strLayerName = pMaterialElem.Name;
                    }
                }
                bool bUpper;
                // Layers before the core go to the upper side and layers after it to the lower
                // side, swapped when bFlipped is true; core layers only add to m_dCoreLayerTH.
                // Example: for finish, core, core, finish with core indices 1 and 2, layer 0 goes
                // upper and layer 3 lower, unless flipped.
                if (i < iCoreFirstIndex)
                {
                    bUpper = !bFlipped;
                }
                else if (i > iCoreLastIndex)
                {
                    bUpper = bFlipped;
                }
                else
                {
                    pInfo.m_dCoreLayerTH += dLayerWidth;
                    continue;
                }
                if (bUpper)
                {
                    pInfo.m_dUpperEnvelopeMCTH += dLayerWidth;
                    // The upper names and m_strLowerBWCName keep the first non-empty material name
                    // met, while m_strLowerMCName is overwritten by each later named layer and so
                    // ends as the last one.
                    if (string.IsNullOrEmpty(pInfo.m_strUpperMCName))
                    {
                        pInfo.m_strUpperMCName = strLayerName;
                    }
                    // An insulation layer counts toward both its side's total thickness and that
                    // side's insulation thickness.
                    if (MaterialFunctionAssignment.Insulation == iFunction)
                    {
                        pInfo.m_dUpperEnvelopeBWCTH += dLayerWidth;
                        if (string.IsNullOrEmpty(pInfo.m_strUpperBWCName))
                        {
                            pInfo.m_strUpperBWCName = strLayerName;
                        }
                    }
                    continue;
                }

                pInfo.m_dLowerEnvelopeMCTH += dLayerWidth;
                if (!string.IsNullOrEmpty(strLayerName))
                {
                    pInfo.m_strLowerMCName = strLayerName;
                }
                if (MaterialFunctionAssignment.Insulation == iFunction)
                {
                    pInfo.m_dLowerEnvelopeBWCTH += dLayerWidth;
                    if (string.IsNullOrEmpty(pInfo.m_strLowerBWCName))
                    {
                        pInfo.m_strLowerBWCName = strLayerName;
                    }
                }
            }
            return (pInfo);
        }

        public bool GetArcAttribute(int nRvtEnum, ref List<sArcAttribute> listAttribute)
        {
            // A category without its own entry falls back to the shared list under key -1. The
            // stored list itself is returned, so caller changes alter it. When neither key exists,
            // listAttribute keeps the caller's value and the result tests that value.
            if (m_dictArcAttribute.ContainsKey(nRvtEnum))
            {
                listAttribute = m_dictArcAttribute[nRvtEnum];
            }
            else
            {
                if (m_dictArcAttribute.ContainsKey(-1))//通用属性
                {
                    listAttribute = m_dictArcAttribute[-1];
                }
            }
            if (null == listAttribute)
            {
                return false;
            }
            return true;
        }

        public Dictionary<int,int> GetRevitARCCompType()
        {
            // Returns the internal table itself, not a copy.
            return m_dictXMLARCCategoryEnum;
        }

        public Dictionary<int, int> GetRevitMEPCompType()
        {
            return m_dictXMLMEPCategoryEnum;
        }

        public void AddEditFamilyDoc(string strFamilyID ,Document pFamilyDoc)
        {
            // The first document registered for a family ID is kept; later ones for the same ID
            // are ignored.
            if (!m_dicEditFamilyDoc.ContainsKey(strFamilyID))
            {
                m_dicEditFamilyDoc.Add(strFamilyID, pFamilyDoc);
            }
        }
    }
}
