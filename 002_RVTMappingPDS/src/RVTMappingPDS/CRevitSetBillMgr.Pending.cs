// Until the bill manager (CRevitSetBillMgr.cs, issue 14) is in the build: the one member the PDS export calls.
// No bill is set here. Delete this file when CRevitSetBillMgr.cs comes in.
namespace RVTMappingPDS
{
    public partial class CRevitSetBillMgr
    {
        static CRevitSetBillMgr m_pRVTDSetBillMgr = null;

        public static CRevitSetBillMgr GetInstancePtr()
        {
            return m_pRVTDSetBillMgr ?? (m_pRVTDSetBillMgr = new CRevitSetBillMgr());
        }

        public int GetSetBillDataCount() { return 0; }
    }
}
