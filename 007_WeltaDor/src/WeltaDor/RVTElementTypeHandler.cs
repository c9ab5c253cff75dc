/*
 * Builds, for one Revit document, a tree of placed element types grouped by category and family,
 * where each type carries one suggested LBIM big-class/small-class entry per structural material
 * name found on its instances. GetRVTElementType drives the work: it stores the document, clears
 * the shared result list and runs one collector per component group. Each collector gathers types
 * through GetElementTypeByCategory and starts from default class names. GetLBIMCompType may
 * override those names from the MappingLBIMCompType configuration, GetTJXLConcreteGrade adds a
 * grade, and AddRVTElementType files the entry. The column and beam checks open family documents
 * through GetFamilyModel, and these are recorded in m_dicEditFamilyDoc so that GetRVTElementType
 * can close them after all collectors have run.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using System.Windows.Forms;

namespace WeltaDor
{
    /// <summary>
    /// Use one shared instance, obtained from GetInstance. Configuration is loaded once in the
    /// private constructor. The per-run state (active document, result list and opened family
    /// documents) is reset or refilled by each GetRVTElementType call.
    /// </summary>
    public class RVTElementTypeHandler
    {
        #region 变动


        /// <summary>
        /// static class of handler of matching between rvtConstructElement and lbConstructElement
        /// </summary>
        private static RVTElementTypeHandler instance;

        /// <summary>
        /// Supplies every configuration this class reads: the keyword list, the concrete grade
        /// names, the default grade per small class, and the name lookups used by GetLBIMCompType
        /// and GetLBIMXLName.
        /// </summary>
        private MappingLBIMCompType m_LBIMTypeMatchingMgr;


        /// <summary>
        /// pointer to handle revit document
        /// </summary>
        private Document m_ActRVTDoc;

        /// <summary>
        /// 划分可导出图元大类
        /// </summary>
        private System.Collections.Generic.List<CFamilyClassInfo> m_RvtElementCategoryInfo;

        /// <summary>
        /// 划分可导出图元大类
        /// key:大类名称
        /// </summary>
        private Dictionary<ERVTCompCategory, Dictionary<string, List<string>>> m_ExportCategory;

        /// <summary>
        /// 保存RVT文档中编辑族的信息，用于物料统一处理
        /// </summary>
        private Dictionary<string, Document> m_dicEditFamilyDoc;

        /// <summary>
        /// Maps an LBIM small-class name to its default concrete grade. It is loaded once at
        /// construction. A small class missing from this map always gets "" from
        /// GetTJXLConcreteGrade.
        /// </summary>
        private Dictionary<string, string> m_DefaultCGConfig;

        /// <summary>
        /// Concrete grade names, searched in list order as substrings of a material_family_type
        /// string. This list is cached at construction, while GetAllConcreteGrade asks the manager
        /// again on every call.
        /// </summary>
        private List<string> m_TJAllConcreteGrade;
        #endregion

        #region 构造函数与析构函数
        /// <summary>
        /// constructor 
        /// </summary>
        private RVTElementTypeHandler()
        {
            // The manager must exist before the next lines, because they read their configuration
            // from it. InitExportType comes last so that the export table is ready before any
            // collector uses it.
            m_LBIMTypeMatchingMgr = new MappingLBIMCompType();
            m_RvtElementCategoryInfo = new List<CFamilyClassInfo>();
            m_dicEditFamilyDoc = new Dictionary<string, Document>();
            m_TJAllConcreteGrade = m_LBIMTypeMatchingMgr.GetConcreteGradeConfig();
            m_DefaultCGConfig = m_LBIMTypeMatchingMgr.GetDefaultCGConfig();
            InitExportType();
        }

        /// <summary>
        /// Creates the instance on the first call. Later calls return the same object, together
        /// with its cached configuration and the result list of the last run.
        /// </summary>
        public static RVTElementTypeHandler GetInstance()
        {
            if (instance == null)
            {
                instance = new RVTElementTypeHandler();
            }
            return instance;
        }
        #endregion


        #region 函数
        /// <summary>
        /// 获取指定文档中所有的可匹配图元类型
        /// </summary>
        /// <param name="doc"></param>
        /// <returns></returns>
        public List<CFamilyClassInfo> GetRVTElementType(Document doc)
        {
            // Kept in a field because GetElementTypeByCategory and the wall collector read the
            // document from here rather than taking it as a parameter.
            m_ActRVTDoc = doc;
            // The returned list is this field itself. A list that a caller kept from an earlier
            // run is therefore emptied and refilled here, not replaced.
            m_RvtElementCategoryInfo.Clear();
            // The collectors run in this order, and AddRVTElementType appends a category node the
            // first time it sees a category. So this order decides the order of categories in the
            // result.
            GetRVTColumnElementType();
            GetRVTBeamElementType();
            GetRVTSlabElementType();
            GetRVTWallElementType();
            GetRVTDoorWindowElementType();
            GetRVTFoundationElementType();
            GetRVTRailElementType();
            GetRVTArchitectureElementType();
            // Closes the family documents that GetFamilyModel opened during the column and beam
            // checks. It has to run after every collector, since any of them may still open one.
            CloseEditFamilyDoc();
            return m_RvtElementCategoryInfo;
        }

        public List<sLBIMTypeKeywords> GetLBIMTypeKeywords()
        {
            return m_LBIMTypeMatchingMgr.GetLBIMTypeKeywordsConfig();
        }

        public List<string> GetAllConcreteGrade()
        {
            return m_LBIMTypeMatchingMgr.GetConcreteGradeConfig();
        }

        public string GetLBIMXLName(string strTJXLName)
        {
            return m_LBIMTypeMatchingMgr.GetLBIMTypeName(strTJXLName);
        }

        /// <summary>
        /// Returns "" whenever strXLName has no default grade configured, whatever strValue holds.
        /// Otherwise an empty strValue gives the default. A non-empty strValue is searched for each
        /// configured grade in list order: the first grade found as a substring is returned, and
        /// the default is the fallback. Example: with grades ["G1","G2"], strValue "X_G2_Fam" gives
        /// "G2", and "X_Fam" gives the default.
        /// </summary>
        public string GetTJXLConcreteGrade(string strXLName, string strValue)
        {
            if (m_DefaultCGConfig != null)
            {
                if (m_DefaultCGConfig.ContainsKey(strXLName))
                {
                    string strConcreteGrad = m_DefaultCGConfig[strXLName];
                    // Doors, windows and railings pass "" here, so they only ever receive the
                    // configured default.
                    if (string.IsNullOrEmpty(strValue))
                    {
                        return strConcreteGrad;
                    }
                    else
                    {
                        // List order decides ties: if two configured grades both occur inside
                        // strValue, the one listed earlier wins.
                        foreach (string strCompareConcreteGrade in m_TJAllConcreteGrade)
                        {
                            if (strValue.Contains(strCompareConcreteGrade))
                            {
                                return strCompareConcreteGrade;
                            }
                        }
                        return strConcreteGrad;
                    }
                }
            }
            return "";
        }
        #endregion

        #region 函数
        /// <summary>
        /// Fills m_ExportCategory. For each component group it holds the allowed LBIM big-class
        /// names and, under each, the small-class names a type may map to. GetLBIMCompType accepts
        /// a looked-up small class only if it is in the list of the same big class.
        /// AddRVTElementType stores the dictionary on each new family node as that family's
        /// choices.
        /// </summary>
        private void InitExportType()
        {
            m_ExportCategory = new Dictionary<ERVTCompCategory, Dictionary<string, List<string>>>();
            // tempDic and tempList are reassigned between groups. A list object is shared between
            // two groups only where the code adds the same reference twice, as in the geometry
            // groups below.
            Dictionary<string, List<string>> tempDic = new Dictionary<string, List<string>>();
            List<string> tempList = new List<string>();
            tempList.Add("砼柱");
            tempList.Add("砖柱");
            tempList.Add("构造柱");
            tempList.Add("暗柱");
            tempList.Add("门垛");
            tempDic.Add("柱", tempList);
            tempList = new List<string>();
            tempList.Add("几何柱");
            tempList.Add("钢柱");
            tempDic.Add("几何构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_Column, tempDic);

            // E_GeoColumn receives the very list object held under E_Column's "几何构件" key, so
            // changing one changes the other. The same sharing repeats for beams, slabs and walls.
            tempDic = new Dictionary<string, List<string>>();
            tempDic.Add("几何构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_GeoColumn, tempDic);

            tempDic = new Dictionary<string, List<string>>();
            tempList = new List<string>();
            tempList.Add("框架梁");
            tempList.Add("次梁");
            tempList.Add("连梁");
            tempList.Add("独立梁");
            tempList.Add("过梁");
            tempList.Add("圈梁");
            tempDic.Add("梁", tempList);
            tempList = new List<string>();
            tempList.Add("基础梁");
            tempDic.Add("基础工程", tempList);
            tempList = new List<string>();
            tempList.Add("几何梁");
            tempList.Add("钢梁");
            tempDic.Add("几何构件", tempList);
            // Beams allow three big classes, so a framing type can be mapped into "基础工程" or "几何构件"
            // as well as "梁".
            m_ExportCategory.Add(ERVTCompCategory.E_Beam, tempDic);

            tempDic = new Dictionary<string, List<string>>();
            tempDic.Add("几何构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_GeoBeam, tempDic);

            tempDic = new Dictionary<string, List<string>>();
            tempList = new List<string>();
            tempList.Add("现浇板");
            tempDic.Add("楼板楼梯", tempList);
            tempList = new List<string>();
            tempList.Add("楼地面");
            tempList.Add("天棚");
            tempList.Add("屋面");
            tempList.Add("吊顶");
            tempDic.Add("装饰工程", tempList);
            tempList = new List<string>();
            tempList.Add("几何板");
            tempList.Add("钢板");
            tempDic.Add("几何构件", tempList);
            // Slab types can map to "楼板楼梯", to the "装饰工程" finishes list or to the geometry list,
            // depending on which big class the mapping lookup hits first.
            m_ExportCategory.Add(ERVTCompCategory.E_Slab, tempDic);

            tempDic = new Dictionary<string, List<string>>();
            tempDic.Add("几何构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_GeoSlab, tempDic);

            tempDic = new Dictionary<string, List<string>>();
            tempList = new List<string>();
            tempList.Add("砼外墙");
            tempList.Add("砼内墙");
            tempList.Add("砖外墙");
            tempList.Add("砖内墙");
            tempDic.Add("墙", tempList);
            tempList = new List<string>();
            tempList.Add("内墙面");
            tempList.Add("外墙面");
            tempList.Add("保温层");
            tempDic.Add("装饰工程", tempList);
            tempList = new List<string>();
            tempList.Add("几何墙");
            tempDic.Add("几何构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_Wall, tempDic);

            tempDic = new Dictionary<string, List<string>>();
            tempDic.Add("几何构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_GeoWall, tempDic);

            tempList = new List<string>();

            tempDic = new Dictionary<string, List<string>>();
            tempList.Add("窗");
            tempDic.Add("门窗洞口", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_Window, tempDic);

            tempList = new List<string>();
            tempDic = new Dictionary<string, List<string>>();
            tempList.Add("门");
            tempDic.Add("门窗洞口", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_Door, tempDic);

            // All three foundation groups use the single big-class key "基础工程";
            // GetRVTFoundationElementType relies on that.
            tempList = new List<string>();
            tempDic = new Dictionary<string, List<string>>();
            tempList.Add("砼条基");
            tempList.Add("砖石条基");
            tempDic.Add("基础工程", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_TiaoJi, tempDic);

            tempList = new List<string>();
            tempDic = new Dictionary<string, List<string>>();
            tempList.Add("满堂基");
            tempDic.Add("基础工程", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_FaBan, tempDic);

            tempList = new List<string>();
            tempDic = new Dictionary<string, List<string>>();
            tempList.Add("独立基");
            tempList.Add("柱状独立基");
            tempList.Add("其他桩");
            tempDic.Add("基础工程", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_Diliji, tempDic);

            tempDic = new Dictionary<string, List<string>>();
            tempList = new List<string>();
            tempList.Add("栏杆扶手");
            tempDic.Add("零星构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_Railing, tempDic);

            // E_ARC is the catch-all group for the architectural categories collected by
            // GetRVTArchitectureElementType.
            tempDic = new Dictionary<string, List<string>>();
            tempList = new List<string>();
            tempList.Add("其它构件");
            tempDic.Add("几何构件", tempList);
            m_ExportCategory.Add(ERVTCompCategory.E_ARC, tempDic);
        }

        /// <summary>
        /// 加入打开的族文档的信息，关闭文档时使用
        /// </summary>
        /// <param name="strFamilyID"></param>
        /// <param name="pFamilyDoc"></param>
        private void AddEditFamilyDoc(string strFamilyID, Document pFamilyDoc)
        {
            // Keyed by the family's UniqueId. When the key is already present, the document stored
            // first stays and the one passed now is not recorded.
            if (!m_dicEditFamilyDoc.ContainsKey(strFamilyID))
            {
                m_dicEditFamilyDoc.Add(strFamilyID, pFamilyDoc);
            }
        }

        /// <summary>
        /// 关闭以编辑模式打开的族
        /// </summary>
        private void CloseEditFamilyDoc()
        {
            if (m_dicEditFamilyDoc.Count == 0)
            {
                return;
            }

            foreach (KeyValuePair<string, Document> pair in m_dicEditFamilyDoc)
            {
                Document pFamilyDoc = pair.Value;
                if (null != pFamilyDoc)
                {
                    // An exception from one document is swallowed, so the remaining documents are
                    // still closed and the dictionary is still cleared afterwards.
                    try
                    {
                        if (pFamilyDoc.IsFamilyDocument)
                        {
                            // Close(false) closes without saving, so nothing the family editor
                            // held is written back to the family.
                            pFamilyDoc.Close(false);
                        }
                    }
                    catch (Exception)
                    {

                    }
                }
            }
            // Cleared so that the next run starts with no stale document references.
            m_dicEditFamilyDoc.Clear();
        }
        #endregion

        #region 函数
        /// <summary>
        /// 获取文档类型图元
        /// </summary>
        private void GetRVTColumnElementType()
        {
            // Structural and architectural columns are collected together and classified by the
            // same geometry test.
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> 
            { 
                BuiltInCategory.OST_StructuralColumns,
                BuiltInCategory.OST_Columns 
            };

            // geoCanbeType becomes the choice set for columns that fail IsRVTColumnValid, and
            // canbeType for those that pass.
            Dictionary<string, List<string>> geoCanbeType = null;
            //几何柱(非结构柱子)
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_GeoColumn, out geoCanbeType);

            Dictionary<string, List<string>> canbeType = null;
            //柱
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Column, out canbeType);
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);
            // One CLBIMCompTypeInfo is produced per material name of each type, so a type placed
            // with two different materials yields two entries under the same type name.
            foreach (CRVTCompCategoryInfo rvtColumnType in lstFamilyInfo)
            {
                foreach (string strStructuralMatName in rvtColumnType.listStructuralMatName)
                {
                    // Builds the material_family_type string, for example material "M", family "F"
                    // and type "T" give "M_F_T". It is used both for the material keywords and for
                    // the grade search.
                    string strTJXLType = strStructuralMatName + '_' + rvtColumnType.FamilyName + '_' + rvtColumnType.ElementTypeName;
                    // Because the family and type names are part of the string, a keyword in
                    // either one also counts. A family name containing "钢" makes the column steel
                    // even when its material name is empty.
                    EStructureMaterial material = GetMaterial(strTJXLType);
                    CLBIMCompTypeInfo lbColumnType = new CLBIMCompTypeInfo();
                    // Validity is judged only from the first instance collected for this type,
                    // held in RvtInstance.
                    if (!IsRVTColumnValid(rvtColumnType.RvtInstance))
                    {
                        // The geometry branch does no mapping lookup and sets no concrete grade;
                        // the name depends only on whether the material reads as steel.
                        string strXLType = "几何柱";
                        if (EStructureMaterial.M_Steel == material)
                        {
                            strXLType = "钢柱";
                        }
                        lbColumnType.LBIMXiaoLeiName = strXLType;
                        lbColumnType.StructuralMatName = strStructuralMatName;
                        lbColumnType.LBIMDaLeiName = "几何构件";
                        lbColumnType.nElementID = rvtColumnType.ElementTypeID;

                        AddRVTElementType(lbColumnType, rvtColumnType, geoCanbeType);
                    }
                    else
                    {
                        // Brick only changes the starting small class; GetLBIMCompType may still
                        // replace both names if the configured lookup finds a match.
                        string strBigClassName = "柱";
                        string strSmallClassName = "砼柱";
                        if (EStructureMaterial.M_Brick == material)
                        {
                            strSmallClassName = "砖柱";
                        }

                        GetLBIMCompType(rvtColumnType, canbeType, ref strBigClassName, ref strSmallClassName);

                        lbColumnType.StructuralMatName = strStructuralMatName;
                        lbColumnType.LBIMDaLeiName = strBigClassName;
                        lbColumnType.LBIMXiaoLeiName = strSmallClassName;
                        lbColumnType.nElementID = rvtColumnType.ElementTypeID;
                        // The grade is looked up by the final small class, so a mapping override
                        // also changes which default grade applies.
                        lbColumnType.ConcreteGrade = GetTJXLConcreteGrade(lbColumnType.LBIMXiaoLeiName, strTJXLType);
                        AddRVTElementType(lbColumnType, rvtColumnType, canbeType);
                    }


                }
            }
        }

        /// <summary>
        /// A column is valid only when all of these hold. Its element is a family instance with a
        /// symbol and a family. It is located by a point, or by a straight line that is not near
        /// horizontal (|Direction.Z| of at least 0.0001, so slanted columns pass). GetFamilyModel
        /// reports M_Mix. A family built from a single extrusion therefore fails and is exported as
        /// a geometry column. The check opens the family document as a side effect.
        /// </summary>
        private bool IsRVTColumnValid(Element element)
        {
            FamilyInstance instance = element as FamilyInstance;
            if (null == instance)
            {
                return false;
            }
            FamilySymbol symbol = instance.Symbol;
            if (null == symbol)
            {
                return false;
            }
            Family family = symbol.Family;
            if (null == family)
            {
                return false;
            }
            Location location = element.Location;
            if (null == location)
            {
                return false;
            }
            LocationPoint locationPoint = location as LocationPoint;
            LocationCurve locationCurve = location as LocationCurve;
            if (null != locationPoint)
            {
                XYZ eLocation = locationPoint.Point;
                if (null == eLocation)
                {
                    return false;
                }
            }
            else if (null != locationCurve)
            {
                Curve curve = locationCurve.Curve;
                if (null == curve)
                {
                    return false;
                }
                // Columns located by an arc or any other curve type fail here.
                Line line = curve as Line;
                if (null == line)
                {
                    return false;
                }
                //Locating instance must be parallel to vertical axes of the instance
                if (Math.Abs(line.Direction.Z) < 0.0001)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            // Runs last because it opens the family document, which is only worth doing once the
            // cheaper location checks have passed.
            EFamilyModel eType = GetFamilyModel(element);
            if (EFamilyModel.M_Mix == eType)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取文档中梁类型的图元
        /// </summary>
        private void GetRVTBeamElementType()
        {
            // Only structural framing is collected as beams; other linear elements fall to the
            // architecture catch-all or are not collected.
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> { 
                    BuiltInCategory.OST_StructuralFraming
                };

            Dictionary<string, List<string>> geoCanbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_GeoBeam, out geoCanbeType);

            Dictionary<string, List<string>> canbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Beam, out canbeType);
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);
            foreach (CRVTCompCategoryInfo rvtFraming in lstFamilyInfo)
            {
                foreach (string strStructuralMatName in rvtFraming.listStructuralMatName)
                {
                    string strTJXLType = strStructuralMatName + '_' + rvtFraming.FamilyName + '_' + rvtFraming.ElementTypeName;
                    EStructureMaterial material = GetMaterial(strTJXLType);
                    CLBIMCompTypeInfo lbFraming = new CLBIMCompTypeInfo();
                    // A framing type failing the check becomes "几何梁" or "钢梁", with geoCanbeType as
                    // its choices and no grade.
                    if (!IsRVTBeamValid(rvtFraming.RvtInstance))
                    {
                        string strTJXLXL = "几何梁";

                        if (EStructureMaterial.M_Steel == material)
                        {
                            strTJXLXL = "钢梁";
                        }

                        lbFraming.LBIMXiaoLeiName = strTJXLXL;
                        lbFraming.LBIMDaLeiName = "几何构件";
                        lbFraming.nElementID = rvtFraming.ElementTypeID;
                        lbFraming.StructuralMatName = strStructuralMatName;
                        AddRVTElementType(lbFraming, rvtFraming, geoCanbeType);
                    }
                    else
                    {
                        string strBigClassName = "梁";
                        // "梁"/"框架梁" is the default, which GetLBIMCompType may replace with any
                        // pair allowed in the E_Beam table.
                        string strSmallClass = "框架梁";
                        GetLBIMCompType(rvtFraming, canbeType, ref strBigClassName, ref strSmallClass);
                        lbFraming.LBIMDaLeiName = strBigClassName;
                        lbFraming.LBIMXiaoLeiName = strSmallClass;
                        lbFraming.nElementID = rvtFraming.ElementTypeID;
                        lbFraming.StructuralMatName = strStructuralMatName;
                        lbFraming.ConcreteGrade = GetTJXLConcreteGrade(lbFraming.LBIMXiaoLeiName, strTJXLType);
                        AddRVTElementType(lbFraming, rvtFraming, canbeType);
                    }
                }
            }
        }

        /// <summary>
        /// A beam is valid when its family instance is located by a curve that is a non-vertical
        /// line or an arc not lying in a vertical plane, and when GetFamilyModel reports M_Mix or
        /// M_Sweep. Unlike columns, a single sweep is accepted. A single extrusion still fails and
        /// is exported as a geometry beam.
        /// </summary>
        private bool IsRVTBeamValid(Element element)
        {
            FamilyInstance instance = element as FamilyInstance;
            if (null == instance)
            {
                return false;
            }
            FamilySymbol symbol = instance.Symbol;
            if (null == symbol)
            {
                return false;
            }
            Family family = symbol.Family;
            if (null == family)
            {
                return false;
            }

            Location location = element.Location;
            if (null == location)
            {
                return false;
            }
            LocationCurve locationCurve = location as LocationCurve;
            if (null == locationCurve)
            {
                return false;
            }
            Curve curve = locationCurve.Curve;
            if (null == curve)
            {
                return false;
            }
            //At least two atomic arc/line
            if (curve.Tessellate().Count < 2)
            {
                return false;
            }
            // Tessellating a line gives its two end points, so straight beams pass the count check
            // above; the branches below decide by curve type.
            Arc arc = curve as Arc;
            Line line = curve as Line;
            if (null != line)
            {
                //Locating instance is vertical;
                XYZ xyzVertical1 = new XYZ(0, 0, 1);
                XYZ xyzVertical2 = new XYZ(0, 0, -1);
                // Only directions almost equal to straight up or straight down are rejected, so
                // sloped beams pass.
                if (line.Direction.IsAlmostEqualTo(xyzVertical1) || line.Direction.IsAlmostEqualTo(xyzVertical2))
                {
                    return false;
                }
            }
            else if (null != arc)
            {
                //Locating instance must be parallel to curve of horizontal 
                if (Math.Abs(arc.Normal.Z) < 0.0001)
                {
                    // An arc whose normal has almost no Z part lies in a vertical plane, and such
                    // an arc is rejected.
                    return false;
                }
            }
            else
            {
                return false;
            }
            // Opens the family document through GetFamilyModel; the document is closed later by
            // CloseEditFamilyDoc.
            EFamilyModel eType = GetFamilyModel(element);
            if (EFamilyModel.M_Mix != eType && EFamilyModel.M_Sweep != eType)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 获取文档中楼板类型的图元
        /// </summary>
        private void GetRVTSlabElementType()
        {
            // Floors and roofs get no validity check. Every type goes through the mapping lookup
            // from the "楼板楼梯"/"现浇板" default, so a type may land in the finishes or geometry lists.
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> { 
                BuiltInCategory.OST_Floors,
                BuiltInCategory.OST_Roofs
            };
            Dictionary<string, List<string>> geoCanbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_GeoSlab, out geoCanbeType);

            Dictionary<string, List<string>> canbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Slab, out canbeType);
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);
            foreach (CRVTCompCategoryInfo rvtType in lstFamilyInfo)
            {
                foreach (string strStructuralMatName in rvtType.listStructuralMatName)
                {
                    // Here the combined string is used only for the grade search; no material
                    // keyword test is made for slabs.
                    string strTJXLType = strStructuralMatName + '_' + rvtType.FamilyName + '_' + rvtType.ElementTypeName;

                    CLBIMCompTypeInfo tempType = new CLBIMCompTypeInfo();
                    string strBigClassName = "楼板楼梯";
                    string strSmallClassNa = "现浇板";
                    GetLBIMCompType(rvtType, canbeType, ref strBigClassName, ref strSmallClassNa);

                    tempType.LBIMDaLeiName = strBigClassName;
                    tempType.LBIMXiaoLeiName = strSmallClassNa;
                    tempType.nElementID = rvtType.ElementTypeID;
                    tempType.StructuralMatName = strStructuralMatName;
                    tempType.ConcreteGrade = GetTJXLConcreteGrade(tempType.LBIMXiaoLeiName, strTJXLType);
                    AddRVTElementType(tempType, rvtType, canbeType);
                }
            }
        }

        /// <summary>
        /// 获取文档中墙类型的图元
        /// </summary>
        private void GetRVTWallElementType()
        {
            // Stacked walls are collected along with basic walls, and both pass through
            // IsRVTWallValid.
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> { 
                BuiltInCategory.OST_Walls, 
                BuiltInCategory.OST_StackedWalls 
            };
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);
            Dictionary<string, List<string>> geoCanbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_GeoWall, out geoCanbeType);

            Dictionary<string, List<string>> canbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Wall, out canbeType);

            foreach (CRVTCompCategoryInfo rvtType in lstFamilyInfo)
            {
                foreach (string strStructuralMatName in rvtType.listStructuralMatName)
                {
                    string strTJXLType = strStructuralMatName + '_' + rvtType.FamilyName + '_' + rvtType.ElementTypeName;
                    CLBIMCompTypeInfo tempType = new CLBIMCompTypeInfo();
                    if (!IsRVTWallValid(rvtType.RvtInstance))//非普通墙（如幕墙）处理为“几何墙”
                    {
                        tempType.LBIMXiaoLeiName = "几何墙";
                        tempType.StructuralMatName = strStructuralMatName;
                        tempType.LBIMDaLeiName = "几何构件";
                        tempType.nElementID = rvtType.ElementTypeID;
                        AddRVTElementType(tempType, rvtType, geoCanbeType);
                        continue;
                    }
                    string strBigClassName = "墙";
                    string strSmallClassName = "砼外墙";
                    // Unlike columns and beams, only the material name is tested here, so keywords
                    // in the wall's family or type name do not change the default.
                    EStructureMaterial material = GetMaterial(strStructuralMatName);
                    if (EStructureMaterial.M_Brick == material)
                    {
                        strSmallClassName = "砖内墙";
                    }
                    // The type is read from the first collected instance, and its Function adjusts
                    // the inner/outer part of the default small class.
                    WallType wallType = m_ActRVTDoc.GetElement(rvtType.RvtInstance.GetTypeId()) as WallType;
                    WallFunction wallfunction = wallType.Function;
                    // Example: a brick wall with an Exterior function turns "砖内墙" into "砖外墙", and
                    // a concrete wall with an Interior function turns "砼外墙" into "砼内墙". Any other
                    // function keeps the material default.
                    if (WallFunction.Exterior == wallfunction)
                    {
                        strSmallClassName = strSmallClassName.Replace("内", "外");
                    }
                    else if (WallFunction.Interior == wallfunction)
                    {
                        strSmallClassName = strSmallClassName.Replace("外", "内");
                    }
                    // The mapping lookup runs after the material and function defaults, so a
                    // configured match overrides both.
                    GetLBIMCompType(rvtType, canbeType, ref strBigClassName, ref strSmallClassName);
                    tempType.LBIMDaLeiName = strBigClassName;
                    tempType.LBIMXiaoLeiName = strSmallClassName;
                    tempType.nElementID = rvtType.ElementTypeID;
                    tempType.StructuralMatName = strStructuralMatName;
                    tempType.ConcreteGrade = GetTJXLConcreteGrade(tempType.LBIMXiaoLeiName, strTJXLType);
                    AddRVTElementType(tempType, rvtType, canbeType);
                }
            }
        }

        /// <summary>
        /// Anything that is not a Wall with a WallType, and any wall whose kind is Curtain, is
        /// treated as invalid and becomes "几何墙".
        /// </summary>
        private bool IsRVTWallValid(Element element)
        {
            Wall wall = element as Wall;
            if (null == wall)
            {
                return false;
            }
            WallType wallType = wall.WallType;
            if (null == wallType)
            {
                return false;
            }
            if (wallType.Kind == WallKind.Curtain)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 门窗
        /// </summary>
        private void GetRVTDoorWindowElementType()
        {
            #region 获取文档中门
            // Doors and windows get fixed class names with no geometry or mapping step; their
            // export-table choices are still stored on the family node.
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> { 
                BuiltInCategory.OST_Doors
            };
            Dictionary<string, List<string>> canbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Door, out canbeType);
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);
            foreach (CRVTCompCategoryInfo rvtType in lstFamilyInfo)
            {
                foreach (string strStructuralMatName in rvtType.listStructuralMatName)
                {
                    CLBIMCompTypeInfo tempType = new CLBIMCompTypeInfo();
                    string strBigClassName = "门窗洞口";
                    string strSmallClassName = "门";
                    tempType.LBIMDaLeiName = strBigClassName;
                    tempType.LBIMXiaoLeiName = strSmallClassName;
                    tempType.nElementID = rvtType.ElementTypeID;
                    tempType.StructuralMatName = strStructuralMatName;
                    // An empty value means only the default grade configured for "门" can be
                    // returned, or "" when none is configured.
                    tempType.ConcreteGrade = GetTJXLConcreteGrade(tempType.LBIMXiaoLeiName, "");
                    AddRVTElementType(tempType, rvtType, canbeType);
                }
            }
            #endregion

            #region 获取文档中窗
            listCategory = new List<BuiltInCategory> { 
                BuiltInCategory.OST_Windows
            };
            canbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Window, out canbeType);
            lstFamilyInfo = GetElementTypeByCategory(listCategory);
            foreach (CRVTCompCategoryInfo rvtType in lstFamilyInfo)
            {
                foreach (string strStructuralMatName in rvtType.listStructuralMatName)
                {
                    CLBIMCompTypeInfo tempType = new CLBIMCompTypeInfo();
                    string strBigClassName = "门窗洞口";
                    string strSmallClassName = "窗";
                    tempType.LBIMDaLeiName = strBigClassName;
                    tempType.LBIMXiaoLeiName = strSmallClassName;
                    tempType.nElementID = rvtType.ElementTypeID;
                    tempType.StructuralMatName = strStructuralMatName;
                    tempType.ConcreteGrade = GetTJXLConcreteGrade(tempType.LBIMXiaoLeiName, "");
                    AddRVTElementType(tempType, rvtType, canbeType);
                }
            }
            #endregion
        }

        /// <summary>
        /// 获取文档中基础类型的图元
        /// </summary>
        private void GetRVTFoundationElementType()
        {
            // Foundation types are split into three groups by the element class of their first
            // instance, and each group has its own choice table.
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> { 
                BuiltInCategory.OST_StructuralFoundation 
            };
            Dictionary<string, List<string>> canbeTypeTiaoJi = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_TiaoJi, out canbeTypeTiaoJi);
            Dictionary<string, List<string>> canbeTypeFaBan = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_FaBan, out canbeTypeFaBan);
            Dictionary<string, List<string>> canbeTypeDiLiji = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Diliji, out canbeTypeDiLiji);

            // smallClass holds the big-class (DaLei) name and largeClass the small-class name, as
            // the assignments inside the loop show. They are passed in that order to
            // GetLBIMCompType's strDL and strXL.
            string smallClass = "基础工程";
            string largeClass = null;
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);

            foreach (CRVTCompCategoryInfo rvtType in lstFamilyInfo)
            {
                Dictionary<string, List<string>> canbeType = null;
                // The foundation kind comes from the first collected instance of the type, so all
                // instances of a type are treated alike.
                switch (GetFoundationType(rvtType.RvtInstance))
                {
                    case eFoundationType.EType_DJ:
                        {
                            canbeType = canbeTypeDiLiji;
                            largeClass = "独立基";
                        }
                        break;
                    case eFoundationType.EType_FB:
                        {
                            canbeType = canbeTypeFaBan;
                            largeClass = "满堂基";
                        }
                        break;
                    case eFoundationType.EType_TJ:
                        {
                            canbeType = canbeTypeTiaoJi;
                            largeClass = "砼条基";
                        }
                        break;
                    default:
                        break;
                }
                // EUnknown leaves canbeType null, so such types are skipped and never reach
                // GetLBIMCompType.
                if (null == canbeType)
                {
                    continue;
                }
                {
                    // The lookup runs once per type, before the material loop. Every foundation
                    // table has only the key "基础工程", so smallClass stays "基础工程", and largeClass is
                    // reset by whichever switch case matched.
                    GetLBIMCompType(rvtType, canbeType, ref smallClass, ref largeClass);
                    foreach (string strStructuralMatName in rvtType.listStructuralMatName)
                    {
                        string strTJXLType = strStructuralMatName + '_' + rvtType.FamilyName + '_' + rvtType.ElementTypeName;
                        CLBIMCompTypeInfo tempType = new CLBIMCompTypeInfo();
                        tempType.LBIMDaLeiName = smallClass;
                        tempType.LBIMXiaoLeiName = largeClass;
                        tempType.nElementID = rvtType.ElementTypeID;
                        tempType.StructuralMatName = strStructuralMatName;
                        tempType.ConcreteGrade = GetTJXLConcreteGrade(tempType.LBIMXiaoLeiName, strTJXLType);
                        AddRVTElementType(tempType, rvtType, canbeType);
                    }
                }
            }
        }

        /// <summary>
        /// 获取文档中栏杆扶手类型的图元
        /// </summary>
        private void GetRVTRailElementType()
        {
            // Only stair railings are collected. Every type gets the fixed "零星构件"/"栏杆扶手" pair and
            // only a default grade.
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> { 
                BuiltInCategory.OST_StairsRailing
            };

            Dictionary<string, List<string>> canbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_Railing, out canbeType);
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);
            foreach (CRVTCompCategoryInfo rvtType in lstFamilyInfo)
            {
                string smallClass = "栏杆扶手";
                string largeClass = "零星构件";

                foreach (string strStructuralMatName in rvtType.listStructuralMatName)
                {
                    CLBIMCompTypeInfo tempType = new CLBIMCompTypeInfo();
                    tempType.LBIMDaLeiName = largeClass;
                    tempType.LBIMXiaoLeiName = smallClass;
                    tempType.nElementID = rvtType.ElementTypeID;
                    tempType.StructuralMatName = strStructuralMatName;
                    tempType.ConcreteGrade = GetTJXLConcreteGrade(tempType.LBIMXiaoLeiName, "");
                    AddRVTElementType(tempType, rvtType, canbeType);
                }
            }
        }

        /// <summary>
        /// These categories all receive the fixed "几何构件"/"其它构件" pair and an empty grade, with no
        /// validity or mapping step; only the E_ARC choices are stored for them.
        /// </summary>
        private void GetRVTArchitectureElementType()
        {
            List<BuiltInCategory> listCategory = new List<BuiltInCategory> { 
                BuiltInCategory.OST_CurtaSystem,
                BuiltInCategory.OST_CurtainWallMullions,
                BuiltInCategory.OST_CurtainWallPanels,
                BuiltInCategory.OST_Stairs,
                BuiltInCategory.OST_Ceilings,
                BuiltInCategory.OST_Ramps,
                BuiltInCategory.OST_StairsRuns,
                BuiltInCategory.OST_StairsLandings,
                BuiltInCategory.OST_StairsSupports,
                BuiltInCategory.OST_Furniture,
                BuiltInCategory.OST_SpecialityEquipment,
                BuiltInCategory.OST_Site,
                BuiltInCategory.OST_Planting,
                BuiltInCategory.OST_Entourage,
                BuiltInCategory.OST_Mass,
                BuiltInCategory.OST_GenericModel,
                BuiltInCategory.OST_Parking,
                BuiltInCategory.OST_StructuralTruss,
                BuiltInCategory.OST_ShaftOpening,
                BuiltInCategory.OST_Topography,
                BuiltInCategory.OST_Casework,
                BuiltInCategory.OST_StructConnections,
                BuiltInCategory.OST_StructuralStiffener,
            };

            Dictionary<string, List<string>> canbeType = null;
            m_ExportCategory.TryGetValue(ERVTCompCategory.E_ARC, out canbeType);
            List<CRVTCompCategoryInfo> lstFamilyInfo = GetElementTypeByCategory(listCategory);
            foreach (CRVTCompCategoryInfo rvtType in lstFamilyInfo)
            {
                foreach (string strStructuralMatName in rvtType.listStructuralMatName)
                {
                    CLBIMCompTypeInfo tempType = new CLBIMCompTypeInfo();
                    tempType.LBIMDaLeiName = "几何构件";
                    tempType.LBIMXiaoLeiName = "其它构件";
                    tempType.ConcreteGrade = "";
                    tempType.StructuralMatName = strStructuralMatName;
                    tempType.nElementID = rvtType.ElementTypeID;
                    AddRVTElementType(tempType, rvtType, canbeType);
                }
            }
        }


        /// <summary>
        /// The placed element types of the categories, in placing order: one entry per type with one placed
        /// instance and the distinct structural material names of its instances ("" for an instance with none),
        /// named as the export (001) names them when it looks the ticked rows up.
        /// </summary>
        private List<CRVTCompCategoryInfo> GetElementTypeByCategory(List<BuiltInCategory> listCategory)
        {
            List<CRVTCompCategoryInfo> listInfo = new List<CRVTCompCategoryInfo>();
            // Types are deduplicated by integer id, so a type placed many times yields one entry.
            // Instances after the first only add material names.
            Dictionary<int, CRVTCompCategoryInfo> dicByType = new Dictionary<int, CRVTCompCategoryInfo>();
            foreach (BuiltInCategory category in listCategory)
            {
                // Only placed instances are collected, so a type loaded into the document but
                // never placed does not appear.
                foreach (Element element in new FilteredElementCollector(m_ActRVTDoc).OfCategory(category).WhereElementIsNotElementType().ToElements())
                {
                    // Instances whose type id does not resolve to an ElementType are skipped.
                    ElementType elementType = m_ActRVTDoc.GetElement(element.GetTypeId()) as ElementType;
                    if (null == elementType)
                    {
                        continue;
                    }
                    CRVTCompCategoryInfo info;
                    if (!dicByType.TryGetValue(elementType.Id.IntegerValue, out info))
                    {
                        // The category name is taken from the first instance, and
                        // AddRVTElementType later uses it to choose the category node.
                        info = new CRVTCompCategoryInfo(element.Category.Name, elementType.FamilyName, elementType.Name);
                        info.ElementTypeID = elementType.Id.IntegerValue;
                        // This first instance is the one that the column, beam and wall checks,
                        // the wall function lookup and GetFoundationType inspect for the whole
                        // type.
                        info.RvtInstance = element;
                        dicByType.Add(info.ElementTypeID, info);
                        listInfo.Add(info);
                    }
                    // As the export looks the ticked rows up: by type id and this material name.
                    string strMatName = "";
                    // The material is read per instance, so one type can collect several material
                    // names. Each name later becomes a separate entry.
                    RVTMapping.CMappingRVTElement.GetStructuralMaterialName(element, ref strMatName);
                    if (!info.listStructuralMatName.Contains(strMatName))
                    {
                        info.listStructuralMatName.Add(strMatName);
                    }
                }
            }
            return listInfo;
        }

        /// <summary>
        /// 添加到图元类别中
        /// </summary>
        /// <param name="lbCompType"></param>
        /// <param name="rvtCompCategoryInfo"></param>
        private void AddRVTElementType(CLBIMCompTypeInfo lbCompType, CRVTCompCategoryInfo rvtCompCategoryInfo, Dictionary<string, List<string>> canbeType)
        {
            // Files an entry into a three-level tree: category node by category name, then family
            // node by family name, then type name, then a list of entries, one per material name.
            // Nodes are created the first time they are seen. canbeType is stored only when a
            // family node is created, so a family keeps the choices of whichever branch filed it
            // first. Example: a column family whose first type fails IsRVTColumnValid keeps
            // geoCanbeType even if a later type passes.
            string strCategoryName = rvtCompCategoryInfo.CategoryName;
            if (m_RvtElementCategoryInfo.Exists((CFamilyClassInfo s) =>
            {
                return s.RVTCategoryName.Equals(strCategoryName);
            }))
            {
                CFamilyClassInfo temp = m_RvtElementCategoryInfo.Find((CFamilyClassInfo s) =>
                {
                    return s.RVTCategoryName.Equals(strCategoryName);
                });
                string strFamilyName = rvtCompCategoryInfo.FamilyName;
                // Family nodes are matched by family name only within the current category node.
                if (temp.FamilyClassInfo.Exists((CElementTypeClassInfo s) =>
                {
                    return s.RVTFamilyName.Equals(strFamilyName);
                }))
                {
                    CElementTypeClassInfo type = temp.FamilyClassInfo.Find((CElementTypeClassInfo s) =>
                    {
                        return s.RVTFamilyName.Equals(strFamilyName);
                    });

                    string strElementName = rvtCompCategoryInfo.ElementTypeName;
                    // The first material entry of a type creates its list; later material entries
                    // of the same type are appended to it.
                    if (!type.ElementTypeClassInfo.ContainsKey(strElementName))
                    {
                        List<CLBIMCompTypeInfo> list = new List<CLBIMCompTypeInfo>();
                        list.Add(lbCompType);
                        type.ElementTypeClassInfo.Add(strElementName, list);
                    }
                    else
                    {
                        type.ElementTypeClassInfo[strElementName].Add(lbCompType);
                    }
                }
                else
                {
                    // A new family under a known category records canbeType now; later entries for
                    // this family do not change it.
                    List<CLBIMCompTypeInfo> list = new List<CLBIMCompTypeInfo>();
                    CElementTypeClassInfo type = new CElementTypeClassInfo(rvtCompCategoryInfo.FamilyName);
                    list.Add(lbCompType);
                    type.ElementTypeClassInfo.Add(rvtCompCategoryInfo.ElementTypeName, list);
                    type.CanbeLBIMType = canbeType;
                    temp.FamilyClassInfo.Add(type);
                }
            }
            else
            {
                // A new category node starts with this family and this type, and is appended at
                // the end of the result list.
                CFamilyClassInfo temp = new CFamilyClassInfo(rvtCompCategoryInfo.CategoryName);
                CElementTypeClassInfo type = new CElementTypeClassInfo(rvtCompCategoryInfo.FamilyName);

                List<CLBIMCompTypeInfo> list = new List<CLBIMCompTypeInfo>();
                list.Add(lbCompType);
                type.ElementTypeClassInfo.Add(rvtCompCategoryInfo.ElementTypeName, list);
                type.CanbeLBIMType = canbeType;

                temp.FamilyClassInfo.Add(type);
                m_RvtElementCategoryInfo.Add(temp);
            }
        }

        /// <summary>
        /// Tries each allowed big class in the dictionary's enumeration order. It asks the manager
        /// for a small-class name by the type's family name, and falls back to the type name when
        /// that gives nothing. The first name found in that big class's allowed list is written to
        /// both refs, and the method returns true. When nothing matches, the refs are left
        /// untouched, so the caller's defaults stand.
        /// </summary>
        private bool GetLBIMCompType(CRVTCompCategoryInfo rvtType, Dictionary<string, List<string>> canbeType, ref string strDL, ref string strXL)
        {
            foreach (KeyValuePair<string, List<string>> pair in canbeType)
            {
                string strBigClassName = pair.Key;
                string strSmallClassName = m_LBIMTypeMatchingMgr.GetRVTCompXLName(strBigClassName, rvtType.FamilyName);
                if (string.IsNullOrEmpty(strSmallClassName))
                {
                    strSmallClassName = m_LBIMTypeMatchingMgr.GetRVTCompXLName(strBigClassName, rvtType.ElementTypeName);
                }
                // A name the manager returns that is not in this big class's list is ignored, and
                // the search moves on to the next big class.
                if (!string.IsNullOrEmpty(strSmallClassName) && pair.Value.Contains(strSmallClassName))
                {
                    strDL = strBigClassName;
                    strXL = strSmallClassName;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides by the element's class: a WallFoundation counts as a strip foundation, a Floor
        /// as a raft, and any other FamilyInstance as an isolated footing. Any other class gives
        /// EUnknown.
        /// </summary>
        private eFoundationType GetFoundationType(Element element)
        {
            WallFoundation wallBase = element as WallFoundation;
            if (null != wallBase)
            {
                return eFoundationType.EType_TJ;
            }
            Floor floor = element as Floor;
            if (null != floor)
            {
                return eFoundationType.EType_FB;
            }
            FamilyInstance familyInstance = element as FamilyInstance;
            if (null != familyInstance)
            {
                return eFoundationType.EType_DJ;
            }

            return eFoundationType.EUnknown;
        }

        /// <summary>
        /// 根据构件名称判断构件材质;
        /// 现状：构件名称中包含“钢”“steel”则材质为“钢”,包含“砖”“砌”“brick”则材质为“砖”,包含“混凝土”“砼”“concrete”则材质为“砼”,否则为其他
        /// </summary>
        /// <param name="strMaterialName"></param>
        /// <returns></returns>
        private EStructureMaterial GetMaterial(string strMaterialName)
        {
            // The checks run in order steel, brick, concrete, so the first matching group wins.
            // Example: "钢筋混凝土" contains "钢" and therefore returns M_Steel, not M_Concrete. Null or
            // empty input returns M_Other.
            if (!string.IsNullOrEmpty(strMaterialName))
            {
                // Lowercasing lets the English keywords match in any case; the Chinese keywords
                // are unaffected by it.
                string strLower = strMaterialName.ToLower();
                if (-1 != strLower.IndexOf("钢") ||
                    -1 != strLower.IndexOf("steel"))
                {
                    return EStructureMaterial.M_Steel;
                }
                else if (-1 != strLower.IndexOf("砖") ||
                    -1 != strLower.IndexOf("砌") ||
                    -1 != strLower.IndexOf("brick"))
                {
                    return EStructureMaterial.M_Brick;
                }
                else if (-1 != strLower.IndexOf("混凝土") ||
                    -1 != strLower.IndexOf("砼") ||
                    -1 != strLower.IndexOf("concrete"))
                {
                    return EStructureMaterial.M_Concrete;
                }
            }
            return EStructureMaterial.M_Other;
        }

        /// <summary>
        /// 获取族类型
        /// </summary>
        /// <param name="pElement"></param>
        /// <returns></returns>
        private EFamilyModel GetFamilyModel(Element pElement)
        {
            // Classifies a family's geometry by counting its solid forms, and opens the family
            // document to do so. It returns M_Unknow for a null element, for an element that is
            // not a family instance, and for a missing or non-editable family. It returns M_Mix
            // for more than one form, directly or through nested instances. With exactly one form
            // it returns that form's kind.
            if (null == pElement)
            {
                return EFamilyModel.M_Unknow;
            }

            FamilyInstance pFamilyInstance = pElement as FamilyInstance;

            if (null == pFamilyInstance)
            {
                return EFamilyModel.M_Unknow;
            }

            FamilySymbol pFamilySymbol = pFamilyInstance.Symbol;

            if (null == pFamilySymbol)
            {
                return EFamilyModel.M_Unknow;
            }

            Family pFamily = pFamilySymbol.Family;

            if (null == pFamily)
            {
                return EFamilyModel.M_Unknow;
            }

            // A family that cannot be edited cannot be inspected, so it is reported as M_Unknow,
            // and the column or beam check then fails.
            if (!pFamily.IsEditable)
            {
                return EFamilyModel.M_Unknow;
            }

            // EditFamily opens a separate family document. It stays open until CloseEditFamilyDoc
            // runs at the end of GetRVTElementType.
            Document pFamilyDoc = pElement.Document.EditFamily(pFamily);

            if (null == pFamilyDoc)
            {
                return EFamilyModel.M_Unknow;
            }
            // The document is recorded at once so that it is closed even if the counting below
            // returns early.
            AddEditFamilyDoc(pFamily.UniqueId, pFamilyDoc);
            //构件族类型数量
            int familyModelCount = 0;
            //拉伸
            bool hasExtrusion = false;
            //扫描
            bool hasSweep = false;
            //旋转
            bool hasRevolve = false;
            //融合
            bool hasBlend = false;
            //放样融合
            bool hasSweptBlend = false;

            //根据族文档中族类图元个数和类型混合判定
            ICollection<Element> rvtGeoInstaceArray = new FilteredElementCollector(pFamilyDoc).OfClass(typeof(FamilyInstance)).ToElements();
            // With exactly one nested family instance, that instance's own family is classified
            // recursively, which opens its family document too.
            if (1 == rvtGeoInstaceArray.Count)
            {
                // also a model with only one solid is accepted 
                foreach (Element element in rvtGeoInstaceArray)
                {
                    // A nested single form counts as one form here, and is added to the forms
                    // found directly in this family further down.
                    switch (GetFamilyModel(element))
                    {
                        case EFamilyModel.M_Mix:
                            {
                                // A nested mix makes this family a mix at once, without counting
                                // its own forms.
                                return EFamilyModel.M_Mix;
                            }
                        case EFamilyModel.M_Extrusion:
                            {
                                hasExtrusion = true;
                                familyModelCount++;
                            }
                            break;
                        case EFamilyModel.M_Sweep:
                            {
                                hasSweep = true;
                                familyModelCount++;
                            }
                            break;
                        case EFamilyModel.M_Revolution:
                            {
                                hasRevolve = true;
                                familyModelCount++;
                            }
                            break;
                        case EFamilyModel.M_Blend:
                            {
                                hasBlend = true;
                                familyModelCount++;
                            }
                            break;
                        case EFamilyModel.M_SweptBlend:
                            {
                                hasSweptBlend = true;
                                familyModelCount++;
                            }
                            break;
                        // A nested instance classified as M_Unknow adds nothing to the count.
                        default:
                            {
                            }
                            break;
                    }
                }
            }
            else if (1 < rvtGeoInstaceArray.Count)
            {
                // double instance with solid 
                int solidCnt = 0;
                // With several nested instances, only those that return any geometry are counted;
                // two or more make the family a mix.
                foreach (Element element in rvtGeoInstaceArray)
                {

                    // Default Options are used, so the geometry is returned at the default detail
                    // level.
                    Options pOpt = new Options();
                    GeometryElement rvtGeomElement = element.get_Geometry(pOpt);
                    if (null != rvtGeomElement)
                    {
                        solidCnt++;
                    }
                }
                // Zero or one nested instance with geometry falls through to counting the family's
                // own forms, and the nested instances themselves add nothing to familyModelCount.
                if (1 < solidCnt)
                {
                    return EFamilyModel.M_Mix;
                }
            }

            //拉伸
            ICollection<Element> rvtGeoExtrusionArray = new FilteredElementCollector(pFamilyDoc).OfClass(typeof(Extrusion)).ToElements();
            // Each form class adds its number of elements, so two extrusions alone already give a
            // count of 2.
            if (rvtGeoExtrusionArray.Count > 0)
            {
                hasExtrusion = true;
                familyModelCount += rvtGeoExtrusionArray.Count;
            }

            //扫描
            ICollection<Element> rvtGeoSweepArray = new FilteredElementCollector(pFamilyDoc)
                .OfClass(typeof(Sweep))
                .ToElements();
            if (rvtGeoSweepArray.Count > 0)
            {
                hasSweep = true;
                familyModelCount += rvtGeoSweepArray.Count;
            }
            //旋转
            ICollection<Element> rvtGeoRevoluteArray = new FilteredElementCollector(pFamilyDoc).OfClass(typeof(Revolution)).ToElements();
            if (rvtGeoRevoluteArray.Count > 0)
            {
                hasRevolve = true;
                familyModelCount += rvtGeoRevoluteArray.Count;
            }
            //融合
            ICollection<Element> rvtGeoBlendArray = new FilteredElementCollector(pFamilyDoc).OfClass(typeof(Blend)).ToElements();
            if (rvtGeoBlendArray.Count > 0)
            {
                hasBlend = true;
                familyModelCount += rvtGeoBlendArray.Count;
            }
            //放样融合
            ICollection<Element> rvtGeoSweptBlendArray = new FilteredElementCollector(pFamilyDoc)
                .OfClass(typeof(SweptBlend))
                .ToElements();
            if (rvtGeoSweptBlendArray.Count > 0)
            {
                hasSweptBlend = true;
                familyModelCount += rvtGeoSweptBlendArray.Count;
            }
            // Example: one nested instance classified as M_Sweep, plus one extrusion in this
            // family, gives 1 + 1 = 2 and so M_Mix. A family holding just one sweep gives 1 and
            // M_Sweep, which beams accept and columns reject.
            if (familyModelCount > 1)
            {
                return EFamilyModel.M_Mix;
            }
            else
            {
                // A count of 0 or 1 leaves at most one flag set, so the order of the checks below
                // does not change the result. A count of 0 falls through to M_Unknow.
                if (hasExtrusion)
                {
                    return EFamilyModel.M_Extrusion;
                }
                else if (hasRevolve)
                {
                    return EFamilyModel.M_Revolution;
                }
                else if (hasSweep)
                {
                    return EFamilyModel.M_Sweep;
                }
                else if (hasSweptBlend)
                {
                    return EFamilyModel.M_SweptBlend;
                }
                else if (hasBlend)
                {
                    return EFamilyModel.M_Blend;
                }
            }
            return EFamilyModel.M_Unknow;
        }
        #endregion
    }
}
