namespace WeltaDor.Properties
{
    internal static partial class Resources
    {
        /// <summary>The add-in id, the same GUID as AddInId in LBIMExchgApp.addin.</summary>
        internal static string LBIMExtAppID
        {
            get { return "6f1d2c4e-3b7a-4e59-9c1d-2a8b7e5f4c30"; }
        }
    }
}
