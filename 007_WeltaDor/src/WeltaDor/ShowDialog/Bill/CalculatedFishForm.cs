/*
 * A fixed-size modal prompt built in code: a label with the question, OK and Cancel buttons from
 * the shared helper, and an OK handler that sets DialogResult.OK so the caller can branch on
 * ShowDialog's result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WeltaDor.ShowDialog.Bill
{
    /// <summary>
    /// 计算完成：确定显示报表，取消关闭
    /// </summary>
    public class CalculatedFishForm : Form
    {
        private Label labelMessage;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public CalculatedFishForm()
        {
            labelMessage = new Label();
            buttonOK = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            SuspendLayout();
            labelMessage.Location = new Point(12, 16);
            // At x=12 and 240 pixels wide, the label ends at 252, leaving the same 12-pixel margin
            // inside the 264-pixel client width.
            labelMessage.Size = new Size(240, 40);
            labelMessage.Text = "计算完成，是否显示报表？";
            ClientSize = new Size(264, 104);
            Controls.Add(labelMessage);
            DorneRa.CommonTools.AddOkCancelButtons(this, buttonOK, buttonCancel, new Point(96, 66), new EventHandler(buttonOK_Click));
            DorneRa.CommonTools.SetDialogStyle(this);
            Text = "计算完成";
            ResumeLayout(false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }
    }
}
