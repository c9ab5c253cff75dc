using System;
using System.Collections.Generic;
using System.Xml;
using System.Collections;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
namespace RVTMappingPDS
{
    /// <summary>
    /// One parameter of a bill quota: its kind, its name, and a value kept either as text
    /// (m_sValue) or as a number (m_dbValue), depending on which constructor built it.
    /// </summary>
    public class stBillQuotaParam
    {
        public EBillQuotaValueType m_eType;
        public string              m_sName;              
        public string              m_sValue;
        public double              m_dbValue;

        /// <summary>
        /// Numeric form; m_sValue is left null, so code that reads the text value of such a
        /// parameter gets null rather than an empty string.
        /// </summary>
        public stBillQuotaParam(EBillQuotaValueType iType, string sName, double dbValue)
        {
            m_eType   = iType;
            m_sName   = sName;
            m_dbValue = dbValue;
        }

        /// <summary>
        /// Text form; m_dbValue keeps its default of 0.
        /// </summary>
        public stBillQuotaParam(EBillQuotaValueType iType, string sName, string sValue)
        {
            m_eType  = iType;
            m_sName  = sName;
            m_sValue = sValue;
        }

        /// <summary>
        /// Empty parameter of kind EBQValue with blank text and zero value; GetNewBillQuota starts
        /// from this and then overwrites the fields it copies.
        /// </summary>
        public stBillQuotaParam()
        {
            m_eType   = EBillQuotaValueType.EBQValue;
            m_sName   = m_sValue = "";
            m_dbValue = 0;
        }
    }

    /// <summary>
    /// A numbered set of parameters that serves either as a template or as a copy filled in for one
    /// element.
    /// </summary>
    public class stBillQuota :IDisposable
    {
        /// <summary>
        /// Suffix number; GetParams appends it to every parameter name when it is greater than 0
        /// and leaves names bare when it is 0 or negative.
        /// </summary>
        public int                    m_iNo;
        public IList<stBillQuotaParam> m_listParams;

        public stBillQuota()
        {
            m_iNo        = 0;
            m_listParams = new List<stBillQuotaParam>();
        }

        /// <summary>
        /// Clears the parameter list and sets it to null; after this, GetNewBillQuota, GetParam and
        /// GetParams would throw on the null list, so dispose a quota only once it is no longer
        /// read.
        /// </summary>
        private void ReleaseManagedResources()
        {
            if (null != m_listParams)
            {
                m_listParams.Clear();
                if(m_listParams is IDisposable) (m_listParams as IDisposable).Dispose();
                m_listParams = null;
            }
        }
        
        private void Cleanup()
        {
            this.ReleaseManagedResources();
        }

        /// <summary>
        /// Builds a new quota numbered iNo from this one's parameters, skipping null entries.
        /// Names, kinds and text values are copied; only EBQFormula parameters receive the given
        /// number, e.g. dbValue 2.5 gives m_sValue "2.5" and m_dbValue 2.5. Other copies keep the
        /// default m_dbValue of 0, because the numeric value is not copied.
        /// </summary>
        public stBillQuota GetNewBillQuota(int iNo, double dbValue)
        {
            stBillQuota pstBillQuota = new stBillQuota();
            pstBillQuota.m_iNo = iNo;
            for (int i = 0; i < this.m_listParams.Count; ++i)
            {
                stBillQuotaParam pParam = this.m_listParams[i];
                if (null != pParam)
                {
                    stBillQuotaParam pParamNew = new stBillQuotaParam();
                    pParamNew.m_eType   = pParam.m_eType;
                    pParamNew.m_sName   = pParam.m_sName;
                    pParamNew.m_sValue  = pParam.m_sValue;
                    if (EBillQuotaValueType.EBQFormula == pParam.m_eType)
                    {
                        pParamNew.m_sValue  = dbValue.ToString();
                        pParamNew.m_dbValue = dbValue;
                    }
                    pstBillQuota.m_listParams.Add(pParamNew);
                }
            }
            return pstBillQuota;
        }

