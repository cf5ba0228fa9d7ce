/*
 * Tests ClsHttpWebGet and ClsSendMails against listeners the tests start on loopback: an
 * HttpListener on port 8197 and a line-based SMTP responder on port 2525. Each listener serves on
 * a background thread that loops until the listener is closed; then the blocking accept throws and
 * the thread ends quietly. HTTP results come back either as return values or through callbacks,
 * which Callback folds into one string. Sent mail is checked by decoding the kept messages with
 * Decoded. A last step runs a page in a TestSite to show that a failed async send reaches the
 * site's error log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>ClsHttpWebGet and ClsSendMails against the tests' own loopback listeners.</summary>
public class HttpMailTests
{
    /// <summary>Answers each request: GET /gb2312 and /utf-8 with Chinese text in that encoding, POST with what it got.</summary>
    private static HttpListener Listen()
    {
        HttpListener vListener = new HttpListener();
        // The port is fixed, so the HTTP test must not overlap with anything else bound to 8197.
        vListener.Prefixes.Add("http://127.0.0.1:8197/");
        vListener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    // GetContext blocks until a request arrives. Once the listener is closed it
                    // throws, and the empty catch ends the thread.
                    HttpListenerContext vContext = vListener.GetContext();
                    // A POST is always answered in GB2312. A GET takes its charset from the path
                    // without the slash, so "/utf-8" gives "utf-8".
                    string vCharset = vContext.Request.HttpMethod == "POST" ? "gb2312" : vContext.Request.Url.AbsolutePath.Substring(1);
                    // A POST echoes its body after a fixed prefix, so the caller can check both
                    // how the body was sent and how the reply was decoded.
                    string vText = vContext.Request.HttpMethod == "POST" ? "收到 " + new StreamReader(vContext.Request.InputStream).ReadToEnd() : "开奖 2026001";
                    byte[] vBody = Encoding.GetEncoding(vCharset).GetBytes(vText);
                    // The declared charset matches the bytes written, so a client that follows the
                    // header decodes the text correctly.
                    vContext.Response.ContentType = "text/html; charset=" + vCharset;
                    vContext.Response.OutputStream.Write(vBody, 0, vBody.Length);
                    vContext.Response.Close();
                }
            }
            catch (Exception)
            {
            }
        }) { IsBackground = true }.Start();
        return vListener;
    }

    /// <summary>Runs the call, then waits for one of its callbacks; returns "body:..." or "error:...".</summary>
    private static string Callback(Action<ClsHttpWebGet.RequestGetBack, ClsHttpWebGet.RequestErrorBack> vCall)
    {
        string vResult = null;
        ManualResetEvent vDone = new ManualResetEvent(false);
        // Both callbacks write the same result and release the wait. Whichever one fires decides
        // the returned text.
        vCall(t => { vResult = "body:" + t; vDone.Set(); }, e => { vResult = "error:" + e; vDone.Set(); });
        // The wait lasts at most 10 seconds. On timeout the result stays null, so the assertion
        // fails instead of hanging.
        vDone.WaitOne(10000);
        return vResult;
    }

    [Fact]
    public void Http_GetAndPost_SyncAndAsync_ReadTheBody_OrReportTheError()
    {
        HttpListener vListener = Listen();
        try
        {
            // The second argument is null and the error callback does nothing; the body is read as
            // UTF-8 from this path.
            Assert.Equal("开奖 2026001", new ClsHttpWebGet().OpenHttp_Get_Sync("http://127.0.0.1:8197/utf-8", null, e => { }));
            // The async path reads GB2312.
            Assert.Equal("body:开奖 2026001", Callback((b, e) => new ClsHttpWebGet().OpenHttp_Get_Async("http://127.0.0.1:8197/gb2312", b, e)));
            // The POST body comes back after the listener's prefix and is decoded as GB2312.
            Assert.Equal("body:收到 期号=2026001", Callback((b, e) => new ClsHttpWebGet().OpenHttp_Post_Async("http://127.0.0.1:8197/", b, "期号=2026001", e)));
        }
        finally
        {
            // Closing the listener in finally means the calls below find nothing on the port and
            // fail.
            vListener.Close();
        }
        string vError = null;
        // With nothing listening, the sync GET returns the empty text and passes the failure to
        // the error callback.
        Assert.Equal("", new ClsHttpWebGet().OpenHttp_Get_Sync("http://127.0.0.1:8197/utf-8", null, e => vError = e));
        Assert.NotNull(vError);
        // The async GET reports the same failure through its error callback, never the body
        // callback.
        Assert.StartsWith("error:", Callback((b, e) => new ClsHttpWebGet().OpenHttp_Get_Async("http://127.0.0.1:8197/gb2312", b, e)));
        // No error callback given: the failure gives the empty text alone.
        Assert.Equal("", new ClsHttpWebGet().OpenHttp_Get_Sync("http://127.0.0.1:8197/utf-8", null, null));
    }

    /// <summary>An SMTP listener on 127.0.0.1:2525 that keeps each message it is given.</summary>
    private static TcpListener Smtp(List<string> vMessages)
    {
        // Port 2525 on loopback; the senders below are given only the host, so they must reach
        // this port.
        TcpListener vListener = new TcpListener(IPAddress.Loopback, 2525);
        vListener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    // Clients are taken one at a time, and using closes each connection after QUIT
                    // or end of stream.
                    using (TcpClient vClient = vListener.AcceptTcpClient())
                    {
                        StreamReader vIn = new StreamReader(vClient.GetStream());
                        StreamWriter vOut = new StreamWriter(vClient.GetStream()) { AutoFlush = true, NewLine = "\r\n" };
                        vOut.WriteLine("220 tests");
                        // Every command is answered with 250 until QUIT or a closed stream. No
                        // command other than DATA is checked.
                        for (string vLine = vIn.ReadLine(); vLine != null && !vLine.StartsWith("QUIT"); vLine = vIn.ReadLine())
                        {
                            if (vLine.StartsWith("DATA"))
                            {
                                vOut.WriteLine("354 go on");
                                StringBuilder vMessage = new StringBuilder();
                                // Lines are collected up to the lone "." that ends an SMTP
                                // message.
                                for (string vData = vIn.ReadLine(); vData != "."; vData = vIn.ReadLine())
                                {
                                    vMessage.AppendLine(vData);
                                }
                                // The lock guards the list, which the test thread counts and
                                // searches while messages arrive.
                                lock (vMessages)
                                {
                                    vMessages.Add(vMessage.ToString());
                                }
                            }
                            // After DATA this reply answers the end of the message, not the DATA
                            // command itself.
                            vOut.WriteLine(vLine.StartsWith("DATA") ? "250 kept" : "250 ok");
                        }
                        vOut.WriteLine("221 bye");
                    }
                }
            }
            catch (Exception)
            {
            }
        }) { IsBackground = true }.Start();
        return vListener;
    }

    /// <summary>The message with its quoted-printable parts (the subject, a body) read as UTF-8, then its base64 body.</summary>
    private static string Decoded(string vMessage)
    {
        // The base64 part is taken as the trailing run after the last "base64" at the end of the
        // message.
        Match vBase64 = Regex.Match(vMessage, @"base64\s+([A-Za-z0-9+/=\s]+)$");
        // Removes the encoded-word markers and the soft line breaks, leaving only =XX escapes to
        // turn into bytes.
        string vText = Regex.Replace(vMessage, @"=\?utf-8\?Q\?|\?=|=\r?\n", "", RegexOptions.IgnoreCase);
        List<byte> vBytes = new List<byte>();
        for (int i = 0; i < vText.Length; i++)
        {
            // An "=" followed by two hex digits is one byte; for example, "=E5" adds 0xE5. Any
            // other character adds its own UTF-8 bytes.
            bool vHex = vText[i] == '=' && i + 2 < vText.Length && Uri.IsHexDigit(vText[i + 1]) && Uri.IsHexDigit(vText[i + 2]);
            vBytes.AddRange(vHex ? new[] { Convert.ToByte(vText.Substring(i + 1, 2), 16) } : Encoding.UTF8.GetBytes(vText[i].ToString()));
            // Skips the two hex digits that were just consumed.
            i += vHex ? 2 : 0;
        }
        return Encoding.UTF8.GetString(vBytes.ToArray()) + (vBase64.Success ? Encoding.UTF8.GetString(Convert.FromBase64String(vBase64.Groups[1].Value)) : "");
    }

    [Fact]
    public void Mail_BothOverloads_SyncAndAsync_Arrive_ABadAddressGivesFalse()
    {
        List<string> vMessages = new List<string>();
        TcpListener vListener = Smtp(vMessages);
        try
        {
            ClsSendMails vMails = new ClsSendMails();
            string vError;
            // Each overload is called with "0" and then, below, with "1"; all four calls return
            // true at once.
            Assert.True(vMails.SendMails("site@example.com", "member@example.com", "127.0.0.1", "u", "p", "开奖通知", "<b>2026001</b>", "0"));
            Assert.True(vMails.SendMails("site@example.com", "manager@example.com", "127.0.0.1", "u", "p", "派彩通知", "<i>3900</i>", "0", out vError));
            // On success the out overload gives back the empty text.
            Assert.Equal("", vError);
            Assert.True(vMails.SendMails("site@example.com", "async@example.com", "127.0.0.1", "u", "p", "异步", "<p>later</p>", "1"));
            Assert.True(vMails.SendMails("site@example.com", "async2@example.com", "127.0.0.1", "u", "p", "异步二", "<p>later2</p>", "1", out vError));
            // Waits up to 100 × 100 ms, 10 seconds, for all four messages, since the "1" sends may
            // arrive later.
            for (int i = 0; i < 100 && vMessages.Count < 4; i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(4, vMessages.Count);
            // Messages are found by recipient because the order in which they arrive isn't fixed.
            string vFirst = Decoded(vMessages.Find(m => m.Contains("member@example.com")));
            Assert.Contains("site@example.com", vFirst);
            Assert.Contains("开奖通知", vFirst);
            Assert.Contains("<b>2026001</b>", vFirst);
            Assert.Contains("text/html", vFirst);
            Assert.Contains("<i>3900</i>", Decoded(vMessages.Find(m => m.Contains("manager@example.com"))));
            Assert.Contains("异步二", Decoded(vMessages.Find(m => m.Contains("async2@example.com"))));

            // A malformed recipient gives false in both overloads, and the out overload also fills
            // the error text.
            Assert.False(vMails.SendMails("site@example.com", "not an address", "127.0.0.1", "u", "p", "x", "x", "0"));
            Assert.False(vMails.SendMails("site@example.com", "not an address", "127.0.0.1", "u", "p", "x", "x", "0", out vError));
            Assert.NotEqual("", vError);
        }
        finally
        {
            // Stopping the listener makes AcceptTcpClient throw, which ends the responder thread.
            vListener.Stop();
        }

        // An async send from a page that fails (no SMTP server on the site's port, 25) is written
        // to the site's error log.
        using (TestSite vSite = new TestSite("mail", 8190, "", "TimerThreadingExecuteTask=0"))
        {
            // Writes a page into the site that makes an async send, printing the call's result.
            File.WriteAllText(Path.Combine(vSite.Dir, "SendMail.aspx"), "<%@ Page Language=\"C#\" %><%= new ClsSendMails().SendMails(\"site@example.com\", \"member@example.com\", \"127.0.0.1\", \"u\", \"p\", \"x\", \"x\", \"1\") %>");
            // The page prints True because the async call returns before its send fails.
            Assert.Equal("True", new WebClient().DownloadString(vSite.Url + "SendMail.aspx"));
            // Joins the text of every ErrorLog file in the site's App_Data, however many there
            // are.
            Func<string> vErrorLog = () => string.Concat(Directory.GetFiles(Path.Combine(vSite.Dir, "App_Data"), "ErrorLog*").Select(File.ReadAllText));
            // WaitFor polls the log until the marker appears or its limit of 20 runs out.
            Assert.Contains("Error:SendMails-", TestSupport.WaitFor(vErrorLog, "Error:SendMails-", 20));
        }
    }
}
