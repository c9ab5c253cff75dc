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
            buttonOK.Location = new Point(156, 242);
            buttonOK.Size = new Size(75, 26);
            buttonOK.Text = "确定";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Location = new Point(237, 242);
            buttonCancel.Size = new Size(75, 26);
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(324, 280);
            Controls.Add(listBoxRule);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "选择规则库";
            ResumeLayout(false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(SelectedRuleNameName))
                return;
            DialogResult = DialogResult.OK;
        }
    }
}
