/*
 * Opens ShowImportForm on hand-built floor and type lists and clicks its sub-type tick boxes
 * through the form's private mouse-up handler, as a user would. Rows number the sub-types of all
 * big types in list order, and ticks are read back from the form's private m_listXiaoLei list.
 * Clicking 导入 through ImportBtn_Click writes the import states back into the caller's type list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using AppDataMapToRevit.MappingAppData;
using AppDataMapToRevit.UtilityTool;
using WeltaDor;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>ShowImportForm's tick rules, clicked as a user would on the shown form.</summary>
    public class ImportFormTests
    {
        /// <summary>
        /// Reads a private instance field by name; a wrong name leaves GetField null and GetValue
        /// throws.
        /// </summary>
        internal static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        internal static void Call(object o, string handler, EventArgs args)
        {
            // Invokes a private event handler with the form as sender, as a WinForms event would.
            o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, args });
        }

        /// <summary>Shows the form on its component tab.</summary>
        internal static ShowImportForm Open(IList<stFloorSetting> floors, IList<stComponentType> types)
        {
            ShowImportForm form = new ShowImportForm();
            form.SetData(ref floors, ref types);
            form.Show();
            ((TabControl)Field(form, "tabControl1")).SelectedIndex = 1;
            // DoEvents lets the shown form, just switched to its component tab at index 1, handle
            // pending messages before its rows are read.
            Application.DoEvents();
            return form;
        }

        /// <summary>Clicks the tick box of sub-type row i.</summary>
        private static void ClickSubType(ShowImportForm form, int i)
        {
            Rectangle rt;
            // GetXiaoLeiRt returns false for a row it cannot place; the click lands 6 px inside
            // the top-left corner of the row's rectangle.
            Assert.True(form.GetXiaoLeiRt(i, out rt));
            Call(form, "dGVSelComps_MouseUp", new MouseEventArgs(MouseButtons.Left, 1, rt.X + 6, rt.Y + 6, 0));
        }

        private static bool Ticked(ShowImportForm form, int i)
        {
            return ((List<KeyValuePair<string, bool>>)Field(form, "m_listXiaoLei"))[i].Value;
        }

        private static stComponentType BigType(string name, params string[] subTypes)
        {
            stComponentType type = new stComponentType();
            type.m_pstBigType.m_sTypeName = name;
            // Every big type and sub-type starts ticked, EIS_ON.
            type.m_pstBigType.m_eImportState = EIMPORTSTATE.EIS_ON;
            foreach (string sub in subTypes)
                type.m_plistXiaoType.Add(new stCompType { m_sTypeName = sub, m_eImportState = EIMPORTSTATE.EIS_ON });
            return type;
        }

        private static IList<stFloorSetting> OneFloor()
        {
            return new List<stFloorSetting> { new stFloorSetting { m_strFlrName = "1", m_strFloorId = "F1", m_dHeight = 3000 } };
        }

        [Fact]
        public void OpeningsFollowTheLastTickedWallAndImportWritesTheStates()
        {
            IList<stComponentType> types = new List<stComponentType> { BigType("墙", "砼墙", "砖墙"), BigType("门窗洞口", "门") };
            using (ShowImportForm form = Open(OneFloor(), types))
            {
                // Rows 0 and 1 are the two wall sub-types and row 2 the door: unticking one wall
                // leaves the door ticked, unticking the last wall unticks it, and ticking a wall
                // again does not bring it back.
                ClickSubType(form, 0);
                Assert.False(Ticked(form, 0));
                Assert.True(Ticked(form, 2));

                ClickSubType(form, 1);
                Assert.False(Ticked(form, 2));

                ClickSubType(form, 1);
                Call(form, "ImportBtn_Click", EventArgs.Empty);
            }
            // A big type with some sub-types ticked ends EIS_PART, one with none ends EIS_OFF.
            Assert.Equal(EIMPORTSTATE.EIS_PART, types[0].m_pstBigType.m_eImportState);
            Assert.Equal(new[] { EIMPORTSTATE.EIS_OFF, EIMPORTSTATE.EIS_ON }, new[] { types[0].m_plistXiaoType[0].m_eImportState, types[0].m_plistXiaoType[1].m_eImportState });
            Assert.Equal(EIMPORTSTATE.EIS_OFF, types[1].m_pstBigType.m_eImportState);
            Assert.Equal(EIMPORTSTATE.EIS_OFF, types[1].m_plistXiaoType[0].m_eImportState);
        }

        [Fact]
        public void PitNeedsTheRaftFoundation()
        {
            IList<stComponentType> types = new List<stComponentType> { BigType("基础", "满堂基", "井坑") };
            using (ShowImportForm form = Open(OneFloor(), types))
            {
                // Unticking 满堂基 unticks 井坑 too, and 井坑 can't be ticked again until 满堂基 is.
                ClickSubType(form, 0);
                Assert.False(Ticked(form, 1));

                ClickSubType(form, 1);
                Assert.False(Ticked(form, 1));

                ClickSubType(form, 0);
                ClickSubType(form, 1);
                Assert.True(Ticked(form, 1));
            }
        }
    }
}
