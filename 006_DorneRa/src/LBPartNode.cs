/*
 * Models a named tree of part nodes, each carrying an ID and a keyword. It offers edits on a
 * node's direct children and queries over its leaves. AddSubPartNode goes through CreatePartNode
 * to add children, giving a numeric suffix when a name is taken, while SwapNode and RemoveSubNode
 * reorder or drop children by name. GetSubPartNodeLevelInfo walks the subtree through
 * GetPartLevelInfo and reports only leaves as slash-joined paths, and IsKeywordExisted likewise
 * compares keywords only at leaves. Clone builds a copy whose child list comes from
 * CommonTools.Clone.
 */
using System;
using System.Collections.Generic;

namespace DorneRa
{
    /// <summary>
    /// A class for BIM.Works part node.
    /// </summary>
    public class LBPartNode : ICloneable
    {
        private string m_Name;
        private string m_NodeID;
        private string m_KeyWord;

        /// <summary>
        /// Child nodes; null for nodes made with the parameterless constructor, and
        /// HasChildPartNode treats null and empty alike.
        /// </summary>
        private List<LBPartNode> m_SubPartNodes;

        public LBPartNode() { }

        public LBPartNode(string name, List<LBPartNode> listPartNode)
        {
            m_Name = name;
            m_SubPartNodes = listPartNode;
        }

        public string Name { get => m_Name; set => m_Name = value; }
        public string NodeID { get => m_NodeID; set => m_NodeID = value; }
        public string KeyWord
        {
            get
            {
                // A null keyword is replaced by an empty string on first read, so this getter
                // never returns null.
                if (null == m_KeyWord)
                    m_KeyWord = "";
                return m_KeyWord;
            }
            set => m_KeyWord = value;
        }
        public bool HasChildPartNode
        {
            get
            {
                if (null == SubPartNodes || 0 == SubPartNodes.Count)
                    return false;
                return true;
            }
        }
        public List<LBPartNode> SubPartNodes { get => m_SubPartNodes; set => m_SubPartNodes = value; }

        public object Clone()
        {
            return DeepCopy();
        }

