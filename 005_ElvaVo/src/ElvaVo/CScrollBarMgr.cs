/*
 * Runs a progress dialog on its own thread and lets the caller push progress into it or ask it to
 * close. Each StartScrollBar overload resets the shared CProcessValue and starts a thread that
 * builds the form, hands it that object, and blocks in ShowDialog. The caller then feeds fractions
 * through SetProcessValue and raises the close flag with CloseScrollBar. All state except the
 * thread is static, so GetInstance and every instance share one form, title, tip and value object.
 * Title and tip are written only by the overloads that take them, so values from an earlier start
 * persist.
 */
using System.Threading;

namespace ElvaVo
{
    public class CScrollBarMgr
    {
        private static string m_strTitle = null;
        private static string m_strTip = null;
        private static bool m_bClosed = false;
        private static CProcessValue m_ProcessValue = new CProcessValue();
        private static ScrollBarForm m_scrollBarForm = null;
        private static CScrollBarMgr m_scrollBarMgr = null;
        private Thread m_thread;

        public void StartScrollBar()
        {
            m_ProcessValue.m_dbValue = 0.0;
            m_ProcessValue.m_iCloseFlag = 0;
            m_thread = new Thread(new ThreadStart(RunScrollBarForm));
            m_thread.Start();
        }

        public void StartScrollBar(string sTitle)
        {
            m_strTitle = sTitle;
            m_ProcessValue.m_dbValue = 0.0;
            m_ProcessValue.m_iCloseFlag = 0;
            m_thread = new Thread(new ThreadStart(RunScrollBarForm));
            m_thread.Start();
        }

        public void StartScrollBar(string sTitle,string sTip)
        {
            m_strTitle = sTitle;
            m_strTip = sTip;
            m_ProcessValue.m_dbValue = 0.0;
            m_ProcessValue.m_iCloseFlag = 0;
            m_thread = new Thread(new ThreadStart(RunScrollBarForm));
            m_thread.Start();
        }

        public void CloseScrollBar()
        {
            // The form's next timer tick sees this flag and closes. From then on SetProcessValue
            // returns false unless the user has hidden the form.
            Interlocked.Exchange(ref m_ProcessValue.m_iCloseFlag, 1);
        }

        /// <summary>
        /// Returns false only when a close was requested and the form has not been hidden by its
        /// button. Otherwise it stores the fraction, which the form scales to its bar. A value of
        /// 1.0 or more also closes the form.
        /// </summary>
        public bool SetProcessValue(double dbValue)
        {
            if (1 == m_ProcessValue.m_iCloseFlag)
            {
                if (!m_scrollBarForm.m_bHide)
                {
                    return false;
                }
            }
            Interlocked.Exchange(ref m_ProcessValue.m_dbValue, dbValue);
            return true;
        }

        private static void RunScrollBarForm()
        {
            m_scrollBarForm = new ScrollBarForm();
            if (!string.IsNullOrEmpty(m_strTitle))
            {
                m_scrollBarForm.Text = m_strTitle;
            }
            m_scrollBarForm.m_sTip = m_strTip;
            m_scrollBarForm.SetProcessSpeed(ref m_ProcessValue);
            m_scrollBarForm.ShowDialog();
            // Runs after ShowDialog returns, whoever closed the form, so later SetProcessValue
            // calls return false unless the form was hidden.
            Interlocked.Exchange(ref m_ProcessValue.m_iCloseFlag, 1);
        }

        public static CScrollBarMgr GetInstance()
        {
            if (null == m_scrollBarMgr)
            {
                m_scrollBarMgr = new CScrollBarMgr();
            }
            return m_scrollBarMgr;
        }
    }
}
