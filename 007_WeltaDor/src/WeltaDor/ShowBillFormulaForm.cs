/*
 * A modal editor in which the user builds a formula as text in a rich text box. Text can be typed,
 * inserted from operator buttons, or inserted by double-clicking a dimension entry, and every
 * insertion goes through InsertText at the caret. SetCheckBillFormula has to be called before the
 * form loads and before OK is pressed. The checker fills the dimension list on Load and decides on
 * OK whether the form closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.Revit.UI;

namespace WeltaDor
{
    public partial class ShowBillFormulaForm : Form
    {
        /// <summary>
        /// Read on Load to fill the dimension list and on OK to validate the text; buttonOK_Click
        /// uses it without a null check.
        /// </summary>
        private CheckBillFormula m_CheckBillFormula = null;

        public ShowBillFormulaForm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 设置表达式的检查器
        /// </summary>
        /// <param name="formula"></param>
        public void SetCheckBillFormula(CheckBillFormula formula)
        {
            m_CheckBillFormula = formula;
        }
         /// <summary>
        /// 设置表达式显示框的内容
        /// </summary>
        /// <param name="strValue"></param>
        public void SetRichTextBoxValue(string strValue)
        {
           // Goes through InsertText, so the value is inserted at the caret and does not replace
           // the existing text.
           InsertText(strValue);
        }
        /// <summary>
        /// 获取表达式内容
        /// </summary>
        /// <returns></returns>
        public string GetFormulaExpressions()
        {
            return this.richTextBoxShowFaomula.Text;
        }

        /// <summary>
        /// 将文本插入到表达式框中
        /// </summary>
        /// <param name="inserted"></param>
        private void InsertText(string inserted)
        {
            // A selection is collapsed to its end so the inserted text lands after it and does not
            // overwrite it. Example: in "a+b" with "a+" selected (start 0, length 2), the caret
            // moves to 2, and inserting "sin(" gives "a+sin(b".
            if (this.richTextBoxShowFaomula.SelectionLength > 0)
            {
                this.richTextBoxShowFaomula.SelectionStart = this.richTextBoxShowFaomula.SelectionStart + this.richTextBoxShowFaomula.SelectionLength;
                this.richTextBoxShowFaomula.SelectionLength = 0;
            }
            this.richTextBoxShowFaomula.SelectedText = inserted;
        }
        /// <summary>
        /// 清除显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonA_Click(object sender, EventArgs e)
        {
            richTextBoxShowFaomula.Clear();
        }

        /// <summary>
        /// 输入运算符
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonKeyValue_Click(object sender, EventArgs e)
        {
            Button btnClick = sender as Button;
            if (btnClick != null)
            {
                string strClickText = btnClick.Text;
                // Captions map to tokens: 乘方 becomes "^", 根号 becomes "sqrt(", and trig captions
                // get "(" appended, so "cos" becomes "cos(". Others such as "PI", "(" and ")" are
                // inserted unchanged.
                if (strClickText == "乘方")
                {
                    strClickText = "^";
                }
                else if (strClickText == "根号")
                {
                    strClickText = "sqrt(";
                }
                else if (strClickText == "sin" || strClickText == "arcsin" || strClickText == "cos" || strClickText == "arccos" ||
                        strClickText == "tan" || strClickText == "arctan")
                {
                    strClickText += "(";
                }
                InsertText(strClickText);
            }
            // Returns focus so the caret stays in the formula box for further typing.
            richTextBoxShowFaomula.Focus();
        }

        /// <summary>
        /// 双击变量列表记录插入编辑框中
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listViewDimensionData_DoubleClick(object sender, EventArgs e)
        {
            ListViewItem item = listViewDimensionData.FocusedItem;
            if (item != null)
            {
                // Column 1 holds the dimension text added in Load; column 0 is only the row
                // number.
                InsertText(item.SubItems[1].Text);
            }
            this.richTextBoxShowFaomula.Focus();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string strFormula = this.richTextBoxShowFaomula.Text;
            // On a failed check the dialog stays open; only a passing check sets DialogResult.OK,
            // which closes the modal form.
            if (!m_CheckBillFormula.CheckData(strFormula))
            {
                TaskDialog.Show("提示", "表达式不合法，请重新输入表达式!");
                return;
            }
            DialogResult = DialogResult.OK;

        }
        /// <summary>
        /// 初始化尺寸标注列表数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ShowBillFormulaForm_Load(object sender, EventArgs e)
        {
            if (m_CheckBillFormula == null)
            {
                return;
            }
            foreach (KeyValuePair<string, bool> data in m_CheckBillFormula.GeoDimList)
            {
                // Numbers start at 1 and follow the current item count, so rows are numbered in
                // GeoDimList enumeration order.
                int index = this.listViewDimensionData.Items.Count + 1;
                ListViewItem item = new ListViewItem();
                item.Text = index.ToString();
                item.SubItems.Add(data.Key);
                // Entries whose value is false are drawn in blue, the colour the form's note
                // assigns to custom dimensions added in Revit.
                if (!data.Value) item.ForeColor = System.Drawing.Color.FromArgb(0, 0, 255);
                this.listViewDimensionData.Items.Add(item);
            }
        }
    }
}
