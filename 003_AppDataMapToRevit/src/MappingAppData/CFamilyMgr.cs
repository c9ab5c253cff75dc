/*
 * Builds Revit family types from profile curves and loads them into the project document that
 * CRevitDataMgr holds, through one shared CFamilyMgr reached by GetInstance. Each
 * Create...Symbol_Polyline method first reads a CurveArrArray through GetProfileData and appends
 * the curve count of its first loop to the family and type names. It then opens a family document,
 * either from a loaded .rfa or from a new .rft template, builds one extrusion or sweep inside a
 * transaction, and aligns the end faces of that solid to levels or reference planes. After the
 * commit, element parameters are associated through m_pComponentData, LoadFamily copies the family
 * into the project, the family document is closed, and FindSymbol returns the active type. The
 * instance also keeps a name-keyed symbol cache and an angle table, which the constructor fills
 * and Dispose empties; GetParamVal uses that table to turn parameter strings into radians or
 * lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Autodesk.Revit.DB;
using AppDataMapToRevit.UtilityTool;
using Autodesk.Revit.ApplicationServices;

namespace AppDataMapToRevit.MappingAppData
{
    partial class CFamilyMgr : IDisposable
    {
        unsafe private LBIM.Product.CLBIMTemplateComponent* m_pcurTemplateComponent;
        unsafe private LBIM.Product.CLBIMComponentElement* m_pcurComponent;
        /// <summary>
        /// Every Create method calls AssociateElementParamToFamilyParam on this object after its
        /// family transaction commits, so it must be non-null before any of them reaches that call.
        /// </summary>
        private CMappingComponentData m_pComponentData;

        /// <summary>
        /// Creates the shared instance on the first call and returns that same instance until
        /// ReleaseInstance clears it. A call after ReleaseInstance builds a fresh instance, which
        /// runs initAngleParamTable again.
        /// </summary>
        public static CFamilyMgr GetInstance()
        {
            if (null == m_pFamilyMgr)
            {
                m_pFamilyMgr = new CFamilyMgr();
            }
            return m_pFamilyMgr;
        }

        /// <summary>
        /// Disposes the shared instance, which empties its symbol cache and angle table, then drops
        /// the static reference so that the next GetInstance starts over. With no instance present,
        /// the call does nothing.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pFamilyMgr)
            {
                m_pFamilyMgr.Dispose();
                m_pFamilyMgr = null;
            }
        }

        /// <summary>
        /// Builds a vertical extrusion family from the profile and returns its type in the project,
        /// or null when a prerequisite is missing or the transaction throws. The extrusion depth is
        /// the gap between two levels of the family template, or a fixed default when the template
        /// has only one level. Before anything is built, the template named by strTypeName is
        /// loaded and opened for editing, and the template family is then removed from the project.
        /// </summary>
        unsafe public FamilySymbol CreateBlockSymbol_Polyline(string strFamilyName, string strRvtCompName, string strTypeName, BuiltInCategory rvtCategory)
        {
            Document pDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            Autodesk.Revit.ApplicationServices.Application revitApp = CRevitDataMgr.GetInstance().GetServicesApplication();
            if (null == revitApp)
            {
                return null;
            }
            Category category = CRevitDataMgr.GetInstance().GetSystemCategory(rvtCategory);
            if (null == category)
            {
                return null;
            }

            CurveArrArray pProfile = null;
            GetProfileData(ref pProfile);
            // An empty profile aborts here. The name suffix below reads only pProfile[0], so only
            // the curve count of the first loop names the family.
            if (0 == pProfile.Size)
            {
                return null;
            }

            //重新建立族名称
            UInt64 count = Convert.ToUInt64(pProfile[0].Size);
            // For a first loop of 4 curves, "Name" becomes "Name(4边)". Both the family name and
            // the type name get this suffix, and FindSymbol at the end searches with the suffixed
            // pair.
            string strEdgeCount = "(" + Convert.ToString(count) + "边)";
            strFamilyName = strFamilyName + strEdgeCount;
            strRvtCompName = strRvtCompName + strEdgeCount;

            //删除已经存在的族
            DelFamily(strFamilyName, rvtCategory);

            //先载入族
            Family pFamily = CRevitDataMgr.GetInstance().LoadFamily(System.IO.Path.Combine("Revit", strTypeName, strTypeName + "-自定义断面.rfa"));
            // The template is loaded by the relative path built on the line above; a null result
            // stops the method before any family document is opened.
            if (null == pFamily)
            {
                return null;
            }
            // EditFamily returns a separate family document, so the template family can be removed
            // from the project on the next step while this document is still used to build the new
            // family.
            Document pFamilyDoc = pDocument.EditFamily(pFamily);
            if (null == pFamilyDoc)
            {
                return null;
            }

            // 原始的族已经不再需要了，删除
            DelFamily(pFamily.Name, rvtCategory);

            //先把这个族的材质参数设置为不可修改
            AddFamilyParam(pFamilyDoc);

            // 获取平面两个基准参照面
            Level pFirstLevel = null;
            Level pSecondLevel = null;
            FilteredElementCollector levelFilter = new FilteredElementCollector(pFamilyDoc);
            levelFilter.OfClass(typeof(Level)).WhereElementIsNotElementType();
            using (IEnumerator<Element> enumerator = levelFilter.ToElements().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Level pLevel = enumerator.Current as Level;
                    if (null == pLevel)
                    {
                        continue;
                    }

                    // pFirstLevel always ends as the lowest level. pSecondLevel takes either the
                    // level that a lower one displaced or the latest level that is not lower. For
                    // levels visited at 0, 4, 10 the result is first = 0, second = 10; for 10, 0,
                    // 4 it is first = 0, second = 4.
                    if (null == pFirstLevel)
                    {
                        pFirstLevel = pLevel;
                        continue;
                    }
                    else if (pLevel.Elevation < pFirstLevel.Elevation)
                    {
                        pSecondLevel = pFirstLevel;
                        pFirstLevel = pLevel;
                        continue;
                    }
                    else
                    {
                        pSecondLevel = pLevel;
                        continue;
                    }
                }
                // This fails only when the template has no levels. With a single level,
                // pSecondLevel stays null, the default depth is used and the top-face alignment is
                // skipped.
                if (null == pFirstLevel && null == pSecondLevel)
                {
                    return null;
                }
            }


            // 获取族文档中的载入线
            View pView = CRevitDataMgr.GetInstance().FindElement(pFamilyDoc, typeof(ViewSection), "") as View;
            if (null == pView)
            {
                return null;
            }

            Extrusion pExtrusion = null;

            XYZ pNormal = new XYZ(0, 0, 1);
            // The sketch plane is horizontal and lies at the lowest level's elevation, so the
            // extrusion grows upward from that level.
            XYZ pOrigin = new XYZ(0, 0, pFirstLevel.Elevation);

            // 创建一个绘图包，用于放样
            Plane pPlane = Plane.CreateByNormalAndOrigin(pNormal, pOrigin);

            //删除文档里原有的扫掠
            CRevitDataMgr.GetInstance().DeleteRevitType(pFamilyDoc, BuiltInCategory.OST_Fascia);

            // Every geometry change below happens in this one transaction. Any exception rolls it
            // back, closes the family document unsaved and returns null.
            Transaction pTransaction = new Transaction(pFamilyDoc, "Create Family");
            pTransaction.Start();
            // On any exception every change in this transaction is rolled back, the family
            // document is closed and no symbol is returned.
            try
            {
                //去除族文档中的深度和宽度参数
                FamilyParameter pDepthParam = pFamilyDoc.FamilyManager.get_Parameter("深度");
                // The 深度 and 宽度 parameters are removed only when the template has them; a template
                // without them passes through unchanged.
                if (null != pDepthParam)
                {
                    pFamilyDoc.FamilyManager.RemoveParameter(pDepthParam);
                }
                FamilyParameter pRemoveParam = pFamilyDoc.FamilyManager.get_Parameter("宽度");
                if (null != pRemoveParam)
                {
                    pFamilyDoc.FamilyManager.RemoveParameter(pRemoveParam);
                }

                //计算偏移量
                double offset = 0;
                // With levels at elevations 0 and 10, the extrusion is 10 deep. With only one
                // level, the depth falls back to 3.2808398950131, which is one metre in Revit's
                // foot-based internal length units.
                if (null != pSecondLevel)
                {
                    offset = pSecondLevel.Elevation - pFirstLevel.Elevation;
                }
                else
                {
                    offset = 3.2808398950131;
                }

                // 通过绘图包创建图元
                SketchPlane pSketch = SketchPlane.Create(pFamilyDoc, pPlane);
                // The true argument makes the extrusion a solid rather than a void. The profile
                // loops are drawn on pSketch and extruded by offset along its +Z normal.
                pExtrusion = pFamilyDoc.FamilyCreate.NewExtrusion(true, pProfile, pSketch, offset);

                // 设置族的类型
                pFamilyDoc.OwnerFamily.FamilyCategory = category;

                // 添加族类型.  
                pFamilyDoc.FamilyManager.NewType(strRvtCompName);
                // The new type carries the suffixed component name that FindSymbol matches after
                // the family is loaded.
                XYZ pBottomFaceNormal = new XYZ(0, 0, -1);
                XYZ pTopFaceNormal = new XYZ(0, 0, 1);
                // Faces are picked by outward normal: -Z is the bottom cap and +Z the top cap. If
                // no face matches, the Reference access below throws into the catch and the method
                // returns null.
                PlanarFace pDownFace = FindFace(pExtrusion, pBottomFaceNormal);
                PlanarFace pTopFace = FindFace(pExtrusion, pTopFaceNormal);

                // 族文档中管道与参照平面垂直，
                if (null != pSecondLevel)
                {
                    // Locking the top face to the upper level and the bottom face to the lowest
                    // level ties the extrusion depth to those levels. When there is no second
                    // level, only the bottom face is locked.
                    pFamilyDoc.FamilyCreate.NewAlignment(pView, pTopFace.Reference, pSecondLevel.GetPlaneReference());
                }
                pFamilyDoc.FamilyCreate.NewAlignment(pView, pDownFace.Reference, pFirstLevel.GetPlaneReference());
                    
                // 完成创建族，开始行为。
                pTransaction.Commit();

            }
            catch (Exception e)
            {
                pTransaction.RollBack();
                pFamilyDoc.Close(false);
                return null;
            }


            //添加族的关联族参数
            m_pComponentData.AssociateElementParamToFamilyParam(pFamilyDoc, pExtrusion);

            //载入族
            LoadFamily(pFamilyDoc, strFamilyName);

            // After loading into the project done, close the document
            pFamilyDoc.Close(false);

            // 通过族名称和类型名称定位这个FamilySymbol
            FamilySymbol symbol = FindSymbol(strFamilyName, strRvtCompName, rvtCategory);
          

            // The result is null when the project holds no type with both suffixed names in
            // rvtCategory, or when activating the found type fails.
            return symbol;
        }

        /// <summary>
        /// Builds a horizontal sweep family whose straight path runs along X between the reference
        /// planes named 杆件左 and 杆件右. The sweep's end faces are locked to those planes, so the
        /// member length follows them. The naming, template loading and closing steps are the same
        /// as in CreateBlockSymbol_Polyline.
        /// </summary>
        unsafe public FamilySymbol CreateLinearSymbol_Polyline(string strFamilyName, string strRvtCompName, string strTypeName, BuiltInCategory rvtCategory)
        {
            Document pDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            Autodesk.Revit.ApplicationServices.Application revitApp = CRevitDataMgr.GetInstance().GetServicesApplication();
            if (null == revitApp)
            {
                return null;
            }
            Category category = CRevitDataMgr.GetInstance().GetSystemCategory(rvtCategory);
            if (null == category)
            {
                return null;
            }

            CurveArrArray pProfile = null;
            GetProfileData(ref pProfile);
            if (0 == pProfile.Size)
            {
                return null;
            }

            //重新建立族名称
            int count = pProfile[0].Size;
            // The suffix is built the same way as in the block method: a first loop of 6 curves
            // yields "(6边)" on both names.
            string strEdgeCount = "(" + Convert.ToString(count) + "边)";
            strFamilyName = strFamilyName + strEdgeCount;
            strRvtCompName = strRvtCompName + strEdgeCount;

            //删除已经存在的族
            DelFamily(strFamilyName, rvtCategory);

            //先载入族
            Family pFamily = CRevitDataMgr.GetInstance().LoadFamily(System.IO.Path.Combine("Revit", strTypeName, strTypeName + "-自定义断面.rfa"));
            if (null == pFamily)
            {
                return null;
            }

            Document pFamilyDoc = pDocument.EditFamily(pFamily);
            if (null == pFamilyDoc)
            {
                return null;
            }

            // 原始的族已经不再需要了，删除
            DelFamily(pFamily.Name, rvtCategory);

            //先把这个族的材质参数设置为不可修改
            AddFamilyParam(pFamilyDoc);

            // 获取族文档中的两个基准平面
            ReferencePlane pReferClampAPlane = CRevitDataMgr.GetInstance().FindElement(pFamilyDoc, typeof(ReferencePlane), "杆件左") as ReferencePlane;
            ReferencePlane pReferClampBPlane = CRevitDataMgr.GetInstance().FindElement(pFamilyDoc, typeof(ReferencePlane), "杆件右") as ReferencePlane;
            // Both named reference planes must exist in the template; if either one is missing,
            // the method returns null.
            if (null == pReferClampAPlane || null == pReferClampBPlane)
            {
                return null;
            }

            // 获取族文档中的载入线
            View pView = CRevitDataMgr.GetInstance().FindElement(pFamilyDoc, typeof(ViewSection), "") as View;
            if (null == pView)
            {
                return null;
            }

            // 获取平面偏移坐标 
            XYZ pOffsetXYZ = new XYZ(pReferClampAPlane.GetPlane().Origin.X, 0, 0);
            // Only the X coordinate of the left plane's origin is used. The sketch plane is
            // horizontal (normal Z) and passes through (x, 0, 0).
            Plane pPlane = Plane.CreateByNormalAndOrigin(XYZ.BasisZ, pOffsetXYZ);

            // 创建绘图包
            CRevitDataMgr.GetInstance().DeleteRevitType(pFamilyDoc, typeof(Extrusion));
            // Existing extrusions and curve elements of the template are deleted before the
            // transaction starts, so they are not left beside the new sweep.
            CRevitDataMgr.GetInstance().DeleteRevitType(pFamilyDoc, typeof(CurveElement));
            Sweep pSweep = null;
            Transaction pTransaction = new Transaction(pFamilyDoc, "Create Family");
            pTransaction.Start();
            try
            {
                SketchPlane pSketch = SketchPlane.Create(pFamilyDoc, pPlane);
                CurveArray pRoute = new CurveArray();
                // The path runs from the right plane's X to the left plane's X at Y = Z = 0. For
                // planes at X = -5 and X = 5, it is the line from (5,0,0) to (-5,0,0).
                XYZ pOrigin = new XYZ(pReferClampBPlane.GetPlane().Origin.X, 0, 0);
                XYZ pOppositeOrigin = new XYZ(pReferClampAPlane.GetPlane().Origin.X, 0, 0);
                Autodesk.Revit.DB.Line pSweepLine = Autodesk.Revit.DB.Line.CreateBound(pOrigin, pOppositeOrigin);

                // 把线路添加到绘图包中，并且提取立面的面用对齐
                pRoute.Append(pSweepLine);
                // All loops of pProfile go into one curve-loops profile. That profile is placed at
                // the start of path segment 0, the only segment of the path.
                CurveLoopsProfile profile = revitApp.Create.NewCurveLoopsProfile(pProfile);
                pSweep = pFamilyDoc.FamilyCreate.NewSweep(true, pRoute, pSketch, profile, 0, ProfilePlaneLocation.Start);


                // 设置族的归属类型
                pFamilyDoc.OwnerFamily.FamilyCategory = category;

                pFamilyDoc.FamilyManager.NewType(strRvtCompName);
                // The -X and +X normals pick the two end caps of the sweep, which are locked to
                // 杆件左 and 杆件右 in that order.
                XYZ pLeftFaceNormal = new XYZ(-1, 0, 0);
                XYZ pRightFaceNormal = new XYZ(1, 0, 0);
                PlanarFace pLeftFace = FindFace(pSweep, pLeftFaceNormal);
                PlanarFace pRightFace = FindFace(pSweep, pRightFaceNormal);

                // 族文档中管道与参照平面垂直，
                pFamilyDoc.FamilyCreate.NewAlignment(pView, pLeftFace.Reference, pReferClampAPlane.GetReference());
                pFamilyDoc.FamilyCreate.NewAlignment(pView, pRightFace.Reference, pReferClampBPlane.GetReference());
               
            
                // 完成创建族，开始行为。
                pTransaction.Commit();

            }
            catch (Exception e)
            {
                // On failure the rollback discards every change in the transaction, and the family
                // document is closed without saving.
                pTransaction.RollBack();
                pFamilyDoc.Close(false);
                return null;
            }
            
            //添加族的关联族参数
            m_pComponentData.AssociateElementParamToFamilyParam(pFamilyDoc, pSweep);

            //载入族
            LoadFamily(pFamilyDoc, strFamilyName);

            // After loading into the project done, close the document
            pFamilyDoc.Close(false);

            // 通过族名称和类型名称定位这个FamilySymbol
            FamilySymbol symbol = FindSymbol(strFamilyName, strRvtCompName, rvtCategory);

            // The result is null when the project holds no type with the suffixed family and type
            // names, or when activating that type fails.
            return symbol;
        }

        /// <summary>
        /// Builds a slab family from the profile. It differs from the other two methods in two
        /// ways: it creates a fresh family document from an .rft template instead of editing a
        /// loaded family, and it exposes the slab thickness as the family parameter 基础厚度. The
        /// template path is GetSystemPath() joined by plain string concatenation to the relative
        /// part, so GetSystemPath must end in a separator.
        /// </summary>
        unsafe public FamilySymbol CreateFoundationSymbol_Polyline(string strFamilyName, string strRvtCompName, string strTypeName, BuiltInCategory rvtCategory)
        {
            Autodesk.Revit.ApplicationServices.Application revitApp = CRevitDataMgr.GetInstance().GetServicesApplication();
            if (null == revitApp)
            {
                return null;
            }
            Category category = CRevitDataMgr.GetInstance().GetSystemCategory(rvtCategory);
            if (null == category)
            {
                return null;
            }

            // offsetHeight is the extrusion depth, the initial value of 基础厚度, and the drop of the
            // sketch plane below the lowest level.
            double offsetHeight = 1.0;
            CurveArrArray pProfile = null;
            // The profile is requested with a translation of one unit along -Z, together with 0
            // and the default BodyType.
            GetProfileData(ref pProfile, 0, default(BodyType), Transform.CreateTranslation(XYZ.BasisZ.Negate()));
            
            if (0 == pProfile.Size)
            {
                return null;
            }

            //重新建立族名称
            UInt64 count = Convert.ToUInt64(pProfile[0].Size);
            string strEdgeCount = "(" + Convert.ToString(count) + "边)";
            strFamilyName = strFamilyName + strEdgeCount;
            strRvtCompName = strRvtCompName + strEdgeCount;


            //删除已经存在的族
            DelFamily(strFamilyName, rvtCategory);

            //创建族文档，基于结构基础样板
            Document pFamilyDoc = revitApp.NewFamilyDocument(CRevitDataMgr.GetInstance().GetSystemPath() + System.IO.Path.Combine("Revit", strTypeName, strTypeName + "-自定义断面.rft"));

            //把这个族的材质参数设置为不可修改
            AddFamilyParam(pFamilyDoc);

            // 获取平面两个基准参照面
            Level pFirstLevel = null;
            FilteredElementCollector levelFilter = new FilteredElementCollector(pFamilyDoc);
            levelFilter.OfClass(typeof(Level)).WhereElementIsNotElementType();
            using (IEnumerator<Element> enumerator = levelFilter.ToElements().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    Level pLevel = enumerator.Current as Level;
                    if (null == pLevel)
                    {
                        continue;
                    }
                    // This scan keeps only the lowest level. With levels at 0 and 10, pFirstLevel
                    // ends at elevation 0.
                    if (null == pFirstLevel)
                    {
                        pFirstLevel = pLevel;
                    }
                    else if (pLevel.Elevation < pFirstLevel.Elevation)
                    {
                        pFirstLevel = pLevel;
                    }
                }
                // A template without levels aborts here.
                if (null == pFirstLevel)
                {
                    return null;
                }
            }


            // 获取族文档中的载入线
            View pView = CRevitDataMgr.GetInstance().FindElement(pFamilyDoc, typeof(ViewSection), "") as View;
            if (null == pView)
            {
                return null;
            }

            // 创建一个绘图包，用于放样
            XYZ pNormal = new XYZ(0, 0, 1);
            // The sketch plane lies one unit below the lowest level. At a level elevation of 0 it
            // sits at z = -1, and the extrusion of depth 1 rises from there back to the level.
            XYZ pOrigin = new XYZ(0, 0, pFirstLevel.Elevation - offsetHeight);
            Plane pSketchPlane = Plane.CreateByNormalAndOrigin(pNormal, pOrigin);

            //删除文档里原有的扫掠
            CRevitDataMgr.GetInstance().DeleteRevitType(pFamilyDoc, BuiltInCategory.OST_Fascia);

            Extrusion pExtrusion = null;

            //整体的顶面高度
            ReferencePlane pTopPlane = null;

            // This separate transaction creates the plane 基础底标高 before the main transaction, which
            // aligns and dimensions against it. If this transaction fails, the rollback is the
            // only handling, and the main transaction below depends on pTopPlane.
            Transaction transaction = new Transaction(pFamilyDoc, "Create ReferencePlane");
            transaction.Start();
            try
            {
                // Both points lie at e - 1, where e is the lowest level's elevation, so the plane
                // lies at the slab's underside. For e = 0 they are (1,1,-1) and (-1,1,-1).
                XYZ topFirstPoint = new XYZ(1, 1, pFirstLevel.Elevation - 1);
                XYZ topSecondPoint = new XYZ(-1, 1, pFirstLevel.Elevation - 1);
                XYZ pBubbleEnd = new XYZ(0, -1, 0);
                // By the API's argument order, the first two points are the bubble and free ends,
                // and (0,-1,0) is the cut vector.
                pTopPlane = pFamilyDoc.FamilyCreate.NewReferencePlane(topFirstPoint, topSecondPoint, pBubbleEnd ,pView);
                pTopPlane.Name = "基础底标高";
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.RollBack();
            }

            //基础体的草图
            Transaction pTransaction = new Transaction(pFamilyDoc, "Create Family");
            pTransaction.Start();
            try
            {
                // 通过绘图包创建图元
                SketchPlane pSketch = SketchPlane.Create(pFamilyDoc, pSketchPlane);
                // The true argument makes the extrusion a solid; its depth is offsetHeight,
                // extruded up from the lowered sketch plane.
                pExtrusion = pFamilyDoc.FamilyCreate.NewExtrusion(true, pProfile, pSketch, offsetHeight);

                // 设置族的类型
                pFamilyDoc.OwnerFamily.FamilyCategory = category;

                // 添加族类型
                pFamilyDoc.FamilyManager.NewType(strRvtCompName);

                XYZ pTopFaceNormal = new XYZ(0, 0, 1);
                XYZ pDownFaceNormal = new XYZ(0, 0, -1);
                // pDownFace holds the +Z face, which is the slab top lying on the level, and
                // pTopFace holds the -Z underside. They are aligned to the level and to 基础底标高
                // respectively.
                PlanarFace pDownFace = FindFace(pExtrusion, pTopFaceNormal);
                PlanarFace pTopFace = FindFace(pExtrusion, pDownFaceNormal);

                // 族文档中管道与参照平面垂直，
                pFamilyDoc.FamilyCreate.NewAlignment(pView, pDownFace.Reference, pFirstLevel.GetPlaneReference());
                pFamilyDoc.FamilyCreate.NewAlignment(pView, pTopFace.Reference, pTopPlane.GetReference());

                //添加标注，并且将标注标识为参数
                ReferenceArray rfArray = new ReferenceArray();
                // The dimension line runs along Z from the level elevation e down to the plane's
                // free-end height e - 1, so it measures the distance between the level and 基础底标高.
                XYZ startPoint = new XYZ(0, 0, pFirstLevel.Elevation);
                XYZ endPoint = new XYZ(0, 0, pTopPlane.FreeEnd.Z);
                Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.CreateBound(startPoint, endPoint);

                rfArray.Append(pFirstLevel.GetPlaneReference());
                rfArray.Append(pTopPlane.GetReference());
                Dimension dim = pFamilyDoc.FamilyCreate.NewDimension(pView, line, rfArray);

                // An existing 基础厚度 in the template is reused. Otherwise the parameter is added as
                // an instance length parameter (last argument true) in the geometry group.
                FamilyParameter pFamilyParam = pFamilyDoc.FamilyManager.get_Parameter("基础厚度");
                if (null == pFamilyParam)
                {
                    pFamilyParam = pFamilyDoc.FamilyManager.AddParameter("基础厚度",
                    BuiltInParameterGroup.PG_GEOMETRY,
                    ParameterType.Length, true); //创建族参数
                }
                if (null != pFamilyParam)
                {
                    dim.FamilyLabel = pFamilyParam;
                    // Labelling the dimension with 基础厚度 and then setting that parameter to
                    // offsetHeight makes the slab thickness a driving value that starts at 1.
                    pFamilyDoc.FamilyManager.Set(pFamilyParam, offsetHeight); //解决族参数值读取问题
                }

                // 完成创建族，开始行为。
                pTransaction.Commit();

            }
            catch (Exception e)
            {
                // A failure in this transaction discards the extrusion and the dimension and
                // closes the family document without saving.
                pTransaction.RollBack();
                pFamilyDoc.Close(false);
                return null;
            }

            //添加族的关联族参数
            m_pComponentData.AssociateElementParamToFamilyParam(pFamilyDoc, pExtrusion);

            //载入族
            LoadFamily(pFamilyDoc, strFamilyName);

            // After loading into the project done, close the document
            pFamilyDoc.Close(false);

            // 通过族名称和类型名称定位这个FamilySymbol
            FamilySymbol symbol = FindSymbol(strFamilyName, strRvtCompName, rvtCategory);

            return symbol;
        }


        /// <summary>
        /// 查找族类型
        /// </summary>
        public FamilySymbol FindSymbol(string strFaimlyName, string strSymbolName, BuiltInCategory rvtCategory)
        {
            // Scans the project's family types of rvtCategory for one whose family name equals
            // strFaimlyName. An empty strSymbolName takes the first such type; otherwise the type
            // name must match as well. Both comparisons use string ==, which is ordinal and
            // case-sensitive.
            Document pDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            if (null == pDocument)
            {
                return null;
            }
            FilteredElementCollector collector = new FilteredElementCollector(pDocument);
            collector.OfClass(typeof(FamilySymbol)).OfCategory(rvtCategory);
            ICollection<Element> pElemColl = collector.ToElements();
          
            if (null == pElemColl)
            {
                return null;
            }

            //规程中存在族名称和并且规程相同
            FamilySymbol pFoundSymbol = null;
            using (IEnumerator<Element> enumerator = pElemColl.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    FamilySymbol a_FamilySymbol = enumerator.Current as FamilySymbol;
                    if (null != a_FamilySymbol && a_FamilySymbol.Family.Name == strFaimlyName)
                    {
                        if (strSymbolName == "")
                        {
                            pFoundSymbol = a_FamilySymbol;
                            break;
                        }
                        else if (a_FamilySymbol.Name == strSymbolName)
                        {
                            pFoundSymbol = a_FamilySymbol;
                            break;
                        }
                    }
                }

                FamilySymbol pTempSymbol = null;
                // A matching type that is not yet active is activated in its own transaction on
                // the project document. If activation fails, pTempSymbol stays null and the caller
                // gets null rather than an inactive type. An already active type is returned as it
                // is.
                if (null != pFoundSymbol && !pFoundSymbol.IsActive)
                {
                    Transaction pActiveSymbol = new Transaction(pDocument, "ActiveFamilySymbol");
                    pActiveSymbol.Start();
                    try
                    {
                        pFoundSymbol.Activate();
                        pTempSymbol = pFoundSymbol;
                        pActiveSymbol.Commit();
                    }
                    catch (Exception e)
                    {
                        pActiveSymbol.RollBack();
                    }
                    return pTempSymbol;
                }
                return pFoundSymbol;
            }
            
        }

        /// <summary>
        /// The first registration for a name wins: a later call with the same name leaves the
        /// stored element in place and does not throw.
        /// </summary>
        public void AddLoadedSymbol(string strFamilyName, Element pSymbol)
        {
            if(!m_MapFamilySymbol.ContainsKey(strFamilyName))
            {
                m_MapFamilySymbol.Add(strFamilyName, pSymbol);
            }
        }

        /// <summary>
        /// Returns null for names that were never added or that were cleared by Dispose.
        /// </summary>
        public Element GetLoadedSymbol(string strFamilyName)
        {
            if(m_MapFamilySymbol.ContainsKey(strFamilyName))
            {
                return m_MapFamilySymbol[strFamilyName];
            }
            return null;
        }

        /// <summary>
        /// The constructor is private, so instances come only from GetInstance; each new instance
        /// refills the angle table.
        /// </summary>
        private CFamilyMgr()
        {
            initAngleParamTable();
        }


        /// <summary>
        /// Round-trips a project family: it opens the family for editing, applies the document
        /// overload of AddFamilyParam, deletes the original from the project and loads the edited
        /// document back. It returns the newly loaded Family. It returns null when pFamily is null
        /// or the family cannot be opened for editing.
        /// </summary>
        private Autodesk.Revit.DB.Family AddFamilyParam(Autodesk.Revit.DB.Family pFamily)
        {
            if (null == pFamily)
            {
                return null;
            }
            Document pActiveDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            Document pFamilyDoc = pActiveDocument.EditFamily(pFamily);
            if (null == pFamilyDoc)
            {
                return null;
            }
            AddFamilyParam(pFamilyDoc);
            CRevitDataMgr.GetInstance().DeleteRevitElement(pActiveDocument, pFamily.Id);
            pFamily = pFamilyDoc.LoadFamily(pActiveDocument);
            pFamilyDoc.Close(false);

            return pFamily;
        }

        /// <summary>
        /// Geometry is read with ComputeReferences on, so the returned face carries the Reference
        /// that NewAlignment needs. Each geometry object is treated as a Solid, and the first
        /// planar face whose normal IsAlmostEqualTo normal is returned; the result is null when no
        /// face matches.
        /// </summary>
        unsafe private PlanarFace FindFace(Sweep pSweep, XYZ normal)
        {
            Options geoOptions = CRevitDataMgr.GetInstance().GetServicesApplication().Create.NewGeometryOptions();
            geoOptions.ComputeReferences = true;

            using (IEnumerator<GeometryObject> it = ((Element)pSweep).get_Geometry(geoOptions).GetEnumerator())
            {
                while (it.MoveNext())
                {
                    foreach (Face fitFace in (it.Current as Solid).Faces)
                    {
                        PlanarFace face = fitFace as PlanarFace;
                        if (null == (object)face)
                        {
                            continue;
                        }

                        if (face.FaceNormal.IsAlmostEqualTo(normal))
                        {
                            return face;
                        }
                    }
                }
            }
            return null;
            
        }

        /// <summary>
        /// Runs the same search as the Sweep overload, over the extrusion's geometry instead.
        /// </summary>
        unsafe private PlanarFace FindFace(Extrusion pExtrusion, XYZ normal)
        {
            Options geoOptions = CRevitDataMgr.GetInstance().GetServicesApplication().Create.NewGeometryOptions();
            geoOptions.ComputeReferences = true;

            using (IEnumerator<GeometryObject> it = ((Element)pExtrusion).get_Geometry(geoOptions).GetEnumerator())
            {
                while (it.MoveNext())
                {
                    foreach (Face fitFace in (it.Current as Solid).Faces)
                    {
                        PlanarFace face = fitFace as PlanarFace;
                        if (null == (object)face)
                        {
                            continue;
                        }

                        if (face.FaceNormal.IsAlmostEqualTo(normal))
                        {
                            return face;
                        }
                    }
                }
            }
            return null;
             
        }

        /// <summary>
        /// Loads the family, then renames it to strFamilyName, then strFamilyName1, 2 and so on
        /// until a rename commits, or stops when a rename fails for a name no family holds. A
        /// clashing name makes the rename throw, and that attempt is
        /// rolled back before the next try.
        /// </summary>
        unsafe private void LoadFamily(Document pFamilyDoc, string strFamilyName)
        {
            Transaction pTransaction = null;
            double count = 0;
            string strCount = "";
            Document pEditorDoc = CRevitDataMgr.GetInstance().GetDBDocument();
            // This copies the built family into the project document. When it returns null, no
            // rename is tried.
            Family pFamily = pFamilyDoc.LoadFamily(pEditorDoc);
            if (null != pFamily)
            {
                bool blContinue = true;
                while (blContinue)
                {
                    // The first pass tries strFamilyName unchanged; later passes append the
                    // counter. A clash on "Beam(4边)" therefore tries "Beam(4边)1", then
                    // "Beam(4边)2".
                    if (count != 0)
                    {
                        strCount = Convert.ToString(count);
                    }
                    pTransaction = new Transaction(pEditorDoc, "change family name");
                    pTransaction.Start();
                    
                    try
                    {
                        pFamily.Name = strFamilyName + strCount;
                        pTransaction.Commit();
                        blContinue = false;
                        strFamilyName = pFamily.Name;
                        break;
                    }
                    catch (Exception e)
                    {
                        pTransaction.RollBack();
                        string strTriedName = strFamilyName + strCount;
                        // The project is searched case-insensitively for a family that already
                        // holds the tried name. Only when one exists does the loop move to the
                        // next number; any other cause of failure ends the loop and leaves the
                        // family with the name the load gave it.
                        if (!new FilteredElementCollector(pEditorDoc).OfClass(typeof(Family)).Any(f => string.Equals(f.Name, strTriedName, StringComparison.OrdinalIgnoreCase)))
                        {
                            break;
                        }
                    }

                    count = count + 1;
                }
            }
        }

        // 角度参数表
        private void initAngleParamTable()
        {
            // 墙-非常规断面-倾斜角断面 ANG
            KeyValuePair<string, string> pairWAProfileAngle = new KeyValuePair<string, string>("墙-非常规断面-倾斜角断面", "角度");
            // Each entry pairs a family name with one parameter of that family whose plain numeric
            // value GetParamVal reads as degrees. A family can appear twice, as the bay-window
            // rows do, and a match needs both strings to be exactly equal.
            m_listAngleInfo.Add(pairWAProfileAngle);

            // 窗-非常规断面-扇形立面 A
            KeyValuePair<string, string> pairWISAProfileAngle = new KeyValuePair<string, string>("窗-非常规断面-扇形立面", "A");
            m_listAngleInfo.Add(pairWISAProfileAngle);

            // 墙洞-非常规断面-扇形立面 A
            KeyValuePair<string, string> pairWoISAProfileAngle = new KeyValuePair<string, string>("墙洞-非常规断面-扇形立面", "A");
            m_listAngleInfo.Add(pairWoISAProfileAngle);

            //窗-非常规断面-梯形飘窗(左侧板) ANG1_TXZ //窗-非常规断面-梯形飘窗(左侧板) ANG2_TXZ
            KeyValuePair<string, string> pairWISTXZAngle1 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(左侧板)", "ANG1_TXZ");
            m_listAngleInfo.Add(pairWISTXZAngle1);
            KeyValuePair<string, string> pairWISTXZAngle2 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(左侧板)", "ANG2_TXZ");
            m_listAngleInfo.Add(pairWISTXZAngle2);

            //窗-非常规断面-梯形飘窗(右侧板) ANG1_TXY//窗-非常规断面-梯形飘窗(右侧板) ANG2_TXY
            KeyValuePair<string, string> pairWISTXYAngle1 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(右侧板)", "ANG1_TXY");
            m_listAngleInfo.Add(pairWISTXYAngle1);
            KeyValuePair<string, string> pairWISTXYAngle2 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(右侧板)", "ANG2_TXY");
            m_listAngleInfo.Add(pairWISTXYAngle2);

            //窗-非常规断面-梯形飘窗(双侧板) ANG1_TXS//窗-非常规断面-梯形飘窗(双侧板) ANG2_TXS
            KeyValuePair<string, string> pairWISTXSAngle1 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(双侧板)", "ANG1_TXS");
            m_listAngleInfo.Add(pairWISTXSAngle1);
            KeyValuePair<string, string> pairWISTXSAngle2 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(双侧板)", "ANG2_TXS");
            m_listAngleInfo.Add(pairWISTXSAngle2);

            //窗-非常规断面-梯形飘窗(不对称)) ANG1_TXN//窗-非常规断面-梯形飘窗(不对称)) ANG2_TXN
            KeyValuePair<string, string> pairWISTXNAngle1 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(不对称))", "ANG1_TXN");
            m_listAngleInfo.Add(pairWISTXNAngle1);
            KeyValuePair<string, string> pairWISTXNAngle2 = new KeyValuePair<string, string>("窗-非常规断面-梯形飘窗(不对称))", "ANG2_TXN");
            m_listAngleInfo.Add(pairWISTXNAngle2);

            // 窗-非常规断面-转角矩形飘窗 转角
            KeyValuePair<string, string> pairWISTrapAngle = new KeyValuePair<string, string>("窗-非常规断面-转角矩形飘窗", "转角");
            m_listAngleInfo.Add(pairWISTrapAngle);
        }
        // 获取参数val
        private bool GetParamVal(string strFamilyName, string strKey, string strVal, ref double dbVal)
        {
            // A value that contains ° is always read as an angle, whatever the family or key: the
            // text before the first ° is parsed and converted to radians, so "90°" gives π/2 ≈
            // 1.5708.
            if(strVal.IndexOf("°") >= 0)
            {
                string strDBVal = strVal.Substring(0, strVal.IndexOf("°"));

                dbVal = Convert.ToDouble(strDBVal) / 180.0 * Math.PI;
                return true;
            }

            // Without a degree sign, a number is still read as degrees when the family and key
            // pair is in m_listAngleInfo. For 窗-非常规断面-扇形立面 with key A, "45" gives π/4 ≈ 0.7854.
            foreach (KeyValuePair<string, string> angleParam in m_listAngleInfo)
            {
                if(strFamilyName == angleParam.Key && strKey == angleParam.Value)
                {
                    dbVal = Convert.ToDouble(strVal) / 180.0 * Math.PI;
                    return true;
                }
            }

            double a = Convert.ToDouble(strVal) * 0.0032808398950131;

            dbVal = a;

            // Results below 1e-7, including zero and negative lengths, are replaced by the value
            // that "1" would give, so "0" and "-5" both yield 0.0032808398950131. Every path that
            // does not throw returns true.
            if (a < (1e-7))
            {
                dbVal = 0.0032808398950131;
            }
            return true;
        }

       
        /// <summary>
        /// Project elements keyed by family name, filled through AddLoadedSymbol and emptied as a
        /// whole by ClearLoadedSymbol.
        /// </summary>
        private readonly Dictionary<string, Element> m_MapFamilySymbol = new Dictionary<string, Element>();
        private readonly List<string> m_listTempData = new List<string>();
        /// <summary>
        /// A list of pairs lets one family name appear with several angle keys, which a dictionary
        /// keyed by family name could not hold.
        /// </summary>
        private readonly List<KeyValuePair<string, string>> m_listAngleInfo = new List<KeyValuePair<string, string>>();
        /// <summary>
        /// The shared instance: GetInstance creates it, and ReleaseInstance disposes it and sets it
        /// back to null.
        /// </summary>
        private static CFamilyMgr m_pFamilyMgr = null;

        #region IDisposable 成员

        private void ReleaseData()
        {
            ClearLoadedSymbol();
        }

        /// <summary>
        /// This also empties the angle table, so an instance used after Dispose treats every value
        /// without ° as a length in GetParamVal.
        /// </summary>
        private void ClearLoadedSymbol()
        {
            m_MapFamilySymbol.Clear();
            m_listAngleInfo.Clear();
        }

        /// <summary>
        /// Both branches end in ClearLoadedSymbol, so the symbol cache and the angle table are
        /// emptied whatever the value of disposing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ReleaseData();
            }
            else
            {
                ClearLoadedSymbol();
            }
        }

        /// <summary>
        /// ReleaseInstance calls this method. Afterwards the instance's maps are empty, but its
        /// methods can still be called.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
