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
            buttonOK.Location = new Point(216, 96);
            buttonOK.Size = new Size(75, 26);
            buttonOK.Text = "确定";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Location = new Point(297, 96);
            buttonCancel.Size = new Size(75, 26);
            buttonCancel.Text = "取消";
            buttonCancel.DialogResult = DialogResult.Cancel;
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(384, 134);
            Controls.Add(labelPartName);
            Controls.Add(textBoxKeyword);
            Controls.Add(labelHint);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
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
