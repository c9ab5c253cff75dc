/*
 * Resolves the export floor ID for Revit elements and elevations through one lazily created shared
 * manager. Init stores the document and builds the level tables; SetExportOption stores the civil
 * and level flags and then rebuilds the export information and the structure-to-building ID map.
 * GetFloorID(Element) finds an element's level by name and maps its UniqueId through
 * m_StructToBuild. If that ID is not marked for export, it falls back to GetFloorID(double), which
 * picks the level at the same elevation, else the nearest one below, else the lowest. Dispose sets
 * every collection to null, so ReleaseInstance must run before GetInstance can hand out a usable
 * manager again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using DorneRa;


namespace RVTMappingPDS
{
    public partial class CFloorMgr : IDisposable
    {
        /// <summary>
        /// Created on first GetInstance call and reset to null by ReleaseInstance.
        /// </summary>
        private static CFloorMgr m_Instance = null;

        private Dictionary<string, Autodesk.Revit.DB.Level> m_dicExportNameFloors;           //楼层导出名称字典，map<exportFloorName, Floor>
        private Dictionary<string, Autodesk.Revit.DB.Level> m_dicAllNameFloors;              //模型中所有楼层，名称字典，map<floorName, Floor>
        private Dictionary<string, Autodesk.Revit.DB.Level> m_dicAllGuidFloors;
        private Autodesk.Revit.DB.Document m_pRVTActDoc;
        private Dictionary<string, string> m_StructToBuild;                                  //楼层导出guid字典，map<structLayerID, buildLayerID>
        private IList<stFloorExportFlag> m_listFloorExportFlag;
        /// <summary>
        /// Read by IsExport, keyed by floor ID; a missing key counts as not exported.
        /// </summary>
        private Dictionary<string, bool> m_dicIsExport;
        /// <summary>
        /// Keys are ascending, which the downward scan in GetFloorID(double) relies on to find the
        /// floor below an elevation.
        /// </summary>
        private SortedList<double, Autodesk.Revit.DB.Level> m_SortedFloor;    //根据楼层高程排序，  SortedList<ElevationMaxList, NameMaxList>
        private List<string> m_listFloorOrders;                             //楼层导出顺序
        private bool m_bCivil = false;
        /// <summary>
        /// When false, GetFloorID(Element) returns null, so GetHostFloorID can only climb the host
        /// chain to its end and return null.
        /// </summary>
        private bool m_bLevel = true;

        public CFloorMgr()
        {
            m_pRVTActDoc = null;

            m_bCivil = false;
            m_bLevel = true;
            m_dicAllNameFloors = new Dictionary<string, Level>();
            m_listFloorExportFlag = new List<stFloorExportFlag>();
            m_SortedFloor = new SortedList<double, Level>();
            m_dicExportNameFloors = new Dictionary<string, Level>();
            m_dicIsExport = new Dictionary<string, bool>();
            m_StructToBuild = new Dictionary<string, string>();
            m_dicAllGuidFloors = new Dictionary<string, Level>();
            m_listFloorOrders = new List<string>();
        }

        /// <summary>
        /// Each collection is set to null, not just emptied, so lookups such as GetFloorID throw
        /// afterwards; IsExport is the one method shown that guards against this.
        /// </summary>
        void ClearTempData()
        {
            if (null != m_dicAllNameFloors)
            {
                m_dicAllNameFloors.Clear();
                m_dicAllNameFloors = null;
            }

            if (null != m_listFloorExportFlag)
            {
                m_listFloorExportFlag.Clear();
                m_listFloorExportFlag = null;
            }

            if (null != m_dicExportNameFloors)
            {
                m_dicExportNameFloors.Clear();
                m_dicExportNameFloors = null;
            }

            if (null != m_StructToBuild)
            {
                m_StructToBuild.Clear();
                m_StructToBuild = null;
            }

            if (null != m_SortedFloor)
            {
                m_SortedFloor.Clear();
                m_SortedFloor = null;
            }

            if (null != m_dicIsExport)
            {
                m_dicIsExport.Clear();
                m_dicIsExport = null;
            }

            if (null != m_dicAllGuidFloors)
            {
                m_dicAllGuidFloors.Clear();
                m_dicAllGuidFloors = null;
            }

            if (null != m_listFloorOrders)
            {
                m_listFloorOrders.Clear();
                m_listFloorOrders = null;
            }

            m_pRVTActDoc = null;
        }

        /// <summary>
        /// A null document leaves all state unchanged. The document is stored first so the two init
        /// calls run against it.
        /// </summary>
        public void Init(Autodesk.Revit.DB.Document doc)
        {
            if (null != doc)
            {
                this.m_pRVTActDoc = doc;

                this.InitAllFloors();
                this.InitFloorInfoShow();
            }
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller change the manager's
        /// data.
        /// </summary>
        public IList<stFloorExportFlag> GetFloorExportFlag()
        {
            return this.m_listFloorExportFlag;
        }

        /// <summary>
        /// The flags are stored before both rebuild calls, and the tables are rebuilt on every
        /// call.
        /// </summary>
        public void SetExportOption(bool bCivil, bool bLevel)
        {
            this.m_bCivil = bCivil;
            this.m_bLevel = bLevel;

            this.InitFloorExportInfo();
            this.InitStructToBuild();
        }

        /// <summary>
        /// An empty table gives null. Example with levels at 0, 3 and 6: input 3.00005 matches 3
        /// within the tolerance. Input 4 finds no match, skips 6 because 4 − 6 is negative, and
        /// returns the level at 3. Input −1 falls through to the level at 0. Each result is
        /// replaced by its m_StructToBuild entry when one exists.
        /// </summary>
        public string GetFloorID(double dElevation)
        {
            if (0 == m_SortedFloor.Count)
            {
                return null;
            }

            string structFloorID = null;
            string pBuildLayerID = null;

            //查找高程相同的楼层

            foreach (KeyValuePair<double, Level> kp in m_SortedFloor)
            {
                // The 0.0001 tolerance absorbs floating-point error in stored elevations.
                if(Math.Abs(kp.Key - dElevation) <= 0.0001) 
                {
                    structFloorID = null;
                    if (false != m_StructToBuild.TryGetValue(kp.Value.UniqueId, out structFloorID))
                    {
                        return structFloorID;
                    }
                    else
                    {
                        return kp.Value.UniqueId;
                    }
                }
                
            }


           // Scans from the highest level down; the first key lying more than the tolerance below
           // dElevation is the floor below.
           IList<double> sortFloors = m_SortedFloor.Keys;
            int index = sortFloors.Count-1;
            // The loop never tests index 0, and with a single level it is skipped entirely; both
            // cases end in the lowest-level fallback below.
            if (index > 0)
            {
                do 
                {
                    if (dElevation - sortFloors[index] > 0.0001)//大于一个基数防止排除相等的情况
                    {
                        pBuildLayerID = null;
                        if (false != m_StructToBuild.TryGetValue(m_SortedFloor.Values[index].UniqueId, out pBuildLayerID))
                        {
                            return pBuildLayerID;
                        }
                        else
                        {
                            return m_SortedFloor.Values[index].UniqueId;
                        }
                    }

                    --index;

                } while(index>0);
            }

            //当elevation小于所有楼层的高度，返回最低楼层
            pBuildLayerID = null;
            // Reached when the elevation is below every level above index 0, including when it is
            // below the lowest level.
            if (false != m_StructToBuild.TryGetValue(m_SortedFloor.Values[0].UniqueId, out pBuildLayerID))
            {
                return pBuildLayerID;
            }
            else
            {
                return m_SortedFloor.Values[0].UniqueId;
            }
        }

        /// <summary>
        /// Returns null for a null element, when m_bLevel is off, when no listed level parameter
        /// has a value, or when that value names no known level.
        /// </summary>
        public string GetFloorID(Element pElem)
        {
            if (null == pElem)
            {
                return null;
            }

            if (true != m_bLevel)
            {
                return null;
            }

            string paramNameLevel = null;
            string strLevelFloorName = null;
            ParameterSet paramSet = pElem.Parameters;
            ParameterSetIterator paramIter = pElem.Parameters.ForwardIterator();
            paramIter.Reset();
            // The first parameter whose name is in the list and whose display value is non-empty
            // wins; matching ones with empty values are passed over.
            while (paramIter.MoveNext())
            {
                Parameter param = paramIter.Current as Parameter;
                if (null == param)
                {
                    continue;
                }
                paramNameLevel = param.Definition.Name;

                if (paramNameLevel == "标高" || paramNameLevel == "底部约束" || paramNameLevel == "底部标高" || paramNameLevel == "参照标高" || paramNameLevel == "底部限制条件" || paramNameLevel == "明细表标高")
                {
                    // The display string is the level name, which serves as the key into
                    // m_dicAllNameFloors.
                    strLevelFloorName = param.AsValueString();

                    if (!string.IsNullOrEmpty(strLevelFloorName))
                    {
                        break;
                    }
                }
            }

            if (!string.IsNullOrEmpty(strLevelFloorName))
            {
                Level pFindLevel = null;
                if (m_dicAllNameFloors.TryGetValue(strLevelFloorName, out pFindLevel))
                {
                    string pBuildLayerID = null;
                    string strLevelFloorGuid = null;

                    if (false != m_StructToBuild.TryGetValue(pFindLevel.UniqueId, out pBuildLayerID))
                    {
                        strLevelFloorGuid = pBuildLayerID;
                    }
                    else
                    {
                        strLevelFloorGuid = pFindLevel.UniqueId;
                    }

                    // A level whose resolved ID is not marked for export is re-resolved by its own
                    // elevation.
                    if (false == IsExport(strLevelFloorGuid))
                    {
                        strLevelFloorGuid = GetFloorID(pFindLevel.Elevation);
                    }

                    return strLevelFloorGuid;
                }
            }

            return null;
        }

        /// <summary>
        /// Unlike GetFloorID, this returns the raw UniqueId without the m_StructToBuild mapping.
        /// With no levels, GetFloorID(0) returns null.
        /// </summary>
        public string GetLowestFloorID()
        {
            if (m_SortedFloor.Count > 0)
            {
                return m_SortedFloor.Values[0].UniqueId;
            }

            return GetFloorID(0d);
        }

        /// <summary>
        /// Appends to the existing order, so repeated calls accumulate entries; a null or empty
        /// list adds nothing.
        /// </summary>
        public void SetFloorOrder(List<string> floorOrders)
        {
            if (null != floorOrders)
            {
                if (0 != floorOrders.Count)
                {
                    foreach (string strFloorOrder in floorOrders)
                    {
                        m_listFloorOrders.Add(strFloorOrder);
                    }
                }   
            }
        }

        /// <summary>
        /// Tries the element's own level first, then recurses into the Host of a FamilyInstance.
        /// The climb stops at a null host or a non-FamilyInstance element.
        /// </summary>
        public string GetHostFloorID(Element pElem)
        {
            if (null == pElem)
            {
                return null;
            }

            string FloorID = this.GetFloorID(pElem);
            if (false == string.IsNullOrEmpty(FloorID))
            {
                return FloorID;
            }

            FamilyInstance pFamilyInstance = pElem as FamilyInstance;
            if (null == pFamilyInstance)
            {
                return null ;               
            }

            return GetHostFloorID(pFamilyInstance.Host) ;         
        }

        /// <summary>
        /// A null table, a null or empty ID, or an unknown ID all yield false.
        /// </summary>
        public bool IsExport(string sLevelGuid)
        {
            bool bRet = false;
            if (null == m_dicIsExport)
            {
                return false;
            }

            if (string.IsNullOrEmpty(sLevelGuid))
            {
                return bRet;
            }

            m_dicIsExport.TryGetValue(sLevelGuid, out bRet);

            return bRet;
        }

        public static CFloorMgr GetInstance()
        {
            if (null == m_Instance)
            {
                m_Instance = new CFloorMgr();
            }

            return m_Instance;
        }

        /// <summary>
        /// Disposes the instance and clears the reference, so the next GetInstance builds a fresh,
        /// empty manager.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_Instance)
            {
                 m_Instance.Dispose();
                 m_Instance = null;
            }
        }       

        /// <summary>
        /// Only managed collections are held, so the non-disposing path has nothing to do.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                ClearTempData();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
