/*
 * Holds the add-in's single shared link to the running Revit session and wraps its document work.
 * InitData must run first: it stores the UI application that every document lookup goes through,
 * then caches activated generic-model void family symbols by family name and fills the table from
 * hole type to void family name. GetCutVoidSymbol reads those two tables to turn a hole type into
 * a symbol, and LoadCutVoidSymbol reloads a void family file from the add-in folder and refreshes
 * that family's cache entry. DelFamily, LoadCutVoidSymbol and InitVoidFamilySymbol run their edits
 * inside the one Transaction the class holds, which StartTransaction replaces and the commit and
 * rollback methods close.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ImportHoles
{
    /// <summary>
    /// Use it only through GetInstance: several methods call GetInstance() internally, so their
    /// transactions go to the shared object rather than to this.
    /// </summary>
    public class CRevitDataMgr
    {
        /// <summary>
        /// Created lazily by GetInstance and never reset here.
        /// </summary>
        private static CRevitDataMgr m_RevitDataMgr = null;

        /// <summary>
        /// Maps each hole type to the family name of its void; the name is both the .rfa file name
        /// LoadCutVoidSymbol loads and the key into m_dicFamilySymbol.
        /// </summary>
        private Dictionary<EHoleType, String> m_dicHoleNames = null;

        //key is 构件类型名称
        private Dictionary<String, FamilySymbol> m_dicFamilySymbol = null;

        /// <summary>
        /// At most one group and one transaction are held at a time; the Start methods dispose the
        /// previous object before creating a new one, so each Start must be followed by Commit or
        /// RollBack before the next Start.
        /// </summary>
        private TransactionGroup m_transactionGroup;
        private Transaction m_transaction = null;
        /// <summary>
        /// Set only by InitData; while it is null, the methods that look up the document return
        /// early with null, false or nothing.
        /// </summary>
        private UIApplication m_RvtUIApp = null;

        /// <summary>
        /// Order matters: the UI application is stored before InitVoidFamilySymbol, which needs
        /// GetRvtDoc to return the active document; without a document the symbol cache stays null
        /// and GetCutVoidSymbol returns null for every hole type.
        /// </summary>
        public void InitData(UIApplication RvtUIApp)
        {
            m_RvtUIApp = RvtUIApp;

            // 初始化创建孔洞族
            InitVoidFamilySymbol();

            // A new table is built on every call, so calling InitData again resets the names as
            // well as rescanning the symbols.
            m_dicHoleNames = new Dictionary<EHoleType, String>();

            m_dicHoleNames.Add(EHoleType.eCircleHole, "圆形空心体");

            // 扩展矩形孔洞
            m_dicHoleNames.Add(EHoleType.eSquare, "矩形空心体");
        }

        #region Revit 数据处理
        /// <summary>
        /// Reads the active UI document on each call, so the result follows whichever document is
        /// active now, not the one active at InitData.
        /// </summary>
        public Document GetRvtDoc()
        {
            if (null == m_RvtUIApp)
                return null;

            return m_RvtUIApp.ActiveUIDocument.Document;
        }

        public Autodesk.Revit.ApplicationServices.Application GetRvtApp()
        {
            if (null == m_RvtUIApp)
                return null;

            return m_RvtUIApp.Application;
        }

        // 新建事务
        public void StartTransaction()
        {
            // Only one Transaction object is kept; whatever was held, finished or not, is disposed
            // before a new one replaces it.
            if (null != m_transaction)
            {
                m_transaction.Dispose();
                m_transaction = null;
            }

            m_transaction = new Autodesk.Revit.DB.Transaction(GetRvtDoc(), "ImportHole");
            // A newly constructed Transaction is not yet started, so this block normally runs; the
            // FailurePreproccessor is attached before Start so that it applies to failures raised
            // while this transaction is open.
            if (TransactionStatus.Started != m_transaction.GetStatus())
            {
                FailureHandlingOptions failOpt = m_transaction.GetFailureHandlingOptions();
                FailurePreproccessor failProcess = new FailurePreproccessor();
                failOpt.SetFailuresPreprocessor(failProcess);
                m_transaction.SetFailureHandlingOptions(failOpt);

                m_transaction.Start();
            }
        }

        // 提交事务
        public void CommitTransaction()
        {
            // With nothing held, an unstarted Transaction is created so the field is no longer
            // null, and nothing is committed.
            if (null == m_transaction)
            {
                m_transaction = new Autodesk.Revit.DB.Transaction(GetRvtDoc(), "ImportHole");
                return;
            }

            // Committing only a started transaction makes repeated calls harmless; one already
            // committed or rolled back is left as it is.
            if (TransactionStatus.Started == m_transaction.GetStatus())
            {
                m_transaction.Commit();
            }
        }

        // 回退事务
        public void RollBackTransaction()
        {
            if (null == m_transaction)
            {
                m_transaction = new Autodesk.Revit.DB.Transaction(GetRvtDoc(), "ImportHole");
                return;
            }

            // Only a started transaction is rolled back, so a call after Commit changes nothing.
            if (TransactionStatus.Started == m_transaction.GetStatus())
            {
                m_transaction.RollBack();
            }
        }

        // 新建事务组
        public void StartTransactionGroup()
        {
            // Mirrors StartTransaction for the group: the held group is disposed first and a fresh
            // one started; the group commit and rollback methods use the same null and status
            // checks as the transaction ones.
            if (null != m_transactionGroup)
            {
                m_transactionGroup.Dispose();
                m_transactionGroup = null;
            }

            m_transactionGroup = new TransactionGroup(GetRvtDoc(), "ImportHoleGroup");
            if (Autodesk.Revit.DB.TransactionStatus.Started != m_transactionGroup.GetStatus())
            {
                m_transactionGroup.Start();
            }
        }

        // 提交事务组
        public void CommitTransactionGroup()
        {
            if (null == m_transactionGroup)
            {
                m_transactionGroup = new TransactionGroup(GetRvtDoc(), "ImportHoleGroup");
                return;
            }

            if (Autodesk.Revit.DB.TransactionStatus.Started == m_transactionGroup.GetStatus())
            {
                m_transactionGroup.Commit();
            }
        }

        // 回退事务组
        public void RollBackTransactionGroup()
        {
            if (null == m_transactionGroup)
            {
                m_transactionGroup = new TransactionGroup(GetRvtDoc(), "ImportHoleGroup");
                return;
            }

            if (Autodesk.Revit.DB.TransactionStatus.Started == m_transactionGroup.GetStatus())
            {
                m_transactionGroup.RollBack();
            }
        }

        /// <summary>
        /// Both overloads return null instead of throwing when the argument or the document is
        /// null.
        /// </summary>
        public Element GetElement(ElementId id)
        {
            if (null == id)
                return null;

            Document rvtDoc = GetRvtDoc();
            if (null == rvtDoc)
                return null;

            return rvtDoc.GetElement(id);
        }

        /// <summary>
        /// Looks the element up by the unique-id string that Document.GetElement(string) accepts.
        /// </summary>
        public Element GetElement(String strGuid)
        {
            if (null == strGuid)
                return null;

            Document rvtDoc = GetRvtDoc();
            if (null == rvtDoc)
                return null;

            return rvtDoc.GetElement(strGuid);
        }

        /// <summary>
        /// Two lookups: hole type to void family name, then name to cached symbol; for example
        /// eSquare gives the second name added in InitData, which yields a symbol only if
        /// InitVoidFamilySymbol or LoadCutVoidSymbol cached one under that family name. Any miss
        /// returns null.
        /// </summary>
        public Autodesk.Revit.DB.FamilySymbol GetCutVoidSymbol(EHoleType eholetype)
        {
            Autodesk.Revit.DB.FamilySymbol pSymbol = null;
            String pVoidName = null;

            if (!m_dicHoleNames.TryGetValue(eholetype, out pVoidName))
                return null;

            if (m_dicFamilySymbol == null)
                return null;

            if (!m_dicFamilySymbol.TryGetValue(pVoidName, out pSymbol))
                return null;

            return pSymbol;

        }

        // 加载孔洞族
        public bool LoadCutVoidSymbol(EHoleType eholetype)
        {
            Document rvtDoc = GetRvtDoc();
            if (null == rvtDoc)
                return false;

            String pVoidName = null;
            if (!m_dicHoleNames.TryGetValue(eholetype, out pVoidName))
                return false;

            // Keeps only the add-in assembly's folder, e.g. "C:\a\ImportHoles.dll" becomes "C:\a".
            String strAppPath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            strAppPath = System.IO.Path.GetDirectoryName(strAppPath);

            // 删除已存在的族
            DelFamily(pVoidName, BuiltInCategory.OST_GenericModel);

            // The same-named Generic Model family has just been deleted in its own committed
            // transaction, so the definition in the file is what ends up in the document.
            Family rvtFamily = null;
            StartTransaction();
            try
            {
                // The file is expected at <add-in folder>\Revit\<hole folder>\<void name>.rfa; any
                // exception rolls the load back and the method reports false.
                rvtDoc.LoadFamily(System.IO.Path.Combine(strAppPath, "Revit", "孔洞", pVoidName + ".rfa"), out rvtFamily);
                CommitTransaction();
            }
            catch (Exception exception)
            {
                RollBackTransaction();

                return false;
            }

            // A load that gives no family also reports false, before any change to the cache.
            if (null == rvtFamily)
                return false;

            // 激活族
            CRevitDataMgr.GetInstance().StartTransaction();
            try
            {
                // The old entry is dropped so the name points at a symbol of the newly loaded
                // family; symbols are re-added keyed by family name, and the ContainsKey check
                // keeps only the first symbol met in the family.
                m_dicFamilySymbol.Remove(rvtFamily.Name);
                foreach (ElementId id in rvtFamily.GetFamilySymbolIds())
                {
                    Autodesk.Revit.DB.FamilySymbol rvtSymbol = GetElement(id) as Autodesk.Revit.DB.FamilySymbol;
                    if ((null != rvtSymbol) && (null != rvtSymbol.Family))
                    {
                        // Activation changes the document, which is why this loop runs inside a
                        // transaction; an inactive symbol can't be used to place instances.
                        if (!rvtSymbol.IsActive)
                        {
                            rvtSymbol.Activate();
                        }

                        if (!m_dicFamilySymbol.ContainsKey(rvtSymbol.FamilyName))
                        {
                            m_dicFamilySymbol.Add(rvtSymbol.FamilyName, rvtSymbol);
                        }
                    }
                }
                CRevitDataMgr.GetInstance().CommitTransaction();
            }
            catch (Exception exception)
            {
                CRevitDataMgr.GetInstance().RollBackTransaction();
            }

            return true;
        }

        //初始化创建孔洞族
        public void InitVoidFamilySymbol()
        {
            Document rvtDoc = GetRvtDoc();
            if (null == rvtDoc)
                return;

            FilteredElementCollector rvtCollector = new FilteredElementCollector(rvtDoc);
            if (null == rvtCollector)
                return;

            ElementCategoryFilter rvtCategoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_GenericModel);
            // Collects every FamilySymbol type in the Generic Model category;
            // WhereElementIsElementType leaves out placed instances.
            IList<Element> rvtElements = rvtCollector.WherePasses(rvtCategoryFilter).OfClass(typeof(FamilySymbol)).WhereElementIsElementType().ToElements();

            if (m_dicFamilySymbol == null)
                m_dicFamilySymbol = new Dictionary<String, Autodesk.Revit.DB.FamilySymbol>();

            // Cleared on each call, so the cache holds only symbols found by this scan.
            m_dicFamilySymbol.Clear();

            //激活族类型
            CRevitDataMgr.GetInstance().StartTransaction();
            try
            {
                // Every inactive symbol in the category is activated, whether or not it is cached
                // below, so this transaction can change symbols other than the void families.
                foreach (Element eTemp in rvtElements)
                {
                    FamilySymbol pSymbol = eTemp as FamilySymbol;

                    if (null == pSymbol)
                        continue;

                    if (null == pSymbol.Family)
                        continue;
                    if (!pSymbol.IsActive)
                    {
                        pSymbol.Activate();
                    }
                    // Only symbols whose family's ELEM_TYPE_PARAM value CCommonTools.GetParaValue
                    // reads as 1 are cached; a failed read or any other value skips the symbol.
                    // Keys are family names, so when a family has several symbols the first one
                    // met wins.
                    Parameter param = pSymbol.Family.get_Parameter(BuiltInParameter.ELEM_TYPE_PARAM);
                    int iType = -1;
                    if (CCommonTools.GetParaValue(param, ref iType))
                    {
                        if (1 == iType)
                        {
                            if (!m_dicFamilySymbol.ContainsKey(pSymbol.FamilyName))
                            {
                                m_dicFamilySymbol.Add(pSymbol.FamilyName, pSymbol);
                            }
                        }
                    }
                }
                CRevitDataMgr.GetInstance().CommitTransaction();
            }
            catch (Exception exception)
            {
                CRevitDataMgr.GetInstance().RollBackTransaction();
            }

            return;
        }

        /// <summary>
        /// Returns the element's own Level when it has one, else the first Level the collector
        /// yields, or null when the document has none.
        /// </summary>
        public Level GetElementLevel(Element ele)
        {
            Document doc = CRevitDataMgr.GetInstance().GetRvtDoc();
            if (doc == null)
            {
                return null;
            }

            // InvalidElementId means the element has no level of its own; that case, like a
            // LevelId that doesn't resolve to a Level, falls through to the document-wide
            // fallback.
            if (ele != null && ele.LevelId != null && ele.LevelId != ElementId.InvalidElementId)
            {
                Level pLevel = doc.GetElement(ele.LevelId) as Level;
                if (pLevel != null)
                    return pLevel;
            }

            // No sorting is applied, so the fallback is whichever Level the collector yields
            // first, not necessarily the lowest one.
            IList<Element> pEles = new FilteredElementCollector(doc).OfClass(typeof(Level)).ToElements();

            if (pEles == null || pEles.Count == 0)
                return null;

            return pEles[0] as Level;
        }

        public bool IsOpeningExist(Wall wall, XYZ pt1, XYZ pt2)
        {
            Document doc = GetRvtDoc();
            if (doc == null)
                return false;

            FilteredElementCollector pCollector = new FilteredElementCollector(doc);
            if (pCollector == null)
                return false;

            IList<Element> pEles = pCollector.OfClass(typeof(Autodesk.Revit.DB.Opening)).ToElements();

            foreach (Element eTemp in pEles)
            {
                Opening pOpening = eTemp as Opening;

                if (null == pOpening)
                    continue;

                // Only rectangular openings hosted by the given wall are compared; with a null
                // wall nothing matches and the result is false.
                if (pOpening.IsRectBoundary && pOpening.Host != null && wall != null && pOpening.Host.Id == wall.Id)
                {
                    IList<XYZ> pBoundPts = pOpening.BoundaryRect;

                    // Minimums start at MaxValue and maximums at MinValue so the first boundary
                    // point sets both; the loop yields the axis-aligned box around BoundaryRect's
                    // points.
                    double minx = double.MaxValue;
                    double miny = double.MaxValue;
                    double minz = double.MaxValue;

                    double maxx = double.MinValue;
                    double maxy = double.MinValue;
                    double maxz = double.MinValue;

                    foreach (XYZ ptTemp in pBoundPts)
                    {
                        if (ptTemp.X < minx)
                        {
                            minx = ptTemp.X;
                        }

                        if (ptTemp.Y < miny)
                        {
                            miny = ptTemp.Y;
                        }

                        if (ptTemp.Z < minz)
                        {
                            minz = ptTemp.Z;
                        }

                        if (ptTemp.X > maxx)
                        {
                            maxx = ptTemp.X;
                        }

                        if (ptTemp.Y > maxy)
                        {
                            maxy = ptTemp.Y;
                        }

                        if (ptTemp.Z > maxz)
                        {
                            maxz = ptTemp.Z;
                        }
                    }

                    List<XYZ> pCutVoidPts = new List<XYZ>();
                    pCutVoidPts.Add(pt1);
                    pCutVoidPts.Add(pt2);

                    foreach (XYZ ptTemp in pCutVoidPts)
                    {
                        // A point counts as inside when it lies within the box on all three axes,
                        // edges included, so a flat box still works: x 0..2, y 5..5, z 0..3 holds
                        // (1,5,1) but not (1,5.01,1). Only the two end points are tested, so a
                        // segment that crosses the box with both ends outside gives false.
                        if (ptTemp.X >= minx && ptTemp.X <= maxx && ptTemp.Y >= miny
                            && ptTemp.Y <= maxy && ptTemp.Z >= minz && ptTemp.Z <= maxz)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void DelFamily(string strFamilyName, BuiltInCategory rvtCategory)
        {
            Document rvtDoc = GetRvtDoc();
            if (null == rvtDoc)
                return;

            ICollection<Element> rvtFamilys = new FilteredElementCollector(rvtDoc).OfClass(typeof(Family)).ToElements();
            if (null == rvtFamilys)
                return;

            foreach (Element eTemp in rvtFamilys)
            {
                Family family = eTemp as Family;

                if (null == family)
                    continue;

                // Both category and name must match; only the first such family is deleted, in its
                // own transaction, and a failure is rolled back without being reported to the
                // caller.
                if ((family.FamilyCategory.Id.IntegerValue == (int)rvtCategory) && (family.Name == strFamilyName))
                {
                    StartTransaction();
                    try
                    {
                        rvtDoc.Delete(family.Id);
                        CommitTransaction();
                    }
                    catch (Exception exception)
                    {
                        RollBackTransaction();
                    }

                    break;
                }
            }
        }

        public void DelElement(ElementId Eleid)
        {
            if (null == Eleid)
                return;

            Document rvtDoc = CRevitDataMgr.GetInstance().GetRvtDoc();
            if (null == rvtDoc)
                return;

            // Unlike DelFamily, this starts no transaction, so it only works while the caller
            // holds one open, because Revit rejects document changes made outside a transaction.
            rvtDoc.Delete(Eleid);
        }

        #endregion RevitData处理

        #region Get/Set
        /// <summary>
        /// Creates the shared instance on the first call and returns that same object afterwards;
        /// InitData still has to be called on it before the document methods do anything.
        /// </summary>
        public static CRevitDataMgr GetInstance()
        {
            if (m_RevitDataMgr == null)
            {
                m_RevitDataMgr = new CRevitDataMgr();
            }

            return m_RevitDataMgr;
        }

        #endregion Get/Set
    }
}
