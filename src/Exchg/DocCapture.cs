/*
 * Stores a Base64-encoded document image with its type and note for the checked PIN. It returns
 * the inserted row count, or ERR: for a failed check or invalid Base64.
 */
namespace Exchg.DocCapture
{
    using System;
    using Exchg.DB;

    /// <summary>
    /// 单证影像
    /// </summary>
    public class DBDocCapture : DBBase
    {
        public string PutImage(string str1, int num, string ImgIn, int type, string note)
        {
            return Run(str1, num, () => Exec("insert into doc_image(pin,type,note,img) values(@p0,@p1,@p2,@p3)", str1, type, note, Convert.FromBase64String(ImgIn)));
        }
    }
}
