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

    static string Post(string url, HttpContent content) =>
        XElement.Parse(Http.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result).Value;

    static string Call(string method, params string[] args) =>
        Post(Url + "/" + method, new FormUrlEncodedContent(args.Select(a => a.Split('=', 2)).Select(p => KeyValuePair.Create(p[0], p[1]))));

    // str1 is the asset's PIN and num its check number; then the method's other arguments.
    static string As(string pin, string method, params string[] args) =>
        Call(method, new[] { "str1=" + pin, "num=" + pin.Sum(c => c) }.Concat(args).ToArray());

    [Fact]
    public void SystemLogin()
    {
        Assert.Equal("ALL", Call("Login", "user=admin", "pswd=pw"));
        Assert.Equal("ERR:login", Call("Login", "user=admin", "pswd=no"));
    }
}
