// Stand-in for Revit's application services, failure processing and TaskDialog instances as the LBIM import
// uses them (Autodesk.Revit.ApplicationServices, Autodesk.Revit.Creation, Autodesk.Revit.DB.Events,
// Autodesk.Revit.UI). Part of the plain in-memory host in stubs/RevitAPI, not Revit: the host raises no failures,
// so the FailuresProcessing event only keeps its handlers; a TaskDialog is printed and answered with the
// command link the host sets in NextResult (Close when none).
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Autodesk.Revit.ApplicationServices
{
    public partial class Application
    {
        private readonly Autodesk.Revit.Creation.Application m_create = new Autodesk.Revit.Creation.Application();

        public Autodesk.Revit.Creation.Application Create { get { return m_create; } }

        /// <summary>Revit's tolerance for two points being one (ft).</summary>
        public double VertexTolerance { get { return 0.0005233; } }

        public event EventHandler<FailuresProcessingEventArgs> FailuresProcessing;

        /// <summary>Whether a handler is attached.</summary>
        public bool HasFailuresProcessingHandlers { get { return FailuresProcessing != null; } }

        /// <summary>A new family document from a template file.</summary>
        public Document NewFamilyDocument(string templateFileName)
        {
            if (!File.Exists(templateFileName))
                throw new FileNotFoundException("No family template.", templateFileName);
            return FamilyFile.Read(templateFileName, Path.GetFileNameWithoutExtension(templateFileName));
        }
    }
}

namespace Autodesk.Revit.Creation
{
    using Autodesk.Revit.DB;

    public class Application
    {
        public Options NewGeometryOptions() { return new Options(); }

        public CurveLoopsProfile NewCurveLoopsProfile(CurveArrArray curveLoops) { return new CurveLoopsProfile(curveLoops); }
    }
}

namespace Autodesk.Revit.DB.Events
{
    public class FailuresProcessingEventArgs : EventArgs
    {
        private readonly FailuresAccessor m_accessor;

        public FailuresProcessingEventArgs(FailuresAccessor accessor) { m_accessor = accessor; }

        public FailureProcessingResult ProcessingResult { get; private set; }

        public FailuresAccessor GetFailuresAccessor() { return m_accessor; }

        public void SetProcessingResult(FailureProcessingResult result) { ProcessingResult = result; }
    }
}

namespace Autodesk.Revit.UI
{
    public partial class UIApplication
    {
        private Autodesk.Revit.ApplicationServices.Application m_application;

        public Autodesk.Revit.ApplicationServices.Application Application
        {
            get { return m_application ?? (m_application = new Autodesk.Revit.ApplicationServices.Application()); }
        }
    }

    public enum TaskDialogCommandLinkId { CommandLink1 = 1001, CommandLink2 = 1002, CommandLink3 = 1003, CommandLink4 = 1004 }

    public partial class TaskDialog
    {
        private readonly List<string> m_links = new List<string>();

        public TaskDialog(string title) { Title = title; }

        public string Title { get; private set; }
        public string MainContent { get; set; }

        /// <summary>What the next shown dialog returns; the host (or a test) plays the user with it.</summary>
        public static TaskDialogResult NextResult { get; set; } = TaskDialogResult.Close;

        public void AddCommandLink(TaskDialogCommandLinkId id, string mainInstruction) { m_links.Add(id + ": " + mainInstruction); }

        public TaskDialogResult Show()
        {
            TaskDialogResult result = Show(Title, MainContent + (m_links.Count == 0 ? "" : " [" + string.Join(" | ", m_links) + "]"));
            result = NextResult;
            NextResult = TaskDialogResult.Close;
            return result;
        }
    }
}

// Namespaces the import imports and uses nothing from.
namespace Autodesk.Revit.DB.IFC { internal static class NamespaceAnchor { } }
namespace Autodesk.Revit.DB.Visual { internal static class NamespaceAnchor { } }
namespace Autodesk.Revit.DB.Structure { internal static class NamespaceAnchor { } }
namespace Autodesk.Revit.DB.Analysis { internal static class NamespaceAnchor { } }
