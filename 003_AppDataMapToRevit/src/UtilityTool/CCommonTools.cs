/*
 * Shared helper, reached through GetInstance, that evaluates arithmetic text and strips characters
 * that may not appear in generated ids; it holds no resources, so its dispose pattern does no
 * work.
 */
using System;
using System.Data;

using Autodesk.Revit.DB;

namespace AppDataMapToRevit.UtilityTool
{
    partial class CCommonTools:IDisposable
    {
        //单实例
        private static CCommonTools m_pCommonTool = null;
        /// <summary>
        /// Created on the first call, without locking.
        /// </summary>
        public static CCommonTools GetInstance()
        {
            if (null == m_pCommonTool)
                m_pCommonTool = new CCommonTools();
            return m_pCommonTool;
        }

        private CCommonTools()
        {
        }

        //计算表达式
        public double CalExpression(string strExpression)
        {
            // Evaluates the text as a DataTable computed column: one empty row makes the column
            // compute, and the value is read back as a string and converted. Example: "2*(3+4)"
            // gives 14. An invalid expression throws.
            using (DataTable pDataTable = new DataTable())
            {
                pDataTable.Columns.Add("Result").Expression = strExpression;
                pDataTable.Rows.Add(pDataTable.NewRow());
                double dResult = Convert.ToDouble(pDataTable.Rows[0]["Result"].ToString());
                return dResult;
            }
        }
        /*
         (Cmd==01EA) 001001-[T-GRND-MGMT-ROAD]-580X580
         * 生成的ID中一定不能含有[]{}`~
         */
        public void FilterString(ref string strText)
        {
            // Removes [ ] { } and ` and turns ~ into -; for example "[A]~1" becomes "A-1".
            string strTemp=strText.Replace("[","")
            .Replace("]", "")
            .Replace("{", "")
            .Replace("}", "")
            .Replace("`", "")
            .Replace("~", "-");
            strText = strTemp;
        }
      #region IDisposable 成员
      ~CCommonTools()
      {
        Dispose(false);
      }
      protected virtual void Dispose(bool bDisposing)
      {
      }
      public void Dispose()
      {
        Dispose(true);
        GC.SuppressFinalize(this);
      }
      #endregion
    }
}
