// Stand-in for the core of Revit's database API (Autodesk.Revit.DB): part of the plain in-memory host in
// stubs/RevitAPI, not Revit. A document is a list of elements; elements keep the category, parameters,
// bounding box and location they are given; transactions mark their state and undo added or deleted
// elements on roll-back. Nothing is regenerated or computed beyond that.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class APIObject : IDisposable
    {
        public virtual bool IsReadOnly { get { return false; } }

        /// <summary>
        /// Dispose does nothing in this stub, unlike Revit, where it frees the native object behind
        /// the wrapper.
        /// </summary>
        public void Dispose() { }
    }

    public class ElementId : IComparable<ElementId>
    {
        public ElementId(int id) { IntegerValue = id; }

        public ElementId(BuiltInCategory category) { IntegerValue = (int)category; }

        public ElementId(BuiltInParameter parameter) { IntegerValue = (int)parameter; }

        public int IntegerValue { get; private set; }

        public static ElementId InvalidElementId { get { return new ElementId(-1); } }

        public int CompareTo(ElementId other) { return IntegerValue.CompareTo(other.IntegerValue); }

        public override bool Equals(object obj)
        {
            ElementId other = obj as ElementId;
            return !ReferenceEquals(other, null) && other.IntegerValue == IntegerValue;
        }

        public override int GetHashCode() { return IntegerValue; }

        public override string ToString() { return IntegerValue.ToString(); }

        public static bool operator ==(ElementId a, ElementId b)
        {
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.IntegerValue == b.IntegerValue;
        }

        public static bool operator !=(ElementId a, ElementId b) { return !(a == b); }
    }

    public class XYZ
    {
        public XYZ() : this(0, 0, 0) { }

        public XYZ(double x, double y, double z) { X = x; Y = y; Z = z; }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static XYZ Zero { get { return new XYZ(0, 0, 0); } }
        public static XYZ BasisX { get { return new XYZ(1, 0, 0); } }
        public static XYZ BasisY { get { return new XYZ(0, 1, 0); } }
        public static XYZ BasisZ { get { return new XYZ(0, 0, 1); } }

        public double GetLength() { return Math.Sqrt(X * X + Y * Y + Z * Z); }
        public XYZ Normalize() { double l = GetLength(); return l == 0 ? Zero : this / l; }
        public bool IsUnitLength() { return Math.Abs(GetLength() - 1) < 1e-9; }
        public XYZ Negate() { return this * -1; }
        public double DotProduct(XYZ o) { return X * o.X + Y * o.Y + Z * o.Z; }
        public XYZ CrossProduct(XYZ o) { return new XYZ(Y * o.Z - Z * o.Y, Z * o.X - X * o.Z, X * o.Y - Y * o.X); }
        public double DistanceTo(XYZ o) { return (this - o).GetLength(); }
        public bool IsAlmostEqualTo(XYZ o) { return IsAlmostEqualTo(o, 1e-9); }
        public bool IsAlmostEqualTo(XYZ o, double tolerance) { return DistanceTo(o) <= tolerance; }

        public double AngleTo(XYZ o)
        {
            double d = GetLength() * o.GetLength();
            return d == 0 ? 0 : Math.Acos(Math.Max(-1, Math.Min(1, DotProduct(o) / d)));
        }

        public static XYZ operator +(XYZ a, XYZ b) { return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static XYZ operator -(XYZ a, XYZ b) { return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static XYZ operator *(XYZ a, double f) { return new XYZ(a.X * f, a.Y * f, a.Z * f); }
        public static XYZ operator /(XYZ a, double f) { return new XYZ(a.X / f, a.Y / f, a.Z / f); }

        public override string ToString() { return "(" + X + ", " + Y + ", " + Z + ")"; }
    }

    public class BoundingBoxXYZ : APIObject
    {
        public BoundingBoxXYZ() { Min = XYZ.Zero; Max = XYZ.Zero; }

        public XYZ Min { get; set; }
        public XYZ Max { get; set; }
    }

    public class Outline : APIObject
    {
        public Outline(XYZ minimumPoint, XYZ maximumPoint) { MinimumPoint = minimumPoint; MaximumPoint = maximumPoint; }

        public XYZ MinimumPoint { get; set; }
        public XYZ MaximumPoint { get; set; }
    }

    public enum CategoryType { Invalid = 0, Model = 1, Annotation = 2, Internal = 3, AnalyticalModel = 4 }

    public partial class Category : APIObject
    {
        public Category(BuiltInCategory category, string name)
        {
            Id = new ElementId(category);
            Name = name;
            CategoryType = CategoryType.Model;
        }

        public ElementId Id { get; private set; }
        public string Name { get; private set; }
        public CategoryType CategoryType { get; set; }
    }

    public enum StorageType { None = 0, Integer = 1, Double = 2, String = 3, ElementId = 4 }

    public partial class Definition : APIObject
    {
        public Definition(string name) { Name = name; }

        public string Name { get; private set; }
    }

    /// <summary>A value the element keeps; Set stores what it is given.</summary>
    public partial class Parameter : APIObject
    {
        private object m_value;

        public Parameter(string name, StorageType storageType)
        {
            Definition = new Definition(name);
            StorageType = storageType;
            Id = ElementId.InvalidElementId;
        }

        public Definition Definition { get; private set; }
        public StorageType StorageType { get; private set; }
        public ElementId Id { get; set; }
        public bool HasValue { get { return m_value != null; } }

        public double AsDouble() { return m_value is double ? (double)m_value : 0; }
        public int AsInteger() { return m_value is int ? (int)m_value : 0; }
        public string AsString() { return m_value as string; }
        public ElementId AsElementId() { return m_value as ElementId ?? ElementId.InvalidElementId; }
        /// <summary>The value as shown: an element id as the name of that element of the owner's document.</summary>
        public string AsValueString()
        {
            Element target = m_value is ElementId && Element != null ? Element.Document.GetElement((ElementId)m_value) : null;
            // Any non-id value comes back as its plain ToString text in this stub, unlike Revit,
            // which formats numbers in the document's display units.
            return target != null ? target.Name : m_value == null ? null : m_value.ToString();
        }

        public Element Element { get; internal set; }

        public bool Set(double value) { return Store(StorageType.Double, value); }
        public bool Set(int value) { return Store(StorageType.Integer, value); }
        public bool Set(string value) { return Store(StorageType.String, value); }
        public bool Set(ElementId value) { return Store(StorageType.ElementId, value); }

        private bool Store(StorageType type, object value)
        {
            // IsReadOnly is inherited from APIObject and is always false here, so Set fails only
            // on a storage-type mismatch; in Revit some parameters are read-only and refuse to be
            // set.
            if (IsReadOnly || type != StorageType)
                return false;
            m_value = value;
            return true;
        }
    }

    public partial class ParameterSet : APIObject, IEnumerable
    {
        internal readonly List<Parameter> m_items = new List<Parameter>();

        public int Size { get { return m_items.Count; } }

        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    public class Location : APIObject { }

    public class LocationPoint : Location
    {
        public LocationPoint(XYZ point) { Point = point; }

        public XYZ Point { get; set; }
    }

    public partial class Options : APIObject
    {
        public bool ComputeReferences { get; set; }
        public View View { get; set; }
    }

    public partial class Element : IDisposable
    {
        private readonly Dictionary<string, Parameter> m_parameters = new Dictionary<string, Parameter>();
        private readonly Dictionary<BuiltInParameter, Parameter> m_builtInParameters = new Dictionary<BuiltInParameter, Parameter>();

        /// <summary>Makes the element and adds it to the document.</summary>
        public Element(Document document)
        {
            Document = document;
            Id = ElementId.InvalidElementId;
            Name = "";
            UniqueId = Guid.NewGuid().ToString();
            if (document != null)
                document.AddElement(this);
        }

        public Document Document { get; private set; }
        public ElementId Id { get; internal set; }
        public string UniqueId { get; private set; }
        public virtual string Name { get; set; }
        public Category Category { get; set; }
        public Location Location { get; set; }
        public bool IsValidObject { get { return Document != null && Document.GetElement(Id) == this; } }

        /// <summary>The element's type id; the host sets it.</summary>
        public ElementId TypeId { get; set; } = ElementId.InvalidElementId;

        /// <summary>The level the element stands on; the host sets it.</summary>
        public ElementId LevelId { get; internal set; } = ElementId.InvalidElementId;

        /// <summary>The element's extent; the host sets it.</summary>
        public BoundingBoxXYZ BoundingBox { get; set; }

        public ElementId GetTypeId() { return TypeId; }

        /// <summary>
        /// The view argument is ignored in this stub, unlike Revit, where a view gives the box as
        /// seen in that view and null gives the model box.
        /// </summary>
        public BoundingBoxXYZ get_BoundingBox(View view) { return BoundingBox; }

        public Parameter LookupParameter(string name)
        {
            Parameter parameter;
            return m_parameters.TryGetValue(name, out parameter) ? parameter : null;
        }

        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            Parameter parameter;
            return m_builtInParameters.TryGetValue(parameterId, out parameter) ? parameter : null;
        }

        /// <summary>
        /// Only parameters added by name are listed here, not built-in ones, unlike Revit, whose
        /// Parameters set also holds the element's built-in parameters.
        /// </summary>
        public ParameterSet Parameters
        {
            get
            {
                ParameterSet set = new ParameterSet();
                set.m_items.AddRange(m_parameters.Values);
                return set;
            }
        }

        /// <summary>The host gives the element a named parameter.</summary>
        public Parameter AddParameter(string name, StorageType storageType)
        {
            Parameter parameter = new Parameter(name, storageType) { Element = this };
            m_parameters[name] = parameter;
            return parameter;
        }

        /// <summary>The host gives the element a built-in parameter.</summary>
        public Parameter AddParameter(BuiltInParameter parameterId, StorageType storageType)
        {
            Parameter parameter = new Parameter(parameterId.ToString(), storageType) { Element = this };
            parameter.Id = new ElementId(parameterId);
            m_builtInParameters[parameterId] = parameter;
            return parameter;
        }

        public void Dispose() { }
    }

    public class ElementType : Element
    {
        public ElementType(Document document) : base(document) { }

        public string FamilyName { get; set; }
    }

    public partial class Family : Element
    {
        public Family(Document document) : base(document) { }

        public Category FamilyCategory { get; set; }
        public bool IsEditable { get; set; }

        public ISet<ElementId> GetFamilySymbolIds()
        {
            return new HashSet<ElementId>(Document.Elements.OfType<FamilySymbol>().Where(s => s.Family == this).Select(s => s.Id));
        }
    }

    public partial class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document, Family family) : base(document)
        {
            Family = family;
            if (family != null)
            {
                FamilyName = family.Name;
                Category = family.FamilyCategory;
            }
        }

        public Family Family { get; private set; }
        public bool IsActive { get; private set; }

        public void Activate() { IsActive = true; }
    }

    public class Instance : Element
    {
        public Instance(Document document) : base(document) { }
    }

    public partial class FamilyInstance : Instance
    {
        public FamilyInstance(Document document, FamilySymbol symbol) : base(document)
        {
            Symbol = symbol;
            if (symbol != null)
            {
                TypeId = symbol.Id;
                Category = symbol.Category;
                Name = symbol.Name;
            }
        }

        public FamilySymbol Symbol { get; set; }
        public Element Host { get; set; }
    }

    public class HostObject : Element
    {
        public HostObject(Document document) : base(document) { }
    }

    public partial class Wall : HostObject
    {
        public Wall(Document document) : base(document) { }
    }

    public partial class Floor : HostObject
    {
        public Floor(Document document) : base(document) { }
    }

    public partial class Level : Element
    {
        public Level(Document document) : base(document) { }

        public double Elevation { get; set; }
    }

    public partial class Material : Element
    {
        public Material(Document document) : base(document) { }
    }

    public enum ViewType { Undefined = 0, FloorPlan = 1, EngineeringPlan = 115, CeilingPlan = 2, Elevation = 3, Section = 117, ThreeD = 4, Schedule = 5, DrawingSheet = 6, Legend = 11 }

    public partial class View : Element
    {
        public View(Document document, ViewType viewType) : base(document) { ViewType = viewType; }

        public ViewType ViewType { get; private set; }
        public bool IsTemplate { get; set; }
    }

    public class ProjectInfo : Element
    {
        public ProjectInfo(Document document) : base(document) { }
    }

    /// <summary>A model held in memory: the list of its elements.</summary>
    public partial class Document
    {
        private readonly List<Element> m_elements = new List<Element>();
        private int m_nextId = 1;

        public Document(string title)
        {
            Title = title;
            PathName = "";
            ProjectInformation = new ProjectInfo(this);
        }

        public string Title { get; private set; }
        public string PathName { get; set; }
        public bool IsFamilyDocument { get; set; }
        /// <summary>
        /// These are fixed false in this stub, unlike Revit, which reports true for a linked
        /// document or a read-only file.
        /// </summary>
        public bool IsLinked { get { return false; } }
        public bool IsModified { get; internal set; }
        public bool IsReadOnlyFile { get { return false; } }
        public View ActiveView { get; set; }
        public ProjectInfo ProjectInformation { get; private set; }

        /// <summary>The document's elements, in the order they were made.</summary>
        public IList<Element> Elements { get { return m_elements; } }

        internal void AddElement(Element element)
        {
            element.Id = new ElementId(m_nextId++);
            m_elements.Add(element);
            IsModified = true;
        }

        internal List<Element> Snapshot() { return new List<Element>(m_elements); }

        internal void Restore(List<Element> elements)
        {
            m_elements.Clear();
            m_elements.AddRange(elements);
        }

        public Element GetElement(ElementId id)
        {
            if (id == null)
                return null;
            return m_elements.FirstOrDefault(e => e.Id == id);
        }

        public Element GetElement(string uniqueId)
        {
            return m_elements.FirstOrDefault(e => e.UniqueId == uniqueId);
        }

        public ICollection<ElementId> Delete(ElementId elementId)
        {
            return Delete(new List<ElementId> { elementId });
        }

        /// <summary>
        /// Only the given elements are removed here, and ids that are not found are skipped, unlike
        /// Revit, which also deletes dependent elements and returns their ids; IsModified is set
        /// even when nothing was removed.
        /// </summary>
        public ICollection<ElementId> Delete(ICollection<ElementId> elementIds)
        {
            List<ElementId> deleted = new List<ElementId>();
            foreach (ElementId id in elementIds)
            {
                Element element = GetElement(id);
                if (element != null && m_elements.Remove(element))
                    deleted.Add(id);
            }
            IsModified = true;
            return deleted;
        }
    }

    public enum TransactionStatus { Uninitialized = 0, Started = 1, RolledBack = 2, Committed = 3, Pending = 4, Error = 5, Proceed = 6 }

    /// <summary>Marks its state; a roll-back puts the document's element list back as it was at Start.</summary>
    public partial class Transaction : IDisposable
    {
        private readonly Document m_document;
        private List<Element> m_snapshot;
        private TransactionStatus m_status = TransactionStatus.Uninitialized;

        public Transaction(Document document) : this(document, "") { }

        public Transaction(Document document, string name)
        {
            m_document = document;
            Name = name;
        }

        public string Name { get; private set; }

        public TransactionStatus GetStatus() { return m_status; }

        /// <summary>
        /// Start accepts an empty name and another transaction already open on the document, unlike
        /// Revit, which refuses a transaction without a name and any second open transaction.
        /// </summary>
        public TransactionStatus Start()
        {
            if (m_status == TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has already been started.");
            m_snapshot = m_document.Snapshot();
            SaveJoins();
            return m_status = TransactionStatus.Started;
        }

        /// <summary>
        /// Commit only marks the state in this stub, with no regeneration and no failure
        /// processing, so a preprocessor set in the failure handling options is never called,
        /// unlike Revit.
        /// </summary>
        public TransactionStatus Commit()
        {
            if (m_status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
            return m_status = TransactionStatus.Committed;
        }

        public TransactionStatus RollBack()
        {
            if (m_status != TransactionStatus.Started)
                throw new InvalidOperationException("The transaction has not been started.");
            m_document.Restore(m_snapshot);
            RestoreJoins();
            return m_status = TransactionStatus.RolledBack;
        }

        public bool HasStarted() { return m_status == TransactionStatus.Started; }

        public void Dispose()
        {
            if (m_status == TransactionStatus.Started)
                RollBack();
        }
    }

    public class SubTransaction : IDisposable
    {
        private readonly Transaction m_inner;

        /// <summary>
        /// A sub-transaction here is a plain transaction of its own and needs no open transaction,
        /// unlike Revit, where it may only start inside an open transaction.
        /// </summary>
        public SubTransaction(Document document) { m_inner = new Transaction(document, "sub"); }

        public TransactionStatus Start() { return m_inner.Start(); }
        public TransactionStatus Commit() { return m_inner.Commit(); }
        public TransactionStatus RollBack() { return m_inner.RollBack(); }
        public TransactionStatus GetStatus() { return m_inner.GetStatus(); }
        public void Dispose() { m_inner.Dispose(); }
    }

    public class TransactionGroup : IDisposable
    {
        private readonly Transaction m_inner;

        public TransactionGroup(Document document) : this(document, "") { }

        public TransactionGroup(Document document, string name) { m_inner = new Transaction(document, name); }

        public TransactionStatus Start() { return m_inner.Start(); }
        public TransactionStatus Commit() { return m_inner.Commit(); }
        public TransactionStatus Assimilate() { return m_inner.Commit(); }
        public TransactionStatus RollBack() { return m_inner.RollBack(); }
        public TransactionStatus GetStatus() { return m_inner.GetStatus(); }
        public void Dispose() { m_inner.Dispose(); }
    }

    public abstract class ElementFilter : IDisposable
    {
        public abstract bool PassesFilter(Element element);

        public void Dispose() { }
    }

    public abstract class ElementQuickFilter : ElementFilter { }

    public class ElementCategoryFilter : ElementQuickFilter
    {
        private readonly ElementId m_categoryId;

        public ElementCategoryFilter(BuiltInCategory category) : this(new ElementId(category)) { }

        public ElementCategoryFilter(ElementId categoryId) { m_categoryId = categoryId; }

        public override bool PassesFilter(Element element)
        {
            return element.Category != null && element.Category.Id == m_categoryId;
        }
    }

    public class ElementClassFilter : ElementQuickFilter
    {
        private readonly Type m_type;

        public ElementClassFilter(Type type) { m_type = type; }

        public override bool PassesFilter(Element element) { return m_type.IsInstanceOfType(element); }
    }

    /// <summary>Filters the document's elements with what the caller chains on.</summary>
    public partial class FilteredElementCollector : IEnumerable<Element>, IDisposable
    {
        private IEnumerable<Element> m_elements;

        /// <summary>
        /// Iterating with no filter chained on gives every element in this stub, unlike Revit,
        /// which throws when a collector is used before any filter is applied.
        /// </summary>
        public FilteredElementCollector(Document document)
        {
            m_elements = document.Elements.ToList();
        }

        /// <summary>
        /// The view id is ignored in this stub, and only types and views are dropped, unlike Revit,
        /// which keeps just the elements visible in that view.
        /// </summary>
        public FilteredElementCollector(Document document, ElementId viewId) : this(document)
        {
            m_elements = m_elements.Where(e => !(e is ElementType) && !(e is View));
        }

        public FilteredElementCollector(Document document, ICollection<ElementId> elementIds) : this(document)
        {
            m_elements = m_elements.Where(e => elementIds.Contains(e.Id));
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            m_elements = m_elements.Where(filter.PassesFilter);
            return this;
        }

        public FilteredElementCollector OfClass(Type type) { return WherePasses(new ElementClassFilter(type)); }

        public FilteredElementCollector OfCategory(BuiltInCategory category) { return WherePasses(new ElementCategoryFilter(category)); }

        public FilteredElementCollector OfCategoryId(ElementId categoryId) { return WherePasses(new ElementCategoryFilter(categoryId)); }

        public FilteredElementCollector WhereElementIsElementType()
        {
            m_elements = m_elements.Where(e => e is ElementType);
            return this;
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            m_elements = m_elements.Where(e => !(e is ElementType));
            return this;
        }

        public FilteredElementCollector Excluding(ICollection<ElementId> elementIds)
        {
            m_elements = m_elements.Where(e => !elementIds.Contains(e.Id));
            return this;
        }

        public IList<Element> ToElements() { return m_elements.ToList(); }

        public ICollection<ElementId> ToElementIds() { return m_elements.Select(e => e.Id).ToList(); }

        public Element FirstElement() { return m_elements.FirstOrDefault(); }

        public int GetElementCount() { return m_elements.Count(); }

        public IEnumerator<Element> GetEnumerator() { return m_elements.GetEnumerator(); }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        public void Dispose() { }
    }
}
