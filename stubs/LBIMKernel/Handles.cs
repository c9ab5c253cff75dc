// Stand-in for the native LBIM kernel's handles: the code holds the kernel's objects only through pointers
// to these structs. Each struct holds one id into a table of the managed model's objects (ProjectModel.cs);
// the memory behind a pointer is unmanaged and is freed when the project that owns it is released.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LBIMKernel;

namespace LBIMKernel
{
    /// <summary>Hands out one unmanaged handle per model object and maps it back.</summary>
    public static unsafe class Handles
    {
        private static readonly Dictionary<int, object> s_objects = new Dictionary<int, object>();
        private static readonly Dictionary<object, IntPtr> s_pointers = new Dictionary<object, IntPtr>();
        private static readonly Dictionary<object, object> s_owners = new Dictionary<object, object>();
        private static int s_nextId = 1;

        public static T* Of<T>(object model, object owner) where T : unmanaged
        {
            if (model == null)
                return null;
            IntPtr p;
            if (!s_pointers.TryGetValue(model, out p))
            {
                int id = s_nextId++;
                p = Marshal.AllocHGlobal(Math.Max(sizeof(T), sizeof(int)));
                *(int*)p = id;
                s_objects[id] = model;
                s_pointers[model] = p;
                s_owners[model] = owner ?? model;
            }
            return (T*)p;
        }

        public static object Get(int id)
        {
            object model;
            return s_objects.TryGetValue(id, out model) ? model : null;
        }

        /// <summary>Frees owner's handle and every handle owned by it, directly or through another.</summary>
        public static void Release(object owner)
        {
            List<object> freed = new List<object> { owner };
            for (int i = 0; i < freed.Count; i++)
                foreach (KeyValuePair<object, object> kv in s_owners)
                    if (ReferenceEquals(kv.Value, freed[i]) && !freed.Contains(kv.Key))
                        freed.Add(kv.Key);
            foreach (object model in freed)
            {
                IntPtr p;
                if (!s_pointers.TryGetValue(model, out p))
                    continue;
                s_objects.Remove(*(int*)p);
                s_pointers.Remove(model);
                s_owners.Remove(model);
                Marshal.FreeHGlobal(p);
            }
        }
    }

    /// <summary>An opened project file.</summary>
    public class LbimDatabase
    {
        public LbimDatabase(string path, LbimProjectModel model) { Path = path; Model = model; }

        public string Path { get; private set; }
        public LbimProjectModel Model { get; private set; }
    }
}

/// <summary>The kernel's progress bar; the stand-in shows none.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct KnSbInterface
{
}

/// <summary>The kernel's body kinds of a component's geometry; the code only passes the default.</summary>
public enum BodyType
{
}

/// <summary>The kernel's director singleton: the stand-in has no state to set up.</summary>
public unsafe struct IGIDirector
{
    public int Id;

    private static IGIDirector* s_instance;

    public static IGIDirector* GetInstance()
    {
        if (s_instance == null)
        {
            s_instance = (IGIDirector*)Marshal.AllocHGlobal(sizeof(IGIDirector));
            s_instance->Id = 0;
        }
        return s_instance;
    }
}

namespace std
{
    /// <summary>A native std::string (a GUID or a name) held by the kernel.</summary>
    public unsafe struct NativeString
    {
        public int Id;

        public static NativeString* FromString(string value, object owner)
        {
            return Handles.Of<NativeString>(new StringBox(value), owner);
        }

        public string Value { get { StringBox box = Handles.Get(Id) as StringBox; return box == null ? null : box.Value; } }

        private class StringBox
        {
            public StringBox(string value) { Value = value; }
            public string Value;
        }
    }
}

namespace LBIM.Product
{
    /// <summary>Component type codes; the code casts raw numbers (the factory's codes) to it.</summary>
    public enum ELBIMComponentType
    {
    }

    public struct CLBIMComponentElement
    {
        public int Id;

        public LbimComponent Data { get { return (LbimComponent)Handles.Get(Id); } }
    }

    public struct CLBIMTemplateComponent
    {
        public int Id;

        public LbimTemplate Data { get { return (LbimTemplate)Handles.Get(Id); } }
    }

    public struct ILBIMHandleFloorSetting
    {
        public struct SLBIMFloorSetting
        {
            public int Id;

            public LbimFloor Data { get { return (LbimFloor)Handles.Get(Id); } }
        }
    }
}

namespace RENLEVO.Product
{
    /// <summary>Component type codes as 001's and 003's opening code names them; 1802 is the stand-in's choice among the opening codes 1800-1811.</summary>
    public enum ELBIMComponentType
    {
        WindowForDoor = 1802,
    }
}

namespace LBIM.Interface
{
    using LBIM.Product;

    /// <summary>The opened model: floors, grids, types, templates and components.</summary>
    public unsafe struct ILBIMProjectObject
    {
        public int Id;

        public LbimProjectModel Model { get { return (LbimProjectModel)Handles.Get(Id); } }

        private object Owner { get { return Model; } }

        public ILBIMHandleFloorSetting.SLBIMFloorSetting* GetFloor(string floorId)
        {
            return Handles.Of<ILBIMHandleFloorSetting.SLBIMFloorSetting>(Model.Floors.Find(f => f.Id == floorId), Owner);
        }

        public List<IntPtr> GetComponentsOnFloor(string floorId)
        {
            List<IntPtr> result = new List<IntPtr>();
            foreach (LbimComponent c in Model.ComponentsOnFloor(floorId))
                result.Add((IntPtr)Handles.Of<CLBIMComponentElement>(c, Owner));
            return result;
        }

        public CLBIMTemplateComponent* GetTemplate(CLBIMComponentElement* component)
        {
            return Handles.Of<CLBIMTemplateComponent>(Model.FindTemplate(component->Data.Template), Owner);
        }

        public std.NativeString* GetGuid(CLBIMComponentElement* component)
        {
            return std.NativeString.FromString(component->Data.Guid, Owner);
        }
    }
}

namespace LBIMEXPIMP.Interface
{
    using LBIM.Interface;

    /// <summary>The project database read from / written to a file.</summary>
    public unsafe struct ILBIMRWProjectObject
    {
        public int Id;

        public ILBIMProjectObject* GetProjectObject()
        {
            LbimDatabase db = (LbimDatabase)Handles.Get(Id);
            return Handles.Of<ILBIMProjectObject>(db.Model, db);
        }
    }

    /// <summary>Opens and saves project files.</summary>
    public unsafe struct CLBIMDBManager
    {
        public int Id;

        public static CLBIMDBManager* Create()
        {
            return Handles.Of<CLBIMDBManager>(new object(), null);
        }

        /// <summary>Reads the file; null when it cannot be read.</summary>
        public ILBIMRWProjectObject* OpenProject(string path)
        {
            LbimProjectModel model;
            try
            {
                model = LbimProjectModel.Load(path);
            }
            catch (Exception)
            {
                return null;
            }
            if (model == null)
                return null;
            return Handles.Of<ILBIMRWProjectObject>(new LbimDatabase(path, model), null);
        }

        public bool SaveProject(ILBIMRWProjectObject* project, string path)
        {
            LbimDatabase db = Handles.Get(project->Id) as LbimDatabase;
            if (db == null)
                return false;
            db.Model.Save(path);
            return true;
        }

        public static void ReleaseProject(ILBIMRWProjectObject* project)
        {
            object db = Handles.Get(project->Id);
            if (db != null)
                Handles.Release(db);
        }

        public static void Release(CLBIMDBManager* manager)
        {
            object m = Handles.Get(manager->Id);
            if (m != null)
                Handles.Release(m);
        }
    }
}
