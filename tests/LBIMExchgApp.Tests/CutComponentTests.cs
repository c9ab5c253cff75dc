/*
 * Runs the 构件剪切 feature end to end on a small document whose elements get only a category and a
 * bounding box. Each test calls RunCut, which runs CutComponentDataCmd, takes the form it leaves
 * in CutComponentManager.Instance, keeps one check box ticked, picks all levels and calls a
 * private click handler. RunCut then runs the raised external event and waits for the progress bar
 * thread before the test reads the joins with JoinGeometryUtils. That order matters: the form
 * exists only after the command, and joins exist only after RunPendingEvents.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ExternalAppCmd;
using TalsaRo;
using Xunit;
using static LBIMExchgApp.Tests.ImportFormTests;

namespace LBIMExchgApp.Tests
{
    /// <summary>构件剪切 (005) from the ribbon command through the form's buttons to the raised event.</summary>
    public class CutComponentTests
    {
        [Fact]
        public void CuttingJoinsAFloorAndTheColumnItOverlaps()
        {
            Document doc = NewDocument();
            Element floor = Add(new Floor(doc), BuiltInCategory.OST_Floors, 0, 0, 0, 10, 10, 1);
            Element column = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_Columns, 4, 4, 0, 5, 5, 3);
            // The far column's box (20 to 21) lies outside the floor's (0 to 10), so it must end
            // with no joins at all.
            Element farColumn = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_Columns, 20, 20, 0, 21, 21, 3);

            RunAllCut(doc, "checkBoxBeamSlab_BCloumn");

            Assert.True(JoinGeometryUtils.AreElementsJoined(doc, floor, column));
            // The floor is the cutting element, so the column is the one that gets cut.
            Assert.True(JoinGeometryUtils.IsCuttingElementInJoin(doc, floor, column));
            Assert.Empty(JoinGeometryUtils.GetJoinedElements(doc, farColumn));
        }

        [Fact]
        public void ColumnsJoinStructuralWallsWithTheWallCuttingAndOtherWallsWithTheColumnCutting()
        {
            Document doc = NewDocument();
            Element column = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_StructuralColumns, 0, 0, 0, 1, 1, 3);
            Element structuralWall = Wall(doc, 1, 0, 1, 3);
            // Here y0 is above y1, and Wall sorts them, so this wall spans y −1 to 0. It touches
            // the column's other face and has the structural flag 0.
            Element otherWall = Wall(doc, 0, 0, -1, 3);

            RunAllCut(doc, "checkBoxColumn_Wall");

            Assert.True(JoinGeometryUtils.IsCuttingElementInJoin(doc, structuralWall, column));
            Assert.True(JoinGeometryUtils.IsCuttingElementInJoin(doc, column, otherWall));
            // The two walls meet along y = 0, yet the column cut must not join them to each other.
            Assert.False(JoinGeometryUtils.AreElementsJoined(doc, structuralWall, otherWall));
        }

        [Fact]
        public void OnlyABeamRestingOnAColumnCutsTheBeamsItCrosses()
        {
            Document doc = NewDocument();
            Element column = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_StructuralColumns, 0, 0, 0, 1, 1, 3);
            Element primary = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_StructuralFraming, 0, 0, 2.5, 10, 1, 3);
            Element secondary = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_StructuralFraming, 5, -5, 2.5, 6, 5, 3);
            // The primary beam (x 0 to 10, y 0 to 1) rests on the column's top. The secondary beam
            // (y −5 to 5) crosses it. The third beam overlaps only the secondary beam, in x 5 to 6
            // and y 4 to 4.5, and the secondary beam does not rest on a column.
            Element third = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_StructuralFraming, 5, 4, 2.5, 12, 4.5, 3);

            RunAllCut(doc, "checkBoxMainBeam_SecondaryBeam");

            Assert.True(JoinGeometryUtils.IsCuttingElementInJoin(doc, primary, secondary));
            Assert.False(JoinGeometryUtils.AreElementsJoined(doc, secondary, third));
            // This mode joins beams only with beams, so the column stays unjoined.
            Assert.False(JoinGeometryUtils.AreElementsJoined(doc, primary, column));
        }

        [Fact]
        public void ARegionCutNeedsTwoSelectedElementsAndJoinsOnlyThose()
        {
            Document doc = NewDocument();
            Element floor = Add(new Floor(doc), BuiltInCategory.OST_Floors, 0, 0, 0, 10, 10, 1);
            Element selected = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_Columns, 1, 1, 0, 2, 2, 3);
            Element unselected = Add(new FamilyInstance(doc, null), BuiltInCategory.OST_Columns, 6, 6, 0, 7, 7, 3);

            // With a single selected element nothing is raised, so 0 events run and the message is
            // shown. With two selected elements exactly one event runs.
            Assert.Equal(0, RunCut(doc, "checkBoxBeamSlab_BCloumn_Region", "buttonRegionCut_Click", floor));
            Assert.Equal("请至少框选两个构件进行剪切！", TaskDialog.LastText);
            Assert.Equal(1, RunCut(doc, "checkBoxBeamSlab_BCloumn_Region", "buttonRegionCut_Click", floor, selected));

            Assert.True(JoinGeometryUtils.IsCuttingElementInJoin(doc, floor, selected));
            Assert.False(JoinGeometryUtils.AreElementsJoined(doc, floor, unselected));
        }

        [Fact]
        public void ClosingTheFormReleasesItsEventOnce()
        {
            ExternalEvent exEvent = ExternalEvent.Create(new CutRequestHandler());
            CutComponentForm form = new CutComponentForm(exEvent);

            // what Form does once a close goes through
            typeof(Form).GetMethod("OnFormClosed", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new FormClosedEventArgs(CloseReason.UserClosing) });

            // After the close, a raise is denied, which shows the form has released the event it
            // was given.
            Assert.Equal(ExternalEventRequest.Denied, exEvent.Raise());
            form.Dispose();
        }

        private static Document NewDocument()
        {
            Document doc = new Document("Cut.rvt");
            doc.ActiveView = new Autodesk.Revit.DB.View(doc, ViewType.FloorPlan);
            return doc;
        }

        private static Element Add(Element element, BuiltInCategory category, double x0, double y0, double z0, double x1, double y1, double z1)
        {
            // The cut only needs a category and a box, so the element's geometry is just this box.
            element.Category = new Category(category, category.ToString());
            element.BoundingBox = new BoundingBoxXYZ { Min = new XYZ(x0, y0, z0), Max = new XYZ(x1, y1, z1) };
            return element;
        }

        private static Element Wall(Document doc, int structural, double y0, double y1, double height)
        {
            // Every wall spans x −5 to 5. Min and Max make the order of y0 and y1 irrelevant.
            Element wall = Add(new Wall(doc), BuiltInCategory.OST_Walls, -5, Math.Min(y0, y1), 0, 5, Math.Max(y0, y1), height);
            // The value 1 makes the wall structural and 0 leaves it non-structural, which is how
            // the column-to-wall test tells the two walls apart.
            wall.AddParameter(BuiltInParameter.WALL_STRUCTURAL_SIGNIFICANT, StorageType.Integer).Set(structural);
            return wall;
        }

        /// <summary>Ribbon button, then the user keeps one box of the 全部剪切 tab checked and clicks 一键剪切; Revit runs the event.</summary>
        private static void RunAllCut(Document doc, string checkBox)
        {
            // Exactly one pending event must run for the whole-model cut.
            Assert.Equal(1, RunCut(doc, checkBox, "buttonAllCut_Click"));
        }

        /// <summary>Ribbon button; the user selects elements, keeps one box checked and clicks a cut button; Revit runs what was raised.</summary>
        private static int RunCut(Document doc, string checkBox, string button, params Element[] selection)
        {
            UIApplication uiApp = new UIApplication(null);
            uiApp.ActiveUIDocument = new UIDocument(doc);
            // The selection is set before the command runs, so the form and the region cut see it.
            uiApp.ActiveUIDocument.Selection.SetElementIds(selection.Select(e => e.Id).ToList());
            string message = "";
            // The command must succeed, because only then does the manager hold the form read
            // below.
            Assert.Equal(Result.Succeeded, new CutComponentDataCmd().Execute(new ExternalCommandData(uiApp), ref message, new ElementSet()));

            CutComponentForm form = (CutComponentForm)Field(CutComponentManager.Instance, "m_CutComponentForm");
            // Every private CheckBox field of the form is unticked except the one whose field name
            // matches. A misspelt name leaves all of them unticked.
            foreach (FieldInfo field in typeof(CutComponentForm).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(CheckBox)))
                ((CheckBox)field.GetValue(form)).Checked = field.Name == checkBox;
            ((RadioButton)Field(form, "radioButtonAllLevel")).Checked = true;
            // The handler is called as a click would call it, with a null sender.
            typeof(CutComponentForm).GetMethod(button, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, EventArgs.Empty });

            // RunPendingEvents returns how many raised events ran. A run of 0 means the click
            // raised nothing.
            int run = ExternalEvent.RunPendingEvents(uiApp);
            if (run > 0)
                JoinBar(ElvaVo.CScrollBarMgr.GetInstance());
            return run;
        }

        /// <summary>Waits until the progress form's thread has ended.</summary>
        internal static void JoinBar(object scrollBarMgr)
        {
            // The join waits at most 10 seconds and fails the test if the thread is still alive.
            Assert.True(((Thread)Field(scrollBarMgr, "m_thread")).Join(10000));
        }
    }
}
