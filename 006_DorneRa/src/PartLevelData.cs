/*
 * A value type, so copies are independent and unset fields stay null.
 */
namespace DorneRa
{
    /// <summary>
    /// 末端部位的路径（如 墙/外墙）、节点ID和关键字
    /// </summary>
    public struct PartLevelData
    {
        public string PartLevel;
        public string NodeId;
        public string Keyword;
    }
}
