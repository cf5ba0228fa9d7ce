/*
 * Serves a D3 and a P3 result page through ResultPages, each given a period and three digits. It
 * downloads them as UTF-8 and checks that ClsHtmlRead turns each page into the period, a comma,
 * and the digits separated by spaces.
 */
using System.Net;
using Xunit;

/// <summary>ClsHtmlRead on the result pages' layouts.</summary>
public class HtmlReadTests
{
    [Fact]
    public void ResultPages_ReadAsPeriodAndDigits()
    {
        using (new ResultPages("--d3 2026123:407 --p3 2026124:955"))
        {
            WebClient vClient = new WebClient();
            vClient.Encoding = System.Text.Encoding.UTF8;
            ClsHtmlRead vHtmlRead = new ClsHtmlRead();
            Assert.Equal("2026123,4 0 7", vHtmlRead.GetHtmlNodeValue_d3(vClient.DownloadString(ResultPages.Url("d3"))));
            Assert.Equal("2026124,9 5 5", vHtmlRead.GetHtmlNodeValue_p3(vClient.DownloadString(ResultPages.Url("p3"))));
        }
    }
}
