/*
 * Runs the hole-import command on a document, then checks that exactly two void family symbols are
 * loaded, in that order, each active and in the generic model category, and that the log file
 * holds one ready line for each.
 */
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ExternalAppCmd;
using Xunit;

namespace LBIMExchgApp.Tests
{
    /// <summary>导入数据 (004): the void families and the log.</summary>
    public class HoleImportTests
    {
        [Fact]
        public void ImportLoadsBothVoidFamiliesAndLogsEachStep()
        {
            Document doc = new Document("Holes.rvt");
            UIApplication uiApp = new UIApplication(null);
            uiApp.ActiveUIDocument = new UIDocument(doc);
            string message = "";

            Assert.Equal(Result.Succeeded, new ImportHoleDataCmd().Execute(new ExternalCommandData(uiApp), ref message, new ElementSet()));
            CutComponentTests.JoinBar(ImportHoles.CScrollBarMgr.GetInstance());

            FamilySymbol[] symbols = new FilteredElementCollector(doc).OfClass(typeof(FamilySymbol)).Cast<FamilySymbol>().ToArray();
            Assert.Equal(new[] { "圆形空心体", "矩形空心体" }, symbols.Select(s => s.Name));
            Assert.All(symbols, s => Assert.True(s.IsActive && s.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel));

            // The log object is found by type name in the command's assembly and read through its
            // static getInstance property, so GetValue takes null; its file path sits in a private
            // field.
            object log = typeof(ImportHoleDataCmd).Assembly.GetType("ImportHoles.CRevitLog").GetProperty("getInstance").GetValue(null);
            string logFile = (string)ImportFormTests.Field(log, "m_sLogFile");
            Assert.Equal("Holes转化日志.txt", Path.GetFileName(logFile));
            Assert.Equal("空心体族已就绪：圆形空心体\r\n空心体族已就绪：矩形空心体\r\n", File.ReadAllText(logFile));
        }
    }
}
