/*
 * Data access for assets, system parameters, permitted phone numbers and sync data. Each method
 * first passes the PIN and check number through DBBase.Run, then runs one parameterized statement.
 * It returns either the affected row count or the rows in Query's pipe-and-semicolon text.
 */
namespace Exchg.DB
{
    /// <summary>
    /// 资产
    /// </summary>
    public class DBAsset : DBBase
    {
        public string Login(string login, int num)
        {
            // The checked token is itself the PIN that is set online, so a known PIN returns 1.
            return Run(login, num, () => Exec("update asset set online=1 where pin=@p0", login));
        }

        public string Logout(string logout, int num, string pin, int flag)
        {
            // The check number validates the caller's PIN in logout, but the update targets pin.
            // So B2 with 116 can set A1's online value to flag, for example 0.
            return Run(logout, num, () => Exec("update asset set online=@p0 where pin=@p1", flag, pin));
        }

        public string GetList(string str1, int num)
        {
            return Run(str1, num, () => Query("select pin,name,online from asset order by pin"));
        }

        public string UpdateBpasReg(string str1, int num, string str2)
        {
            return Run(str1, num, () => Exec("update asset set bpas=@p0 where pin=@p1", str2, str1));
        }

        public string CheckAuthority(string str, int num)
        {
            return Run(str, num, () => Query("select authority from asset where pin=@p0", str));
        }
    }

    /// <summary>
    /// 系统参数
    /// </summary>
    public class DBParameter : DBBase
    {
        public string GetParameter(string str1, int num)
        {
            return Run(str1, num, () => Query("select name,value from parameter order by name"));
        }
    }

    /// <summary>
    /// 开放号码
    /// </summary>
    public class DBPermitPhoneList : DBBase
    {
        public string GetPermitPhoneList(string str1, int num)
        {
            return Run(str1, num, () => Query("select phone from permit_phone order by phone"));
        }
    }

    /// <summary>
    /// 同步数据:按编号续读
    /// </summary>
    public class DBClientData : DBBase
    {
        public string GetSyncData(string str1, int num, string str2)
        {
            // Returns only rows whose id is above str2, in id order. A non-integer str2 makes
            // int.Parse throw, and the reply is ERR: text.
            return Run(str1, num, () => Query("select id,data from sync_data where pin=@p0 and id>@p1 order by id", str1, int.Parse(str2)));
        }
    }

    /// <summary>
    /// 推送同步数据:读后标记已读
    /// </summary>
    public class DBUserData : DBBase
    {
        public string GetSyncData(string str1, int num)
        {
            // Marks unread rows read and returns them in one statement, so a second call returns
            // an empty string until new rows arrive.
            return Run(str1, num, () => Query("update sync_data set is_read=1 where pin=@p0 and is_read=0 returning id,data", str1));
        }
    }
}
