namespace Exchg.Para
{
    /// <summary>
    /// 系统常量
    /// </summary>
    public class Constant
    {
        public static string msg;
    }

    /// <summary>
    /// 登入权限对象
    /// </summary>
    public class AuthorityObj
    {
    }
}
