/*
 * Declares shared enums and plain structs for bill-sheet columns, tree-list column kinds,
 * foundation types, structural materials, type-keyword mappings and export styles. None of them
 * hold behavior: they only name values or group strings. Several enums set explicit numbers, so
 * their integer values stay fixed unless those assignments change.
 */
using System.Collections.Generic;
using AppDataMapToRevit.Component;
using AppDataMapToRevit.Utility;
using LbImportHoles.Component.Tree;
using Microsoft.Office.Interop.Excel;

namespace WeltaDor
{
    /// <summary>
    /// excel列类型
    /// </summary>
    public enum EBillColumnType
    {
        ECode = 0,
        EProjectName = 1,
        EProjectTrait = 2,
        EUnit = 3,
        EInValid = 4
    }

    /// <summary>
    /// Excel子目表数据结构体，在运算工程量时临时存储
    /// </summary>
    internal struct BillInfo
    {
        /// <summary>
        /// code, projName, projTrait and unit line up with ECode through EUnit, while formula has
        /// no matching column member.
        /// </summary>
        public string code;
        public string projName;
        public string projTrait;
        public string unit;
        public string formula;
    }

    /// <summary>
    /// 树形列表项属性值枚举
    /// </summary>
    internal enum eTreeListColType
    {
        EType_LBIMDaLei = 0,
        EType_LBIMXiaoLei = 1,
        EType_LBIMConcreteGrade = 2,
        EType_LBIMOther = 3
    }

    /// <summary>
    /// 基础类型枚举
    /// </summary>
    internal enum eFoundationType
    {
        //条形基础
        EType_TJ = 0,
        //独立基础
        EType_DJ = 1,
        //筏板基础
        EType_FB = 2,
        //未知类型
        EUnknown = 3,
    }

    internal enum EStructureMaterial
    {
        M_Concrete,//混凝土
        M_Wood,//木头
        M_Steel,//钢筋
        M_Brick,//砖
        M_Other,
    }

    /// <summary>
    /// 对应关系
    /// </summary>
    public struct sLBIMTypeKeywords
    {
        public string LBIMDLName;
        /// <summary>
        /// String pairs kept under one LBIMDLName. In a default struct this list is null until
        /// assigned.
        /// </summary>
        public System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> LBIMXLKeywords;
    }


    public enum ELBIMExportStyle
    {
        Enum_ExportRNDG = 0,
        /// <summary>
        /// Implicitly 1, following Enum_ExportRNDG.
        /// </summary>
        Enum_OpenNode,
    }
}
