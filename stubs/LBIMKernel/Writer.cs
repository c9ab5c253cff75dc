// Stand-in for the native LBIM kernel's writer side (used by the export, 001): positions and polylines
// held in unmanaged memory (a polyline's first field points at its contiguous vertex array), vectors,
// domain codes, and the calls that create a project and fill it with floors, component types, templates
// and components. What is written is the managed model of ProjectModel.cs, saved as its JSON file.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LBIM.GeometryPrimitiveResource;
using LBIM.Interface;
using LBIM.Product;
using LBIMEXPIMP.Interface;

namespace LBIM.GeometryPrimitiveResource
{
    /// <summary>A polyline vertex: plan x, y, elevation z (mm) and the scalar (bulge) of the segment it starts.</summary>
    public struct CLBIMPosition
    {
        public double X;
        public double Y;
        public double Z;
        public double Scalar;
    }

    /// <summary>A polyline: Sequence points at Count contiguous vertices.</summary>
    public unsafe struct CLBIMPolyline
    {
        public CLBIMPosition* Sequence;
        public int Count;
        public int Capacity;
    }

    public struct CLBIMVector
    {
        public double X;
        public double Y;
        public double Z;
    }

    /// <summary>The kernel's curve builder a polyline is made from; it holds nothing in the stand-in.</summary>
    public struct CLBIMCurveBuilder
    {
        public int Id;
    }

    public struct CLBIMCompositeCurve
    {
        public int Id;
    }

    public struct CLBIMCurve
    {
        public int Id;
    }
}

namespace LBIM.GeometryModelResource
{
    public struct CLBIMGeometryModel
    {
        public int Id;
    }
}

namespace LBIM.DomainResource
{
    /// <summary>Domain (discipline) codes; only the names are used, the numbers need only be distinct.</summary>
    public enum ELBIMDomainType
    {
        ELDT_ArchitectureStructură = 0,
        ELDT_MechanicalElectricalPlumbing,
        ELDT_HabitatFactor,
        kELBIMDomainTypeDrainWater,
        kELBIMDomainTypeElectricity,
        kELBIMDomainTypeFire,
        kELBIMDomainTypeHVAC,
        BDT_ELEC_ELEC,
        BDT_MEP_FP,
        BDT_MEP_HVAC,
        BDT_MEP_PLUMBING,
        BDT_WEAK_CURRENT,
        HVAC,
    }
}

namespace LBIMKernel
{
    /// <summary>Creates and fills a project; the components keep their polylines (mm) and extrusion.</summary>
    public static unsafe partial class Writer
    {
        public static CLBIMPolyline* CreatePolyline()
        {
            CLBIMPolyline* p = (CLBIMPolyline*)Marshal.AllocHGlobal(sizeof(CLBIMPolyline));
            p->Sequence = null;
            p->Count = 0;
            p->Capacity = 0;
            return p;
        }

        public static void AddVertex(CLBIMPolyline* p, double x, double y, double z, double scalar)
        {
            if (p->Count == p->Capacity)
            {
                int capacity = Math.Max(4, p->Capacity * 2);
                IntPtr size = (IntPtr)(capacity * sizeof(CLBIMPosition));
                p->Sequence = (CLBIMPosition*)(p->Sequence == null ? Marshal.AllocHGlobal(size) : Marshal.ReAllocHGlobal((IntPtr)p->Sequence, size));
                p->Capacity = capacity;
            }
            CLBIMPosition* v = p->Sequence + p->Count++;
            v->X = x;
            v->Y = y;
            v->Z = z;
            v->Scalar = scalar;
        }

        public static void FreePolyline(CLBIMPolyline* p)
        {
            if (p == null)
                return;
            if (p->Sequence != null)
                Marshal.FreeHGlobal((IntPtr)p->Sequence);
            Marshal.FreeHGlobal((IntPtr)p);
        }

        /// <summary>A new, empty project to be saved at path.</summary>
        public static ILBIMRWProjectObject* CreateProject(string path, string name)
        {
            LbimProjectModel model = new LbimProjectModel();
            model.Project.Name = name ?? "";
            return Handles.Of<ILBIMRWProjectObject>(new LbimDatabase(path, model), null);
        }

        public static void AddFloor(ILBIMProjectObject* project, string id, int number, string name, double bottom, double height)
        {
            project->Model.Floors.Add(new LbimFloor { Id = id, Number = number, Name = name, OriginalName = name, Bottom = bottom, Height = height });
        }

        public static void AddGrid(ILBIMProjectObject* project, string name, double x0, double y0, double x1, double y1)
        {
            project->Model.Grids.Add(new LbimGrid { Name = name ?? "", Start = new[] { x0, y0 }, End = new[] { x1, y1 } });
        }