        /// <summary>
        /// Linear search that returns the first non-null parameter of the given kind, or null when
        /// none matches; later parameters of the same kind are never reached.
        /// </summary>
        public stBillQuotaParam GetParam(EBillQuotaValueType eType)
        {
            for (int i = 0; i < this.m_listParams.Count; ++i)
            {
                stBillQuotaParam pParam = this.m_listParams[i];
                if (null != pParam)
                {
                    if (eType == pParam.m_eType) return pParam;
                }
            }
            return null;
        }

        /// <summary>
        /// Flattens the parameters into a name-to-text map. Each key is the parameter name plus the
        /// quota number when it is positive, e.g. name "Qty" with m_iNo 3 gives key "Qty3". When
        /// two parameters produce the same key, the first is kept and later ones are dropped.
        /// </summary>
        public Dictionary<string, string> GetParams()
        {
            Dictionary<string, string> dicParams = new Dictionary<string, string>();

            String tempstr = "";         
            if (this.m_iNo > 0)
            {
                int val = this.m_iNo;
                tempstr = val.ToString();
            }

            for (int i = 0; i < this.m_listParams.Count; ++i)
            {
                stBillQuotaParam pParam = this.m_listParams[i];
                if (null != pParam)
                {
                    if (EBillQuotaValueType.EBQFormula == pParam.m_eType)
                    {
                        double dbVal    = pParam.m_dbValue;
                        // Formula values are written with six decimals and then trimmed: 2.500000
                        // becomes "2.5", and 3.000000 becomes "3." and then "3". Zeros are trimmed
                        // before the dot, so a whole number such as 100.000000 stops at the dot
                        // and keeps its own zeros.
                        String sDBValue = dbVal.ToString("f6");
                        sDBValue = sDBValue.TrimEnd(new char[] { '0' });
                        sDBValue = sDBValue.TrimEnd(new char[] { '.' });

                        if (!dicParams.ContainsKey(pParam.m_sName + tempstr)) dicParams.Add(pParam.m_sName + tempstr, sDBValue);
                    }
                    else
                    {
                        // Non-formula parameters use their stored text unchanged, which is null
                        // for parameters built with the numeric constructor.
                        if (!dicParams.ContainsKey(pParam.m_sName + tempstr)) dicParams.Add(pParam.m_sName + tempstr, pParam.m_sValue);
                    }
                }
            }
            return dicParams;
        }

        /// <summary>
        /// Both branches call the same Cleanup, so the owned list is released in the same way
        /// whichever value is passed.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing) this.Cleanup();
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Holds the template quotas; stComponentBillQuotaInfo expands each entry per element.
    /// </summary>
    class stBillQuotaGroup :IDisposable
    {
        public IList<stBillQuota> m_listBillQuotas;

        public stBillQuotaGroup()
        {
            m_listBillQuotas = new List<stBillQuota>();
        }

        private void ReleaseManagedResources()
        {
            if (null != m_listBillQuotas)
            {
                m_listBillQuotas.Clear();
                if(m_listBillQuotas is IDisposable) (m_listBillQuotas as IDisposable).Dispose();
                m_listBillQuotas = null;
            }
        }

        private void Cleanup()
        {
            this.ReleaseManagedResources();
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing) this.Cleanup();
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// Quota sets for one element, plus the quota sets of that element's members when it is an
    /// assembly host.
    /// </summary>
    class stComponentBillQuotaInfo:IDisposable
    {
        /// <summary>
        /// Quotas keyed by the value of their EBQName parameter, as filed by AddBillQuota.
        /// </summary>
        public Dictionary<String, stBillQuota>            m_dicBillQuotas;
        /// <summary>
        /// Created by the parameterless constructor or lazily by AddSubComponents; the element
        /// constructor leaves it null, so readers must check for null, as GetBillQuotaInfos does.
        /// </summary>
        public Dictionary<String, stComponentBillQuotaInfo> m_dicSubComponents;
        public String                                       m_sGuid;

