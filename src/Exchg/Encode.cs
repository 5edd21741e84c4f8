/*
 * A PIN passes when the sum of its character codes equals num, so A1 gives 65+49=114. Null never
 * passes.
 */
namespace Exchg.Encode
{
    using System.Linq;

    /// <summary>
    /// 校验码
    /// </summary>
    public class CheckCode
    {
        public static bool IsValid(string str, int num)
        {
            return str != null && str.Sum(c => c) == num;
        }
    }
}
