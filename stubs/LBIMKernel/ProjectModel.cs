// Stand-in for the native LBIM kernel's project model: what a .lbim file holds, as plain managed objects.
// The file is the stand-in's own format (JSON through Newtonsoft.Json), not the kernel's. Lengths are mm,
// geometry is polylines of (x, y, z, bulge) vertices; z is measured from the bottom of the component's floor.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace LBIMKernel
{
    public class LbimProjectModel
    {
        [JsonProperty("project")] public LbimProjectInfo Project = new LbimProjectInfo();
        [JsonProperty("floors")] public List<LbimFloor> Floors = new List<LbimFloor>();
        [JsonProperty("grids")] public List<LbimGrid> Grids = new List<LbimGrid>();
        [JsonProperty("componentTypes")] public List<LbimComponentType> ComponentTypes = new List<LbimComponentType>();
        [JsonProperty("templates")] public List<LbimTemplate> Templates = new List<LbimTemplate>();
        [JsonProperty("components")] public List<LbimComponent> Components = new List<LbimComponent>();

        public static LbimProjectModel Load(string path)
        {
            return JsonConvert.DeserializeObject<LbimProjectModel>(File.ReadAllText(path));
        }

        public void Save(string path)
        {
            File.WriteAllText(path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }

        public LbimTemplate FindTemplate(string id)
        {
            return Templates.FirstOrDefault(t => t.Id == id);
        }

        public IEnumerable<LbimComponent> ComponentsOnFloor(string floorId)
        {
            return Components.Where(c => c.Floor == floorId);
        }
    }

    public class LbimProjectInfo
    {
        [JsonProperty("name")] public string Name = "";
    }

    public class LbimFloor
    {
        [JsonProperty("id")] public string Id = "";
        [JsonProperty("number")] public double Number;
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("originalName")] public string OriginalName = "";
        [JsonProperty("property")] public string Property = "";
        [JsonProperty("bottom")] public double Bottom;
        [JsonProperty("height")] public double Height;
    }

    /// <summary>A straight grid line from Start to End, each (x, y) in mm.</summary>
    public class LbimGrid
    {
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("start")] public double[] Start = new double[2];
        [JsonProperty("end")] public double[] End = new double[2];
    }

    /// <summary>A big component type and its sub-types; the sub-type codes are the component codes.</summary>
    public class LbimComponentType
    {
        [JsonProperty("code")] public int Code;
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("subTypes")] public List<LbimComponentType> SubTypes = new List<LbimComponentType>();
    }

    public class LbimTemplate
    {
        [JsonProperty("id")] public string Id = "";
        [JsonProperty("family")] public string Family = "";
        [JsonProperty("type")] public string Type = "";
        [JsonProperty("params")] public Dictionary<string, string> Params = new Dictionary<string, string>();
    }

    /// <summary>
    /// One component: its closed polylines (vertices x, y, z, bulge in mm) swept along Extrusion (dx, dy, dz in mm);
    /// Host is the GUID of the component it sits in (an opening's wall or slab, a pit's raft).
    /// </summary>
    public class LbimComponent
    {
        [JsonProperty("guid")] public string Guid = "";
        [JsonProperty("code")] public int Code;
        [JsonProperty("domain")] public int Domain;
        [JsonProperty("floor")] public string Floor = "";
        [JsonProperty("template")] public string Template = "";
        [JsonProperty("params")] public Dictionary<string, string> Params = new Dictionary<string, string>();
        [JsonProperty("polylines")] public List<List<double[]>> Polylines = new List<List<double[]>>();
        [JsonProperty("extrusion")] public double[] Extrusion = new double[3];
        [JsonProperty("host")] public string Host = "";
        [JsonProperty("rebars")] public List<LbimRebar> Rebars = new List<LbimRebar>();
    }

    /// <summary>
    /// A rebar set in its host component: each bar's centreline as a polyline (x, y, z, 0 in mm) in the set's own
    /// frame (origin in mm, z from the floor's bottom; unit axes), Count bars Spacing (mm) apart along the frame's z
    /// when it has one shape, else one shape per bar; Level is the grade (1-4), Diameter in mm.
    /// </summary>
    public class LbimRebar
    {
        [JsonProperty("guid")] public string Guid = "";
        [JsonProperty("level")] public string Level = "";
        [JsonProperty("diameter")] public double Diameter;
        [JsonProperty("count")] public int Count;
        [JsonProperty("spacing")] public double Spacing;
        [JsonProperty("origin")] public double[] Origin = new double[3];
        [JsonProperty("axes")] public double[][] Axes = new double[3][];
        [JsonProperty("shapes")] public List<List<double[]>> Shapes = new List<List<double[]>>();
    }
}