        /// <summary>
        /// pTemplate must not be null when ele is non-null, since its list is read. With a null
        /// element the object gets no UniqueId and no quotas.
        /// </summary>
        public stComponentBillQuotaInfo(Autodesk.Revit.DB.Document pDoc, Autodesk.Revit.DB.Element ele, stBillQuotaGroup pTemplate)
        {
            m_dicBillQuotas = new Dictionary<String, stBillQuota>();

            if (null != ele)
            {
                m_sGuid = ele.UniqueId;
                
                    int    index = 0;
                    int    i     = 0;
                    for (i = 0; i < pTemplate.m_listBillQuotas.Count; ++i)
                    {
                        stBillQuota pBillQuota = pTemplate.m_listBillQuotas[i];

                        // For each template quota, copies are requested at index 0, 1, 2 and so
                        // on, and every non-null one is filed. A null at index 0 does not stop the
                        // loop, but the first null at index 1 or later does. E.g. copies at 0 and
                        // 1 followed by null at 2 add two quotas; null at both 0 and 1 adds none.
                        index = 0;
                        stBillQuota pNewBillQuota = pBillQuota.GetNewBillQuota(ele, index);
                        while (true)
                        {
                            if (null == pNewBillQuota)
                            {
                                if (index >= 1) break;
                            }
                            else AddBillQuota(pNewBillQuota);
                            ++index;
                            pNewBillQuota = pBillQuota.GetNewBillQuota(ele, index);
                        }
                    }
            }
        }

        public stComponentBillQuotaInfo()
        {
            m_dicBillQuotas    = new Dictionary<String, stBillQuota>();
            m_dicSubComponents = new Dictionary<String, stComponentBillQuotaInfo>();
        }

        private void ReleaseManagedResources()
        {
            if (null != m_dicBillQuotas)
            {
                m_dicBillQuotas.Clear();
                if(m_dicBillQuotas is IDisposable) (m_dicBillQuotas as IDisposable).Dispose();
                m_dicBillQuotas = null;
            }

            if (null != m_dicSubComponents)
            {
                m_dicSubComponents.Clear();
                if(m_dicSubComponents is IDisposable) (m_dicSubComponents as IDisposable).Dispose();
                m_dicSubComponents = null;
            }
        }

        private void Cleanup()
        {
            this.ReleaseManagedResources();
        }

        /// <summary>
        /// Files the quota under the text of its EBQName parameter. A quota without that parameter,
        /// or with a null name, is dropped without notice, and a later quota with an existing name
        /// is ignored, so the first stays.
        /// </summary>
        public void AddBillQuota(stBillQuota pstBillQuota)
        {
            if (null == m_dicBillQuotas) m_dicBillQuotas = new Dictionary<String, stBillQuota>();

            stBillQuotaParam pParam = pstBillQuota.GetParam(EBillQuotaValueType.EBQName);
            if (null != pParam && null != pParam.m_sValue)
            {
                if (!m_dicBillQuotas.ContainsKey(pParam.m_sValue)) 
                    m_dicBillQuotas.Add(pParam.m_sValue, pstBillQuota);
            }
        }

