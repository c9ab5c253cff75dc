using System;
using System.Linq;
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.UtilityTool
{
    public partial class CRevitDataMgr
    {
        /// <summary>
        /// Component type → material name. No type has its own material here, so every type takes 默认
        /// (GetMaterialId), which is the one material to provide.
        /// </summary>
        private void InitMaterialMap()
        {
            m_mapMaterialName.Clear();
            m_mapMaterialID.Clear();
            m_listMatViewModel.Clear();
            stMaterialViewModel pDefault = new stMaterialViewModel();
            pDefault.m_strName = "默认";
            m_listMatViewModel.Add(pDefault);
        }

        /// <summary>
        /// Creates each listed material the document does not have yet, in one transaction.
        /// </summary>
        private void AddMaterials()
        {
            Document pDocument = GetDBDocument();
            if (null == pDocument)
            {
                return;
            }
            using (Transaction pTransaction = new Transaction(pDocument, "Add materials"))
            {
                pTransaction.Start();
                foreach (stMaterialViewModel pMat in m_listMatViewModel)
                {
                    if (null == FindElement(pDocument, typeof(Material), pMat.m_strName))
                    {
                        Material.Create(pDocument, pMat.m_strName);
                    }
                }
                pTransaction.Commit();
            }
        }

        /// <summary>
        /// The first element of that class with that name; with an empty name, the first of that class.
        /// </summary>
        public Element FindElement(Document pDocument, Type pType, string strName)
        {
            using (FilteredElementCollector pCollector = new FilteredElementCollector(pDocument))
            {
                return pCollector.OfClass(pType).ToElements().FirstOrDefault(e => "" == strName || e.Name == strName);
            }
        }
    }
}
