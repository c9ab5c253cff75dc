// Stand-in for the native .lbg block store (TordaTra block saver/reader over LBSmartFormat file streams) and the
// small kernel types 002's PDS export names: a store is a list of component records (name, floor, category
// indexes, parameters, coloured triangles in mm) and shared include blocks, kept in the stand-in's own JSON file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using LBIMKernel;
using Newtonsoft.Json;

namespace LBIMKernel
{
    /// <summary>Triangles (x1, y1, z1, x2, y2, z2, x3, y3, z3 in mm) of one colour (ARGB).</summary>
    public class LbgMesh
    {
        [JsonProperty("color")] public int Color;
        [JsonProperty("triangles")] public List<double[]> Triangles = new List<double[]>();
    }

    public class LbgComponent
    {
        [JsonProperty("guid")] public string Guid = "";
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("floor")] public string Floor = "";
        [JsonProperty("daLei")] public uint DaLei;
        [JsonProperty("xiaoLei")] public uint XiaoLei;
        [JsonProperty("params")] public Dictionary<string, string> Params = new Dictionary<string, string>();
        [JsonProperty("meshes")] public List<LbgMesh> Meshes = new List<LbgMesh>();
    }

    public class LbgStore
    {
        [JsonProperty("daLeis")] public List<string> DaLeis = new List<string>();
        [JsonProperty("xiaoLeis")] public List<string> XiaoLeis = new List<string>();
        [JsonProperty("optimized")] public bool Optimized;
        [JsonProperty("components")] public List<LbgComponent> Components = new List<LbgComponent>();
        /// <summary>Shared geometry records by id, as the bytes of the record (base64).</summary>
        [JsonProperty("includeBlocks")] public Dictionary<string, string> IncludeBlocks = new Dictionary<string, string>();

        public static LbgStore Load(string path) { return JsonConvert.DeserializeObject<LbgStore>(File.ReadAllText(path)); }
    }

    /// <summary>An opened file of a stream.</summary>
    public class LbgFile
    {
        public string Path;

        /// <summary>Frees the handle of that id and what it owns, if it is still held.</summary>
        public static void Free(int id)
        {
            object model = Handles.Get(id);
            if (model != null)
                Handles.Release(model);
        }
    }
}

namespace LBSmartFormat
{
    /// <summary>A file the block saver writes to; opening it makes the file empty.</summary>
    public unsafe struct CLBFTFileOutStream
    {
        public int Id;

        public string Path { get { return ((LbgFile)Handles.Get(Id)).Path; } }

        public static CLBFTFileOutStream* Open(string path)
        {
            File.WriteAllText(path, "");
            return Handles.Of<CLBFTFileOutStream>(new LbgFile { Path = path }, null);
        }

        public static void Close(CLBFTFileOutStream* stream) { LbgFile.Free(stream->Id); }
    }

    /// <summary>A file the block reader reads; null when there is none.</summary>
    public unsafe struct CLBFTFileInStream
    {
        public int Id;

        public string Path { get { return ((LbgFile)Handles.Get(Id)).Path; } }

        public static CLBFTFileInStream* Open(string path)
        {
            return File.Exists(path) ? Handles.Of<CLBFTFileInStream>(new LbgFile { Path = path }, null) : null;
        }

        public static void Close(CLBFTFileInStream* stream) { LbgFile.Free(stream->Id); }
    }
}

namespace TordaTra
{
    using LBSmartFormat;

    /// <summary>One component record being filled before it is written.</summary>
    public unsafe struct SLBLGLbgComp
    {
        public int Id;

        public LbgComponent Data { get { return (LbgComponent)Handles.Get(Id); } }

        public static SLBLGLbgComp* Create() { return Handles.Of<SLBLGLbgComp>(new LbgComponent(), null); }

        public static void Release(SLBLGLbgComp* comp) { LbgFile.Free(comp->Id); }
    }

    /// <summary>The attribute block (colour) of part of a component's geometry, with that geometry.</summary>
    public unsafe struct SLBLGLbgAttr
    {
        public int Id;

