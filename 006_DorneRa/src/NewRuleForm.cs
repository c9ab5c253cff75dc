/*
 * A modal dialog for naming a new rule library and ticking existing libraries to merge into it.
 * The constructor fills the check list with the local library names, and after OK the caller reads
 * GetNewRuleName and GetSelectedRefRule. The OK handler checks the name and sets DialogResult.OK,
 * which closes the dialog, only when every check passes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DorneRa
{
    /// <summary>
    /// 新建规则库：名称，以及要合并的参考规则库
    /// </summary>
    public class NewRuleForm : Form
    {
        private Label labelName;
        private TextBox textBoxName;
        private Label labelRef;
        private CheckedListBox checkedListBoxRef;
        private Button buttonOK;
        private Button buttonCancel;

        public NewRuleForm()
        {
            InitializeComponent();
            foreach (LBPartNode ruleLib in CMappingRuleMgr.Instance.LocalRartRuleLib)
            {
                checkedListBoxRef.Items.Add(ruleLib.Name);
            }
        }

        public string GetNewRuleName()
        {
            return textBoxName.Text;
        }

        public List<string> GetSelectedRefRule()
        {
            List<string> refRules = new List<string>();
            // Only ticked items are returned, as their display names; with nothing ticked the list
            // is empty.
            foreach (object item in checkedListBoxRef.CheckedItems)
            {
                refRules.Add(item.ToString());
            }
            return refRules;
        }

        private void InitializeComponent()
        {
            labelName = new Label();
            textBoxName = new TextBox();
            labelRef = new Label();
            checkedListBoxRef = new CheckedListBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            labelName.Location = new Point(12, 15);
            labelName.Size = new Size(80, 20);
            labelName.Text = "规则名称：";
            textBoxName.Location = new Point(96, 12);
            textBoxName.Size = new Size(276, 23);
            labelRef.Location = new Point(12, 46);
            labelRef.Size = new Size(360, 20);
            labelRef.Text = "参考规则库：";
            checkedListBoxRef.CheckOnClick = true;
            checkedListBoxRef.Location = new Point(12, 70);
            checkedListBoxRef.Size = new Size(360, 160);
            ClientSize = new Size(384, 278);
            Controls.Add(labelName);
            Controls.Add(textBoxName);
            Controls.Add(labelRef);
            Controls.Add(checkedListBoxRef);
            CommonTools.AddOkCancelButtons(this, buttonOK, buttonCancel, new Point(216, 240), new EventHandler(buttonOK_Click));
            CommonTools.SetDialogStyle(this);
            Text = "新建规则库";
            ResumeLayout(false);
        }

        /// <summary>
        /// 名称的规则与规则库重命名相同：不为空、无空格、不重名、不超过20字符
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            string name = textBoxName.Text;
            string error = "";
            // The checks run in order and only the first failure is shown. For "a b" the space
            // error wins, and a 25-character name that already exists reports the duplicate, not
            // the length. The duplicate test is an exact, case-sensitive match.
            if (string.IsNullOrEmpty(name))
                error = "规则名称不为空！";
            else if (name.Contains(" "))
                error = "规则名称包含空格！";
            else if (-1 != CMappingRuleMgr.Instance.LocalRartRuleLib.FindIndex(s => s.Name.Equals(name)))
                error = "规则名称已存在！";
            else if (name.Length > 20)
                error = "规则名称超过20字符！";

            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, "albeno-提示");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
