namespace AppDataMapToRevit.UtilityTool
{
    partial class CCommonTools
    {
        /// <summary>Copies a kernel string (a GUID or a name) into strText.</summary>
        public unsafe void LBIMStringToString(std.NativeString* strLBIM, ref string strText)
        {
            strText = null == strLBIM ? "" : strLBIM->Value;
        }
    }
}
