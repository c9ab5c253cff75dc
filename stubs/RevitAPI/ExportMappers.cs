// Stand-in for the parts of the Revit API that the export's category mappers (001) read beyond Export.cs: the
// panels and mullions of curtain grids, railing paths and top-rail heights, MEP curves (pipes) with their
// connectors, rebar distribution (bar positions, spacing, host, bar type) and rebar bar types. Plain in-memory
// objects the host (tests, example) fills in; not Revit.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    /// <summary>A curtain grid: the panels and mullions on it; the host adds them.</summary>
    public partial class CurtainGrid
    {
        public List<ElementId> PanelIds { get; } = new List<ElementId>();
        public List<ElementId> MullionIds { get; } = new List<ElementId>();

        public ICollection<ElementId> GetPanelIds() { return PanelIds.ToList(); }
        public ICollection<ElementId> GetMullionIds() { return MullionIds.ToList(); }
    }

    /// <summary>Flipped: the wall's exterior is on the other side of its location line.</summary>
    public partial class Wall
    {
        public bool Flipped { get; set; }
    }

    public partial class CurtainGridSet
    {
        public void Insert(CurtainGrid grid) { m_grids.Add(grid); }
    }

    /// <summary>A pipe, duct or tray run: its location curve and its connectors (one per end).</summary>
    public class MEPCurve : HostObject
    {
        public MEPCurve(Document document) : base(document) { }

        public ConnectorManager ConnectorManager { get; } = new ConnectorManager();
    }
}

namespace Autodesk.Revit.DB.Plumbing
{
    public class Pipe : MEPCurve
    {
        public Pipe(Document document) : base(document) { }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    /// <summary>A railing runs along its path (the host sets it).</summary>
    public partial class Railing
    {
        public List<Curve> Path { get; } = new List<Curve>();

        public IList<Curve> GetPath() { return Path.ToList(); }
    }

    /// <summary>The height of the top rail above the railing's path.</summary>
    public partial class RailingType
    {
        public double TopRailHeight { get; set; }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    /// <summary>A bar type: its diameter; its name holds the grade (e.g. "HRB400 12").</summary>
    public class RebarBarType : ElementType
    {
        public RebarBarType(Document document) : base(document) { }

        public double BarDiameter { get; set; }
    }

    /// <summary>
    /// A set's bars: NumberOfBarPositions bars, MaxSpacing apart along the normal, bar i being the centreline moved
    /// by i spacings, unless the host gives each bar's own curves (varying length, free form).
    /// </summary>
    public partial class Rebar
    {
        public int NumberOfBarPositions { get; set; } = 1;
        public double MaxSpacing { get; set; }
        public ElementId HostId { get; set; } = ElementId.InvalidElementId;
        public List<List<Curve>> BarPositionCurves { get; } = new List<List<Curve>>();

        public ElementId GetHostId() { return HostId; }

        private IList<Curve> GetBarPositionCurves(int index)
        {
            if (index < BarPositionCurves.Count)
                return BarPositionCurves[index].ToList();
            Transform move = Transform.CreateTranslation(Normal * (MaxSpacing * index));
            return CenterlineCurves.Select(c => c.CreateTransformed(move)).ToList();
        }
    }

    public partial class RebarInSystem
    {
        public int NumberOfBarPositions { get; set; } = 1;
        public double MaxSpacing { get; set; }
        public ElementId HostId { get; set; } = ElementId.InvalidElementId;

        public ElementId GetHostId() { return HostId; }
    }
}
