/*
 * Base for the data classes. Run gates work behind the check code and turns results and exceptions
 * into text. Exec and Query each open their own connection through Command, run one statement and
 * close the connection again.
 */
namespace Exchg.DB
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using Exchg.Encode;
    using Npgsql;

    /// <summary>
    /// 数据库处理基类
    /// </summary>
    public class DBBase
    {
        public static string Run(string str, int num, Func<object> work)
        {
            try
            {
                if (!CheckCode.IsValid(str, num)) { throw new Exception("check"); }
                // Convert.ToString turns an int count such as 2 into "2" and passes Query strings
                // through unchanged. Any exception from the check or the work becomes ERR: plus
                // its message, for example ERR:check.
                return Convert.ToString(work());
            }
            catch (Exception e)
            {
                return "ERR:" + e.Message;
            }
        }

        protected int Exec(string sql, params object[] args)
        {
            using (NpgsqlCommand cmd = Command(sql, args))
            using (cmd.Connection)
            {
                // Returns the affected row count. Disposing cmd.Connection closes the connection
                // that Command opened.
                return cmd.ExecuteNonQuery();
            }
        }

        protected string Query(string sql, params object[] args)
        {
            List<string> rows = new List<string>();
            using (NpgsqlCommand cmd = Command(sql, args))
            using (cmd.Connection)
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string[] fields = new string[reader.FieldCount];
                    for (int i = 0; i < fields.Length; i++) { fields[i] = Convert.ToString(reader.GetValue(i)); }
                    rows.Add(string.Join("|", fields));
                }
            }
            // Fields join with | and rows with ;. So the rows (A1,Truck,1) and (B2,Van,0) give
            // A1|Truck|1;B2|Van|0, and no rows give an empty string.
            return string.Join(";", rows);
        }

        private static NpgsqlCommand Command(string sql, object[] args)
        {
            NpgsqlCommand cmd = new NpgsqlCommand(sql, new NpgsqlConnection(ConfigurationManager.ConnectionStrings["brims"].ConnectionString));
            // Argument i binds to @p followed by i, so argument order must match the placeholders
            // in the SQL.
            for (int i = 0; i < args.Length; i++) { cmd.Parameters.AddWithValue("p" + i, args[i]); }
            cmd.Connection.Open();
            return cmd;
        }
    }
}
