// Stand-in for the parts of the Revit API that 007's export dialog and commands use:
// picking, groups, save-as, wall functions and the remaining family forms.
// Part of the plain in-memory host in stubs/RevitAPI, not Revit: the host plays the user's pick
// (Selection.NextPick); SaveAs only re-points the document to the new path (the in-memory model is not written).
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace Autodesk.Revit.DB
{
    public class SaveAsOptions
    {
        public bool OverwriteExistingFile { get; set; }
    }

    public partial class Document
    {
        public Element GetElement(Reference reference) { return reference == null ? null : GetElement(reference.ElementId); }

        /// <summary>Re-points the document to the path (title and path name); the model stays in memory.</summary>
        public void SaveAs(string filepath, SaveAsOptions options)
        {
            if (File.Exists(filepath) && (options == null || !options.OverwriteExistingFile))
                throw new InvalidOperationException("The file already exists.");
            PathName = filepath;
            Title = Path.GetFileName(filepath);
        }
    }

    /// <summary>A group of elements the host makes.</summary>
    public class Group : Element
    {
        private readonly List<ElementId> m_memberIds;

        public Group(Document document, ICollection<ElementId> memberIds) : base(document) { m_memberIds = new List<ElementId>(memberIds); }

        public IList<ElementId> GetMemberIds() { return new List<ElementId>(m_memberIds); }
    }

    public enum WallFunction { Interior = 0, Exterior = 1, Foundation = 2, Retaining = 3, Soffit = 4, Coreshaft = 5 }

    public partial class WallType
    {
        public WallFunction Function { get; set; } = WallFunction.Exterior;
    }

    public class Revolution : GenericForm
    {
        internal Revolution(Document document, Solid solid) : base(document, solid) { }
    }

    public class Blend : GenericForm
    {
        internal Blend(Document document, Solid solid) : base(document, solid) { }
    }

    public class SweptBlend : GenericForm
    {
        internal SweptBlend(Document document, Solid solid) : base(document, solid) { }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing = 0, Element = 1, PointOnElement = 2, Edge = 3, Face = 4, LinkedElement = 5, Subelement = 6 }

    public partial class Selection
    {
        /// <summary>What the user picks next (the host plays the user); null: the user presses Esc.</summary>
        public IList<Element> NextPick { get; set; }

        public IList<Reference> PickObjects(ObjectType objectType, string statusPrompt)
        {
            if (NextPick == null)
                throw new Autodesk.Revit.Exceptions.OperationCanceledException();
            List<Reference> picked = new List<Reference>();
            foreach (Element element in NextPick)
                picked.Add(new Reference(element));
            return picked;
        }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class OperationCanceledException : Exception
    {
        public OperationCanceledException() : base("The user cancelled the operation.") { }
    }
}
