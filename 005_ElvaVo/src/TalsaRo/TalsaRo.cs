/*
 * Joins the geometry of Revit elements of paired component categories so that one kind of
 * component cuts another, and reports progress through a bar that can cancel the work. An external
 * event handler fetches a prepared HandleRVTData and calls CutComponents. Before that, callers set
 * the UI application, the element scope, the all-levels flag and the list of category pairs,
 * because CutComponents reads all four. For each pair, elements of the first category are
 * collected, and the elements whose bounding boxes overlap each one are filtered to the second
 * category. Each resulting pair is joined in its own subtransaction inside one outer transaction.
 * Walls and foundations share Revit categories, so they are told apart by a structural parameter
 * or by their .NET type, beams joined to beams are split into primary and secondary ones, and
 * WarningDiscard resolves failures on commit.
 */
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System;
using ElvaVo;

namespace TalsaRo
{
    /// <summary>
    /// 构件类型
    /// </summary>
    public enum ECompType
    {
        /// <summary>
        /// 结构柱
        /// </summary>
        T_StructuralColumns,
        /// <summary>
        /// 建筑柱
        /// </summary>
        T_Columns,
        /// <summary>
        /// 结构墙
        /// </summary>
        T_StructuralWalls,
        /// <summary>
        /// 建筑墙
        /// </summary>
        T_Walls,
        /// <summary>
        /// 梁
        /// </summary>
        T_StructuralFraming,
        /// <summary>
        /// 楼板
        /// </summary>
        T_Floors,
        /// <summary>
        /// 基础柱
        /// </summary>
        T_FoundationColumn,
        /// <summary>
        /// 基础板
        /// </summary>
        T_FoundationSlab,
        /// <summary>
        /// 基础墙
        /// </summary>
        T_FoundationWall,
        /// <summary>
        ///未知类型
        /// </summary>
        T_Unknwon
    }

