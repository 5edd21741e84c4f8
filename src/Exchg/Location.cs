/*
 * Records asset positions as history rows in location and as the current gps value on asset.
 * DBLocation.Insert is the shared history statement, and each method returns the row count it adds
 * up.
 */
namespace Exchg.Location
{
    using System.Linq;
    using Exchg.DB;

    /// <summary>
    /// 资产位置记录
    /// </summary>
    public class DBLocation : DBBase
    {
        internal const string Insert = "insert into location(pin,data) values(@p0,@p1)";

        public string LocationData(string str1, int num, string str2)
        {
            return Run(str1, num, () => Exec(Insert, str1, str2));
        }

        public string BatchLocationData(string str1, int num, string str2)
        {
            // Each ;-separated record becomes one history row, so 31.2,121.5;31.3,121.6 returns 2.
            return Run(str1, num, () => str2.Split(';').Sum(r => Exec(Insert, str1, r)));
        }
    }

    /// <summary>
    /// 资产当前定位
    /// </summary>
    public class DBGps : DBBase
    {
        public string LocationData(string str1, int num, string str2)
        {
            return Run(str1, num, () => Update(str1, str2));
        }

        public string LocationDataA(string str1, int num, string str2)
        {
            // Adds the update count to the insert count, so a known PIN returns 2.
            return Run(str1, num, () => Update(str1, str2) + Exec(DBLocation.Insert, str1, str2));
        }

        private int Update(string pin, string gps)
        {
            return Exec("update asset set gps=@p0,gps_time=now() where pin=@p1", gps, pin);
        }
    }

    /// <summary>
    /// 批量位置记录并更新当前定位
    /// </summary>
    public class LocGpsAs : DBBase
    {
        public string UpLocData(string str1, int num, string str2)
        {
            return Run(str1, num, () =>
            {
                string[] records = str2.Split(';');
                // Only the last record becomes the current gps, and gps_time is not written here.
                Exec("update asset set gps=@p0 where pin=@p1", records.Last(), str1);
                // Only the inserts are counted, so 1,2;3,4 returns 2 even though the asset row
                // also changed.
                return records.Sum(r => Exec(DBLocation.Insert, str1, r));
            });
        }
    }
}
