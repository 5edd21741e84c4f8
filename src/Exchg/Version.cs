/*
 * Tells a client whether a newer version of its app exists, given app|version in str2.
 */
namespace Exchg.Version
{
    using Exchg.DB;

    /// <summary>
    /// 版本控制
    /// </summary>
    public class DBVersion : DBBase
    {
        public string GetVersion(string str1, int num, string str2)
        {
            return Run(str1, num, () =>
            {
                string[] f = str2.Split('|');
                string re = Query("select ver,url from version where app=@p0", f[0]);
                // Version compares numerically by component, so 1.10.0 beats 1.9. With no row, or
                // no newer version, the reply is 0.
                return re != "" && new System.Version(re.Split('|')[0]) > new System.Version(f[1]) ? re : "0";
            });
        }
    }
}
