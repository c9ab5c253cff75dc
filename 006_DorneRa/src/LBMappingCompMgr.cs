/*
 * Keeps one row for each element type that placed elements in the active model use, and matches
 * the rows against a part rule library. InitData collects the types, picks the library saved for
 * this model (or else the first one loaded by CMappingRuleMgr), runs keyword matching and then
 * restores the saved part choices. SaveModelMappedData writes the library name and each row's
 * chosen part to PartMapping_Model.xml, keyed by the model's path or title.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace DorneRa
{
    /// <summary>
    /// 模型构件映射：模型中已放置的类型（类别/族/类型）与部位规则库末端部位的对应
    /// </summary>
    public class LBMappingCompMgr
    {
        /// <summary>
        /// InitData replaces this with a new list once a document is open, so a list obtained
        /// earlier through MappedPartDataList is no longer the current one.
        /// </summary>
        private List<RVTCategoryMappedData> m_MappedPartDataList = new List<RVTCategoryMappedData>();
        private LBPartNode m_CurPartRuleLib;
        // 当前模型（保存映射结果时的键）
        private string m_strModelName = "";

        private static LBMappingCompMgr instance;
        private LBMappingCompMgr() { }

        public static LBMappingCompMgr Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LBMappingCompMgr();
                }
                return instance;
            }
        }

        public List<RVTCategoryMappedData> MappedPartDataList
        {
            get { return m_MappedPartDataList; }
        }

        public LBPartNode CurPartRuleLib
        {
            get { return m_CurPartRuleLib; }
            set { m_CurPartRuleLib = value; }
        }

        /// <summary>
        /// 没有当前规则库时为""
        /// </summary>
        public string CurPartRuleLibName
        {
            get { return m_CurPartRuleLib == null ? "" : m_CurPartRuleLib.Name; }
        }

        /// <summary>
        /// 读取模型中已放置的类型，按上次保存的规则库（没有则第一个规则库）匹配，再恢复上次保存的部位
        /// </summary>
        public bool InitData(UIApplication uiApp)
        {
            if (uiApp == null || uiApp.ActiveUIDocument == null || uiApp.ActiveUIDocument.Document == null)
                return false;

            Document doc = uiApp.ActiveUIDocument.Document;
            CMappingRuleMgr.Instance.InitData();
            // An unsaved document has an empty PathName, so its title serves as the key in the
            // saved file.
            m_strModelName = string.IsNullOrEmpty(doc.PathName) ? doc.Title : doc.PathName;

            m_MappedPartDataList = new List<RVTCategoryMappedData>();
            HashSet<ElementId> typeIds = new HashSet<ElementId>();
            // Only instances are scanned, and their types are collected, so types no element uses
            // never appear. typeIds.Add returns false for a type already seen, so each type gets
            // one row; types without a category are skipped.
            foreach (Element elem in new FilteredElementCollector(doc).WhereElementIsNotElementType())
            {
                ElementType elemType = doc.GetElement(elem.GetTypeId()) as ElementType;
                if (elemType == null || elemType.Category == null || !typeIds.Add(elemType.Id))
                    continue;

                // Null names become "", so the saved attributes and the comparisons in
                // RestoreSelectedPart never meet null.
                m_MappedPartDataList.Add(new RVTCategoryMappedData(elemType.Category.Name ?? "", elemType.FamilyName ?? "", elemType.Name ?? ""));
            }

            XmlElement savedModel = LoadSavedModel();
            List<LBPartNode> ruleLibs = CMappingRuleMgr.Instance.LocalRartRuleLib;
            m_CurPartRuleLib = null;
            if (savedModel != null)
                m_CurPartRuleLib = ruleLibs.Find(s => s.Name.Equals(savedModel.GetAttribute("ruleLib")));
            if (m_CurPartRuleLib == null && ruleLibs.Count > 0)
                m_CurPartRuleLib = ruleLibs[0];

            // With no rule library loaded, the rows stay unmatched and the call still returns
            // true.
            if (m_CurPartRuleLib == null)
                return true;

            // Saved choices are applied after matching, so for a row that has a saved part, that
            // part is what stays selected.
            MappingKeyword();
            if (savedModel != null)
                RestoreSelectedPart(savedModel);
            return true;
        }

        public void MappingKeyword()
        {
            new MappingPartRuleUtil().MappingPartRuleKeyword(CurPartRuleLib, MappedPartDataList);
        }

        /// <summary>
        /// 保存当前模型的规则库名和每个类型选中的部位，其他模型的记录保留
        /// </summary>
        public void SaveModelMappedData()
        {
            try
            {
                // A missing file yields an empty document, so the MappedModels root is created on
                // the first save. This model's old record is removed and rebuilt, which leaves
                // other models' records untouched and never stores this one twice.
                XmlDocument xmlDoc = LoadMappedFile();
                XmlElement root = xmlDoc.DocumentElement;
                if (root == null)
                {
                    root = xmlDoc.CreateElement("MappedModels");
                    xmlDoc.AppendChild(root);
                }
                XmlElement oldModel = FindModel(root);
                if (oldModel != null)
                    root.RemoveChild(oldModel);

                XmlElement model = xmlDoc.CreateElement("Model");
                model.SetAttribute("name", m_strModelName);
                model.SetAttribute("ruleLib", CurPartRuleLibName);
                root.AppendChild(model);
                foreach (RVTCategoryMappedData data in m_MappedPartDataList)
                {
                    XmlElement type = xmlDoc.CreateElement("Type");
                    type.SetAttribute("category", data.CategoryName);
                    type.SetAttribute("family", data.FamilyName);
                    type.SetAttribute("type", data.ElementTypeName);
                    type.SetAttribute("part", data.SelectedPartNode);
                    model.AppendChild(type);
                }
                // Errors in reading, building or writing the file are caught below and ignored;
                // the method returns nothing to report them.
                xmlDoc.Save(GetMappedFilePath());
            }
            catch (Exception) { }
        }

        #region 私有工作
        private string GetMappedFilePath()
        {
            return CommonTools.GetInstallationPath() + "PartMapping_Model.xml";
        }

        private XmlDocument LoadMappedFile()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // With a null XmlResolver, loading does not fetch external DTDs or entities that the
            // file refers to.
            xmlDoc.XmlResolver = null;
            if (File.Exists(GetMappedFilePath()))
                xmlDoc.Load(GetMappedFilePath());
            return xmlDoc;
        }

        private XmlElement FindModel(XmlElement root)
        {
            foreach (XmlNode node in root.ChildNodes)
            {
                XmlElement model = node as XmlElement;
                if (model != null && model.GetAttribute("name") == m_strModelName)
                    return model;
            }
            return null;
        }

        private XmlElement LoadSavedModel()
        {
            try
            {
                // A missing, empty or unreadable file gives null, which InitData treats as having
                // no saved record.
                XmlElement root = LoadMappedFile().DocumentElement;
                return root == null ? null : FindModel(root);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 恢复保存的部位；部位按路径在当前规则库的末端部位中查找（节点ID每次匹配都会重新生成）
        /// </summary>
        private void RestoreSelectedPart(XmlElement savedModel)
        {
            List<PartLevelData> leaves = m_CurPartRuleLib.GetSubPartNodeLevelInfo();
            foreach (XmlNode node in savedModel.ChildNodes)
            {
                XmlElement type = node as XmlElement;
                if (type == null)
                    continue;

                string part = type.GetAttribute("part");
                RVTCategoryMappedData data = m_MappedPartDataList.Find(s => s.CategoryName == type.GetAttribute("category")
                    && s.FamilyName == type.GetAttribute("family") && s.ElementTypeName == type.GetAttribute("type"));
                // A record is restored only if a row with equal category, family and type exists
                // and the current library has a leaf with that PartLevel; otherwise it is skipped.
                int leafIndex = leaves.FindIndex(s => s.PartLevel == part);
                if (data == null || leafIndex == -1)
                    continue;

                // The part joins the row's candidates, with the current leaf's NodeId, only if no
                // candidate has that key yet, so the selection below always names a listed
                // candidate.
                if (-1 == data.SparePartNodes.FindIndex(s => s.Key.Equals(part)))
                    data.SparePartNodes.Add(new KeyValuePair<string, string>(part, leaves[leafIndex].NodeId));
                data.SelectedPartNode = part;
            }
        }
        #endregion
    }
}
