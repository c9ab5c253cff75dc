/*
 * Builds a bill-library tree and a code-to-bill map from a library reached through integer
 * handles. LoadModule registers a BillLibraryReader as m_pModule. InitBillLib then opens the
 * library through that reader, keeps a handle to it in m_pCommonVisitor, and copies the chapter
 * hierarchy into m_pRoot. InitBillData later walks the same chapters again, attaching every item
 * to its directory and filling m_mapBill. The calls must come in that order, because each step
 * reads the field the previous one set, and tzh drops the handles again.
 */
using System.Collections.Generic;
using LBIMKernel;

namespace RVTMappingPDS
{
    /// <summary>
    /// The library is read through the kernel's reader module (m_pModule) and the visitor of the
    /// opened library (m_pCommonVisitor): the chapters first (InitBillLib), their bills later
    /// (InitBillData, on a worker thread).
    /// </summary>
    public partial class CLoadBillLibInfo
    {
        /// <summary>
        /// Serialises InitBillData, so when several threads call it at once only the first builds
        /// the bills and the rest return early on the non-null m_mapBill.
        /// </summary>
        private readonly object m_billDataLock = new object();

        private unsafe void LoadModule()
        {
            // The reader is registered with this object as owner; tzh later passes the same object
            // to Handles.Release.
            m_pModule = Handles.Of<IMemModule>(new BillLibraryReader(), this);
        }

        private unsafe bool InitBillLib(NativeLayouts.NativeLbimString* sLibPath)
        {
            // Either pointer missing returns false with m_pRoot, m_pCommonVisitor and m_mapBill
            // left as they were.
            if (null == m_pModule || null == sLibPath)
            {
                return false;
            }

            // The int stored at m_pModule is the handle key; Handles.Get turns it back into the
            // reader object that LoadModule registered.
            BillLibraryReader pReader = (BillLibraryReader)Handles.Get(*(int*)m_pModule);
            BillLibrary pLibrary = pReader.Open(sLibPath->Value);
            // A library that cannot be opened leaves the previous tree and map in place.
            if (null == pLibrary)
            {
                return false;
            }

            m_pCommonVisitor = Handles.Of<LibraryVisitor.ICommonVisitor>(pLibrary, this);
            // Clearing the map is what lets the next InitBillData rebuild; otherwise its early
            // return would keep the bills of the previously loaded library.
            m_mapBill = null;
            // The root takes the library name, an empty code and id 0; the top-level chapters
            // become its children.
            m_pRoot = new CBillDirectory(pLibrary.Name, "", 0);
            foreach (BillLibraryChapter pChapter in pLibrary.Chapters)
            {
                m_pRoot.AddChild(CreateChapter(pChapter));
            }

            return true;
        }

        /// <summary>
        /// Recursively copies name, code and id of a chapter and all its sub-chapters; the bills
        /// are added later by AddChapterBills.
        /// </summary>
        private static CBillDirectory CreateChapter(BillLibraryChapter pChapter)
        {
            CBillDirectory pDir = new CBillDirectory(pChapter.Name, pChapter.Code, pChapter.Id);
            foreach (BillLibraryChapter pChild in pChapter.Children)
            {
                pDir.AddChild(CreateChapter(pChild));
            }

            return pDir;
        }

        /// <summary>
        /// Reads the bills of every leaf chapter into that chapter and into the code map. It runs once per
        /// loaded library, however many threads ask for it.
        /// </summary>
        public unsafe void InitBillData()
        {
            lock (m_billDataLock)
            {
                CBillDirectory pRoot = m_pRoot;
                // Already built, or InitBillLib has not succeeded yet: nothing to do.
                if (null != m_mapBill || null == pRoot || null == m_pCommonVisitor)
                {
                    return;
                }

                BillLibrary pLibrary = (BillLibrary)Handles.Get(*(int*)m_pCommonVisitor);
                // Filled locally and assigned to m_mapBill only at the end, so a non-null
                // m_mapBill always means a complete map.
                Dictionary<string, SRvtBillData> mapBill = new Dictionary<string, SRvtBillData>();
                m_iKuNumOrderCount = 0;
                foreach (BillLibraryChapter pChapter in pLibrary.Chapters)
                {
                    AddChapterBills(pRoot, pChapter, mapBill);
                }

                m_mapBill = mapBill;
            }
        }

        private void AddChapterBills(CBillDirectory pRoot, BillLibraryChapter pChapter, Dictionary<string, SRvtBillData> mapBill)
        {
            // Finds the directory CreateChapter made for this chapter by matching ids, so the
            // bills land in the tree built from the same library.
            CBillDirectory pDir = pRoot.GetChapterById(pChapter.Id);
            foreach (BillLibraryItem pItem in pChapter.Items)
            {
                SRvtBillData pData = new SRvtBillData();
                pData.m_strIndex = pItem.Code;
                pData.m_strName = pItem.Name;
                pData.m_strUnit = pItem.Unit;
                pData.m_strCalItem = pItem.CalcRule;
                pData.m_strTrait = pItem.Trait;
                pData.m_nId = pItem.Id;
                foreach (BillLibraryTrait pTrait in pItem.Traits)
                {
                    SBillItemCharacteristic pChar = new SBillItemCharacteristic();
                    pChar.m_strName = pTrait.Name;
                    foreach (string strValue in pTrait.Values)
                    {
                        SBillItemValue pValue = new SBillItemValue();
                        pValue.m_strValue = strValue;
                        pChar.m_vProp.Add(pValue);
                    }
                    // The first value becomes the default and is flagged as the key value; a trait
                    // with no values gets no default.
                    if (pChar.m_vProp.Count > 0)
                    {
                        pChar.m_sDefaultValue = pChar.m_vProp[0];
                        pChar.m_sDefaultValue.m_bKeyTypeValue = true;
                    }
                    pData.m_vItem.Add(pChar);
                }

                pData.m_pParent = pDir;
                pDir.AddData(pData);
                // For duplicate codes the first item stays in the map, yet every item is still
                // added to its directory and counted: two items with code X give one map entry and
                // a count of 2.
                if (!mapBill.ContainsKey(pData.m_strIndex))
                {
                    mapBill.Add(pData.m_strIndex, pData);
                }
                ++m_iKuNumOrderCount;
            }

            // Recursion covers items at every depth, not only the top-level chapters.
            foreach (BillLibraryChapter pChild in pChapter.Children)
            {
                AddChapterBills(pRoot, pChild, mapBill);
            }
        }

        /// <summary>
        /// Releases the reader, the opened library and the strings passed to them.
        /// </summary>
        private unsafe void tzh()
        {
            // Nulling both pointers makes the null checks in InitBillLib and InitBillData fail
            // until LoadModule runs again.
            Handles.Release(this);
            m_pModule = null;
            m_pCommonVisitor = null;
        }
    }
}
