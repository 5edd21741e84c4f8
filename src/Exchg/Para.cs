namespace Exchg.Para
{
    /// <summary>
    /// 系统常量
    /// </summary>
    public class Constant
    {
        public static string msg;
    }
}
