/*
 * Reads, updates and submits order data and stores order images for an asset. Update and submit
 * methods take records as |-separated fields and batches as ;-separated records, and return the
 * sum of affected rows. UpdateStatusTogether chains a batch update with GetOrders, so one call
 * returns the refreshed unread order list.
 */
namespace Exchg.DB
{
    using System;
    using System.Linq;

    /// <summary>
    /// 订单
    /// </summary>
    public class DBOrders : DBBase
    {
        public string GetOrders(string str1, int num)
        {
            return Run(str1, num, () => Query("select id,content,status from orders where pin=@p0 and is_read=0 order by id", str1));
        }
    }

    /// <summary>
    /// 订单状态更新
    /// </summary>
    public class DBOrderUpdateStatus : DBBase
    {
        public string UpdateStatus(string str1, int num, string str2)
        {
            return Run(str1, num, () => Update(str1, str2));
        }

        public string BatchUpdateStatus(string str1, int num, string str2)
        {
            return Run(str1, num, () => str2.Split(';').Sum(r => Update(str1, r)));
        }

        public string UpdateStatusTogether(string str1, int num, string str2)
        {
            string re = BatchUpdateStatus(str1, num, str2);
            // A failed batch returns its ERR: text. Otherwise the reply is A1's unread orders; for
            // example, after 1|6;2|6 the record 2|7 yields 1|load|6;2|unload|7.
            return re.StartsWith("ERR:") ? re : new DBOrders().GetOrders(str1, num);
        }

        private int Update(string pin, string record)
        {
            // A record is id|status. The pin condition means another asset's order updates nothing
            // and returns 0, as 3|5 does for A1. A non-numeric field throws.
            string[] f = record.Split('|');
            return Exec("update orders set status=@p0 where id=@p1 and pin=@p2", int.Parse(f[1]), int.Parse(f[0]), pin);
        }
    }

    /// <summary>
    /// 订单提交项
    /// </summary>
    public class DBOrderSubmitItem : DBBase
    {
        public string GetSubmitItem(string str1, int num)
        {
            return Run(str1, num, () => Query("select id,name from order_item order by id"));
        }
    }

    /// <summary>
    /// 订单数据提交
    /// </summary>
    public class DBOrderSubmitData : DBBase
    {
        public string SubmitData(string str1, int num, string str2)
        {
            return Run(str1, num, () => Submit(str1, str2));
        }

        public string BatchSubmitData(string str1, int num, string str2)
        {
            return Run(str1, num, () => str2.Split(';').Sum(r => Submit(str1, r)));
        }

        private int Submit(string pin, string record)
        {
            string[] f = record.Split('|');
            // A record is order_id|item_id|value. Both ids must parse as integers, but the value
            // stays text, so 1|2|ok is accepted.
            return Exec("insert into order_data(order_id,item_id,value,pin) values(@p0,@p1,@p2,@p3)", int.Parse(f[0]), int.Parse(f[1]), f[2], pin);
        }
    }

    /// <summary>
    /// 订单影像
    /// </summary>
    public class DBOrderImage
    {
        public string PutImage(string str1, int num, string str2, string ImgIn)
        {
            // Passes sequence 0 to DBOrderImage2. The check number is tested there, through Run.
            return new DBOrderImage2().PutImage(str1, num, str2, 0, ImgIn);
        }
    }

    /// <summary>
    /// 订单影像(带序号)
    /// </summary>
    public class DBOrderImage2 : DBBase
    {
        public string PutImage(string str1, int num, string str2, int num2, string ImgIn)
        {
            // ImgIn is Base64-decoded to bytes before the insert. Text that is not valid Base64
            // throws and comes back as ERR:.
            return Run(str1, num, () => Exec("insert into order_image(order_id,seq,pin,img) values(@p0,@p1,@p2,@p3)", int.Parse(str2), num2, str1, Convert.FromBase64String(ImgIn)));
        }
    }
}
