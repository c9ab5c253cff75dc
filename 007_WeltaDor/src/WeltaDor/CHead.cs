/*
 * Maps the cells of a sheet's header row to four fixed column kinds by matching each cell's text
 * against each kind's list of accepted names. Each kind remembers the column where it was found.
 * Call InitHeadIndex before scanning a new row, then AddHeadInfo for each cell, then IsValidHead
 * to check that all required kinds were found, and GetColumnTypes to get a column-to-kind map.
 */
using System.Collections.Generic;


namespace WeltaDor
{
    public class CHead
    {
        public void InitIndex()
        {
            // Any negative index means the kind has not been matched in the current row.
            m_iIndex = -1;
        }
        public IList<string> m_listNames = new List<string>();//列显示的名字，多种情况
        public int m_iIndex = -1;//在报量表中的位置
        public bool m_bNeeded;//是否是必须的
        public EBillColumnType m_eType = EBillColumnType.EInValid;
        public CHead( EBillColumnType eType, bool bNeeded)
        {
            m_eType = eType;
            m_bNeeded = bNeeded;
        }
    }
    //头部是固定的：子目号/编码，子目名称，项目特征，单位
    public class CTHead
    {
        public IList<CHead> m_listHead = new List<CHead>();
        public CTHead()
        {
            CHead head = new CHead(EBillColumnType.ECode,true);
            head.m_listNames.Add("子目号");
            head.m_listNames.Add("细目号");
            head.m_listNames.Add("编码");
            head.m_listNames.Add("项目编码");
            head.m_listNames.Add("清单编码");
            head.m_listNames.Add("项目编号");
            m_listHead.Add(head);
            head = new CHead(EBillColumnType.EProjectName, true);
            head.m_listNames.Add("子目名称");
            head.m_listNames.Add("细目名称");
            head.m_listNames.Add("项目名称");
            m_listHead.Add(head);
            // Project trait is the only optional kind, so a header without it still passes
            // IsValidHead.
            head = new CHead(EBillColumnType.EProjectTrait, false);
            head.m_listNames.Add("项目特征");
            m_listHead.Add(head);
            head = new CHead(EBillColumnType.EUnit, true);
            head.m_listNames.Add("计量单位");
            head.m_listNames.Add("单位");
            m_listHead.Add(head);

        }
        public void InitHeadIndex()
        {
            if (m_listHead == null)
            {
                return;
            }
            foreach (CHead head in m_listHead)
            {
                head.InitIndex();
            }
        }
        public bool AddHeadInfo(string sName, int iCol)
        {
            foreach (CHead head in m_listHead)
            {
                // Kinds that already have a column are skipped, so a repeated header name keeps
                // its first column and the call returns false.
                if (head.m_iIndex < 0 && head.m_listNames.Contains(sName))
                {
                    head.m_iIndex = iCol;
                    return true;
                }
            }
            return false;
        }
        public bool IsValidHead() 
        {
            foreach (CHead head in m_listHead)
            {
                // For example, if code and name are found but unit is not, unit's index stays -1
                // and this returns false.
                if (head.m_bNeeded&&head.m_iIndex <0)
                {
                    return false;
                }
            }
            return true;
        }
        public Dictionary<int,EBillColumnType> GetColumnTypes() 
        {
            Dictionary<int, EBillColumnType> dic = new Dictionary<int, EBillColumnType>();
            foreach (CHead item in m_listHead)
            {
                if (item.m_iIndex >=0)
                {
                    // Only matched kinds are included, so an optional kind that was not found is
                    // left out of the map.
                    dic.Add(item.m_iIndex,item.m_eType);
                }
            }
            return dic;
        }
    }
}