    /// <summary>
    /// 构件剪切处理类
    /// </summary>
    public class CutRequestHandler : IExternalEventHandler
    {
        /// <summary>
        /// RVT数据
        /// </summary>
        private HandleRVTData m_handleRvtData = null;
        //构件剪切操作
        void IExternalEventHandler.Execute(UIApplication app)
        {
            // The data object is fetched each time the event runs, so whatever settings were last
            // applied to it are the ones used.
            m_handleRvtData = CutComponentManager.Instance.GetHanleRvtData();
            // If no data has been prepared, the event does nothing.
            if (null == m_handleRvtData)
                return;
            m_handleRvtData.CutComponents();
        }
       //获取事件名称
        String IExternalEventHandler.GetName()
        {
            return "鲁班一键扣减";
        }
    }
    /// <summary>
    /// 剪切类型数据
    /// </summary>
    public struct sCutCategoryData
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="firstCategory"></param>
        /// <param name="secondCategory"></param>
        /// <param name="bSwitch"></param>
        public sCutCategoryData(ECompType firstCategory, ECompType secondCategory, bool bSwitch)
        {
            // The first category's elements are the ones searched; the second category filters
            // what overlaps them; the flag reverses the join order after joining.
            m_firstCategory = firstCategory;
            m_secondCategory = secondCategory;
            m_bSwitchJoinOrder = bSwitch;
        }
        /// <summary>
        /// 剪切构件类型
        /// </summary>
        public ECompType m_firstCategory;
        /// <summary>
        /// 被剪切构件类型
        /// </summary>
        public ECompType m_secondCategory;
        /// <summary>
        /// 是否调换剪切顺序
        /// </summary>
        public bool m_bSwitchJoinOrder;
    }

    /// <summary>
    /// RVT数据处理
    /// </summary>
    public class HandleRVTData
    {
        /// <summary>
        /// 构造
        /// </summary>
        public HandleRVTData()
        {

        }
        /// <summary>
        /// 设置RVT UIApplication
        /// </summary>
        /// <param name="UIApp"></param>
        public void SetRVTUIApp(UIApplication UIApp)
        {
            // The active document is captured once here, and most other methods read these two
            // fields, so this call comes first.
            m_pRVTUIApp = UIApp;
            m_pRVTActDoc = UIApp.ActiveUIDocument.Document;
        }
        /// <summary>
        /// 获取选中的构件
        /// </summary>
        /// <param name="colSelectedElements"></param>
        public void GetSelectedElements(ref ICollection<ElementId> colSelectedElements)
        {
            // Replaces the caller's collection with the ids of the current selection and discards
            // whatever was passed in.
            colSelectedElements = m_pRVTUIApp.ActiveUIDocument.Selection.GetElementIds();
        }
        /// <summary>
        /// 当前视图是否是楼层平面
        /// </summary>
        /// <returns></returns>
        public bool IsFloorPlan()
        {
            // Returns false when no document has been set yet, so it can be called before
            // SetRVTUIApp.
            if ((null != m_pRVTActDoc) && (ViewType.FloorPlan == m_pRVTActDoc.ActiveView.ViewType))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        ///  获取平面图上所有的构件
        /// </summary>
        /// <param name="elemnts"></param>
        public void GetElementsOnFloorPlan(ref ICollection<ElementId> elemnts)
        {
            // When the view is not a floor plan, the method returns early and leaves the caller's
            // collection untouched.
            if ((null != m_pRVTActDoc) && (ViewType.FloorPlan != m_pRVTActDoc.ActiveView.ViewType))
            {
                return;
            }
            // Passing the view id limits the collector to elements visible in the active view, and
            // dropping element types leaves only placed instances.
            FilteredElementCollector rvtCollector = new FilteredElementCollector(m_pRVTActDoc, m_pRVTActDoc.ActiveView.Id);
            elemnts = rvtCollector.WhereElementIsNotElementType().ToElementIds();
        }
        /// <summary>
        /// 设置构件剪切范围
        /// </summary>
        /// <param name="elements"></param>
        public void SetNeededCutElements(ref ICollection<ElementId> elements)
        {
            // Keeps the caller's collection itself, not a copy. It limits both the first-category
            // search and the overlap search whenever cutting all levels is off.
            m_colNeededCutElementId = elements;
        }
        /// <summary>
        /// 是否剪切所有楼层
        /// </summary>
        /// <param name="bAll"></param>
        public void IsNeededCutAllLevel(bool bAll)
        {
            // When true, both searches cover the whole document and the stored id scope is
            // ignored.
            m_bCutAllLevelElements = bAll;
        }
        /// <summary>
        /// 构件剪切类型
        /// </summary>
        /// <param name="listCutCate"></param>
        public void SetCutCategory(IList<sCutCategoryData> listCutCate)
        {
            // Entries are processed in list order, with one progress step per entry.
            m_listCutCategory = listCutCate;
        }
        //构件剪切
        public void  CutComponents()
        {
            CScrollBarMgr.GetInstance().StartScrollBar("正在进行构件剪切......", "是否终止构件剪切？");
            int iCurIndex = 0;
            // With 4 entries, the bar shows 0, 0.25, 0.5 and 0.75 before each entry and 1.0 after
            // the loop. An empty list skips the loop, so the division by a zero count never runs.
            int iMaxIndex = m_listCutCategory.Count;
            // All joins share this one transaction, so a cancel or an escaped exception undoes
            // every join made so far.
            Transaction trans = new Transaction(m_pRVTActDoc, "CommonTransaction");
            trans.Start();

            // The preprocessor is attached before any change is made, so failures raised when the
            // transaction commits go through WarningDiscard.
            FailureHandlingOptions fail_option = trans.GetFailureHandlingOptions();
            WarningDiscard failure_pro = new WarningDiscard();
            fail_option.SetFailuresPreprocessor(failure_pro);
            trans.SetFailureHandlingOptions(fail_option);
            try
            {
                foreach (sCutCategoryData itemSCutData in m_listCutCategory)
                {
                    double dProcessValue = (1.0 * iCurIndex) / iMaxIndex;
                    // A false result from the progress bar means the user chose to stop. The whole
                    // transaction is rolled back and the method returns without the final progress
                    // update.
                    if (false == CScrollBarMgr.GetInstance().SetProcessValue(dProcessValue))
                    {
                        trans.RollBack();
                        CScrollBarMgr.GetInstance().CloseScrollBar();
                        return;
                    }
                    ++iCurIndex;
                    IList<Element> elementsRvt = null;
                    // The list comes back already narrowed for wall and foundation types.
                    GetElementsByCompType(itemSCutData.m_firstCategory, ref elementsRvt);
                    foreach (Element itemEle in elementsRvt)
                    {
                        IList<Element> intersectRvt = null;
                        // Collects the second-category elements whose boxes overlap the current
                        // element, after the beam, wall and foundation rules are applied.
                        GetIntersectElementsbyCategory(itemEle, itemSCutData, ref intersectRvt);
                        foreach (Element itemIEle in intersectRvt)
                        {
                            JoinGeometry(itemEle, itemIEle, itemSCutData.m_bSwitchJoinOrder);
                        }
                        intersectRvt.Clear();
                    }
                    elementsRvt.Clear();
                }
                // Committing runs WarningDiscard on any failures the joins produced.
                trans.Commit();
            }
            catch (System.Exception Ex)
            {
                // JoinGeometry catches its own errors, so an exception reaching here comes from
                // collecting elements or from the commit. Every change is undone and the message
                // is shown.
                trans.RollBack();
                TaskDialog.Show("构件剪切", "构件剪切失败：" + Ex.Message);
            }

            // This runs after both success and failure, so the bar is always closed unless the
            // user cancelled earlier.
            CScrollBarMgr.GetInstance().SetProcessValue(1.0);
            CScrollBarMgr.GetInstance().CloseScrollBar();
        }

        /// <summary>
        /// 两个构件之间进行几何剪切
        /// </summary>
        /// <param name="firstElement"></param>
        /// <param name="secondElement"></param>
        /// <param name="bSwitch"></param>
        private void JoinGeometry(Element firstElement, Element secondElement, bool bSwitch)
        {
            // Each pair gets its own subtransaction, so a failed join rolls back only that pair.
            // The exception is swallowed and the loop goes on to the next pair.
            SubTransaction subTrans = new SubTransaction(m_pRVTActDoc);
            try
            {
                subTrans.Start();
                // Unjoining an existing join first means the join below starts fresh, so the
                // optional switch applies to the order JoinGeometry sets.
                if (JoinGeometryUtils.AreElementsJoined(m_pRVTActDoc, firstElement, secondElement))
                {
                    JoinGeometryUtils.UnjoinGeometry(m_pRVTActDoc, firstElement, secondElement);
                }
                JoinGeometryUtils.JoinGeometry(m_pRVTActDoc, firstElement, secondElement);
                // Reverses which of the two elements cuts the other, as requested by the category
                // pair.
                if (bSwitch)
                {
                    JoinGeometryUtils.SwitchJoinOrder(m_pRVTActDoc, firstElement, secondElement);
                }
                subTrans.Commit();
            }
            catch (System.Exception Ex)
            {
                subTrans.RollBack();
            }
        }
        /// <summary>
        /// 获取平面视图下的所有指定的构件 ，构件剪切的背景构件
        /// </summary>
        /// <param name="eCompType"></param>
        /// <param name="rvtTypeElemntsCollection"></param>
        /// <returns></returns>
        private bool GetElementsByCompType(ECompType eCompType,ref IList<Element> rvtTypeElemntsCollection)
        {
            FilteredElementCollector collector = null ;
            // A null argument gets a new list; otherwise the given list is cleared and refilled.
            if (null == rvtTypeElemntsCollection)
            {
                rvtTypeElemntsCollection = new List<Element>();
            }
            rvtTypeElemntsCollection.Clear();
            BuiltInCategory bCategory = GetRvtCategory(eCompType) ;
            // An unmapped type such as T_Unknwon gets INVALID from GetRvtCategory. The method then
            // returns false and leaves the list empty.
            if ((int)bCategory == -1)
                return false;
            ElementCategoryFilter rvtCategoryFilter = new ElementCategoryFilter(bCategory);
            if (m_bCutAllLevelElements)
            {
                collector = new FilteredElementCollector(m_pRVTActDoc);
            }
            else
            {
                // Without the all-levels flag, only the ids stored by SetNeededCutElements are
                // searched, so that scope must be set beforehand.
                collector = new FilteredElementCollector(m_pRVTActDoc, m_colNeededCutElementId);
            }
            IList<Element> intersectRvt = collector.WherePasses(rvtCategoryFilter).WhereElementIsNotElementType().ToElements();
            foreach(Element itemEle in intersectRvt)
            {
                bool bContaint = true;
                // The three foundation types all map to OST_StructuralFoundation, so
                // IsFoundationComponent separates them by the element's class.
                if (ECompType.T_FoundationColumn == eCompType || ECompType.T_FoundationSlab == eCompType || ECompType.T_FoundationWall == eCompType)
                {
                    if (false == IsFoundationComponent(itemEle, eCompType))
                    {
                        bContaint = false;
                    }
                }
                // Both wall types map to OST_Walls, and IsIncludedWall separates them by the
                // structural-significance parameter.
                if ((ECompType.T_StructuralWalls == eCompType) || (ECompType.T_Walls == eCompType))
                {
                    bContaint = IsIncludedWall(itemEle, eCompType);
                }

                if (bContaint)
                {
                    rvtTypeElemntsCollection.Add(itemEle);
                }
            }
            return true;
        }
        /// <summary>
        /// 验证是否是基础构件
        /// </summary>
        /// <param name="element"></param>
        /// <param name="eLBType"></param>
        /// <returns></returns>
        private bool IsFoundationComponent(Element element , ECompType eLBType)
        {
            // Only the runtime type is checked: any FamilyInstance passes as a foundation column,
            // a Floor as a slab and a WallFoundation as a wall foundation. Every other enum value
            // gives false.
            bool bResult = false;
            if (ECompType.T_FoundationColumn == eLBType)
            {
                FamilyInstance faminlyInstace = element as FamilyInstance;
                if (null != faminlyInstace)
                {
                    bResult = true;
                }
            }
            else if (ECompType.T_FoundationSlab == eLBType)
            {
                Floor floor = element as Floor;
                if (null != floor)
                {
                    bResult = true;
                }
            }
            else if (ECompType.T_FoundationWall == eLBType)
            {
                WallFoundation wallFoundation = element as WallFoundation;
                if (null != wallFoundation)
                {
                    bResult = true;
                }
            }
            return bResult;
        }

        /// <summary>
        /// 是否次梁
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private bool IsSecondaryBeam(Element element)
        {
            if (null == element)
            {
                return false;
            }
            // Only family instances are treated as beams here; anything else is not secondary.
            FamilyInstance instance = element as FamilyInstance;
            if (null == instance)
            {
                return false;
            }
            IList<Element> listEle = null;
            // The search passes true, so the whole document is checked regardless of the stored
            // scope.
            GetIntersectElements(element, ref listEle, true);
            foreach(Element itemEle in listEle)
            {
                Category category = itemEle.Category;
                // An overlapping element without a category ends the check and the beam counts as
                // not secondary.
                if (null == category)
                {
                    return false;
                }
                BuiltInCategory bCategory = (BuiltInCategory)category.Id.IntegerValue;
                // Overlapping any column makes the beam primary. A beam whose box meets a
                // structural column returns false, while one that meets only other beams or floors
                // returns true.
                if (BuiltInCategory.OST_StructuralColumns == bCategory)
                {
                    return false;
                }
                if (BuiltInCategory.OST_Columns == bCategory)
                {
                    return false;
                }
				// A third category, given by its numeric id, also makes the beam primary.
				if((BuiltInCategory)(-2000581) == bCategory)
				{
					return false;
				}
            }
            return true;
        }

        /// <summary>
        /// 是否包含指定的墙体
        /// </summary>
        /// <param name="element"></param>
        /// <param name="wallType"></param>
        /// <returns></returns>
        private bool IsIncludedWall(Element element, ECompType wallType)
        {
            if (null == element)
            {
                return false;
            }
            Wall wall = element as Wall;
            // Elements in the wall category that are not Wall objects are excluded from both wall
            // types.
            if (null == wall)
            {
                return false;
            }
            Parameter parameter = wall.get_Parameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT);
            if (null == parameter)
            {
                return false;
            }
            // A value of 1 is kept only for T_StructuralWalls and 0 only for T_Walls. Any other
            // value, or any other type, gives false.
            int iValue = parameter.AsInteger();
            if ((wallType == ECompType.T_StructuralWalls) && (1 == iValue))
            {
                return true;
            }
            if ((wallType == ECompType.T_Walls) && (iValue == 0))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 获取相交的指定构件
        /// </summary>
        /// <param name="JoinedElement"></param>
        /// <param name="JoinCatatory"></param>
        /// <param name="listIntersectElements"></param>
        /// <returns></returns>
        private bool GetIntersectElementsbyCategory(Element JoinedElement, sCutCategoryData JoinCatatory ,ref IList<Element> listIntersectElements)
        {
            if (null == listIntersectElements)
            {
                // Same reuse rule as GetElementsByCompType: a null argument gets a new list, and a
                // given list is cleared first.
                listIntersectElements = new List<Element>();
            }
            listIntersectElements.Clear();
            if (null == JoinedElement)
            {
                return false;
            }
            ECompType elementType = JoinCatatory.m_firstCategory;
            ECompType elementIntersectType = JoinCatatory.m_secondCategory;
            bool bSecondBeam = false;
            // The secondary-beam test runs only when the first category is framing, and it runs
            // once per element rather than once per candidate.
            if (elementType == ECompType.T_StructuralFraming)
            {
                bSecondBeam = IsSecondaryBeam(JoinedElement);
            }
            IList<Element> listRvtElements = null;
            // The overlap search follows the all-levels flag; when the flag is off, only scoped
            // ids are candidates.
            GetIntersectElements(JoinedElement, ref listRvtElements, m_bCutAllLevelElements);
            BuiltInCategory intersectCategory = GetRvtCategory(elementIntersectType);
            foreach (Element itemEle in listRvtElements)
            {
                Category category = itemEle.Category;
                // Categories are compared by integer id. A candidate with no category is skipped.
                if ((null != category) && (category.Id.IntegerValue == (int)intersectCategory))
                {
                    bool bContaint = true;
                    if (elementIntersectType == ECompType.T_FoundationColumn || elementIntersectType == ECompType.T_FoundationSlab || elementIntersectType == ECompType.T_FoundationWall)
                    {
                        if (false == IsFoundationComponent(itemEle, elementIntersectType))
                        {
                            bContaint = false;
                        }
                    }
                    // A secondary beam cuts no beams, and a primary beam keeps only the secondary
                    // beams it overlaps. For a primary beam P overlapping secondary S and primary
                    // Q, P's list holds S only, and S's list holds no beams.
                    if ((elementType == ECompType.T_StructuralFraming) && (elementIntersectType == ECompType.T_StructuralFraming))
                    {
                        if (bSecondBeam)
                        {
                            bContaint = false;
                        }
                        else
                        {
                            if (false == IsSecondaryBeam(itemEle))
                            {
                                bContaint = false;
                            }
                        }
                    }
                    if ((elementIntersectType == ECompType.T_Walls) || (elementIntersectType == ECompType.T_StructuralWalls))
                    {
                        // For wall types, this result replaces any earlier decision.
                        bContaint = IsIncludedWall(itemEle, elementIntersectType);
                    }
                    if (bContaint)
                    {
                        listIntersectElements.Add(itemEle);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// 获取相交构件
        /// </summary>
        /// <param name="JoinedElement"></param>
        /// <param name="listIntersectElements"></param>
        /// <param name="bContainAll"></param>
        private void GetIntersectElements(Element JoinedElement, ref IList<Element> listIntersectElements, bool bContainAll)
        {
            // A fresh list is always returned, so callers may pass null. The list stays empty when
            // the element or its box is missing.
            listIntersectElements = new List<Element>();
            if (null == JoinedElement)
            {
                return;
            }
            // The box is taken in the active view, or in the model when the view has none, and the
            // filter tests box overlap only. Elements
            // whose boxes overlap are returned even if their solids do not touch.
            BoundingBoxXYZ boundingRvt = JoinedElement.get_BoundingBox(m_pRVTActDoc.ActiveView);
            if (null == boundingRvt)
            {
                boundingRvt = JoinedElement.get_BoundingBox(null);
            }
            if (null == boundingRvt)
            {
                return;
            }
            // The outline spans the box's two corner points.
            BoundingBoxIntersectsFilter intersectFilter = new BoundingBoxIntersectsFilter(new Outline(boundingRvt.Min, boundingRvt.Max));
            FilteredElementCollector collector = null;
            if (bContainAll)
            {
                collector = new FilteredElementCollector(m_pRVTActDoc);
            }
            else
            {
                collector = new FilteredElementCollector(m_pRVTActDoc, m_colNeededCutElementId);
            }
            // The element itself is excluded, so it is never joined to itself.
            ICollection<ElementId> excluding = new List<ElementId>() { JoinedElement.Id };
            // No category filter is applied here; callers filter the results.
            listIntersectElements = collector.Excluding(excluding).WherePasses(intersectFilter).ToElements();
        }
        /// <summary>
        ///获取构件对应的RVT类型
        /// </summary>
        /// <param name="eCompComp"></param>
        /// <returns></returns>
        private BuiltInCategory GetRvtCategory(ECompType eCompComp)
        {
            // Several enum values share one Revit category (both walls, all three foundations), so
            // callers need the extra checks to tell them apart. Unlisted values keep INVALID.
            BuiltInCategory bCategory = BuiltInCategory.INVALID;
            switch (eCompComp)
            {
                case ECompType.T_Columns:
                    {
                        bCategory = BuiltInCategory.OST_Columns;
                        break;
                    }
                case ECompType.T_Floors:
                    {
                        bCategory = BuiltInCategory.OST_Floors;
                        break;
                    }
                case ECompType.T_StructuralColumns:
                    {
                        bCategory = BuiltInCategory.OST_StructuralColumns;
                        break;
                    }
                case ECompType.T_StructuralFraming:
                    {
                        bCategory = BuiltInCategory.OST_StructuralFraming;
                        break;
                    }
                case ECompType.T_StructuralWalls:
                    {
                        bCategory = BuiltInCategory.OST_Walls;
                        break;
                    }
                case ECompType.T_Walls:
                    {
                        bCategory = BuiltInCategory.OST_Walls;
                        break;
                    }
                case ECompType.T_FoundationColumn:
                    {
                        bCategory = BuiltInCategory.OST_StructuralFoundation;
                        break;
                    }
                case ECompType.T_FoundationSlab:
                    {
                        bCategory = BuiltInCategory.OST_StructuralFoundation;
                        break;
                    }
                case ECompType.T_FoundationWall:
                    {
                        bCategory = BuiltInCategory.OST_StructuralFoundation;
                        break;
                    }
                default:
                    break;
            }

            return bCategory;
        }

        /// <summary>
        /// 一键扣减数据
        /// </summary>
        private IList<sCutCategoryData> m_listCutCategory = null;
        /// <summary>
        /// 需要执行剪切的范围
        /// </summary>
        private ICollection<ElementId> m_colNeededCutElementId = null;
        /// <summary>
        /// 是否剪切全部楼层构件
        /// </summary>
        private bool m_bCutAllLevelElements = false;
        /// <summary>
        /// RVT UI对象
        /// </summary>
        private UIApplication m_pRVTUIApp = null;
        /// <summary>
        /// RVT 对象
        /// </summary>
        private Document m_pRVTActDoc = null;
    }

    /// <summary>
    /// 异常处理
    /// </summary>
    public class WarningDiscard : IFailuresPreprocessor
    {
        /// <summary>
        /// 错误处理
        /// </summary>
        /// <param name="failuresAccessor"></param>
        /// <returns></returns>
        FailureProcessingResult IFailuresPreprocessor.PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            string transactionName = failuresAccessor.GetTransactionName();
            IList<FailureMessageAccessor> fmas = failuresAccessor.GetFailureMessages();

            // With no failure messages, Revit is told to carry on normally.
            if (fmas.Count == 0)
            {
                return FailureProcessingResult.Continue;
            }

            bool resolve = false;
            foreach (FailureMessageAccessor fma in fmas)
            {
                // Each message that has a resolution is resolved; messages without one are left
                // for Revit's own handling.
                if (fma.HasResolutions())
                {
                    failuresAccessor.ResolveFailure(fma);
                    resolve = true;
                }
            }
            if (resolve)
            {
                // After any resolution, Revit is asked to proceed with the commit.
                return FailureProcessingResult.ProceedWithCommit;
            }
            return FailureProcessingResult.Continue;
        }
    }
}
