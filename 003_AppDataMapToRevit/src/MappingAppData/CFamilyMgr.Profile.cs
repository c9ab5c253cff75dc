using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using AppDataMapToRevit.UtilityTool;

namespace AppDataMapToRevit.MappingAppData
{
    partial class CFamilyMgr
    {
        // 设置当前构件（建族时取其断面）
        public unsafe void SetCurComponent(CMappingComponentData pComponentData, LBIM.Product.CLBIMComponentElement* pComponent, LBIM.Product.CLBIMTemplateComponent* pTemplateComponent)
        {
            m_pComponentData = pComponentData;
            m_pcurComponent = pComponent;
            m_pcurTemplateComponent = pTemplateComponent;
        }

        /// <summary>
        /// The current component's section: its polylines from nIndex on, one curve array each (mm → ft), in the
        /// component's frame (GetComponentFrame of its handler), moved by pTransform when one is given.
        /// </summary>
        unsafe private void GetProfileData(ref CurveArrArray pProfile, int nIndex = 0, BodyType eBodyType = default(BodyType), Transform pTransform = null)
        {
            pProfile = new CurveArrArray();
            if (null == m_pcurComponent)
            {
                return;
            }
            List<List<double[]>> listPolylines = m_pcurComponent->Data.Polylines;
            Transform pToFrame = m_pComponentData.GetComponentFrame().Inverse;
            for (int i = nIndex; i < listPolylines.Count; i++)
            {
                CurveArray pCurves = new CurveArray();
                foreach (Curve pWorldCurve in CMappingComponentData.PolylineToCurves(listPolylines[i], m_pComponentData.GetBaseElevation()))
                {
                    Curve pCurve = pWorldCurve.CreateTransformed(pToFrame);
                    pCurves.Append(null == pTransform ? pCurve : pCurve.CreateTransformed(pTransform));
                }
                pProfile.Append(pCurves);
            }
        }

        /// <summary>
        /// Deletes the families of that name in that category from the project, in one transaction.
        /// </summary>
        private void DelFamily(string strFamilyName, BuiltInCategory rvtCategory)
        {
            Document pDocument = CRevitDataMgr.GetInstance().GetDBDocument();
            List<ElementId> listIds = new FilteredElementCollector(pDocument).OfClass(typeof(Family)).ToElements()
                .Cast<Family>()
                .Where(f => f.Name == strFamilyName && null != f.FamilyCategory && f.FamilyCategory.Id.IntegerValue == (int)rvtCategory)
                .Select(f => f.Id).ToList();
            if (0 == listIds.Count)
            {
                return;
            }
            using (Transaction pTransaction = new Transaction(pDocument, "delete family"))
            {
                pTransaction.Start();
                pDocument.Delete(listIds);
                pTransaction.Commit();
            }
        }

        /// <summary>
        /// 族的材质参数设为类型参数（实例上不可修改）: adds 材质 as a type parameter when the family has none.
        /// </summary>
        private void AddFamilyParam(Document pFamilyDoc)
        {
            if (null == pFamilyDoc || null != pFamilyDoc.FamilyManager.get_Parameter("材质"))
            {
                return;
            }
            using (Transaction pTransaction = new Transaction(pFamilyDoc, "Add family param"))
            {
                pTransaction.Start();
                pFamilyDoc.FamilyManager.AddParameter("材质", BuiltInParameterGroup.PG_MATERIALS, ParameterType.Material, false);
                pTransaction.Commit();
            }
        }
    }
}
