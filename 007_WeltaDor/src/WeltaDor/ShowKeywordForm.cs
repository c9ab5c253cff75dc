/*
 * A read-only grid with three columns, filled by SetKeywordsConfig: each category contributes one
 * row for every entry in its LBIMXLKeywords, with the entry's key in the second column and its
 * value in the third.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace WeltaDor
{
    /// <summary>构件映射规则说明: the keyword rules of the mapping config, read only (大类 | 小类 | 关键字).</summary>
    public class ShowKeywordForm : Form
    {
        private readonly DataGridView m_grid = new DataGridView();

        public ShowKeywordForm()
        {
            Text = "构件映射规则说明";
            Width = 600;
            Height = 400;
            StartPosition = FormStartPosition.CenterParent;
            m_grid.Dock = DockStyle.Fill;
            m_grid.ReadOnly = true;
            // Without this the grid would show an empty new-row line below the data.
            m_grid.AllowUserToAddRows = false;
            m_grid.AllowUserToDeleteRows = false;
            m_grid.RowHeadersVisible = false;
            m_grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            m_grid.Columns.Add("DaLei", "大类");
            m_grid.Columns.Add("XiaoLei", "小类");
            m_grid.Columns.Add("Keywords", "关键字");
            Controls.Add(m_grid);
        }

        public void SetKeywordsConfig(List<sLBIMTypeKeywords> listKeywords)
        {
            // Clearing first makes a second call replace the rows instead of appending to them.
            m_grid.Rows.Clear();
            foreach (sLBIMTypeKeywords keywords in listKeywords)
            {
                foreach (KeyValuePair<string, string> xiaoLei in keywords.LBIMXLKeywords)
                {
                    // The category name is repeated on each of its rows; a category with two
                    // entries gives two rows that both start with its name.
                    m_grid.Rows.Add(keywords.LBIMDLName, xiaoLei.Key, xiaoLei.Value);
                }
            }
        }
    }
}
