/*
 * Checks system login credentials and admin status. Login skips Run and the check number and
 * reports failure through the static Constant.msg, which all callers share. CheckAdmin goes
 * through the usual gate.
 */
namespace Exchg.DB
{
    using System;
    using Exchg.Para;

    /// <summary>
    /// 系统登入权限
    /// </summary>
    public class DBAuthority : DBBase
    {
        public string Login(string user, string pswd)
        {
            // msg is reset first so an earlier call's error does not remain. No match returns an
            // empty string with msg set to ERR:login. A database error returns null with ERR: and
            // the message.
            Constant.msg = null;
            try
            {
                string re = Query("select authority from users where name=@p0 and pswd=@p1", user, pswd);
                if (re == "") { Constant.msg = "ERR:login"; }
                return re;
            }
            catch (Exception e)
            {
                Constant.msg = "ERR:" + e.Message;
                return null;
            }
        }
    }

    /// <summary>
    /// 管理员校验
    /// </summary>
    public class DBAdmin : DBBase
    {
        public string CheckAdmin(string str, int num)
        {
            // Returns the matching row count as text, such as 1 or 0.
            return Run(str, num, () => Query("select count(*) from admin where pin=@p0", str));
        }
    }
}
