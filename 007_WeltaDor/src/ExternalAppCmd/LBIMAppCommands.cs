/*
 * Defines the Revit commands behind the add-in's account, help and toggle ribbon buttons. The
 * account, link and update commands hand their work to the LBIMAppUI singleton. AccountInfo reads
 * the user record from the net server and shows it in a dialog. The two toggle commands each flip
 * a static flag that lasts as long as the add-in's assembly is loaded, and RibbonPair then shows
 * only the start or stop button that matches the flag.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using ExternalAppUI;
using LBNetProxyServer;

namespace ExternalAppCmd
{
    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class AccountLogin : IExternalCommand
    {
        /// <summary>
        /// Reports success whatever the login panel does. ChangeAccount inherits this method
        /// unchanged, so both buttons open the same panel.
        /// </summary>
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            LBIMAppUI.GetInstance().AccountPanelLogin();
            return Result.Succeeded;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class ChangeAccount : AccountLogin
    {
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class AccountInfo : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            Lb_UserInfo userInfo = LubanNetNamedPileServer.GetInstance().GetLBUserInfo();
            // Without user info the command fails and shows no dialog.
            if (userInfo == null)
            {
                return Result.Failed;
            }

            // One field per line; bOnlineService is shown as 有 or 无 rather than as a bool.
            TaskDialog.Show("已登录",
                "用户昵称: " + userInfo.strNickName + "\n" +
                "用户名: " + userInfo.strUserName + "\n" +
                "服务包个数: " + userInfo.nServiceCount + "\n" +
                "网络服务: " + (userInfo.bOnlineService ? "有" : "无") + "\n" +
                "个人服务包: " + userInfo.strVipServiceDetail + "\n" +
                "企业服务包: " + userInfo.strCorpServiceDetail);
            return Result.Succeeded;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class MyLubanSoft : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The result follows OpenMyLubanLink's return value, so false becomes a failed command
            // in Revit.
            return LBIMAppUI.GetInstance().OpenMyLubanLink() ? Result.Succeeded : Result.Failed;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class CheckUpdate : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Success is reported regardless of what CheckAppUpdate does.
            LBIMAppUI.GetInstance().CheckAppUpdate();
            return Result.Succeeded;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class AboutLuban : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The version is a literal here, not read from the assembly.
            TaskDialog.Show("关于", RibbonPair.TabName + " 7.1.0");
            return Result.Succeeded;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class ShowHelp : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // Nothing in the add-in says where help lives, so help names the product as About does.
            TaskDialog.Show("帮助", RibbonPair.TabName + " 7.1.0");
            return Result.Succeeded;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class LBIMSeekComponentCmd : IExternalCommand
    {
        /// <summary>
        /// Static, so the state survives between clicks. The first run sets it true and shows the
        /// stop button; the next run sets it false and shows the start button again.
        /// </summary>
        private static bool s_bSeeking = false;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            s_bSeeking = !s_bSeeking;
            RibbonPair.ShowState(commandData.Application, "反查", "StartSeekComponentBtn", "StopSeekComponentBtn", s_bSeeking);
            return Result.Succeeded;
        }
    }

    // 注意在此处修改Transaction 和Regeneration 属性
    [Autodesk.Revit.Attributes.TransactionAttribute(TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.RegenerationAttribute(RegenerationOption.Manual)]
    public class TransHoleDataCmd : IExternalCommand
    {
        private static bool s_bTransferring = false;

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            // The same toggle as the seek command, applied to the 孔洞 panel's pair of buttons.
            s_bTransferring = !s_bTransferring;
            RibbonPair.ShowState(commandData.Application, "孔洞", "StartDataTransBtnData", "EndDataTransBtnData", s_bTransferring);
            return Result.Succeeded;
        }
    }

    /// <summary>
    /// A start/stop button pair that shares one command: only the button for the next step is visible.
    /// </summary>
    internal static class RibbonPair
    {
        /// <summary>
        /// Used both to find the ribbon panels and as the product name in About and Help, so
        /// renaming the tab changes all three.
        /// </summary>
        internal const string TabName = "启明万通(Revit版)";

        internal static void ShowState(UIApplication app, string panelName, string startBtnName, string stopBtnName, bool bStarted)
        {
            // Only the panel named panelName is touched. Items other than the two named buttons
            // keep their visibility, and a name that matches nothing changes nothing.
            foreach (RibbonPanel panel in app.GetRibbonPanels(TabName))
            {
                if (panel.Name != panelName)
                    continue;
                foreach (RibbonItem item in panel.GetItems())
                {
                    // With bStarted true the start button hides and the stop button shows; false
                    // reverses both.
                    if (item.Name == startBtnName)
                        item.Visible = !bStarted;
                    else if (item.Name == stopBtnName)
                        item.Visible = bStarted;
                }
            }
        }
    }
}