        /// <summary>
        /// Null children are ignored, and a child whose UniqueId is already present is ignored,
        /// keeping the first.
        /// </summary>
        public void AddSubComponents(stComponentBillQuotaInfo pSubComponent)
        {
            if (null != pSubComponent)
            {
                if (null == m_dicSubComponents) m_dicSubComponents = new Dictionary<String, stComponentBillQuotaInfo>();
                
                if (!m_dicSubComponents.ContainsKey(pSubComponent.m_sGuid))
                    m_dicSubComponents.Add(pSubComponent.m_sGuid, pSubComponent);
            }
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing) this.Cleanup();
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public partial class CBillQuotaManager : IDisposable
    {
        /// <summary>
        /// Single shared instance, created on the first GetInstancePtr call and cleared by
        /// ReleaseInstance.
        /// </summary>
        private static CBillQuotaManager m_pRVTBillQuotaMgr = null;
        private stBillQuotaGroup      m_TemplateBillQuotaGroup = null;
        /// <summary>
        /// Component infos keyed by element UniqueId; GetBillQuotaInfos reads this without a null
        /// check, so it must be set before that method is called.
        /// </summary>
        private Dictionary<String, stComponentBillQuotaInfo> m_dicComponents = null;

        public static CBillQuotaManager GetInstancePtr()
        {
            if (null == m_pRVTBillQuotaMgr) m_pRVTBillQuotaMgr = new CBillQuotaManager();
            return m_pRVTBillQuotaMgr;
        }

        /// <summary>
        /// Disposes the shared instance, which clears its data, and drops the reference so the next
        /// GetInstancePtr creates a fresh manager.
        /// </summary>
        public static void ReleaseInstance()
        {
            if (null != m_pRVTBillQuotaMgr)
            {
                if(m_pRVTBillQuotaMgr is IDisposable) (m_pRVTBillQuotaMgr as IDisposable).Dispose();
                m_pRVTBillQuotaMgr = null;
            }
        }

        /// <summary>
        /// The template group starts empty.
        /// </summary>
        public CBillQuotaManager()
        {
            m_TemplateBillQuotaGroup = new stBillQuotaGroup();
        }

        private void ReleaseManagedResources()
        {
            ClearBillQuotaData();
        }

        private void Cleanup()
        {
            this.ReleaseManagedResources();
        }

        /// <summary>
        /// Does nothing when there is no active document. Otherwise ClearBillQuotaData runs first
        /// and sets both the template group and the component map to null, and the four Init steps
        /// then run in this fixed order from that cleared state.
        /// </summary>
        public void InitBillQuota()
        {
            Autodesk.Revit.DB.Document pDoc = CRVTDataManager.GetInstancePtr().GetActDoc();
            if (null != pDoc)
            {        
                ClearBillQuotaData();

                InitBillQuotaXML();
                InitAssemblyInstances(pDoc);
                InitBillQuotaData();

                InitSystemFamily(pDoc);
            }
        }

        /// <summary>
        /// Returns the quotas for one element, chosen in three cases: the element's own entry in
        /// the component map; otherwise, for an assembly member, its sub-component entry under the
        /// host's info; otherwise copies built fresh from the template. ele must not be null. In
        /// the first two cases the result shares stBillQuota objects with the cache, so changing
        /// them changes the cached data.
        /// </summary>
        public Dictionary<String, stBillQuota> GetBillQuotaInfos(Autodesk.Revit.DB.Element ele)
        {
            Dictionary<String, stBillQuota> dicBillQuotas = new Dictionary<String, stBillQuota>();
            Autodesk.Revit.DB.Document pDoc        = CRVTDataManager.GetInstancePtr().GetActDoc();
            if (null == pDoc) return dicBillQuotas;

            stComponentBillQuotaInfo pBillQuotaInfo    = null;
            stComponentBillQuotaInfo pHostBillQuota    = null;
            stComponentBillQuotaInfo pSubComponentInfo = null;

            Autodesk.Revit.DB.Element pHost;
            // pHost is the assembly instance the element belongs to, or null when the lookup finds
            // no element.
            pHost = pDoc.GetElement(ele.AssemblyInstanceId);

            if (m_dicComponents.ContainsKey(ele.UniqueId))
            {
                pBillQuotaInfo = null;
                if (m_dicComponents.TryGetValue(ele.UniqueId, out pBillQuotaInfo) && null != pBillQuotaInfo)
                {
                    foreach (KeyValuePair<String, stBillQuota> kv in pBillQuotaInfo.m_dicBillQuotas)
                    {
                        dicBillQuotas.Add(kv.Key, kv.Value);
                    }
                }
            }
            else if (null != pHost)
            {
                pHostBillQuota = null;
                // An assembly member with no cached entry yields an empty map when the host is not
                // cached or has no sub-component for it; the template is not used in this case.
                if (m_dicComponents.TryGetValue(pHost.UniqueId, out pHostBillQuota) && null != pHostBillQuota)
                {
                    pSubComponentInfo = null;
                    if (null != pHostBillQuota.m_dicSubComponents && pHostBillQuota.m_dicSubComponents.TryGetValue(ele.UniqueId, out pSubComponentInfo) && null != pSubComponentInfo)
                    {
                        foreach (KeyValuePair<String, stBillQuota> kv in pSubComponentInfo.m_dicBillQuotas)
                        {
                            dicBillQuotas.Add(kv.Key, kv.Value);
                        }
                    }
                }
            }
            else
            {
                // Disposing the temporary info clears only its dictionary, not the quota objects,
                // so the copies already added to the result stay intact.
                stComponentBillQuotaInfo pTempBillQuotaInfo = new stComponentBillQuotaInfo(pDoc, ele, m_TemplateBillQuotaGroup);
                foreach (KeyValuePair<String, stBillQuota> kv in pTempBillQuotaInfo.m_dicBillQuotas)
                {
                    dicBillQuotas.Add(kv.Key, kv.Value);
                }if(pTempBillQuotaInfo is IDisposable) (pTempBillQuotaInfo as IDisposable).Dispose();
            }

            return dicBillQuotas;
        }

        /// <summary>
        /// Also disposes the template group and leaves m_TemplateBillQuotaGroup null; until it is
        /// set again, GetSubComponents and the template case of GetBillQuotaInfos would fail on the
        /// null template.
        /// </summary>
        public void ClearBillQuotaData()
        {
            if (null != m_dicComponents)
            {
                m_dicComponents.Clear();
                if(m_dicComponents is IDisposable) (m_dicComponents as IDisposable).Dispose();
                m_dicComponents = null;
            }

            if (null != m_TemplateBillQuotaGroup)
            {
                m_TemplateBillQuotaGroup.m_listBillQuotas.Clear();
                if(m_TemplateBillQuotaGroup is IDisposable) (m_TemplateBillQuotaGroup as IDisposable).Dispose();
                m_TemplateBillQuotaGroup = null;
            }
        }

        /// <summary>
        /// For each id that resolves to an element, builds an info from the template and files it
        /// under pstComponent keyed by UniqueId. Ids with no element are skipped, and a null
        /// collection or parent does nothing.
        /// </summary>
        private void GetSubComponents(Autodesk.Revit.DB.Document pDoc, ICollection<ElementId> icollectionEleIds, stComponentBillQuotaInfo pstComponent)
        {
            if (null != icollectionEleIds && null != pstComponent)
            {
                foreach (Autodesk.Revit.DB.ElementId id in icollectionEleIds)
                {
                    Autodesk.Revit.DB.Element ele = pDoc.GetElement(id);
                    if (null == ele)
                        continue;    

                    stComponentBillQuotaInfo pChild = new stComponentBillQuotaInfo(pDoc, ele, m_TemplateBillQuotaGroup);
                    {
                        pstComponent.AddSubComponents(pChild);
                    }
                }
            }
        }
        
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing) this.Cleanup();
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// A host element with the ids of its sub-components; the id list starts empty in both
    /// constructors.
    /// </summary>
    public class CComp :IDisposable
    {
        public Autodesk.Revit.DB.Element             m_host;
        public ICollection<ElementId> m_icollectionSubComps;

