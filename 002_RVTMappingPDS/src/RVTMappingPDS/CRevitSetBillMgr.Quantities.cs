/*
 * Turns the bills assigned to element types into merged quantities per bill code. GetPlacedTypes
 * supplies each placed type's instances, and GetMergedBill picks or creates the merged entry for
 * each bill of a type. For every instance, GetGeoParamerNameToValue fills
 * m_listElementParamNameToValue, and m_pBillQuanCal evaluates each bill formula against those
 * values. The results are added into the shared entries.
 */
using System.Collections.Generic;
using System.Globalization;
using Autodesk.Revit.DB;

namespace RVTMappingPDS
{
    public partial class CRevitSetBillMgr
    {
        /// <summary>
        /// The bills of all types merged per code: a library code per name, trait and unit (under the
        /// extend code GetPdsBillExtandCode gives), any other code into one entry. With bCalculate each
        /// bill's formula is evaluated on every placed instance of its type and the results are summed;
        /// without it the quantities stay 0. bKeepResult keeps the result as the manager's last
        /// calculation.
        /// </summary>
        public Dictionary<string, List<SMergedBillQuantity>> CalculateBillQuantities(bool bCalculate, bool bKeepResult)
        {
            // Returns null rather than an empty dictionary when either map is missing, so callers
            // must check.
            if (null == this.m_mapElementTypeGuidToBill || null == this.m_mapCateToEleTypeData)
            {
                return null;
            }

            // The indexer lets a repeated type id overwrite the earlier list instead of throwing.
            Dictionary<string, List<ElementId>> mapTypeGuidToInstances = new Dictionary<string, List<ElementId>>();
            foreach (SRvtElementTypeData typeData in this.GetPlacedTypes())
            {
                mapTypeGuidToInstances[typeData.strUniqueId] = typeData.listFamilyInstace;
            }

            Dictionary<string, List<SMergedBillQuantity>> dicMerged = new Dictionary<string, List<SMergedBillQuantity>>();
            foreach (KeyValuePair<string, SElementTypeBillData> typeBill in this.m_mapElementTypeGuidToBill)
            {
                // One merged entry per bill of the type, then the type's instances add to it.
                List<KeyValuePair<SCustomBillData, SMergedBillQuantity>> listBillToMerged = new List<KeyValuePair<SCustomBillData, SMergedBillQuantity>>();
                foreach (KeyValuePair<string, List<SCustomBillData>> codeBills in typeBill.Value.mapElementTypeGuidToBillData)
                {
                    foreach (SCustomBillData billData in codeBills.Value)
                    {
                        // Entries are created before any calculation, so with bCalculate false
                        // every code still appears, with quantity 0.
                        listBillToMerged.Add(new KeyValuePair<SCustomBillData, SMergedBillQuantity>(billData, this.GetMergedBill(dicMerged, codeBills.Key, billData)));
                    }
                }

                List<ElementId> listInstance;
                // Skips the instance loop when not calculating, when the type has no bills, or
                // when the type has no placed instances.
                if (!bCalculate || 0 == listBillToMerged.Count || !mapTypeGuidToInstances.TryGetValue(typeBill.Key, out listInstance))
                {
                    continue;
                }

                foreach (ElementId instanceId in listInstance)
                {
                    // An instance whose parameters cannot be read contributes to none of its
                    // type's bills.
                    if (!this.GetGeoParamerNameToValue(this.GetElement(instanceId)))
                    {
                        continue;
                    }

                    foreach (KeyValuePair<SCustomBillData, SMergedBillQuantity> billToMerged in listBillToMerged)
                    {
                        string strQuantity = this.m_pBillQuanCal.CalculateBillQuantity(billToMerged.Key.strFormula, this.m_listElementParamNameToValue);
                        // Parsed with the invariant culture: instances giving "2.5" and "1.5" add
                        // 4.0 to the same merged entry.
                        billToMerged.Value.dQuantities += double.Parse(strQuantity, CultureInfo.InvariantCulture);
                    }
                }
            }

            if (bKeepResult)
            {
                this.m_dicMergedBillQuantities = dicMerged;
                // Records whether the kept quantities were actually computed or are all 0.
                this.m_bHasCalculated = bCalculate;
            }

            return dicMerged;
        }

        private SMergedBillQuantity GetMergedBill(Dictionary<string, List<SMergedBillQuantity>> dicMerged, string strCode, SCustomBillData billData)
        {
            List<SMergedBillQuantity> listMerged;
            if (!dicMerged.TryGetValue(strCode, out listMerged))
            {
                listMerged = new List<SMergedBillQuantity>();
                dicMerged.Add(strCode, listMerged);
            }

            // Non-library codes keep extend code 0, so all their bills merge into one entry;
            // library codes split by extend code. For example, extend codes 1 and 2 under one code
            // give two entries.
            int nExtendCode = 0;
            if (EBillType.PDSBILL_ANALYZA == this.GetBillTypeByIndex(strCode))
            {
                nExtendCode = this.GetPdsBillExtandCode(strCode, billData);
            }

            // Entries match on extend code only; name, trait and unit come from whichever bill
            // created the entry first.
            SMergedBillQuantity merged = listMerged.Find(m => m.nExtendCode == nExtendCode);
            if (null == merged)
            {
                merged = new SMergedBillQuantity();
                merged.nExtendCode = nExtendCode;
                merged.strName = billData.strName;
                merged.strTrait = billData.strTrait;
                merged.strUnit = billData.strUnit;
                listMerged.Add(merged);
            }

            return merged;
        }
    }
}
