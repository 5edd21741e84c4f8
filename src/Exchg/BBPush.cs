/*
 * Sends a PAP push request to the server named by the PushUrl app setting, after the same
 * check-number test the database calls use. It returns the server's reply text, or an ERR: string
 * when the check, the recipient list or the request fails.
 */
namespace Exchg.BBPush
{
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Net;
    using System.Text;
    using Exchg.DB;

    /// <summary>
    /// BlackBerry 消息推送 (PAP)
    /// </summary>
    public class SendPush
    {
        public string Send(string strToken, int sum, string xmlMessage, string[] pins)
        {
            return DBBase.Run(strToken, sum, () =>
            {
                if (pins == null || pins.Length == 0) { throw new Exception("no recipients"); }
                // One GUID in N format serves as the multipart boundary, the push-id and the
                // Push-Message-ID, so all three always match.
                string id = Guid.NewGuid().ToString("N");
                // The first part is the PAP control document, with one address element per PIN in
                // array order and unconfirmed delivery. The second part carries xmlMessage
                // unchanged.
                string body = "--" + id + "\r\nContent-Type: application/xml; charset=UTF-8\r\n\r\n<?xml version=\"1.0\"?>\r\n"
                    + "<pap><push-message push-id=\"" + id + "\">"
                    + string.Concat(pins.Select(p => "<address address-value=\"" + p + "\"/>"))
                    + "<quality-of-service delivery-method=\"unconfirmed\"/></push-message></pap>\r\n"
                    + "--" + id + "\r\nContent-Type: application/xml; charset=UTF-8\r\nPush-Message-ID: " + id + "\r\n\r\n"
                    + xmlMessage + "\r\n--" + id + "--\r\n";
                using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "multipart/related; boundary=" + id + "; type=\"application/xml\"";
                    // UploadString sends a POST. An HTTP or network failure throws, and Run turns
                    // it into ERR: plus the message.
                    return client.UploadString(ConfigurationManager.AppSettings["PushUrl"], body);
                }
            });
        }
    }
}
