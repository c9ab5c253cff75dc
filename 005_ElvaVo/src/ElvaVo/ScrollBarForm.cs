/*
 * Progress dialog that polls a shared CProcessValue on each 50 ms timer tick and mirrors its
 * fraction onto the bar. SetProcessSpeed starts that timer, so it must be called before the dialog
 * is shown. The hide button hides the form without closing it. A close started by the user asks
 * the optional tip question and is cancelled on No.
 */
using System;
using System.Windows.Forms;

namespace ElvaVo
{
    public partial class ScrollBarForm : Form
    {

        public string m_sTip;
        public bool m_bHide;

        public ScrollBarForm()
        {
            InitializeComponent();
        }

        private CProcessValue m_dbProcessValue;

        public void SetProcessSpeed(ref CProcessValue dbProcessValue)
        {
            m_dbProcessValue = dbProcessValue;
            Processtimer.Start();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // m_bHide lets the manager keep accepting progress values after a close request.
            m_bHide = true;
            b_bShowClosingTip = false;
            this.Hide();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Falls back to an empty value object (fraction 0, flag 0), so the bar stays at zero.
            if (null == m_dbProcessValue)
            {
                m_dbProcessValue = new CProcessValue();
            }
            // Scales the fraction by the bar's Maximum, for example 0.375 × 100 = 37.5, which the
            // cast truncates to 37.
            double iValue = HoleDataprogressBar.Maximum * m_dbProcessValue.m_dbValue;
            HoleDataprogressBar.Value = (int)iValue;
            // Closes once the fraction reaches 1 or the manager raises the close flag, and
            // clears the tip flag so this close never prompts.
            if ((m_dbProcessValue.m_dbValue >= 1.0) ||
                (1 == m_dbProcessValue.m_iCloseFlag ))
            {
                Processtimer.Stop();
                b_bShowClosingTip = false;
                Close();
            }
        }
        private void ScrollBarForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The button and the timer clear this flag before closing, so only a close by the user
            // can prompt. With no tip set, the close goes ahead; Yes allows it and No cancels it.
            if (!b_bShowClosingTip)
            {
                return;
            }
            if (string.IsNullOrEmpty(m_sTip))
            {
                return;
            }
            DialogResult diaResult = MessageBox.Show(m_sTip,
                "提示",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);

            if (DialogResult.Yes == diaResult)
            {
                e.Cancel = false;
            }
            else
            {
                e.Cancel = true;
            }
        }
        private bool b_bShowClosingTip = true;
    }
}