        /// <summary>
        /// 交換兩個蓋台節點層級
        /// </summary>
        /// <param name="firstNode"></param>
        /// <param name="secondNode"></param>
        /// <returns></returns>
        public bool SwapNode(string firstNode, string secondNode)
        {
            if (!HasChildPartNode)
                return false;

            // Both indexes stay -1 until matched, and the swap happens as soon as both are set; if
            // the two names are equal, only the first branch ever matches, so the method returns
            // false.
            int nFirstIndex = -1;
            int nSecondIndex = -1;
            for (int i = 0; i < SubPartNodes.Count; i++)
            {
                string nodeName = SubPartNodes[i].Name;
                if (firstNode.Equals(nodeName))
                    nFirstIndex = i;
                else if (secondNode.Equals(nodeName))
                    nSecondIndex = i;

                if ((-1 != nFirstIndex) && (-1 != nSecondIndex))
                {
                    LBPartNode temp = SubPartNodes[nFirstIndex];
                    SubPartNodes[nFirstIndex] = SubPartNodes[nSecondIndex];
                    SubPartNodes[nSecondIndex] = temp;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 移除子項
        /// </summary>
        /// <param name="subNodeName"></param>
        /// <returns></returns>
        public bool RemoveSubNode(string subNodeName)
        {
            if (!HasChildPartNode)
                return false;

            // Only the first direct child with exactly this name is removed; deeper levels are not
            // searched.
            LBPartNode result = SubPartNodes.Find(
                delegate (LBPartNode s) { return s.Name.Equals(subNodeName); });

            if (null == result)
                return false;

            return SubPartNodes.Remove(result);
        }

        /// <summary>
        /// 設定其子項，bCreated表示是否允許添加辨識碼
        /// </summary>
        /// <param name="nodeName"></param>
        /// <param name="bCreated">if true, create a new node</param>
        public LBPartNode AddSubPartNode(string nodeName, bool bCreated)
        {
            // Unlike the other overload, this one creates the child list when it is missing, so it
            // works on a fresh node.
            if (null == SubPartNodes)
                SubPartNodes = new List<LBPartNode>();

            return CreatePartNode(nodeName, bCreated);
        }

        /// <summary>
        /// 設定其子項，將新增辨識碼
        /// </summary>
        /// <param name="nodeName"></param>
        public bool AddSubPartNode(string localName, string nodeName)
        {
            // Needs at least one existing child, otherwise nothing is added; when the name is
            // taken the new node gets a numbered name, and the result is true either way.
            if (!HasChildPartNode)
                return false;

            CreatePartNode(nodeName, true);
            return true;
        }

        /// <summary>
        /// 提供本節點在子項中的所有路徑
        /// </summary>
        /// <returns>如 外牆/基本牆/構件類型1, 外牆/基本牆/構件類型2, 外牆/基本牆/構件類型3</returns>
        public List<PartLevelData> GetSubPartNodeLevelInfo()
        {
            List<PartLevelData> listLevelInfo = new List<PartLevelData>();
            // Paths start at the direct children, so this node's own name is not included; e.g. a
            // child A holding leaf B, plus a leaf C, yield "A/B" and "C".
            GetPartLevelInfo("", SubPartNodes, listLevelInfo);
            return listLevelInfo;
        }

        /// <summary>
        /// 檢查某"關鍵字"是否存在"僅末端"的子蓋台之中
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="partLevel">節點路徑</param>
        /// <param name="endPart"></param>
        /// <returns></returns>
        public bool IsKeywordExisted(string keyword, string partLevel, LBPartNode endPart)
        {
            if (string.IsNullOrEmpty(keyword))
                return false;

            // Only leaves compare their own keyword, as an ordinal substring match; a node with
            // children returns true if any descendant leaf matches, so keywords on inner nodes are
            // never checked.
            if (HasChildPartNode)
            {
                foreach (LBPartNode subPart in SubPartNodes)
                {
                    if (subPart.IsKeywordExisted(keyword, partLevel, endPart))
                    {
                        partLevel = Name + "/";
                        return true;
                    }
                }
            }
            else
            {
                if (KeyWord.Contains(keyword))
                {
                    partLevel = Name + "/";
                    return true;
                }
            }

            return false;
        }

        #region 私有工作
        /// <summary>
        /// 取得給出子蓋台及其子項的路徑資訊，僅儲存末端子項
        /// </summary>
        /// <param name="strLevel"></param>
        /// <param name="subPartNodes"></param>
        /// <param name="subPartLevelInfo"></param>
        private void GetPartLevelInfo(string strLevel, List<LBPartNode> subPartNodes, List<PartLevelData> subPartLevelInfo)
        {
            // This checks the node the method was called on, not the list passed in; it guards the
            // top-level call, and recursion only descends into sub-nodes already known to have
            // children.
            if (!HasChildPartNode)
                return;

            foreach (LBPartNode subNode in subPartNodes)
            {
                string strSubLevel = strLevel + subNode.Name;
                if (!subNode.HasChildPartNode)
                {
                    // Each leaf yields one entry holding its full path, ID and keyword; inner
                    // nodes yield none.
                    PartLevelData curPartLevel = default(PartLevelData);
                    curPartLevel.PartLevel = strSubLevel;
                    curPartLevel.NodeId = subNode.NodeID;
                    curPartLevel.Keyword = subNode.KeyWord;
                    subPartLevelInfo.Add(curPartLevel);
                    continue;
                }
                GetPartLevelInfo(strSubLevel + "/", subNode.SubPartNodes, subPartLevelInfo);
            }
        }

        private LBPartNode CreatePartNode(string nodeName, bool bCreated)
        {
            LBPartNode result = SubPartNodes.Find(
                delegate (LBPartNode s) { return s.Name.Equals(nodeName); });

            // An existing child is returned only when bCreated is false; otherwise a new node is
            // always added.
            if (result != null && !bCreated)
                return result;

            LBPartNode newPartNode = new LBPartNode(nodeName, new List<LBPartNode>());

            if (null != result)
            {
                // Every child whose name contains nodeName is collected, which covers all names
                // the suffix loop could collide with.
                List<LBPartNode> froundNodes = SubPartNodes.FindAll(
                    delegate (LBPartNode s) { return s.Name.Contains(nodeName); });

                // Trying Count + 1 suffixes ensures a free one, since at most Count can be taken;
                // e.g. children "Wall" and "Wall1" give Count 2, so "Wall1" is skipped and "Wall2"
                // is used.
                int maxIndex = froundNodes.Count + 1;
                for (int i = 1; i <= maxIndex; i++)
                {
                    string nameIndex = nodeName + i.ToString();
                    LBPartNode subResult = froundNodes.Find(
                        delegate (LBPartNode s) { return s.Name.Equals(nameIndex); });

                    if (null == subResult)
                    {
                        newPartNode.Name = nameIndex;
                        break;
                    }
                }
            }

            SubPartNodes.Add(newPartNode);
            return newPartNode;
        }

        private LBPartNode DeepCopy()
        {
            // MemberwiseClone copies all fields, NodeID included; the lines below then replace the
            // name, keyword and child list.
            LBPartNode other = (LBPartNode)MemberwiseClone();
            other.Name = null == Name ? null : string.Copy(Name);
            // Reading through KeyWord turns a null keyword into an empty string in both this node
            // and the copy.
            other.m_KeyWord = string.Copy(KeyWord);

            // A null child list stays null in the copy through the memberwise copy; otherwise the
            // copy gets the list returned by CommonTools.Clone.
            if (null != SubPartNodes)
                other.SubPartNodes = CommonTools.Clone<LBPartNode>(SubPartNodes);

            return other;
        }
        #endregion
    }
}
