/*
 * Checks that the licence helper, reached through the pipe server object from GetInstance, fails
 * the certificate-file check and the application licence check. It also checks that the helper
 * reports a free user with an empty nickname, and that the import command then returns Failed
 * without adding anything to its document.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using LBNetProxyServer;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>The add-in's own pipe client against the helper stand-in that it starts beside the assembly.</summary>
    public class LicenceHelperTests
    {
        [Fact]
        public void HelperRefusesTheLicenceChecksAndReportsAGuest()
        {
            LubanNetNamedPileServer server = LubanNetNamedPileServer.GetInstance();

            // The certificate check takes a version string; false here and eUnCheck on the next
            // line are the two refusals the import command is expected to stop at.
            Assert.False(server.CheckCertFile("7.1.0"));
            Assert.Equal(eCheckState.eUnCheck, server.CheckAppLicense());
            Lb_UserInfo user = server.GetLBUserInfo();
            Assert.Equal(LB_USER_TYPE.LB_USER_TYPE_FREE, user.nUserType);
            Assert.Equal("", user.strNickName);
        }

        [Fact]
        public void ImportCommandStopsAtTheRefusedLicence()
        {
            Document doc = new Document("Licence");
            UIApplication app = new UIApplication(new UIControlledApplication()) { ActiveUIDocument = new UIDocument(doc) };
            string message = "";

            // The command runs with an empty message and an empty element set, and only its result
            // and the document's element count are checked afterwards.
            Result result = new ExternalAppCmd.LBIMImportCmd().Execute(new ExternalCommandData(app), ref message, new ElementSet());

            Assert.Equal(Result.Failed, result);
            Assert.Single(doc.Elements);  // only the project information: nothing was imported
        }
    }
}
