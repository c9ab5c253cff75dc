// Stand-in for the native kernel's LBIM database operation (CLBIMDBOperation) that keeps a project's bill settings
// (<project>.lbwt): named tables of text rows, kept in the stand-in's own plain JSON file and written on each change.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using LBIMKernel;
using Newtonsoft.Json;

namespace LBIMKernel
{
    /// <summary>The file behind a CLBIMDBOperation: table name → rows of text fields.</summary>
    public class LbimBillStore
    {
        [JsonProperty("tables")] public Dictionary<string, List<string[]>> Tables = new Dictionary<string, List<string[]>>();

        [JsonIgnore] public string Path;

        public static LbimBillStore Open(string path)
        {
            LbimBillStore store = File.Exists(path)
                ? JsonConvert.DeserializeObject<LbimBillStore>(File.ReadAllText(path)) ?? new LbimBillStore()
                : new LbimBillStore();
            store.Path = path;
            if (!File.Exists(path))
                store.Save();
            return store;
        }

        public void Save()
        {
            File.WriteAllText(Path, JsonConvert.SerializeObject(this, Formatting.Indented));
        }
    }
}

/// <summary>An open LBIM database (the bill store of one project).</summary>
public unsafe struct CLBIMDBOperation
{
    public int Id;

    private static readonly Dictionary<IntPtr, LbimBillStore> s_open = new Dictionary<IntPtr, LbimBillStore>();
    private static int s_nextId = 1;

    /// <summary>Opens the store at path, making an empty one when there is none; null when the file cannot be read or written.</summary>
    public static CLBIMDBOperation* Connect(string path)
    {
        LbimBillStore store;
        try
        {
            store = LbimBillStore.Open(path);
        }
        catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is ArgumentException)
        {
            return null;
        }
        CLBIMDBOperation* p = (CLBIMDBOperation*)Marshal.AllocHGlobal(sizeof(CLBIMDBOperation));
        p->Id = s_nextId++;
        s_open[(IntPtr)p] = store;
        return p;
    }

    internal static bool Close(CLBIMDBOperation* p)
    {
        if (!s_open.Remove((IntPtr)p))
            return false;
        Marshal.FreeHGlobal((IntPtr)p);
        return true;
    }

    private LbimBillStore Store
    {
        get { fixed (CLBIMDBOperation* p = &this) return s_open[(IntPtr)p]; }
    }

    /// <summary>The rows of a table (none when it was never written).</summary>
    public List<string[]> ReadTable(string table)
    {
        List<string[]> rows;
        return Store.Tables.TryGetValue(table, out rows) ? new List<string[]>(rows) : new List<string[]>();
    }

    /// <summary>Replaces a table's rows and writes the file.</summary>
    public bool WriteTable(string table, List<string[]> rows)
    {
        Store.Tables[table] = new List<string[]>(rows);
        try
        {
            Store.Save();
            return true;
        }
        catch (IOException)
        {
            return false;
        }
    }
}

/// <summary>The kernel's interface helpers.</summary>
public static unsafe class Interface
{
    /// <summary>Closes a database handle; a handle already closed (or null) is left alone.</summary>
    public static void Destroy(CLBIMDBOperation* p)
    {
        if (p != null)
            CLBIMDBOperation.Close(p);
    }
}
