// Stand-in for the native library reader (the memory module and common visitor) that reads a bill library (.qdk):
// here a library file in the stand-in's own plain JSON format, chapters nested to any depth, bills in leaf chapters.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace LBIMKernel
{
    public class BillLibrary
    {
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("chapters")] public List<BillLibraryChapter> Chapters = new List<BillLibraryChapter>();
    }

    public class BillLibraryChapter
    {
        [JsonProperty("id")] public int Id;
        [JsonProperty("code")] public string Code = "";
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("children")] public List<BillLibraryChapter> Children = new List<BillLibraryChapter>();
        [JsonProperty("items")] public List<BillLibraryItem> Items = new List<BillLibraryItem>();
    }

    public class BillLibraryItem
    {
        [JsonProperty("id")] public int Id;
        [JsonProperty("code")] public string Code = "";
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("unit")] public string Unit = "";
        [JsonProperty("calcRule")] public string CalcRule = "";
        [JsonProperty("trait")] public string Trait = "";
        [JsonProperty("traits")] public List<BillLibraryTrait> Traits = new List<BillLibraryTrait>();
    }

    /// <summary>A characteristic: its name and its values (the first is the default).</summary>
    public class BillLibraryTrait
    {
        [JsonProperty("name")] public string Name = "";
        [JsonProperty("values")] public List<string> Values = new List<string>();
    }

    /// <summary>The reader module: opens library files.</summary>
    public class BillLibraryReader
    {
        /// <summary>The library at path, or null when there is no such file or it is not a library.</summary>
        public BillLibrary Open(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            try
            {
                return JsonConvert.DeserializeObject<BillLibrary>(File.ReadAllText(path));
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