        /// <summary>Lists code under its big type (both made on first use).</summary>
        public static void AddComponentType(ILBIMProjectObject* project, int bigCode, string bigName, int code, string name)
        {
            LbimComponentType big = project->Model.ComponentTypes.Find(t => t.Code == bigCode);
            if (big == null)
            {
                big = new LbimComponentType { Code = bigCode, Name = bigName ?? "" };
                project->Model.ComponentTypes.Add(big);
            }
            if (!big.SubTypes.Exists(t => t.Code == code))
                big.SubTypes.Add(new LbimComponentType { Code = code, Name = name ?? "" });
        }

        /// <summary>The template of that family and type; made on first use.</summary>
        public static CLBIMTemplateComponent* GetOrAddTemplate(ILBIMProjectObject* project, string family, string type)
        {
            LbimProjectModel model = project->Model;
            LbimTemplate template = model.Templates.Find(t => t.Family == family && t.Type == type);
            if (template == null)
            {
                template = new LbimTemplate { Id = "T" + (model.Templates.Count + 1), Family = family ?? "", Type = type ?? "" };
                model.Templates.Add(template);
            }
            return Handles.Of<CLBIMTemplateComponent>(template, model);
        }

        public static CLBIMComponentElement* CreateComponent(ILBIMProjectObject* project, int code, int domain, string floorId, string guid, CLBIMTemplateComponent* template)
        {
            LbimProjectModel model = project->Model;
            LbimComponent component = new LbimComponent { Guid = guid ?? "", Code = code, Domain = domain, Floor = floorId ?? "" };
            if (template != null)
                component.Template = template->Data.Id;
            model.Components.Add(component);
            return Handles.Of<CLBIMComponentElement>(component, model);
        }

        public static void SetParameter(CLBIMComponentElement* component, string name, string value)
        {
            component->Data.Params[name] = value ?? "";
        }

        /// <summary>Copies the polyline's vertices (x, y, z, scalar) as one profile loop of the component.</summary>
        public static void AddProfile(CLBIMComponentElement* component, CLBIMPolyline* polyline)
        {
            component->Data.Polylines.Add(Vertices(polyline));
        }

        /// <summary>The polyline's vertices as (x, y, z, scalar) arrays.</summary>
        private static List<double[]> Vertices(CLBIMPolyline* polyline)
        {
            List<double[]> points = new List<double[]>();
            for (int i = 0; i < polyline->Count; i++)
            {
                CLBIMPosition* v = polyline->Sequence + i;
                points.Add(new[] { v->X, v->Y, v->Z, v->Scalar });
            }
            return points;
        }

        public static void SetExtrusion(CLBIMComponentElement* component, double dx, double dy, double dz)
        {
            component->Data.Extrusion = new[] { dx, dy, dz };
        }

        /// <summary>Writes the project to the path it was created for.</summary>
        public static bool SaveProject(ILBIMRWProjectObject* project)
        {
            LbimDatabase db = Handles.Get(project->Id) as LbimDatabase;
            if (db == null)
                return false;
            db.Model.Save(db.Path);
            return true;
        }
    }
}

/// <summary>The kernel's geometry accessors, named as the export calls them (Z component = plan x, X component = elevation).</summary>
public static unsafe class CDllImportClass
{
    public static double GetPositionZComponent(CLBIMPosition* p) { return p->X; }

    public static double GetPositionYComponent(CLBIMPosition* p) { return p->Y; }

    public static double GetPositionXComponent(CLBIMPosition* p) { return p->Z; }

    public static void SetPositionScalar(CLBIMPosition* p, double value) { p->Scalar = value; }

    /// <summary>The vector's y (the Atan2 numerator of the callers).</summary>
    public static double GetVectorNorm(CLBIMVector* v) { return v->Y; }

    /// <summary>The vector's x.</summary>
    public static double GetVectorLength(CLBIMVector* v) { return v->X; }

    public static ulong GetPolylineVertexCount(CLBIMPolyline* p) { return (ulong)p->Count; }

    public static CLBIMPosition* GetPolylinePositionAt(CLBIMPolyline* p, uint index) { return p->Sequence + index; }

    public static void AddPolylineVertex(CLBIMPolyline* p, double x, double y, double z, double scalar)
    {
        LBIMKernel.Writer.AddVertex(p, x, y, z, scalar);
    }

    public static CLBIMCurveBuilder* CreateCurveBuilder()
    {
        return (CLBIMCurveBuilder*)0;
    }

    public static CLBIMPolyline* CreatePolyline(CLBIMCurveBuilder* builder)
    {
        return LBIMKernel.Writer.CreatePolyline();
    }
}
