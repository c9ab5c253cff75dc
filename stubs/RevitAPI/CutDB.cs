// Stand-in for the parts of Revit's database API (Autodesk.Revit.DB) that component cutting (005) and hole
// import (004) call: geometry joins, the bounding-box filter, failure handling, openings, wall foundations and
// family loading. Part of the plain in-memory host in stubs/RevitAPI, not Revit: it stores what the caller
// gives it (join pairs and their order, the failure preprocessor) and computes no geometry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>Geometry joins kept per document as ordered pairs: the first id cuts the second.</summary>
    public static class JoinGeometryUtils
    {
        public static bool AreElementsJoined(Document document, Element firstElement, Element secondElement)
        {
            return Find(document, firstElement, secondElement) >= 0;
        }

        /// <summary>Joins two elements; the first cuts the second. Throws when they are joined already.</summary>
        public static void JoinGeometry(Document document, Element firstElement, Element secondElement)
        {
            if (firstElement.Id == secondElement.Id)
                throw new ArgumentException("An element cannot be joined to itself.");
            if (AreElementsJoined(document, firstElement, secondElement))
                throw new ArgumentException("The elements are already joined.");
            document.m_geometryJoins.Add(new[] { firstElement.Id, secondElement.Id });
        }

        public static void UnjoinGeometry(Document document, Element firstElement, Element secondElement)
        {
            document.m_geometryJoins.RemoveAt(Joined(document, firstElement, secondElement));
        }

        /// <summary>The element that was cut now cuts the other one.</summary>
        public static void SwitchJoinOrder(Document document, Element firstElement, Element secondElement)
        {
            int index = Joined(document, firstElement, secondElement);
            ElementId[] pair = document.m_geometryJoins[index];
            document.m_geometryJoins[index] = new[] { pair[1], pair[0] };
        }

        /// <summary>True when both are joined and the first one cuts the second.</summary>
        public static bool IsCuttingElementInJoin(Document document, Element firstElement, Element secondElement)
        {
            int index = Joined(document, firstElement, secondElement);
            return document.m_geometryJoins[index][0] == firstElement.Id;
        }

        public static ICollection<ElementId> GetJoinedElements(Document document, Element element)
        {
            return document.m_geometryJoins.Where(p => p.Contains(element.Id)).Select(p => p[0] == element.Id ? p[1] : p[0]).ToList();
        }

        private static int Find(Document document, Element a, Element b)
        {
            return document.m_geometryJoins.FindIndex(p => (p[0] == a.Id && p[1] == b.Id) || (p[0] == b.Id && p[1] == a.Id));
        }

        private static int Joined(Document document, Element a, Element b)
        {
            int index = Find(document, a, b);
            if (index < 0)
                throw new ArgumentException("The elements are not joined.");
            return index;
        }
    }

    public partial class Document
    {
        /// <summary>Join pairs in the order they were made; a pair is {cutting id, cut id}.</summary>
        internal List<ElementId[]> m_geometryJoins = new List<ElementId[]>();

        /// <summary>
        /// Loads a family file. The stand-in reads no geometry: the family and its one symbol are named after the
        /// file, and the file's first line names the family's built-in category (e.g. OST_GenericModel).
        /// False when the file is missing or a family of that name is loaded already.
        /// </summary>
        public bool LoadFamily(string filename, out Family family)
        {
            family = null;
            if (!File.Exists(filename))
                return false;
            string name = Path.GetFileNameWithoutExtension(filename);
            if (Elements.OfType<Family>().Any(f => f.Name == name))
                return false;
            BuiltInCategory category;
            string firstLine = File.ReadLines(filename).FirstOrDefault();
            if (firstLine == null || !Enum.TryParse(firstLine.Trim(), out category))
                return false;
            family = new Family(this) { Name = name, FamilyCategory = new Category(category, category.ToString()) };
            family.FamilyDocument = FamilyFile.Read(filename, name);
            new FamilySymbol(this, family) { Name = name };
            return true;
        }
    }

    /// <summary>Joins made inside a transaction are undone with it.</summary>
    public partial class Transaction
    {
        private List<ElementId[]> m_joinSnapshot;
        private FailureHandlingOptions m_failureHandlingOptions = new FailureHandlingOptions();

        partial void SaveJoins();
        partial void RestoreJoins();

        partial void SaveJoins() { m_joinSnapshot = new List<ElementId[]>(m_document.m_geometryJoins); }

        partial void RestoreJoins() { m_document.m_geometryJoins = m_joinSnapshot; }

        public FailureHandlingOptions GetFailureHandlingOptions() { return m_failureHandlingOptions; }

        public void SetFailureHandlingOptions(FailureHandlingOptions options) { m_failureHandlingOptions = options; }
    }

    /// <summary>Passes elements whose bounding box shares at least one point with the outline.</summary>
    public class BoundingBoxIntersectsFilter : ElementQuickFilter
    {
        private readonly Outline m_outline;

        public BoundingBoxIntersectsFilter(Outline outline) { m_outline = outline; }

        public override bool PassesFilter(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            if (box == null)
                return false;
            XYZ min = m_outline.MinimumPoint, max = m_outline.MaximumPoint;
            return box.Min.X <= max.X && box.Max.X >= min.X && box.Min.Y <= max.Y && box.Max.Y >= min.Y
                && box.Min.Z <= max.Z && box.Max.Z >= min.Z;
        }
    }

    public enum FailureProcessingResult { Continue = 0, ProceedWithRollBack = 1, ProceedWithCommit = 2, WaitForUserInput = 3 }

    public enum FailureSeverity { None = 0, Warning = 1, Error = 2, DocumentCorruption = 3 }

    public interface IFailuresPreprocessor
    {
        FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor);
    }

    /// <summary>Keeps the preprocessor the caller sets; the stand-in posts no failures of its own.</summary>
    public class FailureHandlingOptions : APIObject
    {
        private IFailuresPreprocessor m_preprocessor;

        public FailureHandlingOptions SetFailuresPreprocessor(IFailuresPreprocessor preprocessor)
        {
            m_preprocessor = preprocessor;
            return this;
        }

        public IFailuresPreprocessor GetFailuresPreprocessor() { return m_preprocessor; }
    }

    /// <summary>One failure as the host posts it; Resolved/Deleted record what the preprocessor did.</summary>
    public class FailureMessageAccessor : APIObject
    {
        private readonly FailureSeverity m_severity;
        private readonly bool m_hasResolutions;

        public FailureMessageAccessor(FailureSeverity severity, bool hasResolutions)
        {
            m_severity = severity;
            m_hasResolutions = hasResolutions;
        }

        public bool Resolved { get; internal set; }
        public bool Deleted { get; internal set; }

        public FailureSeverity GetSeverity() { return m_severity; }
        public bool HasResolutions() { return m_hasResolutions; }
    }

    /// <summary>The failures of one transaction, handed to a preprocessor by the host.</summary>
    public class FailuresAccessor : APIObject
    {
        private readonly string m_transactionName;
        private readonly List<FailureMessageAccessor> m_messages;

        public FailuresAccessor(string transactionName, IList<FailureMessageAccessor> messages)
        {
            m_transactionName = transactionName;
            m_messages = new List<FailureMessageAccessor>(messages);
        }

        public string GetTransactionName() { return m_transactionName; }

        public IList<FailureMessageAccessor> GetFailureMessages() { return m_messages.Where(m => !m.Deleted && !m.Resolved).ToList(); }

        public void ResolveFailure(FailureMessageAccessor failure)
        {
            if (!failure.HasResolutions())
                throw new InvalidOperationException("The failure has no resolution.");
            failure.Resolved = true;
        }

        public void DeleteWarning(FailureMessageAccessor failure)
        {
            if (failure.GetSeverity() != FailureSeverity.Warning)
                throw new InvalidOperationException("Only warnings can be deleted.");
            failure.Deleted = true;
        }
    }

    /// <summary>An opening cut in a host; the host element sets its boundary.</summary>
    public partial class Opening : Element
    {
        public Opening(Document document) : base(document) { BoundaryRect = new List<XYZ>(); }

        public Element Host { get; set; }
        public bool IsRectBoundary { get; set; }
        public IList<XYZ> BoundaryRect { get; set; }
    }

    public partial class WallFoundation : Element
    {
        public WallFoundation(Document document) : base(document) { }
    }
}

