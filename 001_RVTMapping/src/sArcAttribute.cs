/*
 * Holds the data for one component attribute: its enum value, its names, a list code, its unit and
 * value, its attribute type and its flags. All fields are public, set and read by other code, and
 * the type has no behaviour of its own.
 */
namespace RVTMapping
{
	//-------------------------------------------------------------------------------------------
    //Class       : sArcAttribute
    //Desc        : 构件属性类
    //-------------------------------------------------------------------------------------------
    public class sArcAttribute
    {
        public int      m_nAttEnum;         //构件属性枚举值
        public string   m_strAttName;       //构件属性名称
        public string   m_strCName;         //构件属性的中文名
        public string   m_strMark;          //构件属性中文名所对应分部分项工程量清单编码的值
        public string   m_strUnit;          //计量单位
        /// <summary>
        /// These two flags are held as strings rather than bools, so callers read and compare them
        /// as text.
        /// </summary>
        public string   m_strbCalculateFlag;//是否参与计算
        public string   m_strbEditableFlag; //是否可人为编辑
        public string   m_strVal;           //构件属性值
        public string   m_strRevitAttName;  //导出到Revit里面的属性名称
        public EAttType m_eAttType;         //构件属性类型
        public bool     m_bConcreteAtt;     //是否属于混凝土属性
    }
}
