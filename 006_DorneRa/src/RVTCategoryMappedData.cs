/*
 * Holds one Revit category, family and type name together with candidate part-node paths and their
 * IDs, and tracks which candidate is selected. AddValidPartNode adds candidates whose keywords
 * occur in the family or type name, and SelectedPartNode falls back to the first candidate until a
 * listed one is chosen.
 */
using System.Collections.Generic;

namespace DorneRa
{
    /// <summary>
    /// Revit 的族類別與BW蓋台類型關聯的抽象資料
    /// </summary>
    public class RVTCategoryMappedData
    {
        private string m_CategoryName;
        private string m_FamilyName;
        private string m_ElementTypeName;
        private string m_SelectedPartNode;
        /// <summary>
        /// Pairs of node path (key) and node ID (value), created on first access through
        /// SparePartNodes and kept unique by key.
        /// </summary>
        private List<KeyValuePair<string, string>> m_SparePartNodes;

        public RVTCategoryMappedData() { }

        public RVTCategoryMappedData(string categoryName, string familyName, string elementTypeName)
        {
            m_CategoryName = categoryName;
            m_FamilyName = familyName;
            m_ElementTypeName = elementTypeName;
        }

        /// <summary>
        /// 設定預設的族類別與蓋台類型關聯內容
        /// </summary>
        public void ResetPartNode()
        {
            // With both cleared, the next read of SelectedPartNode returns an empty string.
            m_SelectedPartNode = "";
            if (null != m_SparePartNodes)
                m_SparePartNodes.Clear();
        }

        /// <summary>
        /// 嘗試設定為有效的族類別與蓋台類型關聯內容，系統會依據名稱與關鍵字設定
        /// </summary>
        /// <param name="nodeLevelName"></param>
        /// <param name="nodeId"></param>
        /// <param name="listKeywords"></param>
        /// <returns></returns>
        public bool AddValidPartNode(string nodeLevelName, string nodeId, List<string> listKeywords)
        {
            bool bValidNode = false;
            // The first non-empty keyword found in the family or type name adds the pair unless
            // its path is already listed, and returns true even then; e.g. family "Basic Wall"
            // with keywords "" and "Wall" matches on "Wall".
            foreach (string key in listKeywords)
            {
                if (string.IsNullOrEmpty(key)) continue;

                if (m_FamilyName.Contains(key) || m_ElementTypeName.Contains(key))
                    bValidNode = true;

                if (!bValidNode) continue;

                int findIndex = SparePartNodes.FindIndex(
                    delegate (KeyValuePair<string, string> x) { return x.Key.Equals(nodeLevelName); });

                if (-1 == findIndex)
                    SparePartNodes.Add(new KeyValuePair<string, string>(nodeLevelName, nodeId));

                return true;
            }

            return false;
        }

        public string CategoryName { get => m_CategoryName; set => m_CategoryName = value; }
        public string FamilyName { get => m_FamilyName; set => m_FamilyName = value; }
        public string ElementTypeName { get => m_ElementTypeName; set => m_ElementTypeName = value; }
        public string SelectedPartNode
        {
            get
            {
                // An empty selection defaults to the first candidate's path and stores it, so
                // candidates added later do not change it.
                if (string.IsNullOrEmpty(m_SelectedPartNode))
                {
                    if (SparePartNodes.Count > 0)
                        m_SelectedPartNode = SparePartNodes[0].Key;
                    else
                        m_SelectedPartNode = "";
                }
                return m_SelectedPartNode;
            }
            set
            {
                // A value that is not a listed path is ignored, leaving the previous selection.
                int findIndex = SparePartNodes.FindIndex(
                    delegate (KeyValuePair<string, string> x) { return x.Key.Equals(value); });

                if (-1 != findIndex)
                    m_SelectedPartNode = value;
            }
        }
        /// <summary>
        /// When no pair matches, List.Find returns a default pair whose Value is null.
        /// </summary>
        public string SelectedPartNodeID => SparePartNodes.Find(
            delegate (KeyValuePair<string, string> s) { return s.Key.Equals(SelectedPartNode); }).Value;
        public List<KeyValuePair<string, string>> SparePartNodes
        {
            get
            {
                if (null == m_SparePartNodes)
                    m_SparePartNodes = new List<KeyValuePair<string, string>>();
                return m_SparePartNodes;
            }
        }
    }
}
