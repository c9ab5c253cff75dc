/*
 * Checks a bill formula that uses element parameter names as variables. InitializeDimension
 * collects those names, longest first, and must run before CheckData, whose loops read that list.
 * CheckData removes spaces and requires every name it finds to sit between operators or at the
 * formula's ends. It then swaps each such name for 0.1 and returns the verdict of the
 * CRevitSetBillMgr instance on the resulting text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RVTMappingPDS;

namespace WeltaDor
{
    public class CheckBillFormula
    {
        /// <summary>
        /// Parameter names, each paired with a read-only flag, kept sorted by descending name
        /// length so that longer names are handled before shorter names they contain.
        /// </summary>
        private List<KeyValuePair<string, bool>> m_GeoDimList;
        /// <summary>
        /// The only single characters accepted directly before or after a parameter name.
        /// </summary>
        private List<string> m_listOperator;
        /// <summary>
        /// Function and constant names that are stripped before names are checked; arcsin is listed
        /// before sin so the longer name is removed whole.
        /// </summary>
        private List<string> m_listMath;
        public CheckBillFormula()
        {
            InitializeOperator();
            InitializeMath();
        }

        public List<KeyValuePair<string, bool>> GeoDimList
        {
            get { return m_GeoDimList; }
        }

        public void InitializeDimension(List<Parameter> listInsParam, List<Parameter> listSymParam)
        {
            m_GeoDimList = new List<KeyValuePair<string, bool>>();
            if (listInsParam != null)
            {
                foreach (Parameter param in listInsParam)
                {
                    string strName = param.Definition.Name;
                    // Instance parameters keep their own read-only flag; Contains compares name
                    // and flag together, so one name seen with two different flags is kept twice.
                    KeyValuePair<string, bool> kp = new KeyValuePair<string, bool>(strName, param.IsReadOnly);
                    if (!m_GeoDimList.Contains(kp))
                    {
                        m_GeoDimList.Add(kp);
                    }
                }
            }
            if (listSymParam != null)
            {
                foreach (Parameter param in listSymParam)
                {
                    string strName = param.Definition.Name;
                    // Symbol parameters are always flagged read-only.
                    KeyValuePair<string, bool> kp = new KeyValuePair<string, bool>(strName, true);
                    if (!m_GeoDimList.Contains(kp))
                    {
                        m_GeoDimList.Add(kp);
                    }
                }
            }
            SortDimensions();
        }

        public bool CheckData(string strFormula)
        {
            // Spaces go first so the border checks find operators directly next to names.
            strFormula = strFormula.Replace(" ", "");
            //先检查几何变量
            if (!CheckDimension(strFormula))
                return false;

            // After this step the text passed on holds numbers where the names stood.
            ReplaceDimension(ref strFormula);
            return CRevitSetBillMgr.GetInstancePtr().CheckFormulaValid(strFormula);
        }

        private void InitializeOperator()
        {
            if (m_listOperator == null)
            {
                m_listOperator = new List<string>();
                m_listOperator.Add("+");
                m_listOperator.Add("-");
                m_listOperator.Add("*");
                m_listOperator.Add("/");
                m_listOperator.Add("(");
                m_listOperator.Add(")");
                m_listOperator.Add("^");
            }
        }

        private void InitializeMath()
        {
            if (m_listMath == null)
            {
                m_listMath = new List<string>();
                m_listMath.Add("arcsin");
                m_listMath.Add("arccos");
                m_listMath.Add("arctan");
                m_listMath.Add("sqrt");
                m_listMath.Add("PI");
                m_listMath.Add("sin");
                m_listMath.Add("cos");
                m_listMath.Add("tan");
            }
        }

        private void SortDimensions()
        {
            // For names W and Width, Width sorts first.
            m_GeoDimList.Sort((x, y) => y.Key.Length.CompareTo(x.Key.Length));
        }

        /// <summary>
        /// Builds a run of # as long as a name, used to mask it.
        /// </summary>
        private string GetReplaceDimension(int nLength)
        {
            string str = "";
            for (int i = 0; i < nLength; i++)
            {
                str += "#";
            }
            return str;
        }

        private bool CheckDimension(string strFormula)
        {
            // Removing function names keeps letters inside them, like the t in sqrt, from being
            // read as names; sin(W) is left as (W).
            foreach (string strMath in m_listMath)
            {
                strFormula = strFormula.Replace(strMath, "");
            }

            int nFormulaLength = strFormula.Length;
            foreach (var kp in m_GeoDimList)
            {
                int nDimLength = kp.Key.Length;

                // Any match whose neighbour is not an operator fails the whole check; W in 2*W
                // passes, W in 2W returns false.
                for (int i = 0; i < (nFormulaLength - nDimLength + 1); i++)
                {
                    if (strFormula.Substring(i, nDimLength) == kp.Key)
                    {
                        if (i - 1 >= 0)
                        {
                            string str = strFormula.Substring(i - 1, 1);
                            if (!m_listOperator.Contains(str))
                                return false;
                        }

                        if (i + nDimLength < nFormulaLength)
                        {
                            string str = strFormula.Substring(i + nDimLength, 1);
                            if (!m_listOperator.Contains(str))
                                return false;
                        }
                    }
                }
                // Masking with as many # as the name has characters keeps nFormulaLength valid and
                // stops shorter names matching inside it: in Width*W, Width becomes ##### and only
                // the lone W is tested next.
                if (nDimLength > 0)
                {
                    string strDim = GetReplaceDimension(nDimLength);
                    strFormula = strFormula.Replace(kp.Key, strDim);
                }
            }
            return true;
        }

        /// <summary>
        /// Name by name, longest first, replaces each operator-bordered hit with 0.1 and resumes
        /// the search just past the insertion, so Width*W becomes 0.1*W and then 0.1*0.1.
        /// </summary>
        private void ReplaceDimension(ref string strFormula)
        {
            int nFormulaLength = 0;
            foreach (var kp in m_GeoDimList)
            {
                int nIndex = 0;
                int nDimLength = kp.Key.Length;
                do
                {
                    nFormulaLength = strFormula.Length;
                    int nFindIndex = strFormula.IndexOf(kp.Key, nIndex);
                    if (-1 == nFindIndex)
                        break;

                    // A hit that is not bordered by operators, such as "a" inside "tan", is
                    // skipped and the search goes on after it.
                    if (nFindIndex - 1 >= 0)
                    {
                        string str = strFormula.Substring(nFindIndex - 1, 1);
                        if (!m_listOperator.Contains(str))
                        {
                            nIndex = nFindIndex + 1;
                            continue;
                        }
                    }

                    if (nFindIndex + nDimLength < nFormulaLength)
                    {
                        string str = strFormula.Substring(nFindIndex + nDimLength, 1);
                        if (!m_listOperator.Contains(str))
                        {
                            nIndex = nFindIndex + 1;
                            continue;
                        }
                    }
                    strFormula = strFormula.Remove(nFindIndex, nDimLength);
                    strFormula = strFormula.Insert(nFindIndex, "0.1");
                    nIndex = nFindIndex + "0.1".Length;
                } while (nIndex < strFormula.Length);
            }
        }

        /// <summary>
        /// Exact, case-sensitive comparison against the collected names.
        /// </summary>
        private bool IsDimExisted(string strDim)
        {
            foreach(var kp in m_GeoDimList)
            {
                if (strDim == kp.Key)
                    return true;
            }
            return false;
        }
    }
}