        public CComp(Autodesk.Revit.DB.Element host)
        {
            m_host         = host;
            m_icollectionSubComps = new List<ElementId>();
        }

        public CComp()
        {
            m_host         = null;
            m_icollectionSubComps = new List<ElementId>();
        }
        
        private void ReleaseManagedResources()
        {
            if (null != m_icollectionSubComps)
            {
                m_icollectionSubComps.Clear();
                if(m_icollectionSubComps is IDisposable) (m_icollectionSubComps as IDisposable).Dispose();
                m_icollectionSubComps = null;
            }
        }

        private void Cleanup()
        {
            this.ReleaseManagedResources();
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing) this.Cleanup();
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// A list of CComp entries together with the flag passed to the constructor, which is stored as
    /// given.
    /// </summary>
    public class CSystemType : IDisposable
    {
        public Boolean m_bSplitIncludeHead;
        public IList<CComp> m_listComps;
        
        public CSystemType(Boolean bSplitIncludeHead)
        {
            m_listComps        = new List<CComp>();
            m_bSplitIncludeHead = bSplitIncludeHead;
        }
        
        private void ReleaseManagedResources()
        {
            if (null != m_listComps)
            {
                m_listComps.Clear();
                if(m_listComps is IDisposable) (m_listComps as IDisposable).Dispose();
                m_listComps = null;
            }
        }
        private void Cleanup()
        {
            this.ReleaseManagedResources();
        }

        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing) this.Cleanup();
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
