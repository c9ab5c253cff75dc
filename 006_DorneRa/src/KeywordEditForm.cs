/*
 * Dialog that edits one part's keyword string. The caller sets CurPartName and CurPartKeywrod, and
 * the form shows them on load. OK copies the text box back into CurPartKeywrod and closes with
 * DialogResult.OK; Cancel leaves the property unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DorneRa
{
    /// <summary>
    /// 编辑部位关键字，多个关键字用";"分隔
    /// </summary>
    public class KeywordEditForm : Form
    {
        private Label labelPartName;
        private Label labelHint;
        private TextBox textBoxKeyword;
        private Button buttonOK;
        private Button buttonCancel;

        public KeywordEditForm()
        {
            InitializeComponent();
        }

        public LBPartNode CurSelectedRuleLib { get; set; }
        public string CurPartName { get; set; }
        public string CurPartKeywrod { get; set; }

        private void InitializeComponent()
        {
            labelPartName = new Label();
            labelHint = new Label();
            textBoxKeyword = new TextBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            SuspendLayout();
            labelPartName.Location = new Point(12, 12);
            labelPartName.Size = new Size(360, 20);
            textBoxKeyword.Location = new Point(12, 38);
            textBoxKeyword.Size = new Size(360, 23);
            labelHint.Location = new Point(12, 66);
            labelHint.Size = new Size(360, 20);
            labelHint.Text = "多个关键字用分号(;)分隔";
            labelHint.ForeColor = Color.Gray;
            ClientSize = new Size(384, 134);
            Controls.Add(labelPartName);
            Controls.Add(textBoxKeyword);
            Controls.Add(labelHint);
            CommonTools.AddOkCancelButtons(this, buttonOK, buttonCancel, new Point(216, 96), new EventHandler(buttonOK_Click));
            CommonTools.SetDialogStyle(this);
            Text = "编辑关键字";
            Load += new EventHandler(KeywordEditForm_Load);
            ResumeLayout(false);
        }

        private void KeywordEditForm_Load(object sender, EventArgs e)
        {
            labelPartName.Text = "部位名称：" + CurPartName;
            textBoxKeyword.Text = CurPartKeywrod;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            CurPartKeywrod = textBoxKeyword.Text;
            DialogResult = DialogResult.OK;
        }
    }
}
