/*
 * Acts as the single shared link between a running Revit session and the exporter.
 * InitRVTModelData caches the UI application, active document and active view, then runs floor and
 * texture-path setup, after which the getters hand those cached objects to other code. Floor
 * questions are forwarded to the CFloorMgr singleton rather than answered here. Geometry export
 * walks an element's fine-detail geometry and its family subcomponents into one CLBIMShell through
 * CGeoSpaceTools, while GetColour turns a MaterialNode into an ARGB colour and the private asset
 * parsers flatten Revit appearance assets into name/value strings or a text dump. Get the object
 * from GetInstancePtr and call InitRVTModelData before any getter; ReleaseInstance disposes it and
 * empties the slot.
 */
using System;
using LBIM;
using System.Collections.Generic;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using LBIM.GeometryModelResource;
using LBIM.PackageFile;
using LBIM.MetaDataModelResource;
using LBIM.BasicUtility;
using LBIM.GeometryModelResource.Model;
using LBIM.GeometryModelResource.Surface;
using LBIM.GeometryModelResource.SubModel;
using System.Drawing;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB.IFC;



namespace RVTMappingPDS
{
    public partial class CRVTDataManager: IDisposable
    {

        #region  回收资源区

        //  实现IDisposable中定义的Dispose方法,不允许修改！
        public void Dispose()
        {

            Dispose(true);

            // Once disposal has run explicitly, no finalizer pass runs for this object afterwards.
            GC.SuppressFinalize(this);

        }
        //  必须,以备程序员忘记了显式调用Dispose方法
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {


            // True when called from Dispose(); both branches end in ReleaseUnmanagedResources, the
            // true branch by way of ReleaseManagedResources, so the two paths do the same work.
            if (disposing)
            {
                //  清理托管资源
                ReleaseManagedResources();
            }
            else
            {
                //  清理非托管资源
                ReleaseUnmanagedResources();
            }
        }

        /// <summary>
        /// Managed cleanup consists only of the unmanaged release step.
        /// </summary>
        private void ReleaseManagedResources()
        {
            ReleaseUnmanagedResources();
        }
        #endregion
        // 单例
        static CRVTDataManager m_pRVTDataMgr = null;

        /// <summary>
        /// Lazily creates the one shared manager on the first call; every later call returns that
        /// same object until ReleaseInstance clears the static slot.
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
        /// Disposes the current manager and sets the slot to null, so the next GetInstancePtr
        /// builds a fresh one with default detail levels, empty caches and no Revit objects.
        /// Calling it when no instance exists does nothing.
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
        /// Returns false at the first missing link in the chain UIApplication, ActiveUIDocument,
        /// Document, ActiveView, Application, and runs floor and texture-path setup only when every
        /// link is present. Fields assigned before a failing check keep their new values; the UI
        /// application is stored even when it is null, so a failed call still replaces the previous
        /// session.
        /// </summary>
        public bool InitRVTModelData(UIApplication pRvtUIApp)
        {
            // 初始化变量
            m_pRVTUIApp = pRvtUIApp;
            if (null == pRvtUIApp)
            {
                return false;
            }
            UIDocument actDoc = pRvtUIApp.ActiveUIDocument;
            if (null == actDoc)
            {
                return false;
            }
            m_pRVTActDoc = actDoc.Document;
            if (null == m_pRVTActDoc)
            {
                return false;
            }

            // The view active at this moment is cached; later view switches in Revit are not seen
            // until InitRVTModelData runs again.
            m_pRVTActView = actDoc.ActiveView;
            if (null == m_pRVTActView)
            {
                return false;
            }

            // Application is only checked here, not stored; GetRvtApp reaches it again through the
            // UI application.
            if (null == pRvtUIApp.Application)
            {
                return false;
            }

            // 初始化楼层
            InitFloorPlan();

            // 初始化纹理库路径
            InitRvtTexturePaths();        

            return true;
        }

        /// <summary>
        /// Writes the level data held by the CFloorMgr singleton to sPath; nothing here checks the
        /// path.
        /// </summary>
        public void OutputLevels(string sPath)
        {
            CFloorMgr.GetInstance().OutputLevels(sPath);
        }

