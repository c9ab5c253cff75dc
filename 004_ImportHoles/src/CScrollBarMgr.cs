/*
 * Shows a progress dialog on its own thread while the caller's thread does the work.
 * StartScrollBar resets the shared CProcessValue and starts a thread that runs the form modally;
 * the form's timer reads the value, and SetProcessValue writes it as a fraction. The close flag is
 * set either by CloseScrollBar or when the dialog returns.
 */
using System.Threading;

namespace ImportHoles
{
    public class CScrollBarMgr
    {
        static string m_strTitle = null;
        private Thread m_thread = null;
        private static bool m_bClosed = false;
        static CProcessValue m_ProcessValue = new CProcessValue();
        static ScrollBarForm m_scrollBarForm = null;
        private static CScrollBarMgr m_scrollBarMgr = null;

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

        public void CloseScrollBar()
        {
            Interlocked.Exchange(ref m_ProcessValue.m_iCloseFlag, 1);
        }

        public bool SetProcessValue(double dbValue)
        {
            // A set close flag returns false unless the user hid the form with its button; hiding
            // doesn't end the dialog, so progress is still accepted after it.
            if (m_ProcessValue.m_iCloseFlag == 1)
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

            m_scrollBarForm.SetProcessSpeed(ref m_ProcessValue);
            m_scrollBarForm.ShowDialog();

            // Reached once ShowDialog returns, whether the timer or the user closed the form, so
            // SetProcessValue then sees the close flag.
            Interlocked.Exchange(ref m_ProcessValue.m_iCloseFlag, 1);
        }

        #region Get/Set
        public static CScrollBarMgr GetInstance()
        {
            if (m_scrollBarMgr == null)
            {
                m_scrollBarMgr = new CScrollBarMgr();
            }

            return m_scrollBarMgr;
        }

        #endregion Get/Set
    }

    public class CProcessValue
    {
        public double m_dbValue;
        public int m_iCloseFlag;

        public CProcessValue()
        {

        }
    }
}