        public LbgMesh Data { get { return (LbgMesh)Handles.Get(Id); } }

        /// <summary>A new attribute block of the colour, owned by the component (released with it).</summary>
        public static SLBLGLbgAttr* Create(SLBLGLbgComp* comp, int color)
        {
            LbgComponent owner = comp->Data;
            LbgMesh mesh = new LbgMesh { Color = color };
            owner.Meshes.Add(mesh);
            return Handles.Of<SLBLGLbgAttr>(mesh, owner);
        }
    }

    /// <summary>Collects component records and include blocks and writes them to its stream on Save.</summary>
    public unsafe struct CLBLGBlockSaver
    {
        public int Id;

        private Saver Data { get { return (Saver)Handles.Get(Id); } }

        public LbgStore Store { get { return Data.Store; } }

        public static CLBLGBlockSaver* Create(CLBFTFileOutStream* stream)
        {
            return Handles.Of<CLBLGBlockSaver>(new Saver { Path = stream->Path }, null);
        }

        public void AddComp(SLBLGLbgComp* comp) { Data.Store.Components.Add(comp->Data); }

        public void AddIncludeBlock(string id, byte[] record) { Data.Store.IncludeBlocks[id] = Convert.ToBase64String(record); }

        public bool HasIncludeBlock(string id) { return id != null && Data.Store.IncludeBlocks.ContainsKey(id); }

        public void Save() { File.WriteAllText(Data.Path, JsonConvert.SerializeObject(Data.Store, Formatting.Indented)); }

        public static void Release(CLBLGBlockSaver* saver) { LbgFile.Free(saver->Id); }

        private class Saver
        {
            public string Path;
            public LbgStore Store = new LbgStore();
        }
    }

    /// <summary>Reads the component records of a saved store one by one.</summary>
    public unsafe struct CLBLGBlockReader
    {
        public int Id;

        private Reader Data { get { return (Reader)Handles.Get(Id); } }

        public static CLBLGBlockReader* Create(CLBFTFileInStream* stream)
        {
            return Handles.Of<CLBLGBlockReader>(new Reader { Store = LbgStore.Load(stream->Path) }, null);
        }

        /// <summary>The next record (owned by the reader), or null after the last.</summary>
        public SLBLGLbgComp* Next()
        {
            Reader r = Data;
            if (r.Store == null || r.Next >= r.Store.Components.Count)
                return null;
            return Handles.Of<SLBLGLbgComp>(r.Store.Components[r.Next++], r);
        }

        public static void Release(CLBLGBlockReader* reader) { LbgFile.Free(reader->Id); }

        private class Reader
        {
            public LbgStore Store;
            public int Next;
        }
    }
}

namespace LBIM.GeometryModelResource.Model
{
    /// <summary>A shell: the points (x, y, z in mm) of the geometry put into it.</summary>
    public unsafe struct CLBIMShell
    {
        public int Id;

        public List<double[]> Points { get { return (List<double[]>)Handles.Get(Id); } }

        public static CLBIMShell* Create(object owner) { return Handles.Of<CLBIMShell>(new List<double[]>(), owner); }
    }
}

namespace LBIM.GeometryPrimitiveResource
{
    /// <summary>A texture's placement; 002 only holds the pointer.</summary>
    public struct CLBIMTransf
    {
        public int Id;
    }
}

namespace NativeLayouts
{
    // The native maps 002's export context and .lbg manager hold pointers to and never read: size-only.
    public struct ach { public int Id; }
    public struct aci { public int Id; }
    public struct acj { public int Id; }
    public struct ack { public int Id; }
    public struct acl { public int Id; }
    public struct acm { public int Id; }
    public struct acn { public int Id; }
}

/// <summary>The kernel's graphics context the .lbg manager holds; the stand-in draws nothing.</summary>
public struct ILBGIContext
{
    public int Id;
}

/// <summary>The kernel's progress bar; the stand-in shows none.</summary>
public class CLBIMProgressBar
{
    public static CLBIMProgressBar tyc() { return new CLBIMProgressBar(); }
}
