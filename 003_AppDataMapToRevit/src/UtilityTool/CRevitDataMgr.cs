/*
 * Holds the shared state of the add-in for one Revit session: the UIApplication, the add-in folder
 * path, the export type selections, and caches of levels, categories and material ids. GetInstance
 * creates the single instance on demand. ReleaseInstance disposes it, so the next GetInstance
 * starts with fresh caches. OnInitializeRevitData must run first, because the document, view and
 * path helpers read the stored UIApplication and folder path. Each method that changes the model
 * opens its own Transaction on the given or active document, commits on success and rolls back on
 * an exception, so callers must not already hold an open transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

using Autodesk.Revit.UI;
using LBNetProxyServerForTrans;
using Autodesk.Revit.DB;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.Analysis;

using System.Reflection;


namespace AppDataMapToRevit.UtilityTool
{
    public partial class CRevitDataMgr : IDisposable
    {
        /// <summary>
        /// Backing field for the singleton; GetInstance sets it and ReleaseInstance clears it.
        /// </summary>
        private static CRevitDataMgr m_pRvtDataMgr = null;        
        private UIApplication m_pRvtUIApp;        
        /// <summary>
        /// Keys are ComponentType values cast to int. SetExportType stores the caller's dictionary
        /// reference as it is, so Free empties the caller's dictionary as well.
        /// </summary>
        private Dictionary<int, string> m_mapSelType;
        /// <summary>
        /// Works like m_mapSelType, keyed by ComponentMEPType values cast to int.
        /// </summary>
        private Dictionary<int, string> m_mapMEPSelType;
        /// <summary>
        /// Levels keyed by the floor id given to InsertRvtLevelInfo; the first level stored for an
        /// id is kept.
        /// </summary>
        private readonly Dictionary<string, Level> m_mapRvtLevels;
        /// <summary>
        /// Categories found by GetSystemCategory; only lookups that succeed are stored here.
        /// </summary>
        private readonly Dictionary<BuiltInCategory, Category> m_mapCategory;
        private string m_strSystemPath;
        /// <summary>
        /// Maps an element type number to a material name; GetMaterialId reads it.
        /// </summary>
        private readonly Dictionary<int, string> m_mapMaterialName;
        /// <summary>
        /// Cache from material name to ElementId that GetMaterialId fills. It can hold null for a
        /// name that is not in the document.
        /// </summary>
        private readonly Dictionary<string, ElementId> m_mapMaterialID;
        private readonly List<stMaterialViewModel> m_listMatViewModel;

        private CRevitDataMgr()
        {
            m_pRvtUIApp = null;
            m_mapRvtLevels = new Dictionary<string, Level>();
            m_mapCategory = new Dictionary<BuiltInCategory, Category>();
            m_strSystemPath = "";
            m_mapMaterialName = new Dictionary<int, string>();
            m_mapMaterialID = new Dictionary<string, ElementId>();
            m_listMatViewModel = new List<stMaterialViewModel>();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            Free();
        }

        /// <summary>
        /// Empties the collections without setting them to null, so the readonly ones stay usable.
        /// The material name and material id maps are not cleared here.
        /// </summary>
        private void Free()
        {
            if (null != m_mapSelType)
            {
                m_mapSelType.Clear();
            }
            if (null != m_mapSelType as IDisposable)
            {
                (m_mapSelType as IDisposable).Dispose();
            }
            if (null != m_mapMEPSelType)
            {
                m_mapMEPSelType.Clear();
            }
            if (null != m_mapMEPSelType as IDisposable)
            {
                (m_mapMEPSelType as IDisposable).Dispose();
            }
            m_mapRvtLevels.Clear();
            m_mapCategory.Clear();
            m_listMatViewModel.Clear();
        }

        public static CRevitDataMgr GetInstance()
        {
            if (null == m_pRvtDataMgr)
            {
                m_pRvtDataMgr = new CRevitDataMgr();
            }
            return m_pRvtDataMgr;
        }

        public static void ReleaseInstance()
        {
            if (null != m_pRvtDataMgr)
            {
                (m_pRvtDataMgr as IDisposable).Dispose();
                m_pRvtDataMgr = null;
            }
        }

        /// <summary>
        /// Must be called before the document, view and family helpers, which all read m_pRvtUIApp
        /// and m_strSystemPath; it always returns true.
        /// </summary>
        public bool OnInitializeRevitData(UIApplication pRvtUIApp)
        {
            m_pRvtUIApp = pRvtUIApp;

            string strPath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
            m_strSystemPath = strPath;
            // The trailing separator is required because LoadFamily and NewFamilyDoc append
            // relative paths directly. For example, the folder D:\Tools becomes D:\Tools\.
            m_strSystemPath = strPath + Path.DirectorySeparatorChar;
            InitMaterialMap();
            AddMaterials();
            return true;
        }

        public Autodesk.Revit.ApplicationServices.Application GetServicesApplication()
        {
            UIApplication pUIApp = m_pRvtUIApp;
            if (null != (object)pUIApp)
            {
                return pUIApp.Application;
            }
            return null;
        }

        public Document GetDBDocument()
        {
            UIApplication pUIApp = m_pRvtUIApp;
            if (null != (object)pUIApp)
            {
                // ActiveUIDocument is read on every call, so the result follows whichever document
                // is active at that moment.
                return pUIApp.ActiveUIDocument.Document;
            }
            return null;
        }

        public Autodesk.Revit.DB.View GetActView()
        {
            UIApplication pUIApp = m_pRvtUIApp;
            if (null != (object)pUIApp)
            {
                return pUIApp.ActiveUIDocument.Document.ActiveView;
            }
            return null;
        }

        public void SetExportType(Dictionary<int, string> mapSelType)
        {
            m_mapSelType = mapSelType;
        }

        public void SetExportMEPType(Dictionary<int, string> mapMEPSelType)
        {
            m_mapMEPSelType = mapMEPSelType;
        }

        /// <summary>
        /// SetExportType must have been called first. A type counts as exportable when its int
        /// value is a key; the string value is never read.
        /// </summary>
        public bool GetCanExport(ComponentType t_type)
        {
            return m_mapSelType.ContainsKey((int)t_type);
        }

        public bool GetMEPCanExport(ComponentMEPType t_type)
        {
            return m_mapMEPSelType.ContainsKey((int)t_type);
        }

        public UIApplication GetUIApplication()
        {
            return m_pRvtUIApp;
        }

        /// <summary>
        /// When the id is already present, this returns false and keeps the stored level, so a
        /// duplicate never replaces the first one.
        /// </summary>
        public bool InsertRvtLevelInfo(string strLBIMFlrID, Level level)
        {
            if (false == m_mapRvtLevels.ContainsKey(strLBIMFlrID))
            {
                m_mapRvtLevels[strLBIMFlrID] = level;
                return true;
            }
            return false;
        }

        public Level GetRvtLevelByID(string strLBIMFlrID)
        {
            if (m_mapRvtLevels.ContainsKey(strLBIMFlrID))
            {
                return m_mapRvtLevels[strLBIMFlrID];
            }
            return null;
        }

        /// <summary>
        /// The path is relative to the add-in folder. Loading changes the document, so it runs
        /// inside a transaction. A family already loaded under the file's name is returned as it
        /// is. On an exception the load is rolled back and null is returned.
        /// </summary>
        public Family LoadFamily(string strFamilyPath)
        {
            Transaction pTransaction = null;
            using (pTransaction = new Transaction(GetDBDocument(), "LoadFamily"))
            {
                Family pFamily = null;
                pTransaction.Start();
                try
                {
                    // Revit's LoadFamily returns false when the family is already loaded. The file
                    // name then stands in as the family name, e.g. Families\Door.rfa is looked up
                    // as Door.
                    if (false == GetDBDocument().LoadFamily(m_strSystemPath + strFamilyPath, out pFamily))
                    {
                        pFamily = FindElement(GetDBDocument(), typeof(Family), Path.GetFileNameWithoutExtension(strFamilyPath)) as Family;
                    }
                    pTransaction.Commit();
                }
                catch (Exception)
                {
                    pTransaction.RollBack();
                }

                return pFamily;
            }
        }

        public Document NewFamilyDoc(string strFamilyPath)
        {
            UIApplication pUIApp = m_pRvtUIApp;
            Autodesk.Revit.ApplicationServices.Application pRvtApp;
            if (null != (object)pUIApp)
            {
                pRvtApp = pUIApp.Application;
            }
            else
            {
                pRvtApp = null;
            }
            // The template path is relative to the add-in folder, as in LoadFamily.
            return pRvtApp.NewFamilyDocument(m_strSystemPath + strFamilyPath);
        }

        /// <summary>
        /// Activates the first non-template 3D view the collector yields. When there is none, it
        /// creates an isometric view from the first ViewFamilyType of the ThreeDimensional family
        /// and activates that one.
        /// </summary>
        public void changeTo3DView()
        {
            FilteredElementCollector collector = null;
            Transaction tx = null;
            using (collector = new FilteredElementCollector(this.GetDBDocument()))
            {
                bool bView3DExist = false;
                foreach (Element ee in collector.OfClass(typeof(View3D)).ToElements())
                {
                    View3D view3D = ee as View3D;
                    // Templates are skipped because a view template cannot be shown as the active
                    // view.
                    if (null != view3D && false == view3D.IsTemplate)
                    {
                        m_pRvtUIApp.ActiveUIDocument.ActiveView = view3D;
                        bView3DExist = true;
                        break;
                    }
                }

                if (false == bView3DExist)
                {
                    using (tx = new Transaction(this.GetDBDocument(), "Change3D"))
                    {
                        tx.Start();
                        try
                        {
                            using (FilteredElementCollector viewFamilyTypes = new FilteredElementCollector(this.GetDBDocument()))
                            {
                                ElementId typeIdIsoView = null;
                                foreach (Element e in viewFamilyTypes.OfClass(typeof(ViewFamilyType)).ToElements())
                                {
                                    var fecType = e as ViewFamilyType;
                                    if (null != fecType)
                                    {
                                        if (fecType.ViewFamily == ViewFamily.ThreeDimensional)
                                        {
                                            typeIdIsoView = e.Id;
                                            break;
                                        }
                                    }
                                }
                                // An exception from here on rolls the whole transaction back and
                                // leaves the active view unchanged.
                                View3D newIsoView = View3D.CreateIsometric(this.GetDBDocument(), typeIdIsoView);
                                tx.Commit();
                                // Activation comes after Commit, so it runs outside the
                                // transaction.
                                m_pRvtUIApp.ActiveUIDocument.ActiveView = newIsoView;
                            }
                        }
                        catch (Exception)
                        {
                            tx.RollBack();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes every element in the category, types and instances alike, in one transaction; if
        /// any deletion fails, the rollback keeps all of them.
        /// </summary>
        public void DeleteRevitType(Document doc, BuiltInCategory pType)
        {
            using (var collector = new FilteredElementCollector(doc))
            {
                var typesToDel = collector.OfCategory(pType).ToElementIds();
                if (null != typesToDel)
                {
                    using (Transaction tx = new Transaction(doc, "delete Type"))
                    {
                        tx.Start();
                        try
                        {
                            doc.Delete(typesToDel);
                            tx.Commit();
                        }
                        catch (Exception)
                        {
                            tx.RollBack();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the category overload, this deletes only instances of the class; element types of
        /// that class are kept.
        /// </summary>
        public void DeleteRevitType(Document doc, Type pType)
        {
            using (var collector = new FilteredElementCollector(doc))
            {
                var typesToDel = collector.OfClass(pType).WhereElementIsNotElementType().ToElementIds();
                if (null != typesToDel)
                {
                    using (Transaction tx = new Transaction(doc, "delete Type"))
                    {
                        tx.Start();
                        try
                        {
                            doc.Delete(typesToDel);
                            tx.Commit();
                        }
                        catch (Exception)
                        {
                            tx.RollBack();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        public void DeleteRevitElement(Document doc, ElementId elementID)
        {
            using (Transaction tx = new Transaction(doc, "delete element"))
            {
                tx.Start();
                try
                {
                    doc.Delete(elementID);
                    tx.Commit();
                }
                catch (Exception)
                {
                    tx.RollBack();
                }
            }
        }

        public string GetSystemPath()
        {
            return m_strSystemPath;
        }

        /// <summary>
        /// Finds the category by comparing each category's integer id with the enum value, because
        /// built-in category ids equal their BuiltInCategory number. A miss is not cached, so a
        /// later call scans again and again returns null.
        /// </summary>
        public Category GetSystemCategory(BuiltInCategory Categorytype)
        {
            if (m_mapCategory.ContainsKey(Categorytype))
            {
                return m_mapCategory[Categorytype];
            }
            else
            {
                Category category1 = null;
                foreach (Category category in this.GetDBDocument().Settings.Categories)
                {
                    if (null != category && (int)category.Id.IntegerValue == (int)Categorytype)
                    {
                        category1 = category;
                        m_mapCategory[Categorytype] = category;
                        break;
                    }
                }
                return category1;
            }
        }

        /// <summary>
        /// Two-step lookup: the element type number picks a material name, falling back to a fixed
        /// default name, and the name picks an ElementId from the cache or from a scan of the
        /// document's materials.
        /// </summary>
        public ElementId GetMaterialId(int iElementType)
        {
            string strMatName;
            if (m_mapMaterialName.ContainsKey(iElementType))
            {
                strMatName = m_mapMaterialName[iElementType];
            }
            else
            {
                strMatName = "默认";
            }

            if (m_mapMaterialID.ContainsKey(strMatName))
            {
                return m_mapMaterialID[strMatName];
            }
            else
            {
                // Uses the singleton's document. With no UIApplication set, this returns null and
                // nothing is cached.
                Document document = CRevitDataMgr.GetInstance().GetDBDocument();
                if (null == document)
                {
                    return null;
                }
                using (ElementCategoryFilter theFilter = new Autodesk.Revit.DB.ElementCategoryFilter(BuiltInCategory.OST_Materials))
                {
                    ElementId materialID = null;
                    using (FilteredElementCollector collector = new FilteredElementCollector(document))
                    {
                        foreach (var e in collector.WherePasses(theFilter).WhereElementIsNotElementType().ToElements())
                        {
                            // Names must match exactly, case included.
                            if (((e as Material) as Element).Name == strMatName)
                            {
                                materialID = e.Id;
                                break;
                            }
                        }
                        // The result is cached even when it is null, so a missing material is
                        // searched for only once and later calls return null until the instance is
                        // released.
                        m_mapMaterialID.Add(strMatName, materialID);
                    }
                    return materialID;
                }
            }
        }
    }
}
