/*
 * Carries one material's conversion record as four public string fields with no logic.
 */
using RVTMapping;
namespace RVTMapping
{
    /// <summary>
    /// Fields stay null until a caller assigns them, and nothing here checks their values.
    /// </summary>
    public class sRvtConvertInfo
    {
        public string m_strRvtMatName;//材料名称（英文）
        public string m_strDaLeiName;//大类名称
        public string m_strXiaoLeiName;//小类名称
        public string m_strConcreteGrade;//混凝土强度等级 
    }
}
