/*
 * Runs ribbon commands by class name against a ribbon built by the test. Each toggle command hides
 * its own start button and shows its stop button, and a second run swaps them back. The account
 * commands read the helper's guest user and report through TaskDialog, whose last title and text
 * the tests inspect. MakeRibbon also fills LBIMAppUI's account-button fields by reflection, so the
 * account commands act on the same items whose visibility the tests read.
 */
using System;
using System.Linq;
using System.Reflection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ExternalAppUI;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>
    /// The ribbon commands run by the class names that LBIMAppUI registers. InitializeAppUi cannot run
    /// under Mono (its icons are WPF), so the ribbon items are made here through the stand-in with the
    /// tab, panel and item names that InitializeAppUi uses.
    /// </summary>
    public class RibbonCommandTests
    {
        /// <summary>
        /// All panel lookups go through this tab name, and the About text must begin with it.
        /// </summary>
        private const string Tab = "启明万通(Revit版)";

        private static UIControlledApplication MakeRibbon()
        {
            UIControlledApplication ribbon = new UIControlledApplication();
            ribbon.CreateRibbonTab(Tab);
            // The two toggle pairs sit on separate panels, which lets the test check that running
            // one command leaves the other pair alone.
            AddPair(ribbon.CreateRibbonPanel(Tab, "反查"), "StartSeekComponentBtn", "StopSeekComponentBtn", "ExternalAppCmd.LBIMSeekComponentCmd");
            AddPair(ribbon.CreateRibbonPanel(Tab, "孔洞"), "StartDataTransBtnData", "EndDataTransBtnData", "ExternalAppCmd.TransHoleDataCmd");

            // The account buttons, kept in LBIMAppUI's fields as InitializeAppUi keeps them.
            RibbonPanel account = ribbon.CreateRibbonPanel(Tab, "账号");
            // Each item returned by AddItem is stored in LBIMAppUI's private field, so the
            // commands change the very objects that Visible reads.
            SetField("m_accountOutBtn", account.AddItem(new PushButtonData("accountOutBtnData", "未登录", "", "ExternalAppCmd.AccountLogin")));
            SetField("m_accountInBtn", account.AddItem(new PushButtonData("accountInBtnData", "已登录", "", "ExternalAppCmd.AccountInfo")));
            SetField("m_changeActBtn", account.AddItem(new PushButtonData("changeActBtnData", "切换用户", "", "ExternalAppCmd.ChangeAccount")));
            SetField("m_mylubanBtn", account.AddItem(new PushButtonData("mylubanBtnData", "我的启明", "", "ExternalAppCmd.MyLubanSoft")));
            return ribbon;
        }

        /// <summary>
        /// Both buttons run the same class, and the stop button starts hidden, so a fresh pair
        /// shows only its start button.
        /// </summary>
        private static void AddPair(RibbonPanel panel, string start, string stop, string className)
        {
            panel.AddItem(new PushButtonData(start, start, "", className));
            panel.AddItem(new PushButtonData(stop, stop, "", className)).Visible = false;
        }

        private static void SetField(string name, RibbonItem item)
        {
            // This writes into the object GetInstance returns, and each MakeRibbon call overwrites
            // all four fields.
            typeof(LBIMAppUI).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(LBIMAppUI.GetInstance(), item);
        }

        private static Result Run(UIControlledApplication ribbon, string className)
        {
            // CreateInstance returns null for an unknown class name, so a misspelt name fails at
            // Execute with a NullReferenceException.
            IExternalCommand command = (IExternalCommand)typeof(LBIMAppUI).Assembly.CreateInstance(className);
            // Every run gets a new application and a fresh document over the same ribbon, so
            // consecutive runs share state only through the ribbon and LBIMAppUI.
            UIApplication app = new UIApplication(ribbon) { ActiveUIDocument = new UIDocument(new Document("Test")) };
            string message = "";
            return command.Execute(new ExternalCommandData(app), ref message, new ElementSet());
        }

        private static bool Visible(UIControlledApplication ribbon, string panel, string item)
        {
            UIApplication app = new UIApplication(ribbon);
            // Single throws when the panel or item is missing or repeated, so a misspelt name
            // fails the test instead of reading false.
            return app.GetRibbonPanels(Tab).Single(p => p.Name == panel).GetItems().Single(i => i.Name == item).Visible;
        }

        [Fact]
        public void EachToggleSwapsItsOwnPairAndBack()
        {
            UIControlledApplication ribbon = MakeRibbon();

            Assert.Equal(Result.Succeeded, Run(ribbon, "ExternalAppCmd.LBIMSeekComponentCmd"));
            Assert.False(Visible(ribbon, "反查", "StartSeekComponentBtn"));
            Assert.True(Visible(ribbon, "反查", "StopSeekComponentBtn"));
            Assert.True(Visible(ribbon, "孔洞", "StartDataTransBtnData"));

            Run(ribbon, "ExternalAppCmd.TransHoleDataCmd");
            Assert.False(Visible(ribbon, "孔洞", "StartDataTransBtnData"));
            Assert.True(Visible(ribbon, "孔洞", "EndDataTransBtnData"));

            // After a second run of each command, both pairs are back to start visible and stop
            // hidden.
            Run(ribbon, "ExternalAppCmd.LBIMSeekComponentCmd");
            Run(ribbon, "ExternalAppCmd.TransHoleDataCmd");
            Assert.True(Visible(ribbon, "反查", "StartSeekComponentBtn"));
            Assert.False(Visible(ribbon, "反查", "StopSeekComponentBtn"));
            Assert.True(Visible(ribbon, "孔洞", "StartDataTransBtnData"));
            Assert.False(Visible(ribbon, "孔洞", "EndDataTransBtnData"));
        }

        [Fact]
        public void AccountInfoShowsTheGuestFromTheHelper()
        {
            Assert.Equal(Result.Succeeded, Run(MakeRibbon(), "ExternalAppCmd.AccountInfo"));
            Assert.Equal("已登录", TaskDialog.LastTitle);
            // The guest's empty nickname leaves "用户名: " followed directly by the line break.
            Assert.Contains("用户名: \n", TaskDialog.LastText);
            Assert.Contains("服务包个数: 0", TaskDialog.LastText);
            Assert.Contains("网络服务: 无", TaskDialog.LastText);
        }

        [Fact]
        public void LoginAsGuestKeepsTheLoggedOutButtonsAndUpdateAsksToLogIn()
        {
            UIControlledApplication ribbon = MakeRibbon();

            // The guest login succeeds, but only the logged-out button stays visible.
            Assert.Equal(Result.Succeeded, Run(ribbon, "ExternalAppCmd.AccountLogin"));
            Assert.True(Visible(ribbon, "账号", "accountOutBtnData"));
            Assert.False(Visible(ribbon, "账号", "accountInBtnData"));
            Assert.False(Visible(ribbon, "账号", "mylubanBtnData"));

            // A guest gets the login dialog instead of the update check, and the buttons stay logged out.
            Assert.Equal(Result.Succeeded, Run(ribbon, "ExternalAppCmd.CheckUpdate"));
            Assert.True(Visible(ribbon, "账号", "accountOutBtnData"));
        }

        [Fact]
        public void MyLubanOpensTheLinkThroughTheHelper()
        {
            // Only the result is checked here.
            Assert.Equal(Result.Succeeded, Run(MakeRibbon(), "ExternalAppCmd.MyLubanSoft"));
        }

        [Fact]
        public void AboutAndHelpNameTheProductAndVersion()
        {
            Run(MakeRibbon(), "ExternalAppCmd.AboutLuban");
            Assert.Equal("关于", TaskDialog.LastTitle);
            // The About text is the tab name, a space and 7.1.0.
            Assert.Equal(Tab + " 7.1.0", TaskDialog.LastText);
            // A fresh ribbon is built for Help, and only its dialog title is checked.
            Run(MakeRibbon(), "ExternalAppCmd.ShowHelp");
            Assert.Equal("帮助", TaskDialog.LastTitle);
        }
    }
}
