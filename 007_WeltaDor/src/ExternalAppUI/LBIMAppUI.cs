/*
 * Builds the add-in's Revit ribbon. It creates one tab with panels for import, mapping, export,
 * reverse lookup, bill lists, nodes, hole transfer, component cutting, account and help. Each
 * button names a command class in the same assembly and loads a large icon from a res folder one
 * level above the assembly directory. One shared instance, reached through GetInstance, keeps the
 * four account buttons, so RefreshAccountState can later switch which of them are visible from
 * user info fetched from LubanNetNamedPileServer. InitializeAppUi must therefore run before any
 * method that touches those buttons. The tooltip helpers use reflection to reach the underlying
 * Autodesk.Windows ribbon item and attach rich tooltips to it.
 */
using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Reflection;
using System.Windows;
using LBNetProxyServer;
using System.Drawing;
using System.Collections.Generic;

namespace ExternalAppUI
{
    /// <summary>
    /// Contains information that is to be saved in the cache
    /// </summary>
    public class LBIMAppUI
    {
        #region Class Members
        // single revit command ui
        private static LBIMAppUI lbimAppUI = null;
        /// <summary>
        /// Path of the DLL that holds this UI code and every command class named by the buttons;
        /// each PushButtonData gets it so Revit can load the class to run on a click.
        /// </summary>
        private static string m_strExecutingAssemblyPath = Assembly.GetExecutingAssembly().Location;
        /// <summary>
        /// Only the four account buttons are kept as fields; every other button becomes unreachable
        /// once InitializeAppUi returns, so only these can have their visibility changed later.
        /// </summary>
        PushButton m_accountOutBtn = null;
        PushButton m_accountInBtn = null;
        PushButton m_mylubanBtn = null;
        PushButton m_changeActBtn = null;
        /// <summary>
        /// User info cached by the last RefreshAccountState call; CanExport and CheckAppUpdate read
        /// this cached copy instead of fetching it again, so they rely on a refresh having run
        /// first (LbStartup does one).
        /// </summary>
        Lb_UserInfo m_UserInfo = null;

        /// <summary>
        /// Assembly folder, set in InitializeAppUi; every icon path is built as this folder plus
        /// "\..\res\" plus the file name.
        /// </summary>
        string m_strLbimAppPath = "";
        #endregion

        /// <summary>
        /// Private, so the only instance is the one handed out by GetInstance.
        /// </summary>
        private LBIMAppUI()
        {
        }

        /// <summary>
        /// 实现单件模式
        /// </summary>
        /// <returns></returns>
        public static LBIMAppUI GetInstance()
        {
            // The first call creates the instance and later calls return the same object, which
            // keeps the button references stored by InitializeAppUi reachable from the commands.
            if (null == lbimAppUI)
            {
                lbimAppUI = new LBIMAppUI();
            }

            return lbimAppUI;
        }