        public UIApplication GetUIApp()
        {
            return m_pRVTUIApp; 
        }

        public Document GetActDoc()
        {
            return m_pRVTActDoc; 
        }

        /// <summary>
        /// Unlike GetActDoc, this resolves through the UI application's current ActiveUIDocument on
        /// each call instead of a cached field, so it follows whichever document is active now. It
        /// yields null only when no UI application has been stored.
        /// </summary>
        public Autodesk.Revit.ApplicationServices.Application GetRvtApp()
        {
            Autodesk.Revit.UI.UIApplication pRvtUIApp = m_pRVTUIApp;
            if (null == pRvtUIApp)
            {
                return null;
            }
            return pRvtUIApp.ActiveUIDocument.Application.Application;
        }

        public View GetActView()
        {
            return m_pRVTActView; 
        }

        /// <summary>
        /// Registers an open family document under its ID. If the ID is already present, the first
        /// document is kept and the new one is ignored.
        /// </summary>
        public void AddEditFamilyDoc( string strFamilyID, Document pFamilyDoc )
        {
            if (!m_dicEditFamilyDoc.ContainsKey( strFamilyID ))
            {
                m_dicEditFamilyDoc.Add( strFamilyID, pFamilyDoc );
            }
        }

        /// <summary>
        /// Returns the dictionary field itself, so changes a caller makes are seen by every later
        /// caller.
        /// </summary>
        public Dictionary<string, Level> GetRvtPlanList()
        {
            return m_dicFloor;
        }

        /// <summary>
        /// Also hands out the field itself; it is created empty in the constructor.
        /// </summary>
        public Dictionary<string, string> GetRvtStructToBuild()
        {
            return m_StructToBuild;
        }

        /// <summary>
        /// Every floor lookup from here on forwards to the CFloorMgr singleton, so the answers
        /// depend on that manager's state, not on m_dicFloor or m_SortedFloor in this class.
        /// </summary>
        public string GetFloorID(double dElevation)
        {
            return CFloorMgr.GetInstance().GetFloorID(dElevation);
        }

        /// <summary>
        /// Overload that lets the floor manager derive the floor from an element instead of from a
        /// raw elevation.
        /// </summary>
        public string GetFloorID(Element pElem)   
        {
            return CFloorMgr.GetInstance().GetFloorID( pElem );
        }
        
        public string GetHostFloorID( Element pElem )
        {
             return CFloorMgr.GetInstance().GetHostFloorID( pElem );
        }

        public string GetLowestFloorID()
        {
            return CFloorMgr.GetInstance().GetLowestFloorID();
        }

        public IList<stFloorExportFlag> GetFloorExportFlag()
        {
             return CFloorMgr.GetInstance().GetFloorExportFlag();
        }

        /// <summary>
        /// sLevelGuid is passed through unchanged, and the export decision is made entirely by
        /// CFloorMgr.
        /// </summary>
        public bool IsExport(string sLevelGuid)
        {
            return CFloorMgr.GetInstance().IsExport(sLevelGuid);
        }

        #region 处理纹理贴图及几何体
        // 解析纹理属性
        public void GetColour( MaterialNode matNode, Document curDoc, ref System.Drawing.Color sColor )
        {
            // Mid-grey, fully opaque default: a null node, or a node whose colour is not valid,
            // yields ARGB (255,127,127,127).
            byte A = 255;
            byte R = 127;
            byte G = 127;
            byte B = 127;
            if ( null != matNode)
            {
                // A transparency within 0.001 of zero keeps alpha at 255. Otherwise alpha is (1 −
                // t)·255, truncated to int and masked to the low byte; for t = 0.25 that is 191.25
                // → 191, and for t = 1 it is 0.
                if (Math.Abs(matNode.Transparency) > 0.001)
                {
                    A = (byte)(((int)((1.0 - matNode.Transparency) * 255.0)) & 0x000000ff);
                }

                if (matNode.Color.IsValid)
                {
                    R = matNode.Color.Red;
                    G = matNode.Color.Green;
                    B = matNode.Color.Blue;

                    // When the node has a thumbnail file and a valid material id, the Material
                    // element's own colour replaces the node colour. This override sits inside the
                    // valid-colour branch, so a node with an invalid colour stays grey even if it
                    // has a material.
                    if (!string.IsNullOrEmpty(matNode.ThumbnailFile))
                    {
                        if (matNode.MaterialId != null && ElementId.InvalidElementId != matNode.MaterialId)
                        {
                            // curDoc is used only on this path, so it matters only for nodes that
                            // carry both a thumbnail and a material id.
                            Material material = (curDoc.GetElement(matNode.MaterialId) as Material);
                            
                            if (null != material && null != material.Color)
                            {
                                R = material.Color.Red;
                                G = material.Color.Green;
                                B = material.Color.Blue;
                            }
                        }
                    }
                }
            }

            // The result is written through the ref parameter, so the caller's previous colour is
            // always replaced, even for a null node.
            System.Drawing.Color sTempColor = System.Drawing.Color.FromArgb((int)A, (int)R, (int)G, (int)B);
            sColor = sTempColor;
        }

