// Stand-in for the BlackBerry push server, which delivers to devices and is not rebuilt here.
// It listens on the URL given as its argument (PushUrl in src/Web.config), takes each recipient
// address out of a PAP push request, writes one line per recipient to its output and answers
// with result code 1001 and the recipients that it accepted.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

class PushServer
{
    static void Main(string[] args)
    {
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(args[0]);
        listener.Start();
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            string body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
            string[] pins = Regex.Matches(body, "address-value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            foreach (string pin in pins) { Console.WriteLine(pin); }
            byte[] answer = Encoding.UTF8.GetBytes("<pap><push-response>" + string.Concat(pins.Select(p => "<address address-value=\"" + p + "\"/>"))
                + "<response-result code=\"1001\" desc=\"accepted for processing\"/></push-response></pap>");
            ctx.Response.ContentType = "application/xml";
            ctx.Response.OutputStream.Write(answer, 0, answer.Length);
            ctx.Response.Close();
        }
    }
}
