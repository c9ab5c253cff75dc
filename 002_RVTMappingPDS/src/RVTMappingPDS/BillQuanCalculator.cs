/*
 * Rewrites a quantity formula held as text into JavaScript-style expression text. TransMathPow
 * splits the formula on '^' and, for each caret, uses TransMathPowLeft to insert "Math.pow("
 * before the left operand and TransMathPowRight to insert ")" after the right operand, with a
 * comma between them. TransAngleToRadian wraps the argument of each sine, cosine and tangent call
 * so that degrees become radians. ReplaceDimension swaps parameter names for their values, taking
 * name boundaries from the operator list that InitData fills. The number, letter and angle lists
 * are built lazily on first use.
 */
using System;
using System.IO;//{StreamReader/StreamWriter::Close}

using System.Collections.Generic;

using System.Diagnostics;//{Debug::Assert}
using Microsoft.JScript;
using Microsoft.JScript.Vsa;
using System.Runtime.InteropServices;

using Autodesk.Revit.DB;


namespace RVTMappingPDS
{
    /// <summary>
    /// 工程量公式解释类
    /// </summary>
    internal partial class BillQuanCalculator:IDisposable
    {
        /// <summary>
        /// 数字符
        /// </summary>
        private List<string> m_listNumber;
        /// <summary>
        /// 字母集
        /// </summary>
        private List<string> m_listChar;
        /// <summary>
        /// 角度集
        /// </summary>
        private List<string> m_listTransAngle;
        /// <summary>
        /// 运算符集
        /// </summary>
        private List<string> m_listOperator;
        /// <summary>
        /// JS函数名称
        /// </summary>
        private Dictionary<string, string> m_mapJSMathName;

        /// <summary>
        /// 构造函数
        /// </summary>
        public BillQuanCalculator()
        { }

