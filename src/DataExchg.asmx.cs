/*
 * Exposes SOAP web methods over ASP.NET's ASMX stack. Each method builds a fresh helper object
 * from the Exchg namespaces, passes its arguments through unchanged, and returns that helper's
 * string result as the response. The class has no fields, so nothing carries from one call to the
 * next through it; the only shared state read here is the static Constant.msg used by Login. Only
 * three methods do more than forward: eLocationData and eBatchLocationData log their third
 * argument first, and eInfoRead picks one of two reads from its type flag. No call order between
 * methods is enforced at this layer.
 */
namespace Brims
{
    using System.ComponentModel;
    using System.Data;
    using System.Web;
    using System.Web.Services;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using Exchg.Utilties;
    using Exchg.Para;
    using Exchg.Encode;
    using Exchg.DB;
    using Exchg.DocCapture;
    using Exchg.BBPush;
    using Exchg.Location;
    using Exchg.Version;
    using Exchg.Elog;


    /// <summary>
    /// 数据交换WEB服务
    /// </summary>
    [WebService(Namespace="http://localhost/")]
    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1)]
    [ToolboxItem(false)]
    public class DataExchg : System.Web.Services.WebService
    {
        /// <summary>
        /// ASP.NET creates a new instance for each request, so this empty constructor does no
        /// setup, and instance state would not survive between calls anyway.
        /// </summary>
        public DataExchg()
        {
        }

        #region 系统权限接口
        /// <summary>
        /// 登入
        /// </summary>
        /// <param name="user">系统登入账号</param>
        /// <param name="pswd">系统登入密码</param>
        [WebMethod]
        public string Login(string user, string pswd)
        {
            // A new DBAuthority is built on every call, and no login result is stored on this
            // service afterwards.
            DBAuthority autho = new DBAuthority();
            string re = autho.Login(user, pswd);  //获取系统登陆内容
            // Constant.msg is read only after autho.Login has run, so whatever it holds at that
            // moment takes precedence. If it is non-null it is returned and re is discarded; if it
            // is null, re is returned as is. As a static member it is shared by every request in
            // the process rather than scoped to this call.
            string msg = Constant.msg;
            if (msg != null) { return msg; }

            return re;
        }
        #endregion

        #region B/S WebService接口
        /// <summary>
        /// 资产登录
        /// </summary>
        [WebMethod]
        public string eLogin(string login, int num)
        {
            // eLogin, eLogout, eGetAssetList, eUpdateBpasReg and eCheckAuthority all route through
            // DBAsset, each with its own instance per call.
            DBAsset dba = new DBAsset();
            string data = dba.Login(login, num);

            return data;
        }

        /// <summary>
        /// 资产退出
        /// </summary>
        [WebMethod]
        public string eLogout(string logout, int num, string pin, int flag)
        {
            DBAsset dba = new DBAsset();
            // All four arguments, flag included, reach Logout unchanged; how they are interpreted
            // is decided there.
            string data = dba.Logout(logout, num, pin, flag);

            return data;
        }

        /// <summary>
        /// 资产位置数据
        /// </summary>
        [WebMethod]
        public string eLocationData(string str1, int num, string str2)
        {
            // str2 is logged before DBLocation is created, so it is recorded even if LocationData
            // throws.
            Log.WbeService(str2);

            DBLocation loc = new DBLocation();
            string data = loc.LocationData(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 资产位置数据批处理
        /// </summary>
        [WebMethod]
        public string eBatchLocationData(string str1, int num, string str2)
        {
            // Uses the same log-then-delegate order as eLocationData, but the same argument triple
            // goes to BatchLocationData.
            Log.WbeService(str2);

            DBLocation loc = new DBLocation();
            string data = loc.BatchLocationData(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 发送通信信息
        /// </summary>
        [WebMethod]
        public string eSendMessages(string str1, int num, string str2)
        {
            // Single and batch message sends share DBMessages, and eGetMessages reads through the
            // same class.
            DBMessages dbm = new DBMessages();
            string data = dbm.SendMessages(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 发送通信信息批处理
        /// </summary>
        [WebMethod]
        public string eBatchInsertMessages(string str1, int num, string str2)
        {
            DBMessages dbm = new DBMessages();
            string data = dbm.BatchInsertMessages(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 请求获取资产列表
        /// </summary>
        [WebMethod]
        public string eGetAssetList(string str1, int num)
        {
            // The list comes back as the single string GetList produces; no parsing or wrapping
            // happens here.
            DBAsset dba = new DBAsset();
            string data = dba.GetList(str1, num);

            return data;
        }

        /// <summary>
        /// 请求获取最新通信消息
        /// </summary>
        [WebMethod]
        public string eGetMessages(string str1, int num)
        {
            DBMessages dbm = new DBMessages();
            string data = dbm.GetMessages(str1, num);

            return data;
        }

        /// <summary>
        /// 请求获取最新订单
        /// </summary>
        [WebMethod]
        public string eGetOrders(string str1, int num)
        {
            // This is a plain order fetch; for a fetch combined with a status update, see
            // eUpdateOrderStatusTogether.
            DBOrders dso = new DBOrders();
            string data = dso.GetOrders(str1, num);

            return data;
        }

        /// <summary>
        /// 更新订单状态
        /// </summary>
        [WebMethod]
        public string eUpdateOrderStatus(string str1, int num, string str2)
        {
            // eUpdateOrderStatus, eBatchUpdateOrderStatus and eUpdateOrderStatusTogether all use
            // DBOrderUpdateStatus and differ only in which of its methods they call.
            DBOrderUpdateStatus db = new DBOrderUpdateStatus();
            string data = db.UpdateStatus(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 批量更新订单状态
        /// </summary>
        [WebMethod]
        public string eBatchUpdateOrderStatus(string str1, int num, string str2)
        {
            DBOrderUpdateStatus db = new DBOrderUpdateStatus();
            string data = db.BatchUpdateStatus(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 获取订单提交项
        /// </summary>
        [WebMethod]
        public string eOrderSubmitItem(string str1, int num)
        {
            // The submit item lookup takes two arguments; the data submission that follows goes
            // through the separate DBOrderSubmitData class.
            DBOrderSubmitItem dbs = new DBOrderSubmitItem();
            string data = dbs.GetSubmitItem(str1, num);

            return data;
        }

        /// <summary>
        /// 提交订单数据
        /// </summary>
        [WebMethod]
        public string eOrderSubmitData(string str1, int num, string str2)
        {
            // The single and batch submit methods share DBOrderSubmitData and take the same three
            // arguments.
            DBOrderSubmitData db = new DBOrderSubmitData();
            string data = db.SubmitData(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 批量订单数据提交
        /// </summary>
        [WebMethod]
        public string eBatchOrderSubmitData(string str1, int num, string str2)
        {
            DBOrderSubmitData db = new DBOrderSubmitData();
            string data = db.BatchSubmitData(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 订单影像提交
        /// </summary>
        [WebMethod]
        public string PutImage(string str1, int num, string str2, string ImgIn)
        {
            // PutImage and PutImage2 use different classes. DBOrderImage takes four arguments,
            // while DBOrderImage2 takes an extra int, num2, placed before ImgIn, so the argument
            // order must match each signature.
            DBOrderImage db = new DBOrderImage();
            string data = db.PutImage(str1, num, str2, ImgIn);

            return data;
        }

        /// <summary>
        /// 订单影像提交2
        /// </summary>
        [WebMethod]
        public string PutImage2(string str1, int num, string str2, int num2, string ImgIn)
        {
            DBOrderImage2 db = new DBOrderImage2();
            string data = db.PutImage(str1, num, str2, num2, ImgIn);

            return data;
        }

        /// <summary>
        /// 单证影像处理
        /// </summary>
        [WebMethod]
        public string PutDocImage(string str1, int num, string ImgIn, int type, string note)
        {
            // Here ImgIn comes third, ahead of type and note, unlike the order image methods where
            // it is last; DBDocCapture.PutImage receives them in this same order.
            DBDocCapture db = new DBDocCapture();
            string data = db.PutImage(str1, num, ImgIn, type, note);

            return data;
        }

        /// <summary>
        /// 消息推送
        /// </summary>
        [WebMethod]
        public string ePush(string strToken, int sum, string xmlMessage, string[] receipientsPins)
        {
            // receipientsPins arrives as a SOAP string array and is handed to SendPush.Send
            // unchanged, whether it is empty or null.
            SendPush ps = new SendPush();
            string data = ps.Send(strToken, sum, xmlMessage, receipientsPins);

            return data;
        }

        /// <summary>
        /// BPAS RIM注册
        /// </summary>
        [WebMethod]
        public string eUpdateBpasReg(string str1, int num, string str2)
        {
            DBAsset dba = new DBAsset();
            string data = dba.UpdateBpasReg(str1, num, str2);

            return data;
        }
        #endregion

        #region WELVALIX WebService接口
        /// <summary>
        /// ASA数据同步接口
        /// </summary>
        [WebMethod]
        public string eGetSyncData(string str1, int num, string str2)
        {
            // eGetSyncData and eGetSyncDataByPush both call a method named GetSyncData but on
            // different classes: DBClientData takes three arguments, DBUserData two.
            DBClientData dba = new DBClientData();
            string data = dba.GetSyncData(str1, num, str2);

            return data;
        }

        /// <summary>
        /// ASA数据推送处理接口
        /// </summary>
        [WebMethod]
        public string eGetSyncDataByPush(string str1, int num)
        {
            DBUserData dba = new DBUserData();
            string data = dba.GetSyncData(str1, num);

            return data;
        }

        /// <summary>
        /// ASA参数更新
        /// </summary>
        [WebMethod]
        public string eGetParameter(string str1, int num)
        {
            // Parameters are fetched with the same two-argument shape as the other read-only
            // queries in this class.
            DBParameter dp = new DBParameter();
            string data = dp.GetParameter(str1, num);

            return data;
        }

        /// <summary>
        /// ASA权限校验接口
        /// </summary>
        [WebMethod]
        public string eCheckAdmin(string str, int num)
        {
            // These are two separate checks: eCheckAdmin goes to DBAdmin, while eCheckAuthority
            // goes to DBAsset.
            DBAdmin dba = new DBAdmin();
            string data = dba.CheckAdmin(str, num);

            return data;
        }

        /// <summary>
        /// ASA超级权限校验
        /// </summary>
        [WebMethod]
        public string eCheckAuthority(string str, int num)
        {
            DBAsset dba = new DBAsset();
            string data = dba.CheckAuthority(str, num);

            return data;
        }
        #endregion

        #region WELVALIX WebService定位接口
        /// <summary>
        /// 定位更新
        /// </summary>
        [WebMethod]
        public string eUpdateGps(string str1, int num, string str2)
        {
            // eUpdateGps and eUpdateGpsA share one DBGps class but call LocationData and
            // LocationDataA respectively, with identical arguments.
            DBGps db = new DBGps();
            string data = db.LocationData(str1, num, str2);

            return data;
        }

        /// <summary>
        /// 定位更新_修改
        /// </summary>
        [WebMethod]
        public string eUpdateGpsA(string str1, int num, string str2)
        {
            DBGps db = new DBGps();
            string data = db.LocationDataA(str1, num, str2);

            return data;
        }

        /// <summary>
        /// Takes the same arguments as the two DBGps updates above, but is handled by
        /// LocGpsAs.UpLocData, and nothing is logged first, unlike eLocationData.
        /// </summary>
        [WebMethod]
        public string eUpdateGpsAs(string str1, int num, string str2)
        {
            LocGpsAs db = new LocGpsAs();
            string data = db.UpLocData(str1, num, str2);

            return data;
        }
        #endregion

        #region WELVALIX WebService版本控制
        /// <summary>
        /// 版本控制
        /// </summary>
        [WebMethod]
        public string eGetVersion(string str1, int num, string str2)
        {
            // The version result is returned exactly as DBVersion.GetVersion produces it; this
            // method adds no formatting.
            DBVersion db = new DBVersion();
            string data = db.GetVersion(str1, num, str2);

            return data;
        }
        #endregion

        #region 电子路单WebService
        /// <summary>
        /// 电子路单提交
        /// </summary>
        [WebMethod]
        public string eCommitElogData(string str1, int num, string str2)
        {
            // Commit and reload of these records use separate classes, DBElogCommit and
            // DBElogReload.
            DBElogCommit db = new DBElogCommit();
            string data = db.CommitElogWs(str1, num, str2);

            return data;
        }
 
        /// <summary>
        /// This is the only method in the class that accepts a fourth string, str3, which is
        /// forwarded to ReloadELogWs unchanged.
        /// </summary>
        [WebMethod]
        public string eReloadELogData(string str1, int num, string str2, string str3)
        {
            DBElogReload db = new DBElogReload();
            string data = db.ReloadELogWs(str1, num, str2, str3);

            return data;
        }
        #endregion

        #region 路单司机信息WebService
        /// <summary>
        /// 获取司机数据
        /// </summary>
        [WebMethod]
        public string eGetDriversInfo(string str, int num)
        {
            // Driver data is read with a two-argument call, like the other list queries here.
            DBDriver db = new DBDriver();
            string data = db.GetDrivers(str, num);

            return data;
        }
        #endregion

        #region 推送获取开放号码WebService
        /// <summary>
        /// 获取开放号码
        /// </summary>
        [WebMethod]
        public string eGetPermitPhoneList(string str1, int num)
        {
            // The permitted number list comes back as the single string GetPermitPhoneList
            // returns.
            DBPermitPhoneList db = new DBPermitPhoneList();
            string data = db.GetPermitPhoneList(str1, num);

            return data;
        }
        #endregion

        #region 请求最新数据并更新状态
        /// <summary>
        /// 请求最新数据并更新状态
        /// </summary>
        [WebMethod]
        public string eInfoRead(string str1, int num, string str2, int type)
        {
            DBAutoUpdate db = new DBAutoUpdate();
            // data is left unassigned here because both branches below always set it before the
            // return.
            string data;
            // Only a type of exactly 1 reads orders via eOrdRead; every other value, such as 0, 2
            // or -1, falls through to eMsgRead, so an unknown type never raises an error at this
            // layer.
            if (type == 1)
            {
                data = db.eOrdRead(str1, num, str2);
            }
            else
            {
                data = db.eMsgRead(str1, num, str2);
            }

            return data;
        }
        
        /// <summary>
        /// 订单批量更新状态并接收最新订单
        /// </summary>
        [WebMethod]
        public string eUpdateOrderStatusTogether(string str1, int num, string str2)
        {
            // The status update and the fetch of new orders happen in one helper call,
            // UpdateStatusTogether, rather than as eUpdateOrderStatus followed by eGetOrders. Any
            // ordering between the two steps is handled inside that call.
            DBOrderUpdateStatus db = new DBOrderUpdateStatus();
            string data = db.UpdateStatusTogether(str1, num, str2);

            return data;
        }
        #endregion
    }
}
