/*
 * Walks a part tree depth-first, builds a slash-joined path for each leaf, gives each leaf a new
 * ID and offers its semicolon-split keywords to every category. Categories are reset once before
 * the walk.
 */
using System;
using System.Collections.Generic;

namespace DorneRa
{
  internal class MappingPartRuleUtil
  {
    public MappingPartRuleUtil()
    {
    }

    public void MappingPartRuleKeyword(LBPartNode partLib, List<RVTCategoryMappedData> rvtCategories)
    {
      // On this early return the categories are not reset, so any earlier mapping stays.
      if (!partLib.HasChildPartNode || rvtCategories == null || rvtCategories.Count == 0)
      {
        return;
      }
      foreach (RVTCategoryMappedData rVTCategoryMappedDatum in rvtCategories)
      {
        rVTCategoryMappedDatum.ResetPartNode();
      }
      MappingSubPartNode("", partLib.SubPartNodes, rvtCategories);
    }

    private void MappingSubPartNode(string partLevelInfo, List<LBPartNode> partNodes, List<RVTCategoryMappedData> RvtCategories)
    {
      foreach (LBPartNode partNode in partNodes)
      {
        // The root's name is never added, so root > Doors > Single yields "Doors/Single".
        string str = partLevelInfo + partNode.Name;
        if (partNode.HasChildPartNode)
        {
          string str1 = str + "/";
          this.MappingSubPartNode(str1, partNode.SubPartNodes, RvtCategories);
        }
        else
        {
          // A new ID is made on every run, so leaf IDs change on each remap.
          partNode.NodeID = Guid.NewGuid().ToString();
          if (!string.IsNullOrEmpty(partNode.KeyWord))
          {
            // Empty entries are kept, so "a;" gives "a" and "".
            List<string> strs = new List<string>(partNode.KeyWord.Split(new char[] { ';' }));
            foreach (RVTCategoryMappedData rvtCategory in RvtCategories)
            {
              rvtCategory.AddValidPartNode(str, partNode.NodeID, strs);
            }
          }
        }
      }
    }
  }
}
