/*
 * Links the active Revit document to a bill-of-quantities library through one shared instance.
 * Initialize checks that the active document is saved and opens the database through InitLbwtDB.
 * It then loads the internal bill library from a file in the folder above the assembly's folder,
 * resets the extension numbering, records which project and path are open, and builds category and
 * element-type data. Element-type UniqueIds map to assigned bill items, and
 * GetElementBillQuantities evaluates each item's formula against the element's and its type's
 * geometry parameters to produce labelled key/value pairs. SaveBillInfo writes the assignments and
 * external bill items back through BillReadWriteDatabase. Initialize must succeed before any
 * element query, because those queries read the document, project id and assignment map it sets.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace RVTMappingPDS
{
    public partial class CRevitSetBillMgr : IDisposable
    {
        /// <summary>
        /// Stored by InitRvtData before any check, so it is set even when initialisation fails.
        /// </summary>
        private UIApplication m_pRVTUIApp;
        /// <summary>
        /// Active document taken from the UI application; GetElement, GetProjectName and
        /// CheckedActDocChanged all dereference it.
        /// </summary>
        private Document m_pRVTActDoc;
        /// <summary>
        /// Starts true and is set by CheckedActDocChanged; it is false only when the stored project
        /// id and path both match the active document.
        /// </summary>
        private bool m_bDocChanged;
        private string m_strTempDBPath;
        private string m_strRVTPathName;
        private string m_strBillRecoredPathName;
        /// <summary>
        /// UniqueId of the project-information element last seen by CheckedActDocChanged;
        /// GetElementBillQuantities returns null for elements whose document has a different id.
        /// </summary>
        private string m_strProjectGuid;
        /// <summary>
        /// Element-type id set by SetCurSelectedElementTypeGuid and written with the project info
        /// by SaveBillInfo.
        /// </summary>
        private string m_strElementTypeGuid;
        private IList<BuiltInCategory> m_listFamilyCategory;
        private CLoadBillLibInfo m_pLoadBillLibInfo;
        private Dictionary<string, string> m_mapUnitToRVTDimension;
        /// <summary>
        /// Element-type UniqueId to its bill assignments; each value holds a map from bill code to
        /// the list of custom bill items assigned under that code.
        /// </summary>
        private Dictionary<string, SElementTypeBillData> m_mapElementTypeGuidToBill;
        /// <summary>
        /// Category to element-type data, returned as the live dictionary by GetRvtInstance.
        /// </summary>
        private Dictionary<string, Dictionary<string, SRVTFamilyData>> m_mapCateToEleTypeData;
        /// <summary>
        /// Cache of geometry parameters keyed by the UniqueId of whatever element or type was
        /// passed to GetGeometryParams; nothing shown here removes entries.
        /// </summary>
        private Dictionary<string, List<Parameter>> m_mapEleTypeGuidToParamers;
        /// <summary>
        /// Parameter name to value for the element being evaluated; it is cleared at the start of
        /// each GetGeoParamerNameToValue call.
        /// </summary>
        private Dictionary<string, string> m_mapCurElementParamNameToValue;
        /// <summary>
        /// Sorted copy of the current name/value map; this is what formulas are evaluated against.
        /// </summary>
        private List<KeyValuePair<string, string>> m_listElementParamNameToValue;
        /// <summary>
        /// Internal bill code to bill data, fetched once from the loaded library and null while no
        /// library is loaded.
        /// </summary>
        private Dictionary<string, SRvtBillData> m_mapInCodeToBillData;
        private Dictionary<string, SRvtBillData> m_mapExCodeToBillData;
        /// <summary>
        /// For each internal bill code, the distinct name/trait/unit combinations seen so far with
        /// their extension numbers; Initialize empties it.
        /// </summary>
        private Dictionary<string, List<SMergedBillQuantity>> m_mapCodeToPDSBill;
        private Dictionary<string, List<SMergedBillQuantity>> m_dicMergedBillQuantities;
        private bool m_bHasCalculated;
        private BillReadWriteDatabase m_pRWBillDB;
        private BillQuanCalculator m_pBillQuanCal;
        /// <summary>
        /// The single shared instance handed out by GetInstancePtr.
        /// </summary>
        static CRevitSetBillMgr m_pRVTDSetBillMgr = null;

        /// <summary>
        /// Creates the instance on the first call; later calls return the same object until
        /// ReleaseInstance clears it.
        /// </summary>
        public static CRevitSetBillMgr GetInstancePtr()
        {
            if (null == m_pRVTDSetBillMgr)
            {
                m_pRVTDSetBillMgr = new CRevitSetBillMgr();
            }

            return m_pRVTDSetBillMgr;
        }

        /// <summary>
        /// Disposes and drops the instance, so the next GetInstancePtr builds a fresh one with
        /// empty caches.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pRVTDSetBillMgr)
            {
                (m_pRVTDSetBillMgr as IDisposable)?.Dispose();
                m_pRVTDSetBillMgr = null;
            }
        }

        /// <summary>
        /// Private, so instances come only from GetInstancePtr; the database and calculator helpers
        /// are created once here and kept for the instance's lifetime.
        /// </summary>
        private CRevitSetBillMgr()
        {
            this.m_bDocChanged = true;
            this.m_strTempDBPath = null;
            this.m_strRVTPathName = null;
            this.m_strBillRecoredPathName = null;
            this.m_strProjectGuid = null;
            this.m_strElementTypeGuid = null;
            this.m_pLoadBillLibInfo = null;
            this.m_mapElementTypeGuidToBill = null;
            this.m_mapCateToEleTypeData = null;
            this.m_mapCurElementParamNameToValue = null;
            this.m_listElementParamNameToValue = null;
            this.m_mapInCodeToBillData = null;
            this.m_mapExCodeToBillData = null;
            this.m_mapCodeToPDSBill = null;
            this.m_dicMergedBillQuantities = null;
            this.m_bHasCalculated = false;
            this.m_pRWBillDB = new BillReadWriteDatabase();
            this.m_pBillQuanCal = new BillQuanCalculator();
        }

        /// <summary>
        /// Returns false only when InitRvtData or InitLbwtDB fails; after that it always returns
        /// true, even if the library file is not found or is invalid.
        /// </summary>
        public bool Initialize(UIApplication pRvtUIApp, bool bAsynchronous)
        {
            String strFilePath;
            bool bRslt = false;
            bRslt = this.InitRvtData(pRvtUIApp);
            if (false == bRslt)
            {
                return false;
            }

            bRslt = this.InitLbwtDB();
            if (false == bRslt)
            {
                return false;
            }

            strFilePath = Assembly.GetExecutingAssembly().Location;
            // The library file is resolved relative to the folder above the assembly's folder. If
            // the path has no directory separator, the library is not loaded at all and
            // initialisation still returns true.
            int nPos = strFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            if (nPos != -1)
            {
                // Cuts off the file name: for a location such as C:\a\b\x.dll, nPos is the last
                // backslash and the result is C:\a\b, which Combine turns into C:\a\b\..\ followed
                // by the library file name.
                strFilePath = strFilePath.Remove(nPos, strFilePath.Length - nPos);
                strFilePath = System.IO.Path.Combine(strFilePath, "..", "全国2013建设工程工程量计算规范.qdk");
                // Must run before LoadInternalBillData, which does nothing until a library object
                // has been set.
                CRevitSetBillMgr.GetInstancePtr().LoadInternalBillLib(strFilePath, false);
                // With bAsynchronous true, the item data is loaded on a new thread and Initialize
                // returns without waiting for it.
                if (true == bAsynchronous)
                {
                    (new Thread(this.LoadInternalBillData)).Start();
                }
                else
                {
                    this.LoadInternalBillData();
                }
            }

            // Emptied on every initialisation, so extension numbers for internal codes restart
            // from 1.
            if (null == this.m_mapCodeToPDSBill)
            {
                this.m_mapCodeToPDSBill = new Dictionary<string, List<SMergedBillQuantity>>();
            }

            this.m_mapCodeToPDSBill.Clear();
            this.m_pBillQuanCal.InitData();
            // Runs after InitRvtData has set the active document, which it reads; it stores the
            // project id that element queries later compare against.
            this.CheckedActDocChanged();
            this.LoadRvtCategoryBillData();
            return true;
        }

        /// <summary>
        /// Public with no arguments so it can also serve as the thread entry point; it calls
        /// InitBillData only when a library object exists and reports itself valid.
        /// </summary>
        public void LoadInternalBillData()
        {
            CLoadBillLibInfo pLoadBillLibInfo = this.m_pLoadBillLibInfo;
            if (null != pLoadBillLibInfo)
            {
                if (false != pLoadBillLibInfo.IsLibValid())
                {
                    this.m_pLoadBillLibInfo.InitBillData();
                }
            }
        }

        /// <summary>
        /// Returns false when no assignments exist or the connection fails; otherwise it saves
        /// project info, assignments and external items, disconnects, and returns true whatever the
        /// three save calls report.
        /// </summary>
        public bool SaveBillInfo()
        {
            bool bRslt = false;
            if (null == this.m_mapElementTypeGuidToBill)
            {
                return false;
            }

            bRslt = this.m_pRWBillDB.ConnectDB(this.m_strBillRecoredPathName);
            if (false == bRslt)
            {
                return false;
            }

            bRslt = this.m_pRWBillDB.SaveProjectInfo(this.m_strProjectGuid, this.m_strElementTypeGuid);
            bRslt = this.m_pRWBillDB.SaveBillSetsInfo(this.m_mapElementTypeGuidToBill);
            bRslt = this.m_pRWBillDB.SaveExternalBillInfo(this.m_mapExCodeToBillData);
            this.m_pRWBillDB.DisconnectDB();
            return true;
        }

        /// <summary>
        /// Fetches the map from the library only while the cached map is null; once set, it is
        /// returned as is on later calls. It stays null when no library is loaded.
        /// </summary>
        public Dictionary<string, SRvtBillData> GetInternalBillData()
        {
            if (null == this.m_mapInCodeToBillData)
            {
                CLoadBillLibInfo pLoadBillLibInfo = this.m_pLoadBillLibInfo;
                if (null != pLoadBillLibInfo)
                {
                    this.m_mapInCodeToBillData = pLoadBillLibInfo.GetBillData();
                }
            }

            return this.m_mapInCodeToBillData;
        }

        /// <summary>
        /// Creates an empty map on first use, so callers never get null from this method.
        /// </summary>
        public Dictionary<string, SRvtBillData> GetExternalBillData()
        {
            if (null == this.m_mapExCodeToBillData)
            {
                this.m_mapExCodeToBillData = new Dictionary<string, SRvtBillData>();
            }

            return this.m_mapExCodeToBillData;
        }

        /// <summary>
        /// Returns null when no library is loaded or the loaded one is not valid.
        /// </summary>
        public CBillDirectory GetBillDirectory()
        {
            CLoadBillLibInfo pLoadBillLibInfo = this.m_pLoadBillLibInfo;
            if (null != pLoadBillLibInfo && false != pLoadBillLibInfo.IsLibValid())
            {
                return this.m_pLoadBillLibInfo.GetBillDirectory();
            }

            return null;
        }

        /// <summary>
        /// Expects an internal library to be loaded, because ContainsKey is called on the map
        /// GetInternalBillData returns. On a miss, sBillData is left unchanged.
        /// </summary>
        public bool GetBillDataByIndex(string strIndex, ref SRvtBillData sBillData)
        {
            this.GetInternalBillData();
            if (this.m_mapInCodeToBillData.ContainsKey(strIndex))
            {
                sBillData = this.m_mapInCodeToBillData[strIndex];
                return true;
            }

            return false;
        }

        /// <summary>
        /// The external map always exists after GetExternalBillData, so a false result means only
        /// that the code is missing; sBillData is untouched in that case.
        /// </summary>
        public bool GetExBillDataByIndex(string strIndex, ref SRvtBillData sBillData)
        {
            this.GetExternalBillData();
            if (this.m_mapExCodeToBillData.ContainsKey(strIndex))
            {
                sBillData = this.m_mapExCodeToBillData[strIndex];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the live dictionary, which may be null before category data is built.
        /// </summary>
        public Dictionary<string, Dictionary<string, SRVTFamilyData>> GetRvtInstance()
        {
            return this.m_mapCateToEleTypeData;
        }

        /// <summary>
        /// Live dictionary, not a copy; changes made by callers are what SaveBillInfo writes.
        /// </summary>
        public Dictionary<string, SElementTypeBillData> GetElementTypeBillData()
        {
            return this.m_mapElementTypeGuidToBill;
        }

        public bool CheckFormulaValid(string strFormula)
        {
            bool bValid = this.m_pBillQuanCal.CheckFormulaValid(strFormula);
            return bValid;
        }

        /// <summary>
        /// Returns null if there is no active document, if the element's project id differs from
        /// the stored one, if no assignments exist, or if the element has no type or its type has
        /// no bill. Otherwise it returns key/value pairs numbered 1, 2, 3 and so on across all
        /// codes. For example, two items under one code and one under another produce suffixes 1, 2
        /// and 3.
        /// </summary>
        public List<KeyValuePair<string, string>> GetElementBillQuantities(Element element)
        {
            int nIndex = 1;
            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            if (null == this.m_pRVTActDoc)
            {
                return null;
            }

            ProjectInfo projectInfo = element.Document.ProjectInformation;
            if (null == projectInfo)
            {
                return null;
            }

            // Compared with the id stored by CheckedActDocChanged, so elements from any other open
            // document are rejected.
            string strProjectGuid = (projectInfo as Element).UniqueId;
            if (strProjectGuid != this.m_strProjectGuid)
            {
                return null;
            }

            if (null == this.m_mapElementTypeGuidToBill)
            {
                return null;
            }

            ElementType elementType = this.GetElementType(element);
            if (null == elementType)
            {
                return null;
            }

            string strElementTypeGuid = elementType.UniqueId;
            if (false == this.m_mapElementTypeGuidToBill.ContainsKey(strElementTypeGuid))
            {
                return null;
            }

            Dictionary<string, List<SCustomBillData>> mapCodeToBillData = this.m_mapElementTypeGuidToBill[strElementTypeGuid].mapElementTypeGuidToBillData;

            // Must run before the loop: it rebuilds the sorted name/value list that every formula
            // below is evaluated against.
            this.GetGeoParamerNameToValue(element);
            this.GetInternalBillData();
            nIndex = 1;
            foreach (KeyValuePair<string, List<SCustomBillData>> pair in mapCodeToBillData)
            {
                string strIndex = pair.Key;
                // Resolved once per code. Internal codes take the five-field layout below;
                // external and unknown codes take the four-field layout.
                EBillType eBillType = this.GetBillTypeByIndex(strIndex);
                foreach (SCustomBillData billData in pair.Value)
                {
                    string strNewIndex = nIndex.ToString();
                    string strQuantity = this.m_pBillQuanCal.CalculateBillQuantity(billData.strFormula, this.m_listElementParamNameToValue);
                    if (EBillType.PDSBILL_ANALYZA == eBillType)
                    {
                        // Extension numbers come from m_mapCodeToPDSBill, which lasts across
                        // calls, so items with the same name, trait and unit get the same expanded
                        // code on every element. Code ABC with extension 2 becomes ABC002.
                        int nExpanCode = this.GetPdsBillExtandCode(strIndex, billData);
                        string strExpanIndex = strIndex + nExpanCode.ToString("D3");
                        pairs.Add(new KeyValuePair<string, string>("项目编码" + strNewIndex, strExpanIndex));
                        pairs.Add(new KeyValuePair<string, string>("项目名称" + strNewIndex, billData.strName));
                        pairs.Add(new KeyValuePair<string, string>("项目特征描述" + strNewIndex, billData.strTrait));
                        pairs.Add(new KeyValuePair<string, string>("单位" + strNewIndex, billData.strUnit));
                        pairs.Add(new KeyValuePair<string, string>("工程量" + strNewIndex, strQuantity));
                    }
                    else
                    {
                        pairs.Add(new KeyValuePair<string, string>("子目号" + strNewIndex, strIndex));
                        pairs.Add(new KeyValuePair<string, string>("子目名称" + strNewIndex, billData.strName));
                        pairs.Add(new KeyValuePair<string, string>("单位" + strNewIndex, billData.strUnit));
                        pairs.Add(new KeyValuePair<string, string>("数量" + strNewIndex, strQuantity));
                    }

                    nIndex = nIndex + 1;
                }
            }

            return pairs;
        }

        /// <summary>
        /// Returns null for a null or invalid id; it relies on the active document having been set
        /// by InitRvtData, which the assert checks only in debug builds.
        /// </summary>
        public Element GetElement(ElementId id)
        {
            if (null != id && ElementId.InvalidElementId != id)
            {
                Debug.Assert(null != this.m_pRVTActDoc);
                return this.m_pRVTActDoc.GetElement(id);
            }

            return null;
        }

        /// <summary>
        /// The table is built on the first call. Length, area and volume units map to their
        /// dimension labels, count-type units to "1", and weight units to an empty string. A unit
        /// not in the table also yields "1", so "m2" gives the area label while an unlisted unit
        /// gives "1".
        /// </summary>
        public string GetRvtDimension(string strUnit)
        {
            if (null == this.m_mapUnitToRVTDimension)
            {
                this.m_mapUnitToRVTDimension = new Dictionary<string, string>();
                this.m_mapUnitToRVTDimension.Add("m", "长度");
                this.m_mapUnitToRVTDimension.Add("米", "长度");
                this.m_mapUnitToRVTDimension.Add("延米", "长度");
                this.m_mapUnitToRVTDimension.Add("延长米", "长度");
                this.m_mapUnitToRVTDimension.Add("公里", "长度");
                this.m_mapUnitToRVTDimension.Add("m2", "面积");
                this.m_mapUnitToRVTDimension.Add("平方", "面积");
                this.m_mapUnitToRVTDimension.Add("平米", "面积");
                this.m_mapUnitToRVTDimension.Add("平方米", "面积");
                this.m_mapUnitToRVTDimension.Add("m3", "体积");
                this.m_mapUnitToRVTDimension.Add("立方", "体积");
                this.m_mapUnitToRVTDimension.Add("立方米", "体积");
                this.m_mapUnitToRVTDimension.Add("组", "1");
                this.m_mapUnitToRVTDimension.Add("宗", "1");
                this.m_mapUnitToRVTDimension.Add("套", "1");
                this.m_mapUnitToRVTDimension.Add("台", "1");
                this.m_mapUnitToRVTDimension.Add("辆", "1");
                this.m_mapUnitToRVTDimension.Add("块", "1");
                this.m_mapUnitToRVTDimension.Add("付", "1");
                this.m_mapUnitToRVTDimension.Add("处", "1");
                this.m_mapUnitToRVTDimension.Add("部", "1");
                this.m_mapUnitToRVTDimension.Add("工日", "1");
                this.m_mapUnitToRVTDimension.Add("个", "1");
                this.m_mapUnitToRVTDimension.Add("台班", "1");
                this.m_mapUnitToRVTDimension.Add("座", "1");
                this.m_mapUnitToRVTDimension.Add("樘", "1");
                this.m_mapUnitToRVTDimension.Add("件", "1");
                this.m_mapUnitToRVTDimension.Add("根", "1");
                this.m_mapUnitToRVTDimension.Add("系统", "1");
                this.m_mapUnitToRVTDimension.Add("株", "1");
                this.m_mapUnitToRVTDimension.Add("丛", "1");
                this.m_mapUnitToRVTDimension.Add("缸", "1");
                this.m_mapUnitToRVTDimension.Add("只", "1");
                this.m_mapUnitToRVTDimension.Add("对", "1");
                this.m_mapUnitToRVTDimension.Add("份", "1");
                this.m_mapUnitToRVTDimension.Add("攒", "1");
                this.m_mapUnitToRVTDimension.Add("榀", "1");
                this.m_mapUnitToRVTDimension.Add("张", "1");
                this.m_mapUnitToRVTDimension.Add("组件", "1");
                this.m_mapUnitToRVTDimension.Add("次", "1");
                this.m_mapUnitToRVTDimension.Add("副", "1");
                this.m_mapUnitToRVTDimension.Add("片", "1");
                this.m_mapUnitToRVTDimension.Add("架", "1");
                this.m_mapUnitToRVTDimension.Add("盘", "1");
                this.m_mapUnitToRVTDimension.Add("t", "");
                this.m_mapUnitToRVTDimension.Add("kg", "");
                this.m_mapUnitToRVTDimension.Add("吨", "");
                this.m_mapUnitToRVTDimension.Add("千克", "");
                this.m_mapUnitToRVTDimension.Add("公斤", "");
            }

            bool bHasDimension = this.m_mapUnitToRVTDimension.ContainsKey(strUnit);
            if (false != bHasDimension)
            {
                // String.Copy returns a new string instance, so callers never hold the table's own
                // string objects.
                return String.Copy(this.m_mapUnitToRVTDimension[strUnit]);
            }

            return String.Copy("1");
        }

        /// <summary>
        /// Keeps only parameters in the geometry group whose double value is above zero, and caches
        /// the list under the argument's UniqueId. A later call for the same element returns the
        /// cached list without filtering again.
        /// </summary>
        public List<Parameter> GetGeometryParams(Element element)
        {
            if (null == element)
            {
                return null;
            }

            if (null == this.m_mapEleTypeGuidToParamers)
            {
                this.m_mapEleTypeGuidToParamers = new Dictionary<string, List<Parameter>>();
            }

            // For an ElementType argument this is the type's UniqueId, which is the key
            // GetGeoParamerNameToValue checks before computing type parameters.
            string strEleTypeGuid = element.UniqueId;
            if (false != this.m_mapEleTypeGuidToParamers.ContainsKey(strEleTypeGuid))
            {
                return this.m_mapEleTypeGuidToParamers[strEleTypeGuid];
            }

            ParameterSet parameters = element.Parameters;
            List<Parameter> geoParams = new List<Parameter>();
            foreach (Parameter param in parameters)
            {
                if (BuiltInParameterGroup.PG_GEOMETRY == param.Definition.ParameterGroup && param.AsDouble() > 0.0)
                {
                    geoParams.Add(param);
                }
            }

            this.m_mapEleTypeGuidToParamers.Add(strEleTypeGuid, geoParams);
            return geoParams;
        }

        /// <summary>
        /// Stored only in memory until SaveBillInfo writes it with the project info.
        /// </summary>
        public void SetCurSelectedElementTypeGuid(string strGuid)
        {
            this.m_strElementTypeGuid = strGuid;
        }

        public string GetCurSelectedElementTypeGuid()
        {
            return this.m_strElementTypeGuid;
        }

        /// <summary>
        /// Takes the file name between the last directory separator and the last dot. It assumes a
        /// saved path that contains both.
        /// </summary>
        public string GetProjectName()
        {
            string strFilePath = this.m_pRVTActDoc.PathName;
            int nBegin = strFilePath.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            int nEnd = strFilePath.LastIndexOf('.');
            // Example: for C:\p\house.rvt, nBegin is the last backslash, nEnd is the dot, and the
            // substring is house.
            string strProjectName = strFilePath.Substring(nBegin + 1, nEnd - nBegin - 1);
            return strProjectName;
        }

        /// <summary>
        /// The internal map is checked first, so a code found in both maps counts as internal. Like
        /// GetBillDataByIndex, it expects the internal map to be non-null.
        /// </summary>
        public EBillType GetBillTypeByIndex(string strIndex)
        {
            bool bHasValue = false;
            this.GetInternalBillData();
            this.GetExternalBillData();
            bHasValue = this.m_mapInCodeToBillData.ContainsKey(strIndex);
            if (false != bHasValue)
            {
                return EBillType.PDSBILL_ANALYZA;
            }

            bHasValue = this.m_mapExCodeToBillData.ContainsKey(strIndex);
            if (false == bHasValue)
            {
                return EBillType.PDSBILL_UNKNOWN;
            }

            return EBillType.PDSBILL_EXTERNAL;
        }

        /// <summary>
        /// Counts bill codes rather than items: a type with one code holding three items adds 1 to
        /// the total.
        /// </summary>
        public int GetSetBillDataCount()
        {
            int nTotal = 0;
            Dictionary<string, SElementTypeBillData> mapElementTypeGuidToBill = this.m_mapElementTypeGuidToBill;
            if (null != mapElementTypeGuidToBill)
            {
                foreach (KeyValuePair<string, SElementTypeBillData> billData in mapElementTypeGuidToBill)
                {
                    nTotal = nTotal + billData.Value.mapElementTypeGuidToBillData.Count;
                }
            }

            return nTotal;
        }

        /// <summary>
        /// The active document must already be saved, because later steps take names and paths from
        /// PathName; an unsaved document shows a prompt and returns false.
        /// </summary>
        private bool InitRvtData(UIApplication pRvtUIApp)
        {
            this.m_pRVTUIApp = pRvtUIApp;
            if (null == pRvtUIApp)
            {
                return false;
            }

            UIDocument pRVTActUIDoc = pRvtUIApp.ActiveUIDocument;
            if (null == pRVTActUIDoc)
            {
                return false;
            }

            this.m_pRVTActDoc = pRVTActUIDoc.Document;
            if (null == this.m_pRVTActDoc)
            {
                return false;
            }

            if (string.IsNullOrEmpty(this.m_pRVTActDoc.PathName))
            {
                using (TaskDialog dlgIfout = new TaskDialog("提示"))
                {
                    TaskDialog.Show("Revit", "请保存当前工程后执行操作！");
                }

                return false;
            }

            if (null == pRvtUIApp.Application)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The category list is built once per instance. AddRvtInstanceCatagory and
        /// AddElementTypeGuidToBill run on every call, in that order.
        /// </summary>
        private void LoadRvtCategoryBillData()
        {
            if (null == this.m_listFamilyCategory)
            {
                List<BuiltInCategory> listFamilyCategory = new List<BuiltInCategory>();
                this.m_listFamilyCategory = listFamilyCategory;
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001350));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2003400));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001180));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001160));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008099));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001260));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000180));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000011));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000038));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008079));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000080));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001100));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000035));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000181));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000151));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000170));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000171));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000340));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008077));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008083));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001140));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000100));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000126));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000946));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001360));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000032));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001392));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000120));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000934));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000920));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000919));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000921));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001000));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008085));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008087));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001120));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001370));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001060));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001040));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008130));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008126));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008075));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000014));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008049));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008044));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008055));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008122));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008132));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008128));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001354));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001300));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001330));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2001320));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2009009));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2009030));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2009000));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2009016));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2009017));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008050));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008020));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008081));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2000023));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008000));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008124));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008010));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008016));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008123));
                this.m_listFamilyCategory.Add((BuiltInCategory)(-2008013));
            }

            this.AddRvtInstanceCatagory();
            this.AddElementTypeGuidToBill();
        }

        /// <summary>
        /// Gives each distinct name/trait/unit combination under a code a number from 1 upward, in
        /// the order first seen. Example: the first item under code C gets 1; a repeat of the same
        /// three fields gets 1 again; an item with a different trait gets Count + 1 = 2. Entries
        /// are only appended, so numbers stay dense and unique per code, and at most one entry can
        /// match.
        /// </summary>
        private int GetPdsBillExtandCode(string strCode, SCustomBillData cusBillData)
        {
            int nExpandCode = 1;
            if (null == this.m_mapCodeToPDSBill)
            {
                this.m_mapCodeToPDSBill = new Dictionary<string, List<SMergedBillQuantity>>();
            }

            bool bHasValue = this.m_mapCodeToPDSBill.ContainsKey(strCode);
            if (false == bHasValue)
            {
                SMergedBillQuantity mergedBillData = new SMergedBillQuantity();
                mergedBillData.nExtendCode = 1;
                mergedBillData.strName = cusBillData.strName;
                mergedBillData.strTrait = cusBillData.strTrait;
                mergedBillData.strUnit = cusBillData.strUnit;
                List<SMergedBillQuantity> listMergedBill = new List<SMergedBillQuantity>();
                listMergedBill.Add(mergedBillData);
                this.m_mapCodeToPDSBill.Add(strCode, listMergedBill);
            }
            else
            {
                bool bHasMerged = false;
                foreach (SMergedBillQuantity mergedBillQuantity in this.m_mapCodeToPDSBill[strCode])
                {
                    if (cusBillData.strName == mergedBillQuantity.strName
                        && cusBillData.strTrait == mergedBillQuantity.strTrait
                        && cusBillData.strUnit == mergedBillQuantity.strUnit)
                    {
                        nExpandCode = mergedBillQuantity.nExtendCode;
                        bHasMerged = true;
                    }
                }

                if (false == bHasMerged)
                {
                    nExpandCode = this.m_mapCodeToPDSBill[strCode].Count + 1;
                    SMergedBillQuantity mergedBillData = new SMergedBillQuantity();
                    mergedBillData.nExtendCode = nExpandCode;
                    mergedBillData.strName = cusBillData.strName;
                    mergedBillData.strTrait = cusBillData.strTrait;
                    mergedBillData.strUnit = cusBillData.strUnit;
                    List<SMergedBillQuantity> listMergedBill = this.m_mapCodeToPDSBill[strCode];
                    listMergedBill.Add(mergedBillData);
                }
            }

            return nExpandCode;
        }

        /// <summary>
        /// Empties external bill items and each type's code map but keeps the type keys, so
        /// GetSetBillDataCount becomes 0 while GetElementTypeBillData still lists the types.
        /// </summary>
        private void ClearBillData()
        {
            Dictionary<string, SRvtBillData> dicRvtBillData = this.m_mapExCodeToBillData;
            if (null != dicRvtBillData)
            {
                dicRvtBillData.Clear();
            }

            Dictionary<string, SElementTypeBillData> mapElementTypeGuidToBill = this.m_mapElementTypeGuidToBill;
            if (null != mapElementTypeGuidToBill)
            {
                foreach (KeyValuePair<string, SElementTypeBillData> billData in mapElementTypeGuidToBill)
                {
                    billData.Value.mapElementTypeGuidToBillData.Clear();
                }
            }
        }

        /// <summary>
        /// The first call, with no stored id, always counts as a change and stores the id and path.
        /// A later call on the same project and path sets the flag false. A different path for the
        /// same project, such as a file saved under a new name, counts as a change again. With no
        /// project info the id is null, so every call counts as a change.
        /// </summary>
        private void CheckedActDocChanged()
        {
            string strProjectGuid = null;
            ProjectInfo projectInfo = null;
            string strRvtPathName = this.m_pRVTActDoc.PathName;
            projectInfo = this.m_pRVTActDoc.ProjectInformation;
            if (null != projectInfo)
            {
                strProjectGuid = (projectInfo as Element).UniqueId;
            }

            if (null != this.m_strProjectGuid
                && this.m_strProjectGuid == strProjectGuid
                && this.m_strRVTPathName == strRvtPathName)
            {
                this.m_bDocChanged = false;
            }
            else
            {
                this.m_strProjectGuid = strProjectGuid;
                this.m_strRVTPathName = strRvtPathName;
                this.m_bDocChanged = true;
            }
        }

        /// <summary>
        /// Returns null for a null element, an element whose type id resolves to nothing, a
        /// non-type element, or any exception raised while resolving.
        /// </summary>
        private ElementType GetElementType(Element element)
        {
            if (null == element)
            {
                return null;
            }

            try
            {
                ElementId elementId = element.GetTypeId();
                if (null == elementId)
                {
                    return null;
                }

                Element element1 = this.GetElement(elementId);
                if (null == element1)
                {
                    return null;
                }

                return element1 as ElementType;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns false, leaving the current name/value map empty, when the element has no
        /// geometry list, no type, or a type without a bill assignment. m_mapElementTypeGuidToBill
        /// must be non-null here, which GetElementBillQuantities checks before calling.
        /// </summary>
        private bool GetGeoParamerNameToValue(Element element)
        {
            if (null == this.m_mapCurElementParamNameToValue)
            {
                this.m_mapCurElementParamNameToValue = new Dictionary<string, string>();
            }

            this.m_mapCurElementParamNameToValue.Clear();
            if (null == this.m_mapEleTypeGuidToParamers)
            {
                this.m_mapEleTypeGuidToParamers = new Dictionary<string, List<Parameter>>();
            }

            List<Parameter> geoParamListOfEle = this.GetGeometryParams(element);
            if (null == geoParamListOfEle)
            {
                return false;
            }

            ElementType eleType = this.GetElementType(element);
            if (null == eleType)
            {
                return false;
            }

            string strEleTypeGuid = (eleType as Element).UniqueId;
            if (false == this.m_mapElementTypeGuidToBill.ContainsKey(strEleTypeGuid))
            {
                return false;
            }

            List<Parameter> geoParamListOfType = null;
            // Reuses cached type parameters when present; otherwise GetGeometryParams computes and
            // caches them under the type's UniqueId.
            if (this.m_mapEleTypeGuidToParamers.ContainsKey(strEleTypeGuid))
            {
                geoParamListOfType = this.m_mapEleTypeGuidToParamers[strEleTypeGuid];
            }
            else
            {
                ElementType elemType = this.GetElementType(element);
                geoParamListOfType = this.GetGeometryParams(elemType);
            }

            // The list is built from m_mapCurElementParamNameToValue after GetParamerValue runs,
            // first on the instance parameters and then on the type parameters, and is sorted with
            // Module1.ComparisonDim.
            this.GetParamerValue(geoParamListOfEle);
            this.GetParamerValue(geoParamListOfType);
            this.m_listElementParamNameToValue = new List<KeyValuePair<string, string>>(this.m_mapCurElementParamNameToValue);
            this.m_listElementParamNameToValue.Sort(new Comparison<KeyValuePair<string, string>>(Module1.ComparisonDim));
            return true;
        }

        /// <summary>
        /// Holds no cleanup; Dispose and ReleaseInstance reach it with disposing set to true.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Calls Dispose(true) and then suppresses finalization for this instance.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize((object) this);
        }
    }
}
