/*
 * Commits and reloads waybill data for the checked PIN and lists all drivers, in Query's | and ;
 * text format.
 */
namespace Exchg.Elog
{
    using Exchg.DB;

    /// <summary>
    /// 电子路单提交
    /// </summary>
    public class DBElogCommit : DBBase
    {
        public string CommitElogWs(string str1, int num, string str2)
        {
            // RETURNING makes the insert a query, so the reply is the new row's id instead of a
            // row count.
            return Run(str1, num, () => Query("insert into elog(pin,data) values(@p0,@p1) returning id", str1, str2));
        }
    }

    /// <summary>
    /// 电子路单重载
    /// </summary>
    public class DBElogReload : DBBase
    {
        public string ReloadELogWs(string str1, int num, string str2, string str3)
        {
            // PostgreSQL casts str2 and str3 to dates, and between includes both ends, so giving
            // one day twice selects that day's rows.
            return Run(str1, num, () => Query("select id,data from elog where pin=@p0 and time::date between @p1::date and @p2::date order by id", str1, str2, str3));
        }
    }

    /// <summary>
    /// 司机信息
    /// </summary>
    public class DBDriver : DBBase
    {
        public string GetDrivers(string str, int num)
        {
            return Run(str, num, () => Query("select id,name,phone from driver order by id"));
        }
    }
}
