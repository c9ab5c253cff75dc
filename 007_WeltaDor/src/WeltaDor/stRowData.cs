/*
 * Holds one bill row's text fields: index, code, name, trait, unit and formula.
 */
using System;

namespace WeltaDor
{
    public struct stRowData
    {
        
        public string strIndex;
        public string strCode;
        public string strName;
        public string strTrait;
        public string strUnit;
        public string strFormula;

        /// <summary>
        /// Only the index is supplied; every other field starts empty.
        /// </summary>
        public stRowData(string Index)
        {
            strIndex = Index;
            strCode = "";
            strName = "";
            strTrait = "";
            strUnit = "";
            strFormula = "";
        }
    }
}
