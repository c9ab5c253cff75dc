/*
 * Base class for mapping one source component into a Revit element: callers hand it the progress
 * interface, the bottom and top levels and the module interface, then run a mapping method.
 * RunAppDataMappingDirectShape shows the path: it checks the document, data manager, bottom level
 * and current component, turns the component into geometry, wraps it in a Generic Model
 * DirectShape, then adds and fills parameters. Ids of created elements can be collected for later
 * copying while copy mode is on. Helpers cover arcs, face lookup by normal, parameter writes and
 * family-parameter association, and several hooks are empty virtual methods for subclasses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Visual;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using LBIM.Product;
using AppDataMapToRevit.UtilityTool;


namespace AppDataMapToRevit.MappingAppData
{
    //构件数据映射基类
    public partial class CMappingComponentData : IMappingAppData, IDisposable
    {
        protected unsafe KnSbInterface* m_knprocess;
        protected Level m_BotLevel;
        protected Level m_TopLevel;
        protected unsafe CLBIMComponentElement* m_pcurComponent;
        protected unsafe CLBIMTemplateComponent* m_pcurTemplateComponent;
        /// <summary>
        /// Emptied on both the dispose and the finalize path.
        /// </summary>
        protected readonly Dictionary<int, string> m_mapParamAdded = new Dictionary<int, string>();

        //Material
        protected ElementId m_pMaterialId;

        //自定义构件
        protected string m_strLogMsg;
        /// <summary>
        /// Filled by InsertCopyElementId; stays null until the first id is recorded while copy mode
        /// is on.
        /// </summary>
        protected List<ElementId> m_CopyElement;
        protected bool m_bIsNeedCopy;
        protected readonly Dictionary<string, string> m_dicMapFamilySymbolKeys =
                                                        new Dictionary<string, string>();

        //当前模块
        protected IRunByComponent m_pRunByComponent;


        //初始化
        public unsafe CMappingComponentData()
        {
            m_knprocess = null;
            m_pcurComponent = null;
            m_pcurTemplateComponent = null;
            m_BotLevel = null;
            m_TopLevel = null;

            //Material
            m_pMaterialId = null;

            //自定义构建
            m_pRunByComponent = null;
        }
        


        //运行数据映射，进行处理
        public virtual bool RunAppDataMapping(bool bIsExported)
        {
            // The base version maps nothing: it reports true when the data has not been exported
            // yet and false when it has. Subclasses override it.
            return !bIsExported ? true : false;
        }

        public unsafe bool RunAppDataMappingDirectShape(bool bIsExported)
        {
            // Data already exported is not built again.
            if (bIsExported)
                return false;

            Document pDBDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            if (null == pDBDocument)
                return false;

            CLBIMDataMgr pLBIMDataMgr = CLBIMDataMgr.GetInstance();
            if (null == pLBIMDataMgr)
                return false;

            //判断是否支持建模
            if (null == m_BotLevel)
                return false;

            // Like the bottom-level check above, a missing component or type template ends the run
            // with false before any geometry is made.
            CLBIMComponentElement* pComponent = m_pcurComponent;
            if (null == pComponent || null == m_pcurTemplateComponent)
                return false;

            // CreateDirectShape turns the component into Revit geometry; a null result stops the
            // run.
            IList<GeometryObject> pGeomObjs = CreateDirectShape(pComponent);
            if (null == pGeomObjs)
                return false;

            // Category later passed to AddParam, the same Generic Model category the shape is
            // created in.
            BuiltInCategory pBuiltInCategory = BuiltInCategory.OST_GenericModel;

            //创建DirectShape
            DirectShape pDirectShape = null;
            // A SubTransaction needs a transaction already open on the document, so this runs
            // inside the caller's transaction; a failure rolls back only this element's creation.
            using (SubTransaction st = new SubTransaction(pDBDocument))
            {
                st.Start();
                try
                {
                    pDirectShape = DirectShape.CreateElement(pDBDocument,
                                                   new ElementId(BuiltInCategory.OST_GenericModel));

                    // Tags the shape with the creating routine and the category name.
                    pDirectShape.ApplicationId = "CreateDirectShape";
                    pDirectShape.ApplicationDataId =
                                BuiltInCategory.OST_GenericModel.ToString();
                    if (null != pDirectShape)
                    {
                        pDirectShape.SetShape(pGeomObjs);
                        // The element name comes from GetFamilySymbolKey.
                        pDirectShape.SetName(GetFamilySymbolKey());
                    }

                    st.Commit();
                }
                catch (Exception e)
                {
                    st.RollBack();
                    return false;
                }
                // Parameters are added and filled after the SubTransaction has committed and
                // outside the try block, so an exception here is not caught by this method.
                AddParam(pDirectShape, pBuiltInCategory);

                // Afterwards the id is recorded, which only keeps it when copy mode is on.
                ModifyParamVal(pDirectShape);
                //Copy时使用
                InsertCopyElementId(pDirectShape.Id);
            }
            return true;
        }

        //获取进度条
        public virtual unsafe void SetScrollBar(KnSbInterface* knprocess)
        {
            m_knprocess = knprocess;
        }

        //指定当前层
        public virtual void SetCurLevel(Level pBotLevel, Level pTopLevel)
        {
            m_BotLevel = pBotLevel;
            m_TopLevel = pTopLevel;
        }

        //获取族信息
        public virtual bool GetFamilyInfo(stFamilyInfo pInfo)
        {
            // The base version fills nothing and always returns true.
            if (null == pInfo)
                pInfo = new stFamilyInfo();
            return true;
        }
        
        //设置构件模块接口
        //获取操作接口
        public void SetInterface(IRunByComponent pRunByComponent)
        {
            m_pRunByComponent = pRunByComponent;
        }

        //获取当前的构件
        public unsafe CLBIMComponentElement* GetCurComponent()
        {
            return m_pcurComponent;
        }

        //获取当前的类型模板
        public unsafe CLBIMTemplateComponent* GetCurTComponent()
        {
            return m_pcurTemplateComponent;
        }
        //启动事务
        public virtual void beginTrans()
        { }
        /// <summary>
        /// The transaction and family-editing hooks are empty in the base class.
        /// </summary>
        public virtual void endTrans()
        { }

        //编辑族
        public virtual void beginFamily()
        { }

        public virtual void endFamily()
        { }

        //修改实例参数
        public virtual void ModefyInstance()
        {}

        //获得日志记录
        public string GetLogMsg()
        {
            return m_strLogMsg;
        }

        //清楚日志消息
        public void ClearLogMsg()
        {
            m_strLogMsg = "";
        }

        //是否需要保存构件对象
        public void SetStateCopeElements(bool bState)
        {
            // Switching copy mode empties the ids collected so far, but keeps the list object
            // itself.
            m_bIsNeedCopy = bState;
            if (null != m_CopyElement)
                m_CopyElement.Clear();
        }
         

        //将创建的构件保存
        public void InsertCopyElementId(ElementId pElementId)
        {
            // Nothing is recorded while copy mode is off; null ids are ignored, and the list is
            // created on first use.
            if (m_bIsNeedCopy)
            {
                if (null == m_CopyElement)
                    m_CopyElement = new List<ElementId>();
                if (null != pElementId)
                    m_CopyElement.Add(pElementId);
            }
        }
        public void GetCopyElements(ref List<ElementId> pElementIds)
        {
            // Hands out the internal list itself, not a copy, so a later SetStateCopeElements
            // clears the caller's list too; it is null if no id was ever recorded.
            pElementIds = m_CopyElement;
        }

        /// <summary>
        /// Opens its own Transaction on the family document and links the solid's
        /// ELEM_PARTITION_PARAM to the family's ELEM_FAMILY_AND_TYPE_PARAM when the family manager
        /// allows it. It returns true whenever the transaction commits, even if no link was made.
        /// Null input gives false, and an exception rolls back and gives false.
        /// </summary>
        public bool AssociateElementParamToFamilyParam(Document pFamilyDoc, GenericForm pSolid)
        {
            Transaction pTransaction = null;
            if (null != pFamilyDoc && null != pSolid)
            {
                using (pTransaction = new Transaction(pFamilyDoc, "Associate param"))
                {
                    pTransaction.Start();
                    try
                    {
                        FamilyParameter pFamilyParameter = null;
                        Parameter pElementParameter = null;
                        pFamilyParameter = pFamilyDoc.FamilyManager.get_Parameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);
                        pElementParameter = pSolid.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM);
                        if (null != pFamilyParameter && pFamilyDoc.FamilyManager.CanElementParameterBeAssociated(pElementParameter))
                        {
                            // The family parameter is first set to the element parameter's id,
                            // then associated with it.
                            pFamilyDoc.FamilyManager.Set(pFamilyParameter, pElementParameter.Id);
                            pFamilyDoc.FamilyManager.AssociateElementParameterToFamilyParameter(pElementParameter, pFamilyParameter);
                        }
                        pTransaction.Commit();
                        return true;
                    }
                    catch (Exception e)
                    {
                        pTransaction.RollBack();
                        return false;
                    }
                }

            }
            return false;
        }

        public string GetLevelName()
        {
            // Needs SetCurLevel to have given a non-null bottom level, otherwise this throws.
            return m_BotLevel.Name;
        }

        protected void AddLoadedSymbol(string strFamilyName, Element pSymbol)
        {
            // Loaded symbols are cached by family name in the shared CFamilyMgr instance.
            CFamilyMgr.GetInstance().AddLoadedSymbol(strFamilyName, pSymbol);
        }

        protected Element GetLoadedSymbol(string strFamilyName)
        {
            return CFamilyMgr.GetInstance().GetLoadedSymbol(strFamilyName);
        }
        
        //创建弧线
        protected Curve CreateArchedCurve(XYZ pStartPt, XYZ pEndPt, double dHeightofArch)
        {
            // The arch rises in the vertical plane that holds the chord: direction × Z is
            // horizontal and at right angles to the chord, and crossing that with direction again
            // gives the unit rise direction. Example: (0,0,0) to (10,0,0) with height 2 gives rise
            // (0,0,1) and middle point (5,0,2), and the arc runs through all three points. The
            // chord must not be vertical and the height must not be zero, or the three points
            // cannot form an arc.
            XYZ normal = new XYZ(0, 0, 1);
            XYZ direction = new XYZ(pEndPt.X - pStartPt.X, pEndPt.Y - pStartPt.Y, pEndPt.Z - pStartPt.Z);
            XYZ pHeight = direction.CrossProduct(normal).CrossProduct(direction).Normalize();

            XYZ pNormalMid = new XYZ((pStartPt.X + pEndPt.X) * 0.5, (pStartPt.Y + pEndPt.Y) * 0.5, (pStartPt.Z + pEndPt.Z) * 0.5);
            pNormalMid = pNormalMid + pHeight * dHeightofArch;
            Arc pArc = Arc.Create(pStartPt, pEndPt, pNormalMid);

            // Disposes the temporary vectors; the arc is returned, so it is not disposed.
            using (normal as IDisposable) { };
            using (direction as IDisposable) { };
            using (pNormalMid as IDisposable) { };
            return pArc;
        }

        //查找面对象
        //判断法向矢量，参考点不重要
        //法向矢量的方向很重要，
        //一个平面是有方向信息的，一个面向上，面向下，面向左，面向有，
        //如果你查找一个向下的法向矢量，他是不会帮你作反向匹配
        //的，所以再用的时候一定要注意法向矢量,项楼板底面为(0,0,-1)，
        //项楼顶面为(0,0,1)
        //项X轴面为（1，0,0） 顶X轴面为 （-1，0，0）
        //项Y轴面为(0，1，0），顶Y轴面为(0,-1,0)
        protected PlanarFace FindFace(Extrusion pExtrusion, XYZ normal)
        {
            // ComputeReferences is switched on so the returned face carries a Reference that other
            // API calls can use.
            Options pGeomOption = CRevitDataMgr.GetInstance().GetServicesApplication().Create.NewGeometryOptions();
            pGeomOption.ComputeReferences = true;

            // Returns the first planar face, in geometry order, whose normal matches within
            // tolerance, or null if none does.
            foreach (GeometryObject objGeometry in pExtrusion.get_Geometry(pGeomOption))
            {
                foreach (Face objFace in (objGeometry as Solid).Faces)
                {
                    PlanarFace objPlanarFace = objFace as PlanarFace;
                    if (null == objPlanarFace)
                        continue;

                    if (objPlanarFace.FaceNormal.IsAlmostEqualTo(normal))
                    {
                        using (pGeomOption as IDisposable) { };
                        return objPlanarFace;
                    }
                }
            }
            using (pGeomOption as IDisposable) { };
            return null;
        }

        /// <summary>
        /// Sets each named parameter that exists and is writable, and skips the rest silently;
        /// values go to Parameter.Set(double), which takes Revit internal units. Any exception
        /// rolls back every value in the batch. A null element or an empty dictionary does nothing.
        /// </summary>
        protected void ModifyParamVal(Element pElement, Dictionary<string, double> dicParam)
        {
            if (null != pElement && 0 != dicParam.Count)
            {
                using (SubTransaction st = new SubTransaction(CRevitDataMgr.GetInstance().GetDBDocument()))
                {
                    st.Start();
                    try
                    {
                        Parameter tmpPara;
                        foreach (var item in dicParam)
                        {
                            tmpPara = pElement.LookupParameter(item.Key);
                            if (null != tmpPara)
                            {
                                if (false == tmpPara.IsReadOnly)
                                    tmpPara.Set(item.Value);
                            }
                        }
                        st.Commit();
                    }
                    catch (System.Exception e)
                    {
                        st.RollBack();
                    }
                }
            }
        }
        /// <summary>
        /// No transaction is opened here, so the caller must have one open on the element's
        /// document. It writes 1 for true and 0 for false, and returns false for a null element or
        /// a missing or read-only parameter.
        /// </summary>
        protected bool SetAnalyticalModelState(Element pElement, bool bState)
        {
            if (null == pElement)
                return false;

           Parameter pParameter = pElement.get_Parameter(BuiltInParameter.STRUCTURAL_ANALYTICAL_MODEL);

            if (null != pParameter)
            {
                if (false == pParameter.IsReadOnly)
                {
                    pParameter.Set(bState ? 1 : 0);
                    return true;
                }
            }
            return false;
        }

      #region IDisposable 成员
      ~CMappingComponentData()
      {
        Dispose(false);
      }
      private void OnDispose()
      {
        m_mapParamAdded.Clear();
      }
      private void OnFinalize()
      {
        m_mapParamAdded.Clear();
      }
      /// <summary>
      /// Both paths only empty m_mapParamAdded.
      /// </summary>
      protected virtual void Dispose(bool bDisposing)
      {
        if (bDisposing)
        {
          OnDispose();
        }
        else
        {
          OnFinalize();
        }
      }
      public void Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
      #endregion
    }
}
