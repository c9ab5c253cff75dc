/*
 * Runs the add-in's startup and shutdown. LbStartup builds the ribbon first, then checks the
 * certificate, starts the network service and the message service, checks for updates and
 * refreshes the account buttons. A failed check or service start shows an error and returns
 * Failed, which skips the later steps. LbShutdown logs out before closing the network service.
 */
using System;
using System.Windows;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using ExternalAppUI;
using WeltaDor;
using LBNetProxyServer;


namespace RevitExtApplication
{
    public class LBIMAppEntry
    {
        #region Class Members

        private static AddInId m_lbimExtAppID = new AddInId(new Guid(WeltaDor.Properties.Resources.LBIMExtAppID));  

        #endregion

        #region "Startup与shutdown"

        public Result LbStartup(UIControlledApplication application)
        {
            // The ribbon is built before any check, so its tab and panels already exist even when
            // a later step fails.
            if(!LBIMAppUI.GetInstance().InitializeAppUi(application))
                return Result.Failed;

            //用户验证
            String strVersion = "7.1.0";
            if (!LubanNetNamedPileServer.GetInstance().CheckCertFile(strVersion))
            {
                TaskDialog.Show("ERROR", "User Check failed.");
                return Result.Failed;
            }

            //连接Server端
            if (!LubanNetNamedPileServer.GetInstance().StartNetService(strVersion))
            {
                TaskDialog.Show("ERROR", "NetService Start failed.");
                return Result.Failed;
            }
            LubanNetNamedPileServer.GetInstance().StartMsgService();
            LubanNetNamedPileServer.GetInstance().CheckUpdate4App(false);
            // Runs last, after the services have started, so the account buttons show the current
            // login state.
            LBIMAppUI.GetInstance().RefreshAccountState();

            return Result.Succeeded;
        }

        public Result LbShutdown(UIControlledApplication application)
        {
            LubanNetNamedPileServer.GetInstance().Logout();

            //与服务器端断开
            if (!LubanNetNamedPileServer.GetInstance().CloseNetService())
            {
                // Logout has already run by this point even when closing the service fails.
                return Result.Failed;
            }

            return Result.Succeeded;
        }
        #endregion
    }
}
