/*
 * Stores and fetches messages between assets, and marks messages or orders read. The sender is
 * always the checked PIN str1. The read methods reply with the caller's still-unread items after
 * updating.
 */
namespace Exchg.DB
{
    using System;
    using System.Linq;

    /// <summary>
    /// 通信信息
    /// </summary>
    public class DBMessages : DBBase
    {
        public string SendMessages(string str1, int num, string str2)
        {
            return Run(str1, num, () => Send(str1, str2));
        }

        public string BatchInsertMessages(string str1, int num, string str2)
        {
            // Records are separated by ; and their counts are summed. Each insert runs on its own
            // connection, so records before a failing one stay stored while the caller gets only
            // the ERR: text.
            return Run(str1, num, () => str2.Split(';').Sum(r => Send(str1, r)));
        }

        public string GetMessages(string str1, int num)
        {
            return Run(str1, num, () => Query("select id,sender,body from message where receiver=@p0 and is_read=0 order by id", str1));
        }

        private int Send(string sender, string record)
        {
            // A record is receiver|body, so B2|hi stores body hi for B2. A record without |
            // throws, and fields after the second are ignored.
            string[] f = record.Split('|');
            return Exec("insert into message(sender,receiver,body) values(@p0,@p1,@p2)", sender, f[0], f[1]);
        }
    }

    /// <summary>
    /// 标记已读并返回最新数据
    /// </summary>
    public class DBAutoUpdate : DBBase
    {
        public string eMsgRead(string str1, int num, string str2)
        {
            return Read(str1, num, "update message set is_read=1 where receiver=@p0 and id=any(@p1)", str2, new DBMessages().GetMessages);
        }

        public string eOrdRead(string str1, int num, string str2)
        {
            return Read(str1, num, "update orders set is_read=1 where pin=@p0 and id=any(@p1)", str2, new DBOrders().GetOrders);
        }

        private string Read(string str1, int num, string sql, string str2, Func<string, int, string> latest)
        {
            return Run(str1, num, () =>
            {
                // Ids in str2 such as 3;5 become an int array bound to @p1 for id=any. latest then
                // re-runs the check and returns the remaining unread rows, so the reply is a list,
                // not a count.
                Exec(sql, str1, Array.ConvertAll(str2.Split(';'), int.Parse));
                return latest(str1, num);
            });
        }
    }
}
