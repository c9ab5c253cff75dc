using Autodesk.Revit.UI;

namespace RevitExtApplication
{
    /// <summary>
    /// The class Revit starts (named in LBIMExchgApp.addin); it hands start and stop to one LBIMAppEntry.
    /// </summary>
    public class LBIMExtApplication : IExternalApplication
    {
        private readonly LBIMAppEntry m_appEntry = new LBIMAppEntry();

        public Result OnStartup(UIControlledApplication application)
        {
            return m_appEntry.LbStartup(application);
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return m_appEntry.LbShutdown(application);
        }
    }
}
