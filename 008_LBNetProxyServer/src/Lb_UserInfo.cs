/*
 * Account details filled by GetLBUserInfo, which deserializes the helper's JSON reply into these
 * public fields by name.
 */
namespace LBNetProxyServer
{
    public class Lb_UserInfo
    {
        public string strNickName;//用户昵称
        public string strUserName;//用户名（用于登录，可能是邮箱，可能是手机号码）
        public LB_USER_TYPE nUserType;//权限类型
        public uint nServiceCount;//服务包个数
        public bool bOnlineService;//是否有网络服务
        public string strVipServiceDetail;//个人服务包
        public string strCorpServiceDetail;//企业服务包
    }
}