        // 转换RVT几何体至模型中几何体
        public unsafe void MappingRVTGeoData(Element pElement, XYZ pTransf, CLBIMShell* pLbimShell)
        {
            // Fine detail asks Revit for its most detailed geometry for the element. A new Options
            // object is created on every call, including each recursive one.
            Options opt = new Autodesk.Revit.DB.Options();
            opt.DetailLevel =  ViewDetailLevel.Fine;          

            // 转换图元实体形状
            GeometryElement pGeoElem = pElement.get_Geometry(opt);
            // Each top-level geometry object goes to CGeoSpaceTools with the same offset and shell
            // pointer, so all output gathers into one shell; the pointer must stay valid for the
            // whole call tree.
            if (null != pGeoElem)
            foreach (GeometryObject pGeoObj in pGeoElem)
            {
                CGeoSpaceTools.TransRVTGeoObject(pGeoObj, pTransf, pLbimShell);
            }

            // 转换 子构建 实体形状
            FamilyInstance pFamilyInst = pElement as FamilyInstance;
            if (null != pFamilyInst)
            {
                // Nested family components are exported by recursing on each subcomponent with the
                // same pTransf and shell. A family with two levels of nesting therefore runs three
                // call depths, all writing into one shell. Ids that no longer resolve to an
                // element are skipped.
                ICollection<ElementId> aSubCompId = pFamilyInst.GetSubComponentIds();
                if (null != aSubCompId)
                {
                    foreach (ElementId eId in aSubCompId)
                    {
                        Element pSubElement = pFamilyInst.Document.GetElement(eId);
                        if (null != pSubElement)
                        {
                            MappingRVTGeoData(pSubElement, pTransf, pLbimShell);
                        }
                    }
                }
            }

            // Options wraps a native Revit object, so it is released here rather than left for
            // garbage collection.
            if (null != opt)
            {
                opt.Dispose();
            }

            return;
        }

        // 查找顶层构建
        public Element GetTopSuperComponent(Element pElement)
        {
            // Returns null both for non-family elements and for family instances that have no
            // parent, never the element itself, so callers must fall back to pElement when they
            // get null.
            FamilyInstance pFamilyInst = pElement as FamilyInstance;
            if (null == pFamilyInst)
            {
                return null;
            }

            Element pSuperElem = null;
            // Climbs the SuperComponent chain. If a parent is not a FamilyInstance, the climb
            // stops and that parent is returned. For A nested in B nested in C, starting at A the
            // loop visits B, then C, and returns C.
            while (null != pFamilyInst.SuperComponent)
            {
                pSuperElem = pFamilyInst.SuperComponent;

                pFamilyInst = pSuperElem as FamilyInstance;
                if (null == pFamilyInst)
                {
                    break;
                }
            }

            return pSuperElem;
        }
        #endregion

        #region 设置回调函数
        /// <summary>
        /// Stored as given, with no range check; both detail levels start at 0.5 in the constructor
        /// and are read back only through the getters below.
        /// </summary>
        public void SetARCDetialLevel(double dDetail)
        {
            m_dARCDetailLevel = dDetail;
        }
        public void SetMEPDetialLevel(double dDetail)
        {
            m_dMEPDetailLevel = dDetail;
        }

        public double GetARCDetialLevel()
        {
            return m_dARCDetailLevel;
        }

