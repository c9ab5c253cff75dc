/*
 * Static helpers shared by the dialogs: the plug-in folder that holds the rule and mapping files,
 * a per-item list copy, and the common OK/Cancel buttons and fixed-dialog look that the forms
 * apply in InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Windows.Forms;

namespace DorneRa
{
    public static class CommonTools
    {
        /// <summary>
        /// 规则文件所在目录（插件目录），带末尾分隔符
        /// </summary>
        public static string GetInstallationPath()
        {
            // The loaded assembly's directory plus a trailing separator, so callers append a bare
            // file name such as PartMapping_Model.xml.
            return Path.GetDirectoryName(typeof(CommonTools).Assembly.Location) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// 逐项深拷贝
        /// </summary>
        public static List<T> Clone<T>(List<T> list) where T : ICloneable
        {
            if (null == list)
                return null;

            List<T> copy = new List<T>(list.Count);
            foreach (T item in list)
                copy.Add((T)item.Clone());
            return copy;
        }

        /// <summary>
        /// 对话框的确定/取消按钮：确定在okLocation，取消在其右侧
        /// </summary>
        internal static void AddOkCancelButtons(Form form, Button buttonOK, Button buttonCancel, Point okLocation, EventHandler okClick)
        {
            buttonOK.Location = okLocation;
            buttonOK.Size = new Size(75, 26);
            buttonOK.Text = "确定";
            buttonOK.Click += okClick;
            // Cancel sits 81 px to the right of OK, which is the 75 px button width plus a 6 px
            // gap. For example, OK at (216, 96) puts Cancel at (297, 96).
            buttonCancel.Location = new Point(okLocation.X + 81, okLocation.Y);
            buttonCancel.Size = new Size(75, 26);
            buttonCancel.Text = "取消";
            // Cancel closes the form through its DialogResult. OK has no DialogResult, so okClick
            // must set one for the dialog to close.
            buttonCancel.DialogResult = DialogResult.Cancel;
            form.AcceptButton = buttonOK;
            form.CancelButton = buttonCancel;
            form.Controls.Add(buttonOK);
            form.Controls.Add(buttonCancel);
        }

        /// <summary>
        /// 对话框的统一外观：固定边框、居中于父窗口
        /// </summary>
        internal static void SetDialogStyle(Form form)
        {
            form.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }
}

namespace DorneRa.c3d
{
}
