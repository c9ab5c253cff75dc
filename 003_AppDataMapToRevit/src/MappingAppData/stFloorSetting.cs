/*
 * Plain data holder for one floor to import: its name and original name, id, height, bottom
 * elevation, property text, import flag and the Revit Level it maps to.
 */
using Autodesk.Revit.DB;

namespace AppDataMapToRevit.MappingAppData
{
    //楼层相关数据
    public class stFloorSetting
    {
        //楼层名
        public string m_strFlrName;
        //楼层高
        public double m_dHeight;
        //楼层标高
        public double m_dBottomElevation;
        //楼层ID
        public string m_strFloorId;
        //当前楼层的原有楼层名称
        public string m_sOriginalFlrName;
        //楼层是否导入
        public bool m_bImport;
        //楼层标高
        public Level m_Level;
        //楼层属性
        public string m_strPropertyOfFloor;


        /// <summary>
        /// Defaults are empty strings, zero height and elevation, no Level yet, and import switched
        /// on.
        /// </summary>
        public stFloorSetting()
        {
                string strTemp = "";
                m_strFlrName = strTemp;
                m_dHeight = 0;
                m_dBottomElevation = 0;
                m_strFloorId = strTemp;
                m_sOriginalFlrName = strTemp;
                m_bImport = true;
                m_Level = null;
                m_strPropertyOfFloor = strTemp;
        }
    }
}
