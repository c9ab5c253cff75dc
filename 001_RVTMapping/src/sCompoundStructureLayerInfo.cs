/*
 * Holds the thickness and name data for one compound structure: a core layer thickness, plus upper
 * and lower thickness-and-name pairs for MC and for BWC. All fields are public and the type has no
 * logic.
 */
namespace RVTMapping
{
	//-------------------------------------------------------------------------------------------
    //Class       : sCompoundStructureLayerInfo
    //Desc        : 复合结构层厚信息类
    //-------------------------------------------------------------------------------------------
    public class sCompoundStructureLayerInfo
    {
		public double m_dCoreLayerTH;
		public double m_dUpperEnvelopeMCTH;
		public string m_strUpperMCName;
		public double m_dLowerEnvelopeMCTH;
		public string m_strLowerMCName;
		public double m_dUpperEnvelopeBWCTH;
		public string m_strUpperBWCName;
		public double m_dLowerEnvelopeBWCTH;
		public string m_strLowerBWCName;
    }
}
