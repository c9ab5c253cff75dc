namespace AppDataMapToRevit.BimAppProxy
{
    public partial class CRevitBimAppProxy
    {
        // The native lbim-path accessors of the UnCloudCheck module; none is set here.
        private unsafe void* m_pSetLbimFilePath;
        private unsafe void* m_pGetLbimFilePath;

        private unsafe void OnDispose()
        {
            m_pSetLbimFilePath = null;
            m_pGetLbimFilePath = null;
        }
    }
}
