/*
 * A modal list of local rule library names, with the library currently in use preselected. OK or a
 * double-click closes it only when a name is selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorneRa
{
    /// <summary>
    /// 选择映射所用的规则库
    /// </summary>
    public class SelectedRuleForm : Form
    {
        private ListBox listBoxRule;
        private Button buttonOK;
        private Button buttonCancel;

        public SelectedRuleForm()
        {
            InitializeComponent();
            foreach (LBPartNode ruleLib in CMappingRuleMgr.Instance.LocalRartRuleLib)
            {
                listBoxRule.Items.Add(ruleLib.Name);
            }
            listBoxRule.SelectedItem = LBMappingCompMgr.Instance.CurPartRuleLibName;
        }

        /// <summary>
        /// 选中的规则库名称，没有选中时为""
        /// </summary>
        public string SelectedRuleNameName
        {
            get { return listBoxRule.SelectedItem == null ? "" : listBoxRule.SelectedItem.ToString(); }
        }

        private void InitializeComponent()
        {
            listBoxRule = new ListBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            listBoxRule.Location = new Point(12, 12);
            listBoxRule.Size = new Size(300, 220);
            listBoxRule.DoubleClick += new EventHandler(buttonOK_Click);
            ClientSize = new Size(324, 280);
            Controls.Add(listBoxRule);
            CommonTools.AddOkCancelButtons(this, buttonOK, buttonCancel, new Point(156, 242), new EventHandler(buttonOK_Click));
            CommonTools.SetDialogStyle(this);
            Text = "选择规则库";
            ResumeLayout(false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // With nothing selected, OK and double-click both do nothing, so the dialog stays open
            // until the user picks a name or presses Cancel.
            if (string.IsNullOrEmpty(SelectedRuleNameName))
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
