// Stand-in for Revit's view API that the LBIM import uses (Autodesk.Revit.DB): view family types, floor plans
// with their view range, isometric 3D views, sections and view disciplines. Part of the plain in-memory host in
// stubs/RevitAPI, not Revit. A new plan's view range has Revit's metric defaults (top 2300 mm, cut 1200 mm,
// bottom and depth 0 above the level); nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public enum ViewFamily { Invalid = 0, ThreeDimensional = 102, Walkthrough = 103, ImageView = 104, Schedule = 105, CostReport = 106, Legend = 107, LoadsReport = 108, PanelSchedule = 109, GraphicalColumnSchedule = 110, StructuralPlan = 111, FloorPlan = 112, CeilingPlan = 113, AreaPlan = 114, Elevation = 115, Section = 116, Detail = 117, Drafting = 118, SystemsAnalysisReport = 119, Sheet = 120 }

    public enum ViewDiscipline { Architectural = 1, Structural = 2, Mechanical = 4, Electrical = 8, Plumbing = 16, Coordination = 4095 }

    /// <summary>A view type of the document's template; the host makes them.</summary>
    public class ViewFamilyType : ElementType
    {
        public ViewFamilyType(Document document, ViewFamily viewFamily) : base(document) { ViewFamily = viewFamily; }

        public ViewFamily ViewFamily { get; private set; }
    }

    public partial class View
    {
        public ViewDiscipline Discipline { get; set; } = ViewDiscipline.Architectural;
    }

    public enum PlanViewPlane { TopClipPlane = 0, CutPlane = 1, BottomClipPlane = 2, UnderlayBottom = 3, ViewDepthPlane = 4 }

    /// <summary>Offsets (ft) of the view range's planes from their levels.</summary>
    public class PlanViewRange : APIObject
    {
        private readonly Dictionary<PlanViewPlane, double> m_offsets = new Dictionary<PlanViewPlane, double>();

        internal PlanViewRange()
        {
            m_offsets[PlanViewPlane.TopClipPlane] = 2300 / 304.8;
            m_offsets[PlanViewPlane.CutPlane] = 1200 / 304.8;
            m_offsets[PlanViewPlane.BottomClipPlane] = 0;
            m_offsets[PlanViewPlane.ViewDepthPlane] = 0;
        }

        internal PlanViewRange Copy()
        {
            PlanViewRange copy = new PlanViewRange();
            foreach (KeyValuePair<PlanViewPlane, double> kv in m_offsets)
                copy.m_offsets[kv.Key] = kv.Value;
            return copy;
        }

        public double GetOffset(PlanViewPlane plane) { return m_offsets[plane]; }

        public void SetOffset(PlanViewPlane plane, double offset) { m_offsets[plane] = offset; }
    }

    public class ViewPlan : View
    {
        private PlanViewRange m_viewRange = new PlanViewRange();

        private ViewPlan(Document document, Level level) : base(document, ViewType.FloorPlan)
        {
            GenLevel = level;
            Name = level.Name;
        }

        public static ViewPlan Create(Document document, ElementId viewFamilyTypeId, ElementId levelId)
        {
            ViewFamilyType type = document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            Level level = document.GetElement(levelId) as Level;
            if (type == null || level == null || (type.ViewFamily != ViewFamily.FloorPlan && type.ViewFamily != ViewFamily.StructuralPlan))
                throw new ArgumentException("The view family type or the level is not valid.");
            ViewPlan plan = new ViewPlan(document, level);
            plan.TypeId = viewFamilyTypeId;
            return plan;
        }

        public Level GenLevel { get; private set; }

        /// <summary>A copy: changing it changes the view only through SetViewRange.</summary>
        public PlanViewRange GetViewRange() { return m_viewRange.Copy(); }

        public void SetViewRange(PlanViewRange newViewRange) { m_viewRange = newViewRange.Copy(); }
    }

    public class View3D : View
    {
        private View3D(Document document) : base(document, ViewType.ThreeD) { Name = "{3D}"; }

        public static View3D CreateIsometric(Document document, ElementId viewFamilyTypeId)
        {
            ViewFamilyType type = viewFamilyTypeId == null ? null : document.GetElement(viewFamilyTypeId) as ViewFamilyType;
            if (type == null || type.ViewFamily != ViewFamily.ThreeDimensional)
                throw new ArgumentException("The view family type is not a 3D one.");
            View3D view = new View3D(document);
            view.TypeId = viewFamilyTypeId;
            return view;
        }
    }

    public class ViewSection : View
    {
        public ViewSection(Document document) : base(document, ViewType.Section) { }
    }
}
