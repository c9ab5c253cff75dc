/*
 * Keeps one shared, in-memory list of named rule trees made of LBPartNode and reads or writes it
 * through RWMappingRuleLib. InitData must run before the add and import methods, because they use
 * the list directly. A rule can be added as given, imported from a file that yields one rule and
 * takes the file's name, or built from existing rules by deep-copying their child trees and
 * merging them by name.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System;
using System.IO;

namespace DorneRa
{
    public class CMappingRuleMgr
    {
        private List<LBPartNode> m_LocalRartRuleLib;
        private RWMappingRuleLib m_PartRuleLibOp;

        /// <summary>
        /// Created on first access through Instance and reused after that.
        /// </summary>
        private static CMappingRuleMgr instance;
        private CMappingRuleMgr() 
        {
            m_PartRuleLibOp = new RWMappingRuleLib();
        }

        public static CMappingRuleMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new CMappingRuleMgr();
                }
                return instance;
            }
        }

        public List<LBPartNode> LocalRartRuleLib
        {
            get { return m_LocalRartRuleLib; }
        }

        public void InitData()
        {
            // Loads only once, while LoadPartRuleLib called directly replaces the whole list.
            if (m_LocalRartRuleLib == null)
            {
                LoadPartRuleLib();
            }
        }

        /// <summary>
        /// 增加参考规则
        /// </summary>
        /// <param name="name"></param>
        /// <param name="refRules"></param>
        public bool AddRefPartRuleLib(string name, List<string> refRules)
        {
            if (string.IsNullOrEmpty(name) || refRules == null)
            {
                return false;
            }

            List<LBPartNode> newNodes = new List<LBPartNode>();

            // Example: A has children X{p} and B has X{q} and Y, so the merged result is X{p,q}
            // and Y.
            foreach (string refRulle in refRules)
            {
                //深copy参考规则的节点
                List<LBPartNode> copyNodes = CommonTools.Clone(m_LocalRartRuleLib.Find(s => s.Name.Equals(refRulle)).SubPartNodes);

                ///合并过滤规则条件
                UnionPartNodes(newNodes, copyNodes);
            }

            // The new rule is appended without the name check that AddPartRuleLib makes.
            m_LocalRartRuleLib.Add(new LBPartNode(name, newNodes));
            return true;
        }

        /// <summary>
        /// 增加规则
        /// </summary>
        /// <param name="lib">规则定义</param>
        public bool AddPartRuleLib(LBPartNode lib)
        {
            if (lib == null)
            {
                return false;
            }

            // Names are compared with Equals, so the match is case-sensitive, and a rule whose
            // name already exists is rejected.
            if (m_LocalRartRuleLib.FindIndex(s => s.Name.Equals(lib.Name)) != -1)
            {
                return false;
            }

            m_LocalRartRuleLib.Add(lib);
            return true;
        }

        public void LoadPartRuleLib()
        {
            m_LocalRartRuleLib = m_PartRuleLibOp.LoadLocalPartRule();
        }

        public void SaveCustomPartRule()
        {
            m_PartRuleLibOp.SaveCustomPartRule(m_LocalRartRuleLib);
        }

        public void LoadBWGZFile(string strPath)
        {
            // The path must contain both a dot and a directory separator, or the call returns
            // without loading anything.
            int m = strPath.LastIndexOf(".");
            int n = strPath.LastIndexOf(Path.DirectorySeparatorChar);
            if (m == -1 || n == -1)
            {
                return;
            }
            // Example: on Windows, "C:\rules\Wall.xml" gives the rule name "Wall".
            string strFilter = Path.GetFileNameWithoutExtension(strPath);

            List<LBPartNode> pLibs = new List<LBPartNode>();
            m_PartRuleLibOp.LoadPartRuleLibInfo(strPath,pLibs);
            // A file that yields no rule or more than one is ignored.
            if(pLibs.Count !=1)
            {
                return;
            }
            LBPartNode partLib =  pLibs[0];
            if (partLib == null)
            {
                return;
            }
            partLib.Name = strFilter;

            // If a rule with this name already exists, the existing one stays and the imported one
            // is dropped.
            if (m_LocalRartRuleLib.FindIndex(s => s.Name.Equals(partLib.Name)) == -1)
            {
                m_LocalRartRuleLib.Add(partLib);
            }
        }

        /// <summary>
        ///将属性规则保存文件
        /// </summary>
        /// <param name="partRuleLib">属性规则</param>
        /// <param name="strPath">保存路径</param>
        public void SavePartRuleLib(LBPartNode partRuleLib, string strPath)
        {
            // Writes only the given rule to the path. The in-memory list is neither read nor
            // changed.
            m_PartRuleLibOp.SavePartRule(partRuleLib, strPath);
        }

        /// <summary>
        /// 合并节点
        /// </summary>
        /// <param name="targetNodes"></param>
        /// <param name="originNodes"></param>
        private void UnionPartNodes(List<LBPartNode> targetNodes, List<LBPartNode> originNodes)
        {
            if (targetNodes == null || originNodes == null)
            {
                return;
            }
            foreach (var node in originNodes)
            {
                // A node whose name is new is added by reference, and a node whose name matches
                // merges its children recursively.
                LBPartNode temp = targetNodes.Find(s => s.Name.Equals(node.Name));
                if (temp == null)
                {
                    targetNodes.Add(node);
                }
                else
                {
                    UnionPartNodes(temp.SubPartNodes, node.SubPartNodes);
                }
            }
        }
    }
}
