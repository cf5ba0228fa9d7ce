using Xunit;

/// <summary>The site under its host: start and the timer (JOBS.md 1).</summary>
public class SiteTests
{
    [Fact]
    public void Start_LogsStart_ThenTheTimerTicksWithoutError()
    {
        using (TestSite vSite = new TestSite("start", 8191))
        {
            Assert.Contains("应用程序开始!", vSite.EventLog());
            // The first tick comes 30 seconds after the start.
            string vLog = TestSupport.WaitFor(vSite.EventLog, "定时启动", 60);
            Assert.Contains("定时启动", vLog);
            Assert.DoesNotContain("定时错误", vLog);
        }
    }
}
