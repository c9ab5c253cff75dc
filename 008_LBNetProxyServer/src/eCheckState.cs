/*
 * License states from CheckAppLicense; the last two names alias eUnLoadDll and eCheck.
 */
using Microsoft.Win32;

namespace LBNetProxyServer
{
    public enum eCheckState : int
    {
        eUnCheck,
        eUnLoadDll,
        eCheck,
        eCS_Unknow = eUnLoadDll,
        eCS_Ok = eCheck
    }
}
