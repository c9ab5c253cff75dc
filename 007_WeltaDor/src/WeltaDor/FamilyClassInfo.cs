/*
 * Nested data model that maps Revit families to LBIM classification. A category holds a list of
 * families, and each family maps its type names to one or more LBIM type records (material, major
 * class, minor class, concrete grade). The per-family candidate map for editable layers starts out
 * null.
 */
using System.Collections.Generic;

namespace WeltaDor
{

    //---------------------------------------------
    //--Revit构件家族类信息
    //---------------------------------------------
      
    //构件类型信息
    public class CLBIMCompTypeInfo
    {
        public int nElementID;//构件类型的ID
        public string StructuralMatName;//构件类型对应的结构材料名称
        public string LBIMDaLeiName;//LBIM类型的大类名称
        public string LBIMXiaoLeiName;//LBIM类型的小类名称  
        public string ConcreteGrade;//构件的混凝土标号
        /// <summary>
        /// The constructor sets nothing, so the strings stay null and nElementID stays 0 until the
        /// caller fills them.
        /// </summary>
        public CLBIMCompTypeInfo()
        {
       
        }
    }
    //构件家族的Types信息
    public class CElementTypeClassInfo
    {
        public string RVTFamilyName;//构件名称
        //下列字典的Key为构件类型的名称,Value为构件类型对应的类型信息(LBIM大类小类结构材料名称编号),支持一个Revit类型中微构件转换为单个或多个LBIM类型
        public Dictionary<string, List<CLBIMCompTypeInfo>> ElementTypeClassInfo;

        //下列字典的Key为构件类型构造中某一材料层或厚度的名称,Value为该构造层对应的,候选材料或候选厚度列表。该字段只有在修改Revit构件时,才填充该数据结构
        //用于在修改构件时,允许修改的构造层对应的候选材料列表
        public Dictionary<string, List<string>> CanbeLBIMType;

        //构造函数
        public CElementTypeClassInfo()
        {
            ElementTypeClassInfo = new Dictionary<string, List<CLBIMCompTypeInfo>>();
            // Left null rather than empty, so any reader must test for null before looking up a
            // layer.
            CanbeLBIMType = null;
        }
        //构造函数
        public CElementTypeClassInfo(string strRfaName)
        {
            RVTFamilyName = strRfaName;
            ElementTypeClassInfo = new Dictionary<string, List<CLBIMCompTypeInfo>>();
            CanbeLBIMType = null;
        }
    }

    //构件类型信息
    public class CFamilyClassInfo
    {
        public string RVTCategoryName;//类别名称      
        //所有的构件家族的构件类型与材料层、构造层
        public List<CElementTypeClassInfo> FamilyClassInfo;
        //构造函数
        public CFamilyClassInfo()
        {
            // The list starts empty, and RVTCategoryName stays null with this constructor.
            FamilyClassInfo = new List<CElementTypeClassInfo>();
        }
        //构造函数
        public CFamilyClassInfo(string strCateName)
        {
            RVTCategoryName = strCateName;
            FamilyClassInfo = new List<CElementTypeClassInfo>();
        }
    }

}
