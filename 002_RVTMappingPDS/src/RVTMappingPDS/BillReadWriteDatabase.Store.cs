/*
 * Stores bill settings as three string tables through m_pDBOperation. ConnectDB must succeed
 * before any Save or Load call, because all of them dereference that pointer. Each Save method
 * builds all its rows and writes the table in one WriteTable call. The Load methods parse the same
 * column order back into the caller's dictionaries and merge into what is already there. Numbers
 * are written and parsed with the invariant culture, so stored values read back the same under any
 * locale.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Autodesk.Revit.DB;

namespace RVTMappingPDS
{
    /// <summary>
    /// The tables of the project's bill store: ProjectInfo (project guid, last selected type guid),
    /// BillSets (type guid, type id, code, index, name, trait, unit, formula) and ExternalBills (code,
    /// name, trait, unit).
    /// </summary>
    public partial class BillReadWriteDatabase
    {
        /// <summary>
        /// Table names are shared by each Save/Load pair; renaming one leaves data already saved
        /// under the old name unread.
        /// </summary>
        private const string TableProjectInfo = "ProjectInfo";
        private const string TableBillSets = "BillSets";
        private const string TableExternalBills = "ExternalBills";

        /// <summary>
        /// An empty path fails without touching m_pDBOperation; otherwise the result reports
        /// whether Connect returned a handle.
        /// </summary>
        unsafe public bool ConnectDB(string strDBPath)
        {
            if (string.IsNullOrEmpty(strDBPath))
            {
                return false;
            }

            m_pDBOperation = CLBIMDBOperation.Connect(strDBPath);
            return null != m_pDBOperation;
        }

        unsafe public bool SaveProjectInfo(string strProjectGuid, string strSelElementTypeGuid)
        {
            List<string[]> rows = new List<string[]>();
            // A single row; nulls become empty strings so LoadProjectInfo always finds two
            // columns.
            rows.Add(new string[] { strProjectGuid ?? "", strSelElementTypeGuid ?? "" });
            return m_pDBOperation->WriteTable(TableProjectInfo, rows);
        }

        unsafe public bool SaveBillSetsInfo(Dictionary<string, SElementTypeBillData> mapElementTypeGuidToBill)
        {
            List<string[]> rows = new List<string[]>();
            foreach (KeyValuePair<string, SElementTypeBillData> typeBill in mapElementTypeGuidToBill)
            {
                // The type id column is empty when the type has no ElementTypeId, and
                // LoadBillSetsInfo tests for exactly that empty string.
                string strTypeId = null == typeBill.Value.ElementTypeId ? "" : typeBill.Value.ElementTypeId.IntegerValue.ToString(CultureInfo.InvariantCulture);
                foreach (KeyValuePair<string, List<SCustomBillData>> codeBills in typeBill.Value.mapElementTypeGuidToBillData)
                {
                    foreach (SCustomBillData bill in codeBills.Value)
                    {
                        // Rows are flattened to one per bill, repeating the type guid and id; for
                        // example, a type with two codes of three bills each gives six rows.
                        // Column order here is the index order LoadBillSetsInfo reads, from 0 for
                        // the guid to 7 for the formula.
                        rows.Add(new string[] { typeBill.Key, strTypeId, codeBills.Key, bill.nIndex.ToString(CultureInfo.InvariantCulture),
                            bill.strName, bill.strTrait, bill.strUnit, bill.strFormula });
                    }
                }
            }

            return m_pDBOperation->WriteTable(TableBillSets, rows);
        }

        unsafe public bool SaveExternalBillInfo(Dictionary<string, SRvtBillData> mapExCodeToBillData)
        {
            List<string[]> rows = new List<string[]>();
            // A null map writes an empty table rather than failing.
            if (null != mapExCodeToBillData)
            {
                foreach (KeyValuePair<string, SRvtBillData> bill in mapExCodeToBillData)
                {
                    rows.Add(new string[] { bill.Key, bill.Value.m_strName, bill.Value.m_strTrait, bill.Value.m_strUnit });
                }
            }

            return m_pDBOperation->WriteTable(TableExternalBills, rows);
        }

        /// <summary>
        /// Reads the saved project guid and last selected type guid; false when none was saved.
        /// </summary>
        unsafe public bool LoadProjectInfo(ref string strProjectGuid, ref string strSelElementTypeGuid)
        {
            List<string[]> rows = m_pDBOperation->ReadTable(TableProjectInfo);
            // Only the first row is read; an empty table leaves both ref arguments unchanged.
            if (0 == rows.Count)
            {
                return false;
            }

            strProjectGuid = rows[0][0];
            strSelElementTypeGuid = rows[0][1];
            return true;
        }

        /// <summary>
        /// Adds the saved bills to the types' entries in place; a type without an entry gets a new one.
        /// </summary>
        unsafe public bool LoadBillSetsInfo(Dictionary<string, SElementTypeBillData> mapElementTypeGuidToBill)
        {
            foreach (string[] row in m_pDBOperation->ReadTable(TableBillSets))
            {
                SElementTypeBillData typeBill;
                // Existing entries are extended, not replaced, so loading into a map that already
                // holds these bills appends them a second time.
                if (!mapElementTypeGuidToBill.TryGetValue(row[0], out typeBill))
                {
                    typeBill = new SElementTypeBillData();
                    // The type id is set only when the entry is created here; an existing entry
                    // keeps its own id.
                    if ("" != row[1])
                    {
                        typeBill.ElementTypeId = new ElementId(int.Parse(row[1], CultureInfo.InvariantCulture));
                    }
                    mapElementTypeGuidToBill.Add(row[0], typeBill);
                }

                List<SCustomBillData> listBill;
                if (!typeBill.mapElementTypeGuidToBillData.TryGetValue(row[2], out listBill))
                {
                    listBill = new List<SCustomBillData>();
                    typeBill.mapElementTypeGuidToBillData.Add(row[2], listBill);
                }

                SCustomBillData bill = new SCustomBillData();
                // A non-numeric index makes int.Parse throw, which ends the load partway through.
                bill.nIndex = int.Parse(row[3], CultureInfo.InvariantCulture);
                bill.strName = row[4];
                bill.strTrait = row[5];
                bill.strUnit = row[6];
                bill.strFormula = row[7];
                listBill.Add(bill);
            }

            return true;
        }

        unsafe public bool LoadExternalBillInfo(Dictionary<string, SRvtBillData> mapExCodeToBillData)
        {
            foreach (string[] row in m_pDBOperation->ReadTable(TableExternalBills))
            {
                SRvtBillData bill = new SRvtBillData();
                bill.m_strIndex = row[0];
                bill.m_strName = row[1];
                bill.m_strTrait = row[2];
                bill.m_strUnit = row[3];
                // Keyed by code, so a later row with the same code overwrites an earlier one;
                // column 0 is stored as m_strIndex as well.
                mapExCodeToBillData[row[0]] = bill;
            }

            return true;
        }

        unsafe private void HandleDispose()
        {
            // Nulling the pointer leaves a visible "not connected" state after the connection is
            // destroyed.
            Interface.Destroy(m_pDBOperation);
            m_pDBOperation = null;
        }
    }
}
