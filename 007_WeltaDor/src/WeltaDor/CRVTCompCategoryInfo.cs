/*
 * Plain data holder for one Revit category entry: the category, family and type names, an element
 * of that type, the type's ID, and the structural material names found on its instances. Both
 * constructors leave the element null and create an empty material list.
 */
using System.Collections.Generic;

namespace WeltaDor
{
    //Revit构件类信息
    public class CRVTCompCategoryInfo
    {
        public string CategoryName;//构件类的名称，如Column等
        public string FamilyName;//构件类对应的Family名称
        public string ElementTypeName;//构件类中包含的具体类型名称
        public Autodesk.Revit.DB.Element RvtInstance;//具体类型对应的实例
        /// <summary>
        /// Neither constructor sets this, so it stays 0 until a caller assigns it.
        /// </summary>
        public int ElementTypeID;//具体类型的ID
        public List<string> listStructuralMatName;//构件类中包含的实例的结构材料名称列表

        //构造函数
        public CRVTCompCategoryInfo()
        {
            CategoryName = null;
            FamilyName = null;
            ElementTypeName = null;
            RvtInstance = null;
            listStructuralMatName = new List<string>();
        }
        //构造函数
        public CRVTCompCategoryInfo(string strCateName,string strRfaName,string strTypeName)
        {
            CategoryName = strCateName;
            FamilyName = strRfaName;
            ElementTypeName = strTypeName;
            RvtInstance = null;
            listStructuralMatName = new List<string>();
        }
    }
}