        public double GetMEPDetialLevel()
        {
            return m_dMEPDetailLevel;
        }

        #endregion

        #region 获取纹理库路径

        /// <summary>
        /// Returns the list object itself, which the constructor creates empty.
        /// </summary>
        public IList<string> GetTexturePaths()
        {
           return m_plistTexturePaths;
        }

        #endregion

        #region 私有接口
        // 不允许外部创建对象
        private CRVTDataManager() 
        {
            // Private, so GetInstancePtr is the only way to get an instance; the Revit handles
            // stay null until InitRVTModelData fills them.
            m_pRVTUIApp = null;
            m_pRVTActDoc = null;
            m_pRVTActView = null;

            m_dicEditFamilyDoc = new Dictionary<string, Document>();
            m_listTexture = new Dictionary<ElementId, SMaterialTexture>();
            m_dARCDetailLevel = 0.5;
            m_dMEPDetailLevel = 0.5;
            m_dicFloor = new Dictionary<string, Level>();
            m_SortedFloor = new SortedList<double, Level>();
            m_StructToBuild = new Dictionary<string, string>();
            m_listFloorExportFlag = new List<stFloorExportFlag>();

            // The invalid element id is seeded with an empty texture record, so a lookup for
            // elements without a material still finds an entry; a second Add with this key would
            // throw.
            m_listTexture.Add(ElementId.InvalidElementId, new SMaterialTexture());

            m_plistTexturePaths = new List<string>();

            // The shared Autodesk texture folder is picked by Is64WinOS: the x86 Program Files
            // variant on a 64-bit system, the plain Program Files one otherwise.
            if (Is64WinOS())
            {
                m_strAutoDeskTexture = "C:\\Program Files (x86)\\Common Files\\Autodesk Shared\\Materials\\Textures\\1\\Mats\\";
            }
            else
            {
                m_strAutoDeskTexture = "C:\\Program Files\\Common Files\\Autodesk Shared\\Materials\\Textures\\1\\Mats\\";
            }

        }


        // 解析材质资源库属性
        private bool ParseAsset(Autodesk.Revit.DB.Visual.Asset pAsset,
            ref Dictionary<string, string> listPty, ref string strMatColor)
        {
            // Walks connected properties first, then every indexed property, and stops at the
            // first call that reports true. ParseAssetProperty returns true only by passing up a
            // nested true, and each leaf returns false, so the walk covers the whole asset and
            // this method returns false. Results gather in listPty.
            if (null == pAsset)
            {
                return false;
            }

            if (0 != pAsset.NumberOfConnectedProperties)
            {
                IList<Autodesk.Revit.DB.Visual.AssetProperty> aAssetPties = pAsset.GetAllConnectedProperties();
                if (null != aAssetPties)
                {
                    foreach (Autodesk.Revit.DB.Visual.AssetProperty assetPty in aAssetPties)
                    {
                        if (ParseAssetProperty(assetPty, ref listPty, ref strMatColor))
                        {
                            return true;
                        }
                    }
                }
            }

            int indx = 0;
            // The Size check guards the do-while, which always runs its body once; without it an
            // asset of size 0 would index position 0.
            if (0 < pAsset.Size)
            {
                do
                {
                    Autodesk.Revit.DB.Visual.AssetProperty assetPty = pAsset[indx];
                    if (null != assetPty && ParseAssetProperty(assetPty, ref listPty, ref strMatColor))
                    {
                        return true;
                    }
                    ++indx;
                } while (indx < pAsset.Size);
            }

            return false;
        }

        /// <summary>
        /// Joins values with commas in list order, e.g. {1.5, 2, 3} gives "1.5,2,3". A null list
        /// gives an empty string, but an empty list leaves str null and returns null.
        /// </summary>
        private string ParseDoubleArray(IList<double> pDblList)
        {
            if (null == pDblList)
            {
                return "";
            }

            string str = null;
            foreach (double d in pDblList)
            {
                // The first value is stored without a leading comma; IsNullOrEmpty works as the
                // first-item test because a converted double is never empty.
                if (string.IsNullOrEmpty(str))
                {
                    str = System.Convert.ToString(d);
                }
                else
                {
                    str += "," + System.Convert.ToString(d);
                }
            }

            return str;
        }

