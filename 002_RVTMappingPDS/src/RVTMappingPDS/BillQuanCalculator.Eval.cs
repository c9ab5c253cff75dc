using System;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.JScript;
using Microsoft.JScript.Vsa;

namespace RVTMappingPDS
{
    internal partial class BillQuanCalculator
    {
        /// <summary>
        /// A formula is valid when, translated to JScript, it evaluates to a finite number.
        /// </summary>
        public bool CheckFormulaValid(string strFormula)
        {
            double dValue;
            return EvaluateFormula(strFormula, out dValue);
        }

        /// <summary>
        /// The formula's parameter names are replaced by the element's values (names sorted longest
        /// first); the result is the number as invariant text, "0" when the formula cannot be evaluated.
        /// </summary>
        public string CalculateBillQuantity(string strFormula, List<KeyValuePair<string, string>> listEleParamNameToValue)
        {
            double dValue;
            string strDim = (strFormula ?? "").Replace(" ", "");
            if (!ReplaceDimension(ref strDim, listEleParamNameToValue) || !EvaluateFormula(strDim, out dValue))
            {
                return "0";
            }

            return dValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Math names to JScript's (in the map's order), then ^ to Math.pow, then degrees to radians.
        /// </summary>
        private bool EvaluateFormula(string strFormula, out double dValue)
        {
            dValue = 0.0;
            if (string.IsNullOrEmpty(strFormula))
            {
                return false;
            }

            foreach (KeyValuePair<string, string> entry in m_mapJSMathName)
            {
                strFormula = strFormula.Replace(entry.Key, entry.Value);
            }

            TransMathPow(ref strFormula);
            TransAngleToRadian(ref strFormula);
            try
            {
                object result = Eval.JScriptEvaluate(strFormula, VsaEngine.CreateEngine());
                dValue = System.Convert.ToDouble(result, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return false;
            }

            return !double.IsNaN(dValue) && !double.IsInfinity(dValue);
        }
    }
}
