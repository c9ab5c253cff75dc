/*
 * A small progress dialog that polls a shared CProcessValue on a timer and fills its bar from it.
 * Closing from the title bar asks the user to confirm, while a close made by the timer, or a form
 * hidden with the button, skips the prompt.
 */
using System.Windows.Forms;

namespace ImportHoles
{
    public partial class ScrollBarForm : Form
    {
        /// <summary>
        /// Cleared before any close the code itself makes, so only a close by the user triggers the
        /// confirmation.
        /// </summary>
        private bool b_bShowClosingTip = true;    // 打开“是否终止孔洞数据导入？”提示窗口
        public ScrollBarForm()
        {
            InitializeComponent();    // function for Designer support
        }

        // 传入孔洞数据写入进度条值，//设置进度条速度
        public void SetProcessSpeed(ref CProcessValue dbProcessValue)
        {
            m_dbProcessValue = dbProcessValue;
            Processtimer.Start();
        }

       // “隐藏”按钮事件
        private void button1_Click(object sender, System.EventArgs e)
        {
            m_bHide = true;

            b_bShowClosingTip = false;
            this.Hide();
        }

        // 计时器，刷新进度
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            if (m_dbProcessValue == null)
            {
                m_dbProcessValue = new CProcessValue();
                
            }

            // The value is a fraction of Maximum: 0.37 with the default Maximum of 100 shows 37.
            double timerpro = HoleDataprogressBar.Maximum * m_dbProcessValue.m_dbValue;
            HoleDataprogressBar.Value = (int)timerpro;  // 进度条进度条

            // The form closes itself once progress reaches 1 or the close flag is set.
            if (m_dbProcessValue.m_dbValue >= 1.0 || m_dbProcessValue.m_iCloseFlag == 1)
            {
                Processtimer.Stop();
                b_bShowClosingTip = false;
                this.Close();
            }
        }

        // 点击关闭事件
        private void ScrollBarForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (!b_bShowClosingTip)
                return;

            System.Windows.Forms.DialogResult iDialog = System.Windows.Forms.MessageBox.Show(
                "是否终止孔洞数据导入？", "提示",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Answering No cancels the close, so the dialog stays open and the close flag stays
            // unset.
            if (System.Windows.Forms.DialogResult.Yes == iDialog)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }

        }
    }
}