        /// <summary>
        /// the main function for building ui.
        /// </summary>
        /// <param name="rvtAppUi">revit application ui object</param>
        public bool InitializeAppUi(UIControlledApplication rvtAppUi)
        {
            //创建Ribbon Tab
            rvtAppUi.CreateRibbonTab("启明万通(Revit版)");

            #region 获取工具条图标所在的目录
            string assemblyFullName = m_strExecutingAssemblyPath;

            //格式类似于：E:\LBIM7.3\MapApp\LBIMExchgApp\bin\Debug\LBIMExchgApp.dll
            // Keeps only the folder, so "...\Debug\LBIMExchgApp.dll" becomes "...\Debug"; the
            // icons are read from the sibling "res" folder one level up.
            m_strLbimAppPath = System.IO.Path.GetDirectoryName(assemblyFullName);
            #endregion

            #region 导入菜单
            // Every panel is created under the same tab caption passed to CreateRibbonTab; the
            // captions must match exactly for Revit to find the tab.
            RibbonPanel importpanel = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "导入");
            // The first argument is the button's internal name and must be unique within the
            // panel; the last is the full class name Revit instantiates from the assembly when the
            // button is clicked.
            var importBtn = new PushButtonData("importBtnData", "导入LBIM",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMImportCmd");

            // Example: with m_strLbimAppPath "E:\App\bin" the URI is "E:\App\bin\..\res\LBI.png",
            // which resolves to "E:\App\res\LBI.png".
            importBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\LBI.png", UriKind.Absolute));
            importpanel.AddItem(importBtn);
            #endregion

            #region 映射菜单
            RibbonPanel mappingpanel = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "映射");
            PushButtonData mappingRuleBtn = new PushButtonData("mappingRuleBtnData", "映射规则",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMMappingRuleCmd");

            mappingRuleBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\MapRule.png", UriKind.Absolute));
            mappingpanel.AddItem(mappingRuleBtn);

            PushButtonData mappingModelBtn = new PushButtonData("mappingModelBtnData", "模型映射",
                                                         m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMMappingModelCmd");
            mappingModelBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\MapModel.png", UriKind.Absolute));
            mappingpanel.AddItem(mappingModelBtn);
            #endregion

            #region 导出菜单
            RibbonPanel exportpanel = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "导出");
            PushButtonData exportBtn = new PushButtonData("exportBtnData", "导出LBIM",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMExportLbimCmd");
            exportBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\LBT.png", UriKind.Absolute));
            exportpanel.AddItem(exportBtn);

            PushButtonData exportPDSBtn = new PushButtonData("exportPDSBtnData", "导出PDS",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMExportPDSCmd");
            exportPDSBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\LBPDS.png", UriKind.Absolute));
            exportpanel.AddItem(exportPDSBtn);
            #endregion

            #region 反查模块
            RibbonPanel PnlSeekComponent = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "反查");
            PushButtonData btnStartSeekComponent = new PushButtonData("StartSeekComponentBtn", "开启反查",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMSeekComponentCmd");
            btnStartSeekComponent.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\SeekS.png", UriKind.Absolute));
            PnlSeekComponent.AddItem(btnStartSeekComponent);

            // Runs the same LBIMSeekComponentCmd class as the start button; only the internal name
            // StopSeekComponentBtn tells the two apart.
            PushButtonData btnStopSeekComponent = new PushButtonData("StopSeekComponentBtn", "关闭反查",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMSeekComponentCmd");
            btnStopSeekComponent.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\SeekE.png", UriKind.Absolute));
            PnlSeekComponent.AddItem(btnStopSeekComponent);

            // Hides the stop button at startup so only the start button shows. The panel is
            // searched because the AddItem result was not kept. IndexOf is a substring test, and
            // break stops at the first item whose name contains the text.
            foreach (RibbonItem it in PnlSeekComponent.GetItems())
            {
                if (it.Name.IndexOf("StopSeekComponentBtn") >= 0)
                {
                    it.Visible = false;
                    break;
                }
            }
            #endregion

            #region 清单模块
            RibbonPanel QinDanpanel = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "清单");


            PushButtonData QinDanAssociationBtn = new PushButtonData("QinDanAssociationBtn", "清单关联",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMQinDanAssociationCmd");

            QinDanAssociationBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\Bill_A.png", UriKind.Absolute));

            QinDanpanel.AddItem(QinDanAssociationBtn);

            PushButtonData ExternalQinDanBtn = new PushButtonData("ExternalQinDanBtnQinDanBtn", "外部清单",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMExternalQinDanCmd");

            ExternalQinDanBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\Bill_W.png", UriKind.Absolute));

            QinDanpanel.AddItem(ExternalQinDanBtn);
            #endregion

            #region 节点

            RibbonPanel nodeButtonError = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "节点");


            PushButtonData exportNodeBtn = new PushButtonData("exportNodeBtnData", "导出rndg",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMExportndgCmd");

            exportNodeBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\LBNDG.png", UriKind.Absolute));

            nodeButtonError.AddItem(exportNodeBtn);

            PushButtonData rebarNodeBtn = new PushButtonData("rebarNodeBtnData", "钢筋节点",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.LBIMRebarndgCmd");

            rebarNodeBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\OPNDG.png", UriKind.Absolute));

            nodeButtonError.AddItem(rebarNodeBtn);
            #endregion

            #region 孔洞导出

            RibbonPanel holeExportPanel = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "孔洞");

            PushButtonData btStartDataTrans = new PushButtonData("StartDataTransBtnData", "开始传输",
                m_strExecutingAssemblyPath, "ExternalAppCmd.TransHoleDataCmd");

            btStartDataTrans.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\BeginTrans.png", UriKind.Absolute));
            holeExportPanel.AddItem(btStartDataTrans);

            PushButtonData btEndDataTrans = new PushButtonData("EndDataTransBtnData", "停止传输",
                m_strExecutingAssemblyPath, "ExternalAppCmd.TransHoleDataCmd");

            btEndDataTrans.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\StopTrans.png", UriKind.Absolute));
            // Here the AddItem result is cast and kept, so the stop-transfer button can be hidden
            // directly without searching by name.
            RibbonItem endTransDataBtn = holeExportPanel.AddItem(btEndDataTrans) as PushButton;
            //先隐藏
            endTransDataBtn.Visible = false;

            PushButtonData btReloadHoleData = new PushButtonData("ImportDataBtnData", "导入数据",
                m_strExecutingAssemblyPath, "ExternalAppCmd.ImportHoleDataCmd");

            btReloadHoleData.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\LoadHole.png", UriKind.Absolute));

            holeExportPanel.AddItem(btReloadHoleData);

            #endregion

            #region 构件剪切
            RibbonPanel PnlComponent = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "构件");

            PushButtonData btnCutComponent = new PushButtonData("CutComponentBtnData", "构件剪切",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.CutComponentDataCmd");
            btnCutComponent.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\CutComp.png", UriKind.Absolute));
            PnlComponent.AddItem(btnCutComponent);
            #endregion

            #region 账号菜单
            RibbonPanel acctpanel = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "账号");
            var accountOutBtn = new PushButtonData("accountOutBtnData", "未登录",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.AccountLogin");

            accountOutBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\NACCT.png", UriKind.Absolute));
            // The account panel starts in the logged-out view, with only the "未登录" button visible;
            // RefreshAccountState later flips these four buttons.
            m_accountOutBtn = acctpanel.AddItem(accountOutBtn) as PushButton;
            m_accountOutBtn.Visible = true;

            var accountInBtn = new PushButtonData("accountInBtnData", "已登录",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.AccountInfo");

            accountInBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\YACCT.png", UriKind.Absolute));
            m_accountInBtn = acctpanel.AddItem(accountInBtn) as PushButton;
            m_accountInBtn.Visible = false;

            PushButtonData changeActBtn = new PushButtonData("changeActBtnData", "切换用户",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.ChangeAccount");

            changeActBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\Change.png", UriKind.Absolute));
            m_changeActBtn = acctpanel.AddItem(changeActBtn) as PushButton;
            m_changeActBtn.Visible = false;

            PushButtonData mylubanBtn = new PushButtonData("mylubanBtnData", "我的启明",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.MyLubanSoft");

            mylubanBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\MyLB.png", UriKind.Absolute));
            m_mylubanBtn = acctpanel.AddItem(mylubanBtn) as PushButton;
            m_mylubanBtn.Visible = false;
            #endregion

            #region 帮助菜单
            RibbonPanel helppanel = rvtAppUi.CreateRibbonPanel("启明万通(Revit版)", "其它");

            PushButtonData updateBtn = new PushButtonData("updateBtnData", "检查更新",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.CheckUpdate");

            updateBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\Update.png", UriKind.Absolute));
            helppanel.AddItem(updateBtn);

            PushButtonData aboutBtn = new PushButtonData("aboutBtnData", "关于",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.AboutLuban");

            aboutBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\LBTS.png", UriKind.Absolute));
            helppanel.AddItem(aboutBtn);

            PushButtonData helpBtn = new PushButtonData("helpBtnData", "帮助",
                                                        m_strExecutingAssemblyPath, "ExternalAppCmd.ShowHelp");

            helpBtn.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(m_strLbimAppPath + "\\..\\res\\Help.png", UriKind.Absolute));
            helppanel.AddItem(helpBtn);

            #endregion

            // Always returns true; a failure while creating a panel or an icon comes out as an
            // exception instead.
            return true;
        }

        /// <summary>
        /// release the resource of ui.
        /// </summary>
        public bool ReleaseAppUi()
        {
            // Holds nothing to release and always reports success.
            return true;
        }

        public void RefreshAccountState()
        {
            // Fetches the current user from the shared server object and caches it for CanExport
            // and CheckAppUpdate.
            m_UserInfo = LubanNetNamedPileServer.GetInstance().GetLBUserInfo();

            // The logged-out view is chosen only for type LB_USER_TYPE_FREE with an empty
            // nickname. Example: a free user with nickname "abc" gets the logged-in view with
            // tooltip "abc". Any other user type gets the logged-in view even without a nickname.
            bool bHasQuickLogin = !String.IsNullOrEmpty(m_UserInfo.strNickName);

            //对游客模式处理
            if (m_UserInfo.nUserType == LB_USER_TYPE.LB_USER_TYPE_FREE && !bHasQuickLogin)
            {
                //未登录
                m_accountInBtn.Visible = false;
                // Clears the tooltip so the previous user's name does not stay on the hidden
                // button.
                m_accountInBtn.ToolTip = "";

                m_mylubanBtn.Visible = false;
                m_changeActBtn.Visible = false;

                m_accountOutBtn.Visible = true;
            }
            else
            {
                //已登录
                m_accountInBtn.Visible = true;
                // Shows the nickname when there is one, otherwise the user name.
                m_accountInBtn.ToolTip = bHasQuickLogin ? m_UserInfo.strNickName : m_UserInfo.strUserName;

                m_mylubanBtn.Visible = true;
                m_changeActBtn.Visible = true;

                // After either branch, exactly one of the logged-in and logged-out buttons is
                // visible.
                m_accountOutBtn.Visible = false;
            }
        }

        /// <summary>
        /// Refuses export only when the certificate check for "7.1.0" fails and the cached user
        /// type is LB_USER_TYPE_FREE. Example: check fails with a free user gives false; check
        /// fails with any other type gives true. The decision uses the cached m_UserInfo; the
        /// refresh that follows only updates the buttons.
        /// </summary>
        public Boolean CanExport()
        {
            // Same version string that LbStartup passes to CheckCertFile.
            string strVersion = "7.1.0";
            bool bAccountValid = true;
            if (!LubanNetNamedPileServer.GetInstance().CheckCertFile(strVersion))
            {
                if (m_UserInfo.nUserType == LB_USER_TYPE.LB_USER_TYPE_FREE)
                {
                    bAccountValid = false;
                }
            }

            RefreshAccountState();

            return bAccountValid;
        }

        public void AccountPanelLogin()
        {
            // The dialog runs first and the refresh comes after it, so the buttons reflect
            // whatever account the user ends up with.
            LubanNetNamedPileServer.GetInstance().ShowChangeAccountDlg();

            RefreshAccountState();
        }

        public void CheckAppUpdate()
        {

            //对游客模式处理
            bool bHasQuickLogin = !String.IsNullOrEmpty(m_UserInfo.strNickName);
            // Same guest test as RefreshAccountState, applied to the cached info: a guest is sent
            // to the login dialog instead of an update check.
            if (m_UserInfo.nUserType == LB_USER_TYPE.LB_USER_TYPE_FREE && !bHasQuickLogin)
            {
                LubanNetNamedPileServer.GetInstance().ShowChangeAccountDlg();
                RefreshAccountState();
            }
            else
            {
                // Startup calls this with false; here the user asked for the check explicitly, and
                // true is passed.
                LubanNetNamedPileServer.GetInstance().CheckUpdate4App(true);
            }


        }

        public Boolean OpenMyLubanLink()
        {
            Boolean bSuccess = true;
            // Shows an error dialog and returns false when OpenHyperLink reports failure;
            // otherwise returns true.
            if (!LubanNetNamedPileServer.GetInstance().OpenHyperLink(1))
            {
                TaskDialog.Show("ERROR", "NetService Start failed.");
                bSuccess = false;
            }

            return bSuccess;
        }


        #region "ribbon item tool tip"

        /// <summary>
        /// Builds a rich tooltip from the LB_ToolTip fields. Title and text are always set, while
        /// the video and image are attached only when their files exist. Any exception while
        /// loading the media is swallowed, so the text part is still applied.
        /// </summary>
        public void AddRibbonItemToolTip(RibbonItem rvtRibbonItem, LB_ToolTip stToolTip)
        {
            Autodesk.Windows.RibbonToolTip rvtBibbonTooltip = new Autodesk.Windows.RibbonToolTip();
            rvtBibbonTooltip.Title = stToolTip.strTitle;
            rvtBibbonTooltip.Content = stToolTip.strContent;
            rvtBibbonTooltip.ExpandedContent = stToolTip.strExpandedContent;

            try
            {
                // File.Exists returns false for a null or empty path, so an unset media path just
                // skips this step.
                if (System.IO.File.Exists(stToolTip.strExpandedVideoPath))
                {
                    Uri videoUri = new Uri(stToolTip.strExpandedVideoPath);
                    rvtBibbonTooltip.ExpandedVideo = videoUri;
                }

                if (System.IO.File.Exists(stToolTip.strExpandedImagePath))
                {
                    System.Windows.Media.Imaging.BitmapImage bitmapImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(stToolTip.strExpandedImagePath));
                    rvtBibbonTooltip.ExpandedImage = bitmapImage;
                }
            }
            catch (Exception ex)
            {
            }
            // Reached even when loading the media threw, so the tooltip always carries at least
            // its text.
            SetRibbonItemToolTip(rvtRibbonItem, rvtBibbonTooltip);
        }

        /// <summary>
        /// Leaves the item unchanged when the underlying ribbon item can't be found.
        /// </summary>
        private void SetRibbonItemToolTip(RibbonItem item, Autodesk.Windows.RibbonToolTip toolTip)
        {
            Autodesk.Windows.RibbonItem itemUI = GetRibbonItemByMethod(item);
            if (itemUI == null)
                return;
            itemUI.ToolTip = toolTip;
        }

        /// <summary>
        /// Calls the non-public instance method getRibbonItem on the Revit API wrapper to get the
        /// Autodesk.Windows item behind it. If no such method exists, GetMethod returns null and
        /// the chained Invoke throws, so callers get an exception rather than null.
        /// </summary>
        private Autodesk.Windows.RibbonItem GetRibbonItemByMethod(RibbonItem item)
        {
            return item.GetType().GetMethod("getRibbonItem", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(item,null) as Autodesk.Windows.RibbonItem;
        }

        /// <summary>
        /// Walks every tab, panel and item of the Revit ribbon control and returns the first item
        /// whose AutomationName equals the API item's Name, or null when none matches.
        /// </summary>
        private Autodesk.Windows.RibbonItem GetRibbonItemByControl(RibbonItem item)
        {
            foreach (Autodesk.Windows.RibbonTab tab in UIFramework.RevitRibbonControl.RibbonControl.Tabs)
            {
                foreach (Autodesk.Windows.RibbonPanel panel in tab.Panels)
                {
                    foreach (Autodesk.Windows.RibbonItem each in panel.Source.Items)
                    {
                        if (each.AutomationName == item.Name)
                            return each;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Acts only when the underlying item is a RibbonSplitButton; other item types pass through
        /// unchanged. It sets the text, large size, split mode and both text and image display, and
        /// applies synchronization with the current item by position only when IsSynWithCurItem is
        /// true.
        /// </summary>
        private void SetRibbonSplitButtonState(RibbonItem RVTItem, string strText, bool IsSynWithCurItem)
        {
            Autodesk.Windows.RibbonItem itemUI = GetRibbonItemByMethod(RVTItem);
            var InstanceItem = itemUI as Autodesk.Windows.RibbonSplitButton;
            if (InstanceItem != null)
            {
                InstanceItem.Text = strText;
                InstanceItem.ShowText = true;
                InstanceItem.ShowImage = true;
                InstanceItem.IsSplit = true;
                InstanceItem.Size = Autodesk.Windows.RibbonItemSize.Large;
                InstanceItem.IsSynchronizedWithCurrentItem = IsSynWithCurItem;
                InstanceItem.SynchronizeOption = Autodesk.Windows.RibbonListButton.RibbonListButtonSynchronizeOption.Position;
            }
        }

        #endregion
    }
}
