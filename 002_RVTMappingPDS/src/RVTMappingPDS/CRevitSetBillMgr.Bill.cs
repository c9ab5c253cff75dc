using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;

namespace RVTMappingPDS
{
    public partial class CRevitSetBillMgr
    {
        /// <summary>
        /// The bill store of the project is &lt;project path without extension&gt;.lbwt beside the saved
        /// project; an empty one is made at first use.
        /// </summary>
        private bool InitLbwtDB()
        {
            this.m_strBillRecoredPathName = Path.ChangeExtension(this.m_pRVTActDoc.PathName, ".lbwt");
            if (File.Exists(this.m_strBillRecoredPathName))
            {
                return true;
            }

            bool bRslt = this.m_pRWBillDB.ConnectDB(this.m_strBillRecoredPathName);
            if (bRslt)
            {
                this.m_pRWBillDB.DisconnectDB();
            }

            return bRslt;
        }

        /// <summary>
        /// Loads the bill library once; a second call with bUpdate false keeps the loaded one.
        /// </summary>
        public unsafe bool LoadInternalBillLib(string strLibPath, bool bUpdate)
        {
            if (null == this.m_pLoadBillLibInfo)
            {
                this.m_pLoadBillLibInfo = new CLoadBillLibInfo();
            }

            return this.m_pLoadBillLibInfo.InitializeLib(NativeLayouts.NativeLbimString.FromString(strLibPath, this.m_pLoadBillLibInfo), bUpdate);
        }

        /// <summary>
        /// Reads the project's bill store into the maps the forms already hold: the bills of each type,
        /// the external bills and the last selected type. False when the store cannot be opened.
        /// </summary>
        public bool loadLocalBillInfo()
        {
            if (null == this.m_mapElementTypeGuidToBill)
            {
                return false;
            }

            this.GetExternalBillData();
            this.ClearBillData();
            if (false == this.m_pRWBillDB.ConnectDB(this.m_strBillRecoredPathName))
            {
                return false;
            }

            string strProjectGuid = null;
            string strElementTypeGuid = null;
            if (this.m_pRWBillDB.LoadProjectInfo(ref strProjectGuid, ref strElementTypeGuid))
            {
                this.m_strElementTypeGuid = strElementTypeGuid;
            }

            this.m_pRWBillDB.LoadBillSetsInfo(this.m_mapElementTypeGuidToBill);
            this.m_pRWBillDB.LoadExternalBillInfo(this.m_mapExCodeToBillData);
            this.m_pRWBillDB.DisconnectDB();
            return true;
        }

        /// <summary>
        /// The placed instances of the bill categories, by category name → family name → type name.
        /// </summary>
        private void AddRvtInstanceCatagory()
        {
            this.m_mapCateToEleTypeData = new Dictionary<string, Dictionary<string, SRVTFamilyData>>();
            FilteredElementCollector collector = new FilteredElementCollector(this.m_pRVTActDoc);
            collector.WherePasses(new ElementMulticategoryFilter(this.m_listFamilyCategory)).WhereElementIsNotElementType();
            foreach (Element element in collector)
            {
                ElementType elementType = this.GetElementType(element);
                if (null == elementType || null == element.Category)
                {
                    continue;
                }

                Dictionary<string, SRVTFamilyData> mapFamily;
                if (!this.m_mapCateToEleTypeData.TryGetValue(element.Category.Name, out mapFamily))
                {
                    mapFamily = new Dictionary<string, SRVTFamilyData>();
                    this.m_mapCateToEleTypeData.Add(element.Category.Name, mapFamily);
                }

                string strFamilyName = elementType.FamilyName ?? "";
                SRVTFamilyData familyData;
                if (!mapFamily.TryGetValue(strFamilyName, out familyData))
                {
                    familyData = new SRVTFamilyData();
                    Family family = (elementType as FamilySymbol)?.Family;
                    if (null != family)
                    {
                        familyData.strUniqueId = family.UniqueId;
                        familyData.FamilyId = family.Id;
                    }
                    mapFamily.Add(strFamilyName, familyData);
                }

                SRvtElementTypeData typeData;
                if (!familyData.MapElementTypeData.TryGetValue(elementType.Name, out typeData))
                {
                    typeData = new SRvtElementTypeData();
                    typeData.strUniqueId = elementType.UniqueId;
                    typeData.ElementTypeId = elementType.Id;
                    familyData.MapElementTypeData.Add(elementType.Name, typeData);
                }

                typeData.listFamilyInstace.Add(element.Id);
            }
        }

        /// <summary>
        /// Every placed type gets an entry for its bills; entries already made are kept.
        /// </summary>
        private void AddElementTypeGuidToBill()
        {
            if (null == this.m_mapElementTypeGuidToBill)
            {
                this.m_mapElementTypeGuidToBill = new Dictionary<string, SElementTypeBillData>();
            }

            foreach (SRvtElementTypeData typeData in this.GetPlacedTypes())
            {
                if (!this.m_mapElementTypeGuidToBill.ContainsKey(typeData.strUniqueId))
                {
                    SElementTypeBillData typeBill = new SElementTypeBillData();
                    typeBill.ElementTypeId = typeData.ElementTypeId;
                    this.m_mapElementTypeGuidToBill.Add(typeData.strUniqueId, typeBill);
                }
            }
        }

        /// <summary>
        /// The placed types, walking the placed instances' map (category → family → type).
        /// </summary>
        private IEnumerable<SRvtElementTypeData> GetPlacedTypes()
        {
            return this.m_mapCateToEleTypeData.Values.SelectMany(mapFamily => mapFamily.Values).SelectMany(familyData => familyData.MapElementTypeData.Values);
        }

        /// <summary>
        /// Adds each parameter's value (Revit's internal units, as invariant text) under its name; a name
        /// already present keeps its value, so instance values win over the type's.
        /// </summary>
        private void GetParamerValue(List<Parameter> listParam)
        {
            if (null == listParam)
            {
                return;
            }

            foreach (Parameter param in listParam)
            {
                if (!this.m_mapCurElementParamNameToValue.ContainsKey(param.Definition.Name))
                {
                    this.m_mapCurElementParamNameToValue.Add(param.Definition.Name, param.AsDouble().ToString("R", CultureInfo.InvariantCulture));
                }
            }
        }
    }
}
