// Stand-in for the native LBIM kernel's writer side, the calls the export's category mappers (001) make beyond
// Writer.cs: a component's host and GUID, a template's parameter, finding a written component by GUID, and a
// rebar set in its host.
using LBIM.GeometryPrimitiveResource;
using LBIM.Interface;
using LBIM.Product;

namespace LBIMKernel
{
    public static unsafe partial class Writer
    {
        /// <summary>The component sits in (belongs to) the component of that GUID.</summary>
        public static void SetHost(CLBIMComponentElement* component, string hostGuid)
        {
            component->Data.Host = hostGuid ?? "";
        }

        /// <summary>Sets a parameter of the component's template (one per family and type).</summary>
        public static void SetTemplateParameter(ILBIMProjectObject* project, CLBIMComponentElement* component, string name, string value)
        {
            project->Model.Templates.Find(t => t.Id == component->Data.Template).Params[name] = value ?? "";
        }

        public static string GetGuid(CLBIMComponentElement* component)
        {
            return component->Data.Guid;
        }

        public static string GetFloorId(CLBIMComponentElement* component)
        {
            return component->Data.Floor;
        }

        /// <summary>The first component written with that GUID, else null.</summary>
        public static CLBIMComponentElement* FindComponent(ILBIMProjectObject* project, string guid)
        {
            LbimProjectModel model = project->Model;
            LbimComponent component = model.Components.Find(c => c.Guid == guid);
            return component == null ? null : Handles.Of<CLBIMComponentElement>(component, model);
        }

        /// <summary>
        /// Adds a rebar set to its host: the shapes (polylines in the set's frame), the frame (origin, then the x, y and
        /// z axes), the number of bars and their spacing (one shape), the grade and the diameter.
        /// </summary>
        public static void AddRebar(CLBIMComponentElement* host, string guid, CLBIMPolyline*[] shapes, double[] origin, double[][] axes,
            int count, double spacing, string level, double diameter)
        {
            LbimRebar rebar = new LbimRebar { Guid = guid ?? "", Origin = origin, Axes = axes, Count = count, Spacing = spacing, Level = level ?? "", Diameter = diameter };
            foreach (CLBIMPolyline* shape in shapes)
            {
                rebar.Shapes.Add(Vertices(shape));
            }
            host->Data.Rebars.Add(rebar);
        }
    }
}