        /// <summary>
        /// 初始化
        /// </summary>
        public void InitData()
        {
            {
                // The null guard matters because Dictionary.Add throws on a duplicate key, so a
                // second InitData call keeps the existing tables instead of failing.
                if (null == m_mapJSMathName)
                {
                    m_mapJSMathName = new Dictionary<string, string>();
                    m_mapJSMathName.Add("arcsin", "Math.aSIN");
                    m_mapJSMathName.Add("arccos", "Math.aCOS");
                    m_mapJSMathName.Add("arctan", "Math.aTAN");

                    m_mapJSMathName.Add("sqrt", "Math.sqrt");
                    // PI becomes its numeric text in the invariant culture, so its decimal
                    // separator is '.', which CheckNumber treats as part of a number.
                    m_mapJSMathName.Add("PI", Math.PI.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    m_mapJSMathName.Add("sin", "Math.sin"); 
                    m_mapJSMathName.Add("cos", "Math.cos"); 
                    m_mapJSMathName.Add("tan", "Math.tan");

                    m_mapJSMathName.Add("SIN", "sin"); 
                    m_mapJSMathName.Add("COS", "cos"); 
                    m_mapJSMathName.Add("TAN", "tan");
                }

                // These seven characters are the only boundaries that ReplaceDimension accepts
                // around a name. The list is filled only here, so InitData must run before
                // ReplaceDimension.
                if (null == m_listOperator)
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
        }

        /// <summary>
        /// 判定是不是数字
        /// </summary>
        /// <param name="str">字符</param>
        /// <returns>true是数字，false不是数字</returns>
        private bool CheckNumber(string str)
        {
            // Compares one-character strings. '.' counts as a digit, so "2.5" is scanned as one
            // operand, and any longer string returns false.
            if (null == m_listNumber)
            {
                m_listNumber = new List<string>(); ;
                m_listNumber.Add("0");
                m_listNumber.Add("1");
                m_listNumber.Add("2");
                m_listNumber.Add("3");
                m_listNumber.Add("4");
                m_listNumber.Add("5");
                m_listNumber.Add("6");
                m_listNumber.Add("7");
                m_listNumber.Add("8");
                m_listNumber.Add("9");
                m_listNumber.Add(".");
            }
            return m_listNumber.Contains(str); ;
        }

        /// <summary>
        /// 判定是不是英文
        /// </summary>
        /// <param name="str">字符</param>
        /// <returns>true是字母，false不是字母</returns>
        private bool CheckChar(string str)
        {
            // Holds only the letters found in the mapped function names and in Math.pow, so
            // TransMathPowLeft can step back over a name such as "Math.sqrt" before a bracket.
            if (null == m_listChar)
            {
                m_listChar = new List<string>(); ;
                m_listChar.Add("s");
                m_listChar.Add("i");
                m_listChar.Add("n");
                m_listChar.Add("a");
                m_listChar.Add("r");
                m_listChar.Add("c");
                m_listChar.Add("o");
                m_listChar.Add("t");
                m_listChar.Add(".");

                m_listChar.Add("M");
                m_listChar.Add("h");
                m_listChar.Add("q");
                m_listChar.Add("p");
                m_listChar.Add("w");
            }
            return m_listChar.Contains(str);
        }

        /// <summary>
        /// 转换JS数学函数语法
        /// </summary>
        /// <param name="strFormula"></param>
        private void TransMathPow(ref string strFormula)
        {
            int nLoop = 0;
            string strTemp = null;

            string[] strTemps;
            // If there is no caret, the split yields one piece and the formula is left unchanged.
            strTemps = strFormula.Split('^');
            int nSize = strTemps.Length;
            if (1 != nSize)
            {
                nLoop = 0;
                // Each split rewrites the text translated so far as the left piece, so in
                // "a^2+b^2" the second power finds its left operand b in "Math.pow(a,2)+b", and
                // "a^b^c" becomes Math.pow(Math.pow(a,b),c).
                if (0 < nSize - 1)
                {
                    do
                    {
                        string strBack = null;

                        // The first round takes the text before the first caret; later rounds take
                        // everything rewritten so far.
                        string strForward = 0 == nLoop ? strTemps[0] : strTemp;

                        // Example "2^3+4^2" splits into "2", "3+4" and "2". Round one gives
                        // "Math.pow(2," plus "3)+4". Round two gives "Math.pow(2,3)+Math.pow(4,"
                        // plus "2)", so the result is "Math.pow(2,3)+Math.pow(4,2)".
                        strBack = TransMathPowLeft(strForward);

                        strTemp = strBack + ",";

                        strBack = strTemps[nLoop + 1];

                        strBack = TransMathPowRight(strBack);

                        strTemp += strBack;
                        ++nLoop;
                    } while (nLoop < nSize - 1);
                }
                // strTemp now holds every piece, because the last round appended the final
                // right-hand piece.
                strFormula = strTemp;
            }
        }

        /// <summary>
        /// 转换角度为弧度
        /// </summary>
        /// <param name="strFormula"></param>
        private void TransAngleToRadian(ref string strFormula)
        {
            int nLeft = 0;
            int nLoop = 0;
            string strTemp;
            string strTemp1;

            int nPosi = 0;
            int nSize = strFormula.Length;

            if (null == m_listTransAngle)
            {
                m_listTransAngle = new List<string>();
                m_listTransAngle.Add("Math.sin");
                m_listTransAngle.Add("Math.cos");
                m_listTransAngle.Add("Math.tan");
            }

            // Each name is handled in turn over the whole formula, and each pass sees the
            // insertions of the passes before it.
            foreach (string Str in m_listTransAngle)
            {
                nPosi = 0;
                nSize = strFormula.Length;
                while (true)
                {
                    // Searching from nPosi moves past the call just wrapped, so the same
                    // occurrence is not found again.
                    int nIndex = strFormula.IndexOf(Str, nPosi);
                    if (-1 == nIndex)
                    {
                        break;
                    }
                    // All three names are eight characters long, so nPosi lands on the character
                    // right after the name.
                    nPosi = nIndex + 8;//Math.sin的长度
                    // nLeft stays -1 until the first '(' appears, so text between the name and its
                    // bracket does not count. The matching ')' brings it to 0.
                    nLeft = -1;
                    nLoop = nPosi;
                    if (nPosi < nSize)
                    {
                        do
                        {
                            strTemp = strFormula.Substring(nLoop, 1);
                            if ("(" == strTemp)
                            {
                                if (-1 == nLeft)
                                {
                                    nLeft = 1;
                                }
                                else
                                {
                                    ++nLeft;
                                }
                            }
                            else if (")" == strTemp)
                            {
                                --nLeft;
                            }
                            if (0 == nLeft)
                            {
                                // Example "Math.sin(30)": the closing bracket is at index 11, so
                                // the text is inserted before it, giving
                                // "Math.sin(30)/180*3.14...)". Then "(" goes in at index 8, giving
                                // "Math.sin((30)/180*3.14...)".
                                strTemp1 = strFormula.Insert(nLoop, ")/180*" + Math.PI.ToString(System.Globalization.CultureInfo.InvariantCulture));
                                strFormula = strTemp1;
                                // The later position is inserted first, so index nPosi, which lies
                                // before it, still points at the right place.
                                strFormula = strTemp1.Insert(nPosi, "(");
                                // One argument per call: the scan ends at its bracket, and the next
                                // call is searched for in the text as it now is.
                                nSize = strFormula.Length;
                                break;
                            }
                            ++nLoop;
                        } while (nLoop < nSize);
                    }
                }
            }
        }

        /// <summary>
        /// 转换幂运算语句
        /// </summary>
        /// <param name="strFront"></param>
        /// <returns></returns>
        private string TransMathPowLeft(string strFront)
        {
            int nLoop;
            int nChar;
            string strTemp;
            string strTemp1;

            int nSize = strFront.Length;
            strTemp = null;

            // There are two cases. An operand without a closing bracket is a run of digits and
            // '.'. An operand ending in ')' is the bracketed group plus any function name in front
            // of it.
            if (strFront.Substring(nSize - 1, 1) != ")")
            {
                nLoop = nSize - 1;
                if (nLoop > 0)
                {
                    do
                    {
                        strTemp1 = strFront.Substring(nLoop, 1);
                        if (!CheckNumber(strTemp1))
                        {
                            // Example "3)+4": scanning back, '4' is a digit and '+' is not, so
                            // "Math.pow(" goes in after '+', giving "3)+Math.pow(4".
                            strTemp = strFront.Insert(nLoop + 1, @"Math.pow(");
                            // 断点 强行跳出while循环
                            break;
                        }
                        --nLoop;
                    } while (nLoop > 0);
                }
            }
            else
            {
                // nChar starts at 1 for the final ')' and counts brackets backward. Once it
                // reaches 0, the scan has passed the matching '('.
                nChar = 1;
                nLoop = nSize - 2;
                if (nLoop > 0)
                {
                    do
                    {
                        strTemp1 = strFront.Substring(nLoop, 1);
                        if (0 != nChar)
                        {
                            if (")" == strTemp1)
                            {
                                ++nChar;
                            }
                            else if ("(" == strTemp1)
                            {
                                --nChar;
                            }
                        }
                        else
                        {
                            // After the matching bracket, letters from CheckChar are stepped over
                            // as a function name. Example "1+Math.sqrt(4)" becomes
                            // "1+Math.pow(Math.sqrt(4)".
                            if (!CheckChar(strTemp1))
                            {
                                strTemp = strFront.Insert(nLoop + 1, @"Math.pow(");
                                // 断点 强行跳出while循环
                                break;
                            }
                        }
                        --nLoop;
                    } while (nLoop > 0);
                }
            }

            //如果strTemp为NULL，从开头插入
            if (null == strTemp)
                strTemp = strFront.Insert(0, @"Math.pow(");

            // If no boundary was found before the loops stopped at index 1, "Math.pow(" was
            // inserted at index 0. This also covers a single character such as "2" and a group
            // such as "(1+2)". An empty piece, from a formula starting with '^', makes Substring
            // throw ArgumentOutOfRangeException at the first check.
            return strTemp;
        }
        /// <summary>
        /// 转换幂运算语句
        /// </summary>
        /// <param name="strBack"></param>
        /// <returns></returns>
        private string TransMathPowRight(string strBack)
        {
            int nLoop;
            int nChar;
            string strTemp;

            int nSize = strBack.Length;
            strTemp = null;

            // The first character decides the operand type. A formula ending in '^' leaves an
            // empty piece here, and Substring(0, 1) then throws ArgumentOutOfRangeException.
            string strTemp1 = strBack.Substring(0, 1);
            if ("(" != strTemp1)
            {
                if (CheckNumber(strTemp1))
                {
                    nLoop = 0;
                    if (0 < nSize)
                    {
                        do
                        {
                            strTemp1 = strBack.Substring(nLoop, 1);
                            if (!CheckNumber(strTemp1))
                            {
                                // Example "3+4": the first non-digit is '+' at index 1, so the
                                // result is "3)+4". A piece made only of digits finds no boundary
                                // and is closed at the end.
                                strTemp = strBack.Insert(nLoop, ")");
                                // 断点 强行跳出while循环
                                break;
                            }
                            ++nLoop;
                        } while (nLoop < nSize);
                    }
                }
                else if (strTemp1 == "M" )//比如“Math.sqrt(...)”
                {
                    // A piece starting with 'M' is taken as a Math call. nChar is -1 until its
                    // first '(' and is checked one step after the matching ')'. Example
                    // "Math.sqrt(4)+1" becomes "Math.sqrt(4))+1".
                    nChar = -1;
                    nLoop = 0;
                    while (nLoop < nSize)
                    {
                        strTemp1 = strBack.Substring(nLoop, 1);
                        if(0 == nChar)
                        {
                            strTemp = strBack.Insert(nLoop, ")");
                            // 断点 强行跳出while循环
                            break;
                        }
                        if ("(" == strTemp1)
                        {
                            if (-1 == nChar)
                            {
                                nChar = 1;
                            }
                            else
                            {
                                ++nChar;
                            }
                        }
                        else if (")" == strTemp1)
                        {
                            --nChar;
                        }
                        ++nLoop;
                    }
                }
            }
            else
            {
                // Example "(1+2)*3": the count reaches 0 at index 4, and the check at index 5
                // inserts ")", giving "(1+2))*3".
                nChar = 1;
                nLoop = 1;
                if (1 < nSize)
                {
                    do
                    {
                        strTemp1 = strBack.Substring(nLoop, 1);
                        if (0 == nChar)
                        {
                            strTemp = strBack.Insert(nLoop, ")");
                            // 断点 强行跳出while循环
                            break;
                        }
                        if ("(" == strTemp1)
                        {
                            ++nChar;
                        }
                        else if (")" == strTemp1)
                        {
                            --nChar;
                        }
                        ++nLoop;
                    } while (nLoop < nSize);
                }
            }

            // This is used when no boundary was found: the whole piece is a number, a bracket
            // closes on the last character, or the piece starts with some other letter. In each
            // case ")" is appended at the end.
            if (null == strTemp)
                strTemp = strBack + @")";

            return strTemp;
        }

        /// <summary>
        /// 替换公式里得到的构件参数名为Cell里保存的构件属性的真实值
        /// </summary>
        /// <param name="strDim"></param>
        /// <param name="listEleParamNameToValue"></param>
        /// <returns></returns>
        private bool ReplaceDimension(ref string strDim, List<KeyValuePair<string, string>> listEleParamNameToValue)
        {
            int nIndex;
            int nSizeKey;
            int nSizeForm;
            // This is the only false result. Every other path returns true, even if nothing was
            // replaced.
            if (null == listEleParamNameToValue)
            {
                return false;
            }
            // Pairs are applied in list order. A later key can match inside a value inserted for
            // an earlier key if operators bound it there.
            foreach (KeyValuePair<string, string> entry in listEleParamNameToValue)
            {
                nSizeKey = entry.Key.Length;
                // The lengths are re-read for each key because earlier replacements change the
                // formula.
                nSizeForm = strDim.Length;
                nIndex = strDim.IndexOf(entry.Key, 0);
                while (-1 != nIndex)
                {
                    int nPreIndex = nIndex - 1;
                    // A name at index 0 has no left neighbour to check.
                    if ( nPreIndex >= 0)
                    {
                        string strTemp1 = strDim.Substring(nPreIndex, 1);
                        if (!m_listOperator.Contains(strTemp1))//strDim[nIndex-1]
                        {
                            // A match inside a longer name, such as "a" inside "tan", is skipped;
                            // a name that stays in the formula then fails its evaluation.
                            nIndex = strDim.IndexOf(entry.Key, nIndex + 1);
                            continue;
                        }
                    }

                    // A name that ends exactly at the end of the formula has no right neighbour to
                    // check.
                    if (nIndex + nSizeKey < nSizeForm)
                    {
                        string strTemp1 = strDim.Substring(nIndex + nSizeKey, 1);
                        if (!m_listOperator.Contains(strTemp1))//strDim[nIndex+nSizeKey]
                        {
                            nIndex = strDim.IndexOf(entry.Key, nIndex + 1);
                            continue;
                        }
                    }
                    // Removing and then inserting at the same index puts the value exactly where
                    // the name was.
                    strDim = strDim.Remove(nIndex, nSizeKey);
                    string strTemp = strDim.Insert(nIndex, entry.Value);

                    strDim = strTemp;
                    // The next search begins just past the inserted value.
                    nIndex = nIndex + entry.Value.Length;
                    nSizeForm = strTemp.Length;
                    if (nIndex >= nSizeForm)
                    {
                        // 断点 强行跳出while循环
                        break;
                    }

                    nIndex = strDim.IndexOf(entry.Key, nIndex);
                }
            }

            // Every occurrence of every key that sat between operators or at the ends of the formula
            // has been replaced.
            return true;
        }
    }
    #region 实现IDisposable接口
    partial class BillQuanCalculator : IDisposable
    {
        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        private void _Dispose()
        {
        }

        /// <summary>
        /// 隐式调用析构函数
        /// </summary>
        private void HandleDispose()
        {
        }

        /// <summary>
        /// 隐式调用析构函数
        /// </summary>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // Both branches call methods with empty bodies, so disposing releases nothing.
            if (disposing)
            {
                // 释放托管资源
                _Dispose();
            }
            else
            {
                // 释放非托管资源
                HandleDispose();
            }
        }

        /// <summary>
        /// 显式调用析构函数
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Calling this tells the runtime not to run a finalizer for this object.
            GC.SuppressFinalize(this);
        }
    }
    #endregion
}
