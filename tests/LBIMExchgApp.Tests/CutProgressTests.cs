using System.Threading;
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
            CutComponentTests.JoinBar(cutBar);

            ImportHoles.CScrollBarMgr holeBar = ImportHoles.CScrollBarMgr.GetInstance();
            holeBar.StartScrollBar();
            RunToTheEnd(holeBar.SetProcessValue);
            CutComponentTests.JoinBar(holeBar);
        }

        /// <summary>Step 199 of 200, held while the form's 50 ms timer ticks, then the last step.</summary>
        private static void RunToTheEnd(System.Func<double, bool> setProcessValue)
        {
            Assert.True(setProcessValue(199 / 200.0));
            Thread.Sleep(300);
            Assert.True(setProcessValue(200 / 200.0));
        }
    }
}