        /// <summary>
        /// Same joining rule for Revit's DoubleArray, read by index; the Size check keeps the
        /// do-while from reading index 0 of an empty array, which again returns null rather than an
        /// empty string.
        /// </summary>
        private string ParseDoubleArray(Autodesk.Revit.DB.DoubleArray pDblAry)
        {
            if (null == pDblAry)
            {
                return "";
            }

            string str = null;

            int indx = 0;
            if (0 < pDblAry.Size)
            {
                do
                {
                    if (string.IsNullOrEmpty(str))
                    {
                        str = System.Convert.ToString(pDblAry[indx]);
                    }
                    else
                    {
                        str += "," + System.Convert.ToString(pDblAry[indx]);
                    }
                    ++indx;
                } while (indx < pDblAry.Size);
            }

            return str;
        }

        // 解析资源库属性数据
        private bool ParseAssetProperty(Autodesk.Revit.DB.Visual.AssetProperty pAssetPty,
                ref Dictionary<string, string> listPty, ref string strMatColor)
        {
            // Converts one property to text and stores it in listPty under the property's Name via
            // CCommonTools.AddDictionary, then recurses into the properties connected to it. A
            // failed downcast in any typed case returns false at once, so that property's
            // connected properties are then not visited.
            if (null == pAssetPty)
            {
                return false;
            }

            string str = null;

            switch (pAssetPty.Type)
            {

                // A property group is not stored itself; each child is parsed in index order, with
                // the same Size guard before the do-while.
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Properties:
                    {
                        Autodesk.Revit.DB.Visual.AssetProperties assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetProperties;
                        if (null != assetPty)
                        {
                            int indx = 0;
                            if (0 < assetPty.Size)
                            {
                                do
                                {
                                    if (ParseAssetProperty(assetPty[indx], ref listPty, ref strMatColor))
                                    {
                                        return true;
                                    }
                                    ++indx;
                                } while (indx < assetPty.Size);
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Boolean:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyBoolean assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyBoolean;
                        if (null != assetPty)
                        {
                            // Booleans are stored as the upper-case words TRUE or FALSE.
                            if (assetPty.Value)
                            {
                                str = "TRUE";
                            }
                            else
                            {
                                str = "FALSE";
                            }
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, str);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Enumeration:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyEnum assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyEnum;
                        if (null != assetPty)
                        {
                            // Enumeration, integer, 64-bit and float values are stored through
                            // Convert.ToString, which formats with the current culture.
                            str = System.Convert.ToString(assetPty.Value);
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, str);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Integer:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyInteger assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyInteger;
                        if (null != assetPty)
                        {
                            str = System.Convert.ToString(assetPty.Value);
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, str);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Longlong:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyInt64 assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyInt64;
                        if (null != assetPty)
                        {
                            str = System.Convert.ToString(assetPty.Value);
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, str);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Float:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyFloat assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyFloat;
                        if (null != assetPty)
                        {
                            str = System.Convert.ToString(assetPty.Value);
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, str);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double1:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDouble assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDouble;
                        if (null != assetPty)
                        {
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, System.Convert.ToString(assetPty.Value));
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                // Vector and matrix values go through ParseDoubleArray, so a 4-d value of (0.5,
                // 0.5, 0.5, 1) is stored as "0.5,0.5,0.5,1".
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double2:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray2d assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray2d;
                        if (null != assetPty)
                        {
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, ParseDoubleArray(assetPty.Value));
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double3:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray3d assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray3d;
                        if (null != assetPty)
                        {
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, ParseDoubleArray(assetPty.GetValueAsDoubles()));
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double4:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d;
                        if (null != assetPty)
                        {
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, ParseDoubleArray(assetPty.GetValueAsDoubles()));
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double44:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleMatrix44 assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleMatrix44;
                        if (null != assetPty)
                        {
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, ParseDoubleArray(assetPty.Value));
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.String:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyString assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyString;
                        if (null != assetPty)
                        {
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, assetPty.Value);
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;

                // 无效类型数据
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Time:
                // Time and reference values are not stored, but control still reaches the
                // connected-property walk below, so anything attached to them is parsed.
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Reference:
                    {

                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Distance:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDistance assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDistance;
                        if (null != assetPty)
                        {
                            // Distances are converted from the property's own display unit to
                            // decimal feet before storage, so 304.8 millimetres is stored as 1.
                            double dVal = Autodesk.Revit.DB.UnitUtils.Convert(assetPty.Value, assetPty.DisplayUnitType, Autodesk.Revit.DB.DisplayUnitType.DUT_DECIMAL_FEET);
                            str = System.Convert.ToString(dVal);
                            CCommonTools.AddDictionary(ref listPty, assetPty.Name, str);
                        }
                        else
                        {
                            return false;
                        }

                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Asset:
                    {
                        // A nested asset is parsed into the same listPty, so its entries merge
                        // into the parent's dictionary; its result is ignored and the walk goes
                        // on.
                        Autodesk.Revit.DB.Visual.Asset assetPty = pAssetPty as Autodesk.Revit.DB.Visual.Asset;
                        if (null != assetPty)
                        {
                            ParseAsset(assetPty, ref listPty, ref strMatColor);
                        }

                    }
                    break;
            }

            // Runs after the property's own value has been stored, so a property enters listPty
            // before anything connected to it. Types not listed in the switch come straight here.
            IList<Autodesk.Revit.DB.Visual.AssetProperty> aAssetPties = pAssetPty.GetAllConnectedProperties();
            if (null != aAssetPties && aAssetPties.Count > 0)
            {
                foreach (Autodesk.Revit.DB.Visual.AssetProperty assetPty in aAssetPties)
                {
                    if (ParseAssetProperty(assetPty, ref listPty, ref strMatColor))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Finds the asset's main colour property and flattens it into strMatColor, then parses the
        /// properties connected to that colour or, with bStandard, to the bump map. strMatColor is
        /// cleared on entry, so a null or empty asset, or a failed lookup, leaves it null.
        /// </summary>
        private bool ParseAppearanceAsset( Autodesk.Revit.DB.Visual.Asset pAsset, ref Dictionary<string, string> listPty, ref string strMatColor, bool bStandard )
        {
            strMatColor = null;
            if (null != pAsset && 0 != pAsset.Size)
            {
                string tex = null;
                // The name prefix is the BaseSchema value without its last six characters,
                // lower-cased; e.g. "AbcSchema" becomes "abc", so lookups use "abc_diffuse" and
                // then "abc_color". The value must be at least six characters long for Substring.
                // Without BaseSchema the asset's name serves as the prefix.
                Autodesk.Revit.DB.Visual.AssetProperty pat = pAsset["BaseSchema"];
                if (null != pat)
                {
                    Autodesk.Revit.DB.Visual.AssetPropertyString Lpat = pat as Autodesk.Revit.DB.Visual.AssetPropertyString;
                    // A BaseSchema that is not a string property ends the parse with false and no
                    // colour.
                    if (null == Lpat)
                    {
                        return false;
                    }
                    string str = Lpat.Value;
                    tex = str.Substring(0, str.Length - 6);
                }
                if (null == tex)
                {
                    tex = pAsset.Name;
                }
                tex = tex.ToLower();
                // Diffuse is preferred and the colour property is the fallback; with neither
                // present the method gives up.
                Autodesk.Revit.DB.Visual.AssetProperty pty = pAsset[tex + "_diffuse"];
                if (null == pty)
                {
                    pty = pAsset[tex + "_color"];
                    if (null == pty)
                    {
                        return false;
                    }
                }
                // Only a 4-d double property yields a colour string, its components joined by
                // commas, e.g. 0.8, 0.6, 0.4, 1 gives "0.8,0.6,0.4,1". Other property types leave
                // strMatColor null, but parsing goes on.
                Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d RGBApply = pty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d;
                if (null != RGBApply)
                {
                    foreach (double RGB in RGBApply.GetValueAsDoubles())
                    {
                        if (null != strMatColor)
                        {
                            strMatColor += ",";
                        }
                        double item = RGB;
                        strMatColor += item.ToString();
                    }
                }
                IList<Autodesk.Revit.DB.Visual.AssetProperty> list = null;
                // With bStandard, the properties connected to the bump map are parsed in place of
                // those on the colour property; the colour property is used only when there is no
                // bump map.
                if (bStandard)
                {
                    Autodesk.Revit.DB.Visual.AssetProperty bump = pAsset[tex + "_bump_map"];
                    if (null != bump)
                    {
                        list = bump.GetAllConnectedProperties();
                    }
                    else
                    {
                        list = pty.GetAllConnectedProperties();
                    }
                }
                else
                {
                    list = pty.GetAllConnectedProperties();
                }
                if (null != list && list.Count > 0)
                {
                    foreach (Autodesk.Revit.DB.Visual.AssetProperty connectedPty in list)
                    {
                        if (ParseAssetProperty(connectedPty, ref listPty, ref strMatColor))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // 递归解析材质资源属性
        private bool TestParseAsset(Autodesk.Revit.DB.Visual.Asset pAsset,
            ref string strInfo)
        {
            // Builds a readable dump of the asset tree into strInfo, visiting connected properties
            // and then indexed ones as ParseAsset does. TestParseAssetProperty always returns
            // false, so the whole tree is visited.
            if (null == pAsset)
            {
                return false;
            }

            if (0 != pAsset.NumberOfConnectedProperties)
            {
                IList<Autodesk.Revit.DB.Visual.AssetProperty> aAssetPties = pAsset.GetAllConnectedProperties();

                foreach (Autodesk.Revit.DB.Visual.AssetProperty assetPty in aAssetPties)
                {
                    if (TestParseAssetProperty(assetPty, ref strInfo))
                    {
                        return true;
                    }
                }
            }

            int indx = 0;
            if (0 < pAsset.Size)
            {
                do
                {
                    Autodesk.Revit.DB.Visual.AssetProperty assetPty = pAsset[indx];
                    if (null != assetPty && TestParseAssetProperty(assetPty, ref strInfo))
                    {
                        return true;
                    }
                    ++indx;
                } while (indx < pAsset.Size);
            }

            return false;
        }

        // 递归解析资源属性数据
        private bool TestParseAssetProperty(Autodesk.Revit.DB.Visual.AssetProperty pAssetPty, ref string strRetInfo)
        {
            // Unlike ParseAssetProperty, this writes connected properties before the property's
            // own line, so a child's entry comes before its parent's.
            if (null == pAssetPty)
            {
                return false;
            }

            // str starts as a newline sentinel; any case that leaves it unchanged writes no
            // Name{value} line, as for reference and unknown types.
            string str = "\n";

            IList<Autodesk.Revit.DB.Visual.AssetProperty> aAssetPties = pAssetPty.GetAllConnectedProperties();
            if (aAssetPties.Count > 0)
            {
                foreach (Autodesk.Revit.DB.Visual.AssetProperty assetPty in aAssetPties)
                {
                    if (TestParseAssetProperty(assetPty, ref strRetInfo))
                    {
                        return true;
                    }
                }
            }

            switch (pAssetPty.Type)
            {

                // Group children are dumped in index order and their results ignored.
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Properties:
                    {

                        Autodesk.Revit.DB.Visual.AssetProperties assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetProperties;
                        int indx = 0;
                        if (0 < assetPty.Size)
                        {
                            do
                            {
                                TestParseAssetProperty(assetPty[indx], ref strRetInfo);
                                ++indx;
                            } while (indx < assetPty.Size);
                        }

                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Boolean:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyBoolean assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyBoolean;

                        if (assetPty.Value)
                        {
                            str = "TRUE";
                        }
                        else
                        {
                            str = "FALSE";
                        }
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Enumeration:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyEnum assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyEnum;
                        str = System.Convert.ToString(assetPty.Value);
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Integer:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyInteger assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyInteger;
                        str = System.Convert.ToString(assetPty.Value);
                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Longlong:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyInt64 assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyInt64;
                        str = System.Convert.ToString(assetPty.Value);
                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Float:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyFloat assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyFloat;
                        str = System.Convert.ToString(assetPty.Value);
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double1:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDouble assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDouble;
                        str = System.Convert.ToString(assetPty.Value);
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double2:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray2d assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray2d;

                        str = ParseDoubleArray(assetPty.Value);

                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double3:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray3d assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray3d;
                        str = ParseDoubleArray(assetPty.GetValueAsDoubles());

                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double4:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleArray4d;
                        str = ParseDoubleArray(assetPty.GetValueAsDoubles());
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Double44:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDoubleMatrix44 assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDoubleMatrix44;
                        str = ParseDoubleArray(assetPty.Value);
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.String:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyString assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyString;
                        str = assetPty.Value;
                    }
                    break;

                case Autodesk.Revit.DB.Visual.AssetPropertyType.Distance:
                    {
                        Autodesk.Revit.DB.Visual.AssetPropertyDistance assetPty = pAssetPty as Autodesk.Revit.DB.Visual.AssetPropertyDistance;

                        double dVal = Autodesk.Revit.DB.UnitUtils.Convert(assetPty.Value, assetPty.DisplayUnitType, Autodesk.Revit.DB.DisplayUnitType.DUT_DECIMAL_FEET);
                        str = System.Convert.ToString(dVal);
                    }
                    break;
                // A nested asset writes its library name and a dashed separator line, then its own
                // properties, so each sub-asset shows as its own block. str stays the sentinel, so
                // the asset property itself gets no Name{value} line.
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Asset:
                    {
                        Autodesk.Revit.DB.Visual.Asset assetPty = pAssetPty as Autodesk.Revit.DB.Visual.Asset;
                        if (null != assetPty)
                        {
                            strRetInfo += assetPty.LibraryName;
                        }
                        strRetInfo += "----------------------------------------------------------------------------\n";
                        str = "\n";
                        if (null != assetPty)
                        {
                            TestParseAsset(assetPty, ref strRetInfo);
                        }
                    }
                    break;
                case Autodesk.Revit.DB.Visual.AssetPropertyType.Reference:
                    {
                        str = "\n";
                    }
                    break;
                default:
                    {
                        str = "\n";
                    }
                    break;

            }

            // Each value is written as Name{value} on its own line, e.g. a set Boolean named X
            // appears as X{TRUE}; a string value equal to the sentinel is skipped like an unset
            // one.
            if (str != "\n")
            {
                // 检查输出纹理参数中递归是否完全
                strRetInfo += (pAssetPty.Name + "{" + str + "}\n");
            }

            return false;
        }

        #endregion

        #region 变量定义

        // Revit界面数据
        private UIApplication m_pRVTUIApp;
        /// <summary>
        /// Cached by InitRVTModelData and returned unchanged by GetActDoc until the next
        /// initialisation.
        /// </summary>
        private Document      m_pRVTActDoc; // 文档对象
        /// <summary>
        /// Holds the view that was active when InitRVTModelData ran; the code does not check what
        /// kind of view it is.
        /// </summary>
        private View		  m_pRVTActView;	// 当前3D窗口

        /// <summary>
        /// Handed out as-is by GetRvtPlanList and created empty in the constructor.
        /// </summary>
        private Dictionary<string, Level> m_dicFloor;
        /// <summary>
        /// SortedList keeps the Level entries in ascending order of their double key.
        /// </summary>
        SortedList<double, Level> m_SortedFloor;
        IList<stFloorExportFlag> m_listFloorExportFlag;

        /// <summary>
        /// Created in the constructor, which replaces the null initial value before any getter can
        /// run.
        /// </summary>
        private Dictionary<string, string> m_StructToBuild = null;

        // 当前打开的族文档对象
        private readonly Dictionary<string, Document> m_dicEditFamilyDoc;


        // Revit纹理数据
        private IList<string> m_plistTexturePaths = null;		// 材质纹理路径
        /// <summary>
        /// Keyed by material element id and seeded with an empty entry for the invalid id.
        /// </summary>
        private readonly Dictionary<ElementId, SMaterialTexture> m_listTexture;

        /// <summary>
        /// Set once in the constructor according to Is64WinOS.
        /// </summary>
        private string		m_strAutoDeskTexture = null;  // 材质纹理路径

        // 参数设置信息
        private double		m_dARCDetailLevel;
        /// <summary>
        /// Both detail levels default to 0.5 and change only through the setters above.
        /// </summary>
        private double		m_dMEPDetailLevel;

        #endregion

    }

}
