/*
 * Checks the progress bars of ElvaVo and ImportHoles in two ways. First, a run fed fractional
 * steps is never told to stop before it ends. Second, closing a bar form asks first and closes
 * only on Yes.
 */
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The progress bars of 005 (ElvaVo) and 004 (ImportHoles) stop a run only when closed.</summary>
    public class CutProgressTests
    {
        [Fact]
        public void ARunOfMoreThanAHundredStepsIsNotToldToStopBeforeItsLastStep()
        {
            ElvaVo.CScrollBarMgr cutBar = ElvaVo.CScrollBarMgr.GetInstance();
            cutBar.StartScrollBar("", "");
            RunToTheEnd(cutBar.SetProcessValue);
            // The bar's thread must end once the last step is reported.
            CutComponentTests.JoinBar(cutBar);

            ImportHoles.CScrollBarMgr holeBar = ImportHoles.CScrollBarMgr.GetInstance();
            holeBar.StartScrollBar();
            RunToTheEnd(holeBar.SetProcessValue);
            CutComponentTests.JoinBar(holeBar);
        }

        /// <summary>Step 199 of 200, held while the form's 50 ms timer ticks, then the last step.</summary>
        private static void RunToTheEnd(System.Func<double, bool> setProcessValue)
        {
            // The step 199/200 is 0.995, or 99.5 percent, just short of the end. The 300 ms hold
            // spans about six ticks of the form's timer, and every call must still return true.
            Assert.True(setProcessValue(199 / 200.0));
            Thread.Sleep(300);
            Assert.True(setProcessValue(200 / 200.0));
        }

        [Fact]
        public void AnsweringNoToTheClosePromptKeepsTheBarOpen()
        {
            ElvaVo.ScrollBarForm cutForm = new ElvaVo.ScrollBarForm { m_sTip = "是否终止构件剪切？" };
            // The same form is reused: after No it is still open, so it can be closed again with
            // Yes.
            Assert.False(CloseAnswering(cutForm, DialogResult.No).IsDisposed);
            Assert.True(CloseAnswering(cutForm, DialogResult.Yes).IsDisposed);

            ImportHoles.ScrollBarForm holeForm = new ImportHoles.ScrollBarForm();
            Assert.False(CloseAnswering(holeForm, DialogResult.No).IsDisposed);
            Assert.True(CloseAnswering(holeForm, DialogResult.Yes).IsDisposed);
        }

        /// <summary>The user clicks the bar's close box and answers the prompt that comes up.</summary>
        private static Form CloseAnswering(Form form, DialogResult answer)
        {
            form.Show();
            // form.Close blocks while the modal prompt is up, so this timer answers it from inside
            // that prompt's message loop. It is started before Close so that it can tick there.
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += (sender, e) =>
            {
                Form prompt = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Modal);
                if (prompt != null)
                {
                    user.Stop();
                    // Setting DialogResult ends the prompt's modal loop with the chosen answer,
                    // which lets Close return.
                    prompt.DialogResult = answer;
                }
            };
            user.Start();
            form.Close();
            user.Dispose();
            return form;
        }
    }
}
