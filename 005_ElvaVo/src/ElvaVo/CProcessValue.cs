/*
 * Shared progress fraction and close flag polled by the progress form's timer.
 */
namespace ElvaVo
{
    public class CProcessValue
    {
        public double m_dbValue;
        public int m_iCloseFlag;
    }
}
