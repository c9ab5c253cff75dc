/*
 * Tests the bill association feature against the in-memory Revit host. Each test builds a two-type
 * wall model, then drives the CRevitSetBillMgr singleton either directly or through its WinForms
 * dialogs. The checks cover the bills attached to types, bills copied between types, formula
 * checking and computed quantities. Modal forms are driven from Application.Idle: WhenShown queues
 * a handler that finds a matching visible form, runs the test's action, records any exception and
 * closes the form. RunWithForm queues that handler, runs the command, unhooks leftover handlers
 * and rethrows what was recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ExternalAppCmd;
using RVTMappingPDS;
using WeltaDor;
using Xunit;
using static LBIMExchgApp.Tests.ImportFormTests;

namespace LBIMExchgApp.Tests
{
    /// <summary>清单关联: bills from the library attached to placed types, their formulas, copying, and the project's .lbwt store.</summary>
    [Collection("Bill")]
    public class BillAssociationTests : IDisposable
    {
        /// <summary>
        /// The directory is unique per test instance, so each model's 项目.rvt path, and the 项目.lbwt
        /// written beside it, is not shared with another test; Dispose deletes it recursively.
        /// </summary>
        internal readonly string Dir = Path.Combine(Path.GetTempPath(), "bill-" + Guid.NewGuid().ToString("N"));

        public BillAssociationTests()
        {
            Directory.CreateDirectory(Dir);
            // The singleton is released before and after each test so its state from one test does
            // not reach the next.
            CRevitSetBillMgr.ReleaseInstance();
        }

        public void Dispose()
        {
            CRevitSetBillMgr.ReleaseInstance();
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// Adds a double parameter with the value and puts it in PG_GEOMETRY. The formula tests use
        /// these names (长度, 面积, 体积, 墙体计算长度, a) as variables; 备注 is added without this group.
        /// </summary>
        private static void Geometry(Element element, string name, double value)
        {
            Parameter p = element.AddParameter(name, StorageType.Double);
            p.Set(value);
            p.Definition.ParameterGroup = BuiltInParameterGroup.PG_GEOMETRY;
        }

        /// <summary>A saved model with walls of two types, each placed once with 长度/面积/体积 (and 墙体计算长度 on 外墙-200).</summary>
        internal static UIApplication Model(string dir)
        {
            Document doc = new Document("项目") { PathName = Path.Combine(dir, "项目.rvt") };
            Family family = new Family(doc) { Name = "基本墙", FamilyCategory = new Category(BuiltInCategory.OST_Walls, "墙") };
            // Each pass makes one type with one instance. 10 gives 外墙-200 with 长度 10, 面积 30, 体积 6,
            // plus 墙体计算长度 4 on the type; 5 gives 内墙-100 with 5, 15 and 3.
            foreach (double length in new[] { 10.0, 5.0 })
            {
                FamilySymbol symbol = new FamilySymbol(doc, family) { Name = length == 10 ? "外墙-200" : "内墙-100" };
                FamilyInstance wall = new FamilyInstance(doc, symbol);
                Geometry(wall, "长度", length);
                Geometry(wall, "面积", length * 3);
                Geometry(wall, "体积", length * 0.6);
                wall.AddParameter("备注", StorageType.Double).Set(7.0);
                if (length == 10)
                    Geometry(symbol, "墙体计算长度", 4);
            }
            // The commands and the manager reach the model only through this active document.
            return new UIApplication(null) { ActiveUIDocument = new UIDocument(doc) };
        }

        internal static Element Instance(UIApplication app, string typeName)
        {
            return app.ActiveUIDocument.Document.Elements.OfType<FamilyInstance>().First(i => i.Symbol.Name == typeName);
        }

        internal static string TypeGuid(UIApplication app, string typeName)
        {
            // This UniqueId keys GetElementTypeBillData and names the type nodes that
            // CopyBillForm's trees are searched by.
            return ((FamilyInstance)Instance(app, typeName)).Symbol.UniqueId;
        }

        /// <summary>
        /// These lists are static, so RunWithForm can see them after Execute returns: exceptions
        /// thrown inside form actions, and idle handlers still hooked.
        /// </summary>
        private static readonly List<Exception> s_failures = new List<Exception>();
        private static readonly List<EventHandler> s_waiting = new List<EventHandler>();

        /// <summary>Once a shown form matches, act works on it (the form is closed by act or after it).</summary>
        internal static void WhenShown(Func<Form, bool> match, Action<Form> act)
        {
            EventHandler idle = null;
            // The handler unhooks itself on its first match, so it is assigned after being
            // declared null; until then it runs on every idle and does nothing.
            idle = (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form == null)
                    return;
                // Unhooking before act matters because act may open a modal dialog whose loop
                // raises Idle again; without it, act could run twice on the same form.
                Application.Idle -= idle;
                s_waiting.Remove(idle);
                // An exception here is on the UI loop and would not reach the test, so it is
                // recorded and rethrown by RunWithForm.
                try { act(form); }
                catch (Exception ex) { s_failures.Add(ex); }
                // Closing the modal form ends its ShowDialog, which lets the command's Execute
                // return; act may already have closed it.
                if (form.Visible)
                    form.Close();
            };
            s_waiting.Add(idle);
            Application.Idle += idle;
        }

        internal static void WhenShown<TForm>(Action<TForm> act) where TForm : Form
        {
            WhenShown(f => f is TForm, f => act((TForm)f));
        }

        /// <summary>Answers the next file dialog (Mono's, a form of the dialog) with a file name, as typed and confirmed.</summary>
        internal static void AnswerFileDialog(string path)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // The Mono dialog form's private owner field leads to the FileDialog. Setting its file
            // and its name box, then invoking the Open/Save button handler, acts as a user typing
            // the path and confirming.
            WhenShown(f => f.GetType().FullName == "System.Windows.Forms.CommonDialog+DialogForm", f =>
            {
                FileDialog dialog = (FileDialog)f.GetType().GetField("owner", flags).GetValue(f);
                typeof(FileDialog).GetMethod("SetFileAndDirectory", flags).Invoke(dialog, new object[] { path });
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", flags).GetValue(dialog)).Text = path;
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", flags).Invoke(dialog, new object[] { null, EventArgs.Empty });
            });
        }

        /// <summary>Runs a command whose form is modal; act works on the form once it is shown, then it is closed.</summary>
        internal static Result RunWithForm<TForm>(IExternalCommand command, UIApplication app, Action<TForm> act) where TForm : Form
        {
            s_failures.Clear();
            // The handler is queued before Execute, because Execute blocks in the form's modal
            // loop and Idle fires inside it.
            WhenShown(act);
            string message = "";
            Result result = command.Execute(new ExternalCommandData(app), ref message, new ElementSet());
            // Handlers whose form never appeared are unhooked so they cannot act on a later test's
            // forms.
            foreach (EventHandler idle in s_waiting)
                Application.Idle -= idle;
            s_waiting.Clear();
            if (s_failures.Count > 0)
                throw new Xunit.Sdk.XunitException("in a form: " + string.Join("\n", s_failures));
            return result;
        }

        internal static DataGridView Grid(Form form, string name = "dataGridViewSelectedBill")
        {
            return (DataGridView)Field(form, name);
        }

        internal static string[] Row(DataGridView grid, int i)
        {
            return grid.Rows[i].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();
        }

        [Fact]
        public void ABillFromTheLibraryIsAttachedWithItsDefaultFormulaSavedAndShownAgainOnTheNextRun()
        {
            UIApplication app = Model(Dir);
            // The form is closed by WhenShown rather than confirmed; the bill is still saved, as
            // the .lbwt check below shows.
            Assert.Equal(Result.Cancelled, RunWithForm<ShowBillForm>(new LBIMQinDanAssociationCmd(), app, form =>
            {
                CRevitSetBillMgr.GetInstancePtr().LoadInternalBillData();
                TreeView types = (TreeView)Field(form, "treeViewFamily");
                types.SelectedNode = types.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "外墙-200");
                TreeView lib = (TreeView)Field(form, "treeViewBillLib");
                // The handler is given the library node found by key "7"; the list then holds
                // exactly one bill.
                Call(form, "treeViewBillLib_NodeMouseClick", new TreeNodeMouseClickEventArgs(lib.Nodes.Find("7", true)[0], MouseButtons.Left, 1, 0, 0));
                ListView bills = (ListView)Field(form, "listViewBillInfo");
                Assert.Equal(new[] { "010504001" }, bills.Items.Cast<ListViewItem>().Select(i => i.Text));
                // FocusedItem is set first because the double-click event args carry no item, only
                // a position.
                bills.FocusedItem = bills.Items[0];
                Call(form, "listViewBillInfo_MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            }));
            // The store is named after the project file: 项目.rvt gives 项目.lbwt in the same
            // directory.
            Assert.True(File.Exists(Path.Combine(Dir, "项目.lbwt")));

            // After the release, the second run must read the attachment back from the .lbwt file.
            CRevitSetBillMgr.ReleaseInstance();
            RunWithForm<ShowBillForm>(new LBIMQinDanAssociationCmd(), app, form =>
            {
                Assert.Equal("外墙-200", ((TreeView)Field(form, "treeViewFamily")).SelectedNode.Text);
                // The columns are index, code, name, feature text with \r\n line breaks, unit and
                // the default formula 体积.
                Assert.Equal(new[] { "1", "010504001", "直形墙", "混凝土种类:\r\n混凝土强度等级:", "m3", "体积" }, Row(Grid(form), 0));
            });
            List<KeyValuePair<string, string>> pairs = CRevitSetBillMgr.GetInstancePtr().GetElementBillQuantities(Instance(app, "外墙-200"));
            Assert.Equal("010504001001", pairs.Single(p => p.Key == "项目编码1").Value);
            // 体积 of 外墙-200 is 10 × 0.6 = 6; the item code is the bill code 010504001 with 001
            // appended.
            Assert.Equal(6.0, double.Parse(pairs.Single(p => p.Key == "工程量1").Value), 9);
        }

        [Fact]
        public void CopyingAddsTheCheckedBillsToTheCheckedTypesAfterTheirOwnOrInsteadOfThem()
        {
            UIApplication app = Model(Dir);
            CRevitSetBillMgr mgr = CRevitSetBillMgr.GetInstancePtr();
            Assert.True(mgr.Initialize(app, false));
            Dictionary<string, SElementTypeBillData> bills = mgr.GetElementTypeBillData();
            Dictionary<string, List<SCustomBillData>> source = bills[TypeGuid(app, "外墙-200")].mapElementTypeGuidToBillData;
            Dictionary<string, List<SCustomBillData>> target = bills[TypeGuid(app, "内墙-100")].mapElementTypeGuidToBillData;
            source["010504001"] = new List<SCustomBillData> { new SCustomBillData { nIndex = 1, strName = "直形墙", strUnit = "m3", strFormula = "体积" } };
            source["011101001"] = new List<SCustomBillData> { new SCustomBillData { nIndex = 2, strName = "水泥砂浆楼地面", strUnit = "m2", strFormula = "面积" } };
            target["010401003"] = new List<SCustomBillData> { new SCustomBillData { nIndex = 1, strName = "实心砖墙", strUnit = "m3" } };

            // Both buttons act on the same dictionaries, so the cover copy starts from the
            // incremental copy's result.
            foreach (string button in new[] { "buttonIncrementalCpy_Click", "buttonCoverCpy_Click" })
                using (CopyBillForm form = new CopyBillForm { RvtFamilyInfo = mgr.GetRvtInstance(), EleTypeGuidToBill = bills })
                {
                    form.Show();
                    TreeView from = (TreeView)Field(form, "treeViewSource");
                    from.SelectedNode = from.Nodes.Find(TypeGuid(app, "外墙-200"), true)[0];
                    ListView list = (ListView)Field(form, "listViewBill");
                    // Only the second listed bill is checked; the assertions show it is 011101001.
                    list.Items[1].Checked = true;
                    ((TreeView)Field(form, "treeViewTarget")).Nodes[0].Checked = true;  // the category: its types
                    Call(form, button, EventArgs.Empty);
                    if (button == "buttonIncrementalCpy_Click")
                    {
                        // The target keeps 010401003 as 1 and gets 011101001 after it as 2. The
                        // category node also checks 外墙-200 itself, so the source gains a copy as
                        // 3.
                        Assert.Equal(new[] { 1, 2 }, target.Values.SelectMany(l => l).Select(b => b.nIndex).OrderBy(n => n));
                        Assert.Equal("面积", target["011101001"].Single().strFormula);
                        Assert.Equal(new[] { 1, 2, 3 }, source.Values.SelectMany(l => l).Select(b => b.nIndex).OrderBy(n => n));
                    }
                }

            // The cover copy leaves only the copied bill on the target, renumbered to 1.
            Assert.Equal(new[] { "011101001" }, target.Keys);
            Assert.Equal(1, target["011101001"].Single().nIndex);
        }

        /// <summary>The sample check of a formula against the type's parameter names, as the grid and formula dialog use it.</summary>
        [Theory]
        [InlineData("体积*2", true)]
        [InlineData("sqrt(面积)+长度^2", true)]
        [InlineData("墙体计算长度*墙体计算长度", true)]   // a name longer than the sample value, twice
        [InlineData("tan(45)*a", true)]                   // a name that also stands inside a function's name
        [InlineData("2体积", false)]
        [InlineData("长度备注", false)]
        [InlineData("长度*(", false)]
        [InlineData("", false)]
        public void AFormulaIsValidWhenItsNamesStandBetweenOperatorsAndItEvaluates(string formula, bool valid)
        {
            UIApplication app = Model(Dir);
            CRevitSetBillMgr mgr = CRevitSetBillMgr.GetInstancePtr();
            Assert.True(mgr.Initialize(app, false));
            Element wall = Instance(app, "外墙-200");
            Geometry(wall, "a", 2);
            CheckBillFormula check = new CheckBillFormula();
            // The type's parameters are passed as well as the instance's, which is where 墙体计算长度
            // comes from.
            check.InitializeDimension(mgr.GetGeometryParams(wall), mgr.GetGeometryParams(mgr.GetElement(wall.GetTypeId())));

            // A name must stand between operators: 2体积 fails because a digit abuts it, and 长度* (
            // fails because it is incomplete; a inside tan is not mistaken for the name a.
            Assert.Equal(valid, check.CheckData(formula));
        }

        /// <summary>
        /// The quantity of a formula on 外墙-200 (长度 10, 面积 30, 体积 6, 墙体计算长度 4, a 2): "0" when it cannot be evaluated.
        /// Worked out under a culture whose decimal separator is a comma.
        /// </summary>
        [Theory]
        [InlineData("体积^2+长度^2", 136)]
        [InlineData("(长度-4)^2*2", 72)]
        [InlineData("长度^2^0.5", 10)]
        [InlineData("sin(30)+sin(30)", 1)]
        [InlineData("cos(60)*长度+tan(45)", 6)]
        [InlineData("sqrt(面积-5)*PI", 15.707963267948966)]
        [InlineData("墙体计算长度+墙体计算长度", 8)]
        [InlineData("tan(45)*a", 2)]
        [InlineData("2体积", 0)]
        public void FormulasFollowTheirRules(string formula, double quantity)
        {
            // Worked cases: 6²+10² = 136; (10−4)²×2 = 72; 10^2^0.5 gives 10, so ^ groups left:
            // (10²)^0.5. sin(30) = 0.5 shows angles are in degrees, and cos(60)×10+tan(45) = 6.
            // √(30−5)×π = 15.7079…
            UIApplication app = Model(Dir);
            CRevitSetBillMgr mgr = CRevitSetBillMgr.GetInstancePtr();
            Assert.True(mgr.Initialize(app, false));
            // The bill code "GS-1" is only a key here; the nIndex 1 bill's quantity is read back
            // as 数量1.
            mgr.GetElementTypeBillData()[TypeGuid(app, "外墙-200")].mapElementTypeGuidToBillData["GS-1"] =
                new List<SCustomBillData> { new SCustomBillData { nIndex = 1, strFormula = formula } };
            Geometry(Instance(app, "外墙-200"), "a", 2);

            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator; the quantity must still come back in a
            // form that InvariantCulture parses, and finally restores the thread's culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            string value;
            try { value = mgr.GetElementBillQuantities(Instance(app, "外墙-200")).Single(p => p.Key == "数量1").Value; }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }

            Assert.Equal(quantity, double.Parse(value, System.Globalization.CultureInfo.InvariantCulture), 9);
        }
    }
}
