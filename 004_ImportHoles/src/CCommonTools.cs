using Autodesk.Revit.DB;

namespace ImportHoles
{
    public static class CCommonTools
    {
        /// <summary>
        /// Reads an integer parameter into iValue; false, and iValue unchanged, when the parameter
        /// is missing or holds no value.
        /// </summary>
        public static bool GetParaValue(Parameter param, ref int iValue)
        {
            if (null == param || !param.HasValue)
                return false;

            iValue = param.AsInteger();
            return true;
        }
    }
}
