/*
 * Two small modal dialogs for the bill screens, each built by hand in its constructor, with the OK
 * and Cancel buttons and the dialog look added by DorneRa.CommonTools and the OK button wired to
 * the form's own buttonOK_Click. For the trait editor, the caller loads the text with
 * SetRichTextViewValue, shows the form and, after OK, reads the edited text back with
 * GetRichTextViewValue. For the sheet picker, the caller fills the list with InitializeCombobox
 * before showing it, then reads GetSelectedSheetName and IsCoverExistingData after OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WeltaDor
{
    /// <summary>
    /// The columns of ShowBillForm's bill grid, in the designer's order.
    /// </summary>
    public enum CBillColumns
    {
        CIndex = 0,
        CCode = 1,
        CName = 2,
        CTrait = 3,
        CUnit = 4,
        CFormula = 5,
    }

    /// <summary>
    /// 项目特征编辑：多行文本，确定/取消
    /// </summary>
    public class ShowTraitEditForm : Form
    {
        private RichTextBox richTextBoxTrait;
        private Button buttonOK;
        private Button buttonCancel;

        public ShowTraitEditForm()
        {
            richTextBoxTrait = new RichTextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            // Layout is suspended while the controls are sized and added; ResumeLayout(false) ends
            // the suspension without forcing an immediate layout pass.
            SuspendLayout();
            richTextBoxTrait.Location = new Point(12, 12);
            richTextBoxTrait.Size = new Size(400, 240);
            ClientSize = new Size(424, 300);
            Controls.Add(richTextBoxTrait);
            // The button row at y=262 sits below the text box, which spans y=12 to 252, inside the
            // 300-pixel-high client area.
            DorneRa.CommonTools.AddOkCancelButtons(this, buttonOK, buttonCancel, new Point(256, 262), new EventHandler(buttonOK_Click));
            DorneRa.CommonTools.SetDialogStyle(this);
            Text = "项目特征";
            ResumeLayout(false);
        }

        public void SetRichTextViewValue(string strValue)
        {
            richTextBoxTrait.Text = strValue;
        }

        public string GetRichTextViewValue()
        {
            return richTextBoxTrait.Text;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown with ShowDialog closes it, and ShowDialog
            // returns OK.
            DialogResult = DialogResult.OK;
        }
    }

    /// <summary>
    /// 选择要导入的工作表，以及是否覆盖已有数据
    /// </summary>
    public class ShowSheetSelectForm : Form
    {
        private ComboBox comboBoxSheet;
        private CheckBox checkBoxCover;
        private Button buttonOK;
        private Button buttonCancel;

        public ShowSheetSelectForm()
        {
            comboBoxSheet = new ComboBox();
            checkBoxCover = new CheckBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            // DropDownList allows only listed names, so SelectedItem is either null or one of the
            // strings added by InitializeCombobox.
            comboBoxSheet.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxSheet.Location = new Point(12, 12);
            comboBoxSheet.Size = new Size(300, 25);
            checkBoxCover.Location = new Point(12, 46);
            checkBoxCover.Size = new Size(300, 24);
            checkBoxCover.Text = "覆盖已有数据";
            ClientSize = new Size(324, 118);
            Controls.Add(comboBoxSheet);
            Controls.Add(checkBoxCover);
            DorneRa.CommonTools.AddOkCancelButtons(this, buttonOK, buttonCancel, new Point(156, 80), new EventHandler(buttonOK_Click));
            DorneRa.CommonTools.SetDialogStyle(this);
            Text = "选择工作表";
            ResumeLayout(false);
        }

        /// <summary>
        /// Lists the sheet names and selects the first.
        /// </summary>
        public void InitializeCombobox(List<string> listSheetName)
        {
            comboBoxSheet.Items.Clear();
            foreach (string strName in listSheetName)
            {
                comboBoxSheet.Items.Add(strName);
            }
            // With an empty list nothing is selected, so GetSelectedSheetName returns null and
            // buttonOK_Click returns without closing the form.
            if (comboBoxSheet.Items.Count > 0)
            {
                comboBoxSheet.SelectedIndex = 0;
            }
        }

        public bool IsCoverExistingData()
        {
            return checkBoxCover.Checked;
        }

        public string GetSelectedSheetName()
        {
            return comboBoxSheet.SelectedItem as string;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (null == comboBoxSheet.SelectedItem)
            {
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
