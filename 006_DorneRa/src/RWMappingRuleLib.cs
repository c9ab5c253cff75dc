/*
 * Reads and writes part-rule libraries as XML: a RuleLibraries root holds RuleLibrary elements
 * with a name attribute, each containing nested PartNode elements with name, keyword and optional
 * ID attributes. LoadLocalPartRule reads the custom file from the installation path when it
 * exists, otherwise the template, through LoadPartRuleLibInfo and the recursive GetSubXmlNodeInfo.
 * SaveCustomPartRule and SavePartRule build the same structure with the recursive AddPartRuleNode.
 * IsCustomLibExisted fills in the custom-file path on first use, so it must run before that path
 * is read.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace DorneRa
{
    /// <summary>
    /// 提供Revit至BW的關聯參數存取
    /// </summary>
    internal class RWMappingRuleLib
    {
        /// <summary>
        /// Template and custom file paths; both start null and are built on first use from the
        /// installation path.
        /// </summary>
        private string m_strTempPartRuleLib;
        private string m_strCustomPartRuleLib;

        public RWMappingRuleLib() { }

        /// <summary>
        /// 儲存自訂蓋台類型關聯至Revit族類別的XML文件訊息
        /// </summary>
        public void SaveCustomPartRule(List<LBPartNode> customRuleLib)
        {
            // Any failure while building or writing the file is passed on to the caller.
            //建立WBS要求的DATA型態
            XmlDocument xmlPartRuleDoc = new XmlDocument();
            XmlElement partRulelib = xmlPartRuleDoc.CreateElement("RuleLibraries");
            xmlPartRuleDoc.AppendChild(partRulelib);
            // Each library's direct part nodes are written without IDs (AddPartRuleNode's
            // default), while deeper levels carry IDs because the recursion passes true.
            foreach (LBPartNode curCustomRule in customRuleLib)
            {
                XmlElement xmlElement = xmlPartRuleDoc.CreateElement("RuleLibrary");
                xmlElement.SetAttribute("name", curCustomRule.Name);
                partRulelib.AppendChild(xmlElement);
                //加入蓋台類型子項
                foreach (LBPartNode subPartNode in curCustomRule.SubPartNodes)
                    AddPartRuleNode(subPartNode, xmlElement, xmlPartRuleDoc);
            }

            // The file is written to a temporary path first and then moved over the existing
            // custom file, so a failure during Save leaves the previous custom file in place.
            bool bCustomExisted = IsCustomLibExisted();
            // m_strCustomPartRuleLib is set by the IsCustomLibExisted call above; without it, this
            // path would be just ".tmp".
            string strTempPath = m_strCustomPartRuleLib + ".tmp";

            //然後保存XML檔
            xmlPartRuleDoc.Save(strTempPath);
            // A null backup name means File.Replace keeps no copy of the replaced file.
            if (bCustomExisted)
                File.Replace(strTempPath, m_strCustomPartRuleLib, null);
            else
                File.Move(strTempPath, m_strCustomPartRuleLib);
        }

        /// <summary>
        /// 儲存目標至指定的XML文件中
        /// </summary>
        /// <param name="lbPartRule"></param>
        /// <param name="strPath"></param>
        public void SavePartRule(LBPartNode lbPartRule, string strPath)
        {
            // A null rule returns early and any exception is caught and ignored, so the caller
            // cannot tell whether the file was written.
            try
            {
                if (null == lbPartRule)
                    return;

                XmlDocument xmlPartRuleDoc = new XmlDocument();
                //建立WBS要求的DATA型態
                XmlElement partRulelib = xmlPartRuleDoc.CreateElement("RuleLibraries");
                xmlPartRuleDoc.AppendChild(partRulelib);
                XmlElement xmlElement = xmlPartRuleDoc.CreateElement("RuleLibrary");
                xmlElement.SetAttribute("name", lbPartRule.Name);
                // The part nodes below are written with IDs at every level, unlike the first level
                // in SaveCustomPartRule.
                partRulelib.AppendChild(xmlElement);
                //加入蓋台類型子項
                foreach (LBPartNode subPartNode in lbPartRule.SubPartNodes)
                    AddPartRuleNode(subPartNode, xmlElement, xmlPartRuleDoc, true);

                //然後保存XML檔
                xmlPartRuleDoc.Save(strPath);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// 取得蓋台類型訊息
        /// </summary>
        /// <returns></returns>
        public List<LBPartNode> LoadLocalPartRule()
        {
            List<LBPartNode> listLocalPartRuleLib = new List<LBPartNode>();
            // The custom file is read whenever it exists and the template only otherwise; the
            // result of LoadPartRuleLibInfo is not checked, so a failed parse yields whatever
            // libraries were read before it.
            if (IsCustomLibExisted())
                LoadPartRuleLibInfo(m_strCustomPartRuleLib, listLocalPartRuleLib);
            else
            {
                if (string.IsNullOrEmpty(m_strTempPartRuleLib))
                    m_strTempPartRuleLib = CommonTools.GetInstallationPath() + "PartRule_Template.xml";
                LoadPartRuleLibInfo(m_strTempPartRuleLib, listLocalPartRuleLib);
            }
            return listLocalPartRuleLib;
        }

        public bool LoadPartRuleLibInfo(string strFilePath, List<LBPartNode> listRuleLib)
        {
            //直接讀取本地端的規格檔
            try
            {
                XmlDocument rootDoc = new XmlDocument();
                // With no resolver, external resources such as DTDs referenced by the file are not
                // fetched while loading.
                rootDoc.XmlResolver = null;
                rootDoc.Load(strFilePath);
                // A missing root element throws here, and the catch below returns false.
                foreach (XmlNode libNode in rootDoc.SelectSingleNode("RuleLibraries").ChildNodes)
                {
                    XmlAttributeCollection xmlAttributes = libNode.Attributes;
                    string bwTypeName = xmlAttributes["name"].Value;
                    // The name is read before this check, so a library without a name attribute
                    // fails the whole load even when it has no part nodes.
                    if (!libNode.HasChildNodes)
                        continue;

                    List<LBPartNode> listRuleNode = new List<LBPartNode>();
                    foreach (XmlNode subNode in libNode.ChildNodes)
                    {
                        LBPartNode bwNode = new LBPartNode();
                        GetSubXmlNodeInfo(subNode, bwNode);
                        // Among sibling part nodes the first with a given name is kept and later
                        // duplicates are dropped.
                        LBPartNode result = listRuleNode.Find(
                            delegate (LBPartNode s) { return s.Name.Equals(bwNode.Name); });

                        if (null == result)
                            listRuleNode.Add(bwNode);
                    }

                    LBPartNode bwRule = listRuleLib.Find(
                        delegate (LBPartNode s) { return s.Name == bwTypeName; });

                    // A library whose name is already in the list is ignored rather than merged,
                    // so the earlier entry stays.
                    if (null == bwRule)
                        listRuleLib.Add(new LBPartNode(bwTypeName, listRuleNode));
                }
            }
            catch (Exception ex)
            {
                ex.Data.ToString();
                return false;
            }

            return true;
        }

        #region 私有工作
        private bool IsCustomLibExisted()
        {
            if (string.IsNullOrEmpty(m_strCustomPartRuleLib))
                m_strCustomPartRuleLib = CommonTools.GetInstallationPath() + "PartRule_Custom.xml";
            return File.Exists(m_strCustomPartRuleLib);
        }

        /// <summary>
        /// 解析Xml結點訊息
        /// </summary>
        /// <param name="xmlNode"></param>
        /// <param name="bwNode"></param>
        private void GetSubXmlNodeInfo(XmlNode xmlNode, LBPartNode bwNode)
        {
            // A missing name or keyword leaves an empty string; no other attribute is read, so an
            // ID attribute is not loaded and NodeID stays null.
            string nodeName = "";
            string nodeKeyword = "";

            foreach (XmlAttribute attribute in xmlNode.Attributes)
            {
                string strKey = attribute.Name;
                string strValue = attribute.Value;
                if ("name" == strKey)
                    nodeName = strValue;
                else if ("keyword" == strKey)
                    nodeKeyword = strValue;
            }

            //儲存蓋台類型名稱及關鍵字至LBPartNode
            bwNode.Name = nodeName;
            bwNode.KeyWord = nodeKeyword;

            // A leaf keeps a null child list, which HasChildPartNode treats as having no children.
            if (xmlNode.HasChildNodes)
            {
                List<LBPartNode> subBwNode = new List<LBPartNode>();
                foreach (XmlNode nodeSub in xmlNode.ChildNodes)
                {
                    LBPartNode subNode = new LBPartNode();
                    GetSubXmlNodeInfo(nodeSub, subNode);
                    LBPartNode result = subBwNode.Find(
                        delegate (LBPartNode s) { return s.Name.Equals(subNode.Name); });

                    if (null == result)
                        subBwNode.Add(subNode);
                }

                bwNode.SubPartNodes = subBwNode;
            }
        }
        /// <summary>
        /// 添加蓋台規則
        /// </summary>
        private void AddPartRuleNode(LBPartNode partNode, XmlElement supXmlElement, XmlDocument xmlDoc, bool bSaveID = false)
        {
            XmlElement xmlElement = xmlDoc.CreateElement("PartNode");
            supXmlElement.AppendChild(xmlElement);
            xmlElement.SetAttribute("name", partNode.Name);
            // An empty keyword is omitted, and GetSubXmlNodeInfo reads the missing attribute back
            // as an empty string.
            if (!string.IsNullOrEmpty(partNode.KeyWord))
                xmlElement.SetAttribute("keyword", partNode.KeyWord);

            if (bSaveID)
            { 
                if (!string.IsNullOrEmpty(partNode.NodeID))
                    xmlElement.SetAttribute("ID", partNode.NodeID);
            }

            if (!partNode.HasChildPartNode)
                return;

            // Every level below the first is written with true, whatever bSaveID the caller
            // passed.
            foreach (LBPartNode subPart in partNode.SubPartNodes)
                AddPartRuleNode(subPart, xmlElement, xmlDoc, true);
        }
        #endregion
    }
}
