/*
 * xUnit tests that post form-encoded arguments to the service's methods over HTTP, read the text
 * of the XML reply and compare it with values from the seeded rows. All calls share one database,
 * and several tests change rows such as order statuses and read flags, so the expected values
 * depend on the seed and on those changes. As supplies the PIN and its character-code sum, which
 * is the check number each checked method needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using Xunit;

/// <summary>
/// Calls the service that ./run.sh test started, over HTTP POST as its clients do, on the rows of seed.sql.
/// </summary>
public class DataExchgTests
{
    const string Url = "http://127.0.0.1:8080/DataExchg.asmx";
    static readonly HttpClient Http = new HttpClient();

    /// <summary>
    /// Blocks on Result and takes the reply's XML text value, so an answer like A1|Truck|1 arrives
    /// without its wrapping element.
    /// </summary>
    static string Post(string url, HttpContent content) =>
        XElement.Parse(Http.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result).Value;

    /// <summary>
    /// Each argument is split at its first =, so ImgIn=AQI= gives the name ImgIn and the value
    /// AQI=. Repeated names are all sent.
    /// </summary>
    static string Call(string method, params string[] args) =>
        Post(Url + "/" + method, new FormUrlEncodedContent(args.Select(a => a.Split('=', 2)).Select(p => KeyValuePair.Create(p[0], p[1]))));

    // str1 is the asset's PIN and num its check number; then the method's other arguments.
    static string As(string pin, string method, params string[] args) =>
        Call(method, new[] { "str1=" + pin, "num=" + pin.Sum(c => c) }.Concat(args).ToArray());

    [Fact]
    public void SystemLogin()
    {
        // Login takes no check number, and a wrong password yields the text ERR:login.
        Assert.Equal("ALL", Call("Login", "user=admin", "pswd=pw"));
        Assert.Equal("ERR:login", Call("Login", "user=admin", "pswd=no"));
    }

    [Fact]
    public void AssetLoginAndLogout()
    {
        // A1's character sum is 114. After A1 logs in, B2's list shows A1 online, and B2's logout
        // call with flag 0 sets A1 back.
        Assert.Equal("1", Call("eLogin", "login=A1", "num=114"));
        Assert.Equal("A1|Truck|1;B2|Van|0", As("B2", "eGetAssetList"));
        Assert.Equal("1", Call("eLogout", "logout=B2", "num=116", "pin=A1", "flag=0"));
        Assert.Equal("A1|Truck|0;B2|Van|0", As("B2", "eGetAssetList"));
    }

    [Fact]
    public void LocationReports()
    {
        Assert.Equal("1", As("A1", "eLocationData", "str2=31.2,121.5"));
        Assert.Equal("2", As("A1", "eBatchLocationData", "str2=31.2,121.5;31.3,121.6"));
    }

    [Fact]
    public void GpsUpdates()
    {
        Assert.Equal("1", As("B2", "eUpdateGps", "str2=1,2"));
        // eUpdateGpsA counts one update plus one history insert, while eUpdateGpsAs counts only
        // its two inserts.
        Assert.Equal("2", As("B2", "eUpdateGpsA", "str2=1,2"));
        Assert.Equal("2", As("B2", "eUpdateGpsAs", "str2=1,2;3,4"));
    }

    [Fact]
    public void Messages()
    {
        Assert.Equal("1", As("A1", "eSendMessages", "str2=B2|hi"));
        Assert.Equal("2", As("A1", "eBatchInsertMessages", "str2=B2|a;B2|b"));
        // Ids vary, so the pattern fixes only sender A1 and the bodies in insert order.
        Assert.Matches(@"^\d+\|A1\|hi;\d+\|A1\|a;\d+\|A1\|b$", As("B2", "eGetMessages"));
    }

    [Fact]
    public void Orders()
    {
        Assert.Equal("1|load|0;2|unload|0", As("A1", "eGetOrders"));
        Assert.Equal("1", As("A1", "eUpdateOrderStatus", "str2=1|5"));
        // Order 3 is not A1's, so the pin-limited update changes no row.
        Assert.Equal("0", As("A1", "eUpdateOrderStatus", "str2=3|5"));
        Assert.Equal("2", As("A1", "eBatchUpdateOrderStatus", "str2=1|6;2|6"));
        // Status 6 from the batch stays on order 1, while order 2 becomes 7.
        Assert.Equal("1|load|6;2|unload|7", As("A1", "eUpdateOrderStatusTogether", "str2=2|7"));
    }

    [Fact]
    public void OrderSubmit()
    {
        Assert.Equal("1|weight;2|seal", As("A1", "eOrderSubmitItem"));
        Assert.Equal("1", As("A1", "eOrderSubmitData", "str2=1|1|10"));
        Assert.Equal("2", As("A1", "eBatchOrderSubmitData", "str2=1|1|12;1|2|ok"));
    }

    [Fact]
    public void Images()
    {
        Assert.Equal("1", As("A1", "PutImage", "str2=1", "ImgIn=AQI="));
        Assert.Equal("1", As("A1", "PutImage2", "str2=1", "num2=2", "ImgIn=AQI="));
        Assert.Equal("1", As("A1", "PutDocImage", "ImgIn=AQI=", "type=3", "note=bill"));
    }

    [Fact]
    public void Push()
    {
        // The repeated receipientsPins field forms the recipient array. The reply is the push
        // server's response, listing both addresses in order and code 1001.
        string re = Call("ePush", "strToken=A1", "sum=114", "xmlMessage=<m>hi</m>", "receipientsPins=P1", "receipientsPins=P2");
        Assert.Contains("<address address-value=\"P1\"/><address address-value=\"P2\"/><response-result code=\"1001\"", re);
    }

    [Fact]
    public void BpasRegistration()
    {
        Assert.Equal("1", As("A1", "eUpdateBpasReg", "str2=reg"));
    }

    [Fact]
    public void Sync()
    {
        Assert.Equal("2|y", As("A1", "eGetSyncData", "str2=1"));
        // Only A1's rows with id above 1 come back. B2's unread row is returned once and marked
        // read, so the next call gets an empty string.
        Assert.Equal("3|z", As("B2", "eGetSyncDataByPush"));
        Assert.Equal("", As("B2", "eGetSyncDataByPush"));
    }

    [Fact]
    public void ParametersDriversPhones()
    {
        Assert.Equal("gps|30;mode|on", As("A1", "eGetParameter"));
        Assert.Equal("D1|Li|555", Call("eGetDriversInfo", "str=A1", "num=114"));
        Assert.Equal("555;666", As("A1", "eGetPermitPhoneList"));
    }

    [Fact]
    public void Checks()
    {
        Assert.Equal("1", Call("eCheckAdmin", "str=A1", "num=114"));
        Assert.Equal("0", Call("eCheckAdmin", "str=B2", "num=116"));
        Assert.Equal("7", Call("eCheckAuthority", "str=A1", "num=114"));
    }

    [Fact]
    public void Version()
    {
        // 1.10.0 is numerically newer than 1.9, so the version and URL come back. The same version
        // gives 0.
        Assert.Equal("1.10.0|http://update/asa", As("A1", "eGetVersion", "str2=asa|1.9"));
        Assert.Equal("0", As("A1", "eGetVersion", "str2=asa|1.10.0"));
    }

    [Fact]
    public void Waybills()
    {
        string id = As("A1", "eCommitElogData", "str2=w1");
        // The range runs from today to today, so the reload finds the new waybill only if its
        // stored time falls on the test machine's date.
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Equal(id + "|w1", As("A1", "eReloadELogData", "str2=" + today, "str3=" + today));
    }

    [Fact]
    public void InfoRead()
    {
        // With type=1 the reply has the order format, id|content|status, and with type=0 the
        // message format, id|sender|body. Each lists what is still unread after the given id is
        // marked read.
        Assert.Equal("4|more|0", As("B2", "eInfoRead", "str2=3", "type=1"));
        Assert.Equal("2|B2|y", As("A1", "eInfoRead", "str2=1", "type=0"));
    }

    [Fact]
    public void ErrorsComeBackAsText()
    {
        // 115 is not A1's sum of 114, so the check fails before any query runs.
        Assert.Equal("ERR:check", Call("eGetAssetList", "str1=A1", "num=115"));
        // x does not parse as an integer, and %% below is not valid Base64, so both parse errors
        // come back as ERR: text.
        Assert.StartsWith("ERR:", As("A1", "eUpdateOrderStatus", "str2=x|1"));
        Assert.StartsWith("ERR:", As("A1", "PutImage", "str2=1", "ImgIn=%%"));
        string soap = "<Envelope xmlns=\"http://www.w3.org/2003/05/soap-envelope\"><Body><ePush xmlns=\"http://localhost/\">"
            + "<strToken>A1</strToken><sum>114</sum><xmlMessage>m</xmlMessage></ePush></Body></Envelope>";
        // A SOAP 1.2 call without receipientsPins reaches ePush with no recipients, so the reply
        // is ERR:no recipients.
        Assert.Equal("ERR:no recipients", Post(Url, new StringContent(soap, Encoding.UTF8, "application/soap+xml")));
    }
}
