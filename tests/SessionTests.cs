/*
 * Checks ClsDataManage's reader of page-session values, the supplement settings kept per manager
 * and class, and ClsPlayStop's betting state. The session test fills every key with a value naming
 * that key, so each out value shows which key it came from. The supplement and betting tests each
 * seed a database and change a few rows first. The betting test sets the draw times relative to
 * the present, so each game lands in a different state.
 */
using Xunit;

/// <summary>Session values, supplement settings and the betting state.</summary>
public class SessionTests
{
    [Fact]
    public void PageSession_ReadForTheGame()
    {
        TestPage vPage = new TestPage();
        foreach (string vKey in new[] { "winno", "windate", "UserLevelPl", "PercentNumD", "PercentNumC", "PercentNumB", "PercentNumA", "Stop", "typeStop", "Message" })
        {
            // Game values are stored under keys that begin with the game code, so "P3" and "D3"
            // reads can be told apart.
            vPage.Session["D3" + vKey] = "d3-" + vKey;
            vPage.Session["P3" + vKey] = "p3-" + vKey;
        }
        // The level keys take a different form, with the game code inside the key and not at its
        // start.
        vPage.Session["UserD3Level"] = "d3-level";
        vPage.Session["UserP3Level"] = "p3-level";
        // These keys are shared by both games and carry no game code.
        foreach (string vKey in new[] { "coName", "cono", "UserId", "ClientIP_User", "MoneyName", "UserTmXynd", "UserTmXyndyy" })
        {
            vPage.Session[vKey] = vKey;
        }
        string vWinno, vWindate, vCono, vCoName, vUserId, vMoneyName, vXynd, vXyndyy, vIp, vLevel, vLevelPl, vMessage, vStop, vTypeStop, vD, vC, vB, vA;
        ClsDataManage vDataManage = new ClsDataManage("+8");
        // With "P3" every game value comes from a P3 key, the level from UserP3Level, and the
        // shared values come from their plain keys.
        vDataManage.Get_Page_Session(vPage, "P3", out vWinno, out vWindate, out vCono, out vCoName, out vUserId, out vMoneyName, out vXynd, out vXyndyy, out vIp, out vLevel, out vLevelPl, out vMessage, out vStop, out vTypeStop, out vD, out vC, out vB, out vA);
        Assert.Equal("p3-winno p3-windate p3-level p3-UserLevelPl p3-Message p3-Stop p3-typeStop p3-PercentNumD p3-PercentNumA",
            string.Join(" ", vWinno, vWindate, vLevel, vLevelPl, vMessage, vStop, vTypeStop, vD, vA));
        Assert.Equal("cono coName UserId MoneyName UserTmXynd UserTmXyndyy ClientIP_User", string.Join(" ", vCono, vCoName, vUserId, vMoneyName, vXynd, vXyndyy, vIp));
        // Switching the game code to "D3" switches every game value, including the level and
        // PercentNumC.
        vDataManage.Get_Page_Session(vPage, "D3", out vWinno, out vWindate, out vCono, out vCoName, out vUserId, out vMoneyName, out vXynd, out vXyndyy, out vIp, out vLevel, out vLevelPl, out vMessage, out vStop, out vTypeStop, out vD, out vC, out vB, out vA);
        Assert.Equal("d3-winno d3-level d3-PercentNumC", string.Join(" ", vWinno, vLevel, vC));
    }

    [Fact]
    public void SupplementSetup_ReadAndUpdated_PerManagerAndClass()
    {
        // Seeds P3 class 04 with the auto values 1, 2 and 3 so the read can be seen returning
        // them.
        ClsDataManage vDataManage = TestSupport.NewDataManage("supplement", "UPDATE P3Class SET AutoSupplement = 1, AutoTypeSupplement = 2, AutoParamSupplementA = 3 WHERE TmClassId = '04';");
        TestPage vPage = new TestPage();
        string vMaxWin, vAuto, vAutoType, vParamA;
        // The update accepts the lower-case game code "p3", and the read below with "P3" finds the
        // same row.
        Assert.True(vDataManage.UpdateData_ChipSupplementSetup(vPage, "C01", "a01", "04", "p3", "5000"));
        Assert.True(vDataManage.GetData_ChipSupplementSetup(vPage, "C01", "a01", "04", "P3", out vMaxWin, out vAuto, out vAutoType, out vParamA));
        Assert.Equal("5000 1 2 3", string.Join(" ", vMaxWin, vAuto, vAutoType, vParamA));
        // The same manager and class under D3 give 0 for both values, not the P3 ones.
        vDataManage.GetData_ChipSupplementSetup(vPage, "C01", "a01", "04", "D3", out vMaxWin, out vAuto, out vAutoType, out vParamA);
        Assert.Equal("0 0", vMaxWin + " " + vAuto);
        // An unknown manager gives false.
        Assert.False(vDataManage.UpdateData_ChipSupplementSetup(vPage, "C01", "nobody", "04", "TM", "5000"));
        // A manager whose id holds an apostrophe.
        vDataManage.ExecuteDataInsert("INSERT INTO TmClass (CoNo, AdminId, TmClassId) VALUES ('C01', 'o''neil', '04')");
        Assert.True(vDataManage.UpdateData_ChipSupplementSetup(vPage, "C01", "o'neil", "04", "TM", "800"));
        Assert.True(vDataManage.GetData_ChipSupplementSetup(vPage, "C01", "o'neil", "04", "TM", out vMaxWin, out vAuto, out vAutoType, out vParamA));
        Assert.Equal("800", vMaxWin);
        vDataManage.Unload();
    }

    [Fact]
    public void BettingState_WaitPlayStop_ByTheTimes()
    {
        // D3's window lies wholly in the future. P3's spans the present and has WinState 1. Tm's
        // spans the present, but its tmwinzmend has already passed.
        ClsDataManage vDataManage = TestSupport.NewDataManage("playstop",
            "UPDATE D3NoWin SET tmwinstart = '" + TestSupport.Now(10) + "', tmwinend = '" + TestSupport.Now(20) + "';" +
            "UPDATE P3NoWin SET tmwinstart = '" + TestSupport.Now(-10) + "', tmwinend = '" + TestSupport.Now(10) + "', WinState = 1;" +
            "UPDATE TmNoWin SET tmwinstart = '" + TestSupport.Now(-10) + "', tmwinend = '" + TestSupport.Now(10) + "', tmwinzmend = '" + TestSupport.Now(-1) + "';");
        // ClsPlayStop is given ClsDataManage's open connection and uses it directly.
        var vConnection = vDataManage.SetMyConnection;
        ClsPlayStop vPlayStop = new ClsPlayStop();
        TestPage vPage = new TestPage();
        // Before the window opens, D3 is "wait"; the state is stored in D3Stop, and D3WinState is
        // "0".
        Assert.Equal("wait", vPlayStop.RefreshSessionStop(vPage, "C01", "+8", vConnection, "tmwinend", "D3"));
        Assert.Equal("wait", vPage.Session["D3Stop"]);
        Assert.Equal("0", vPage.Session["D3WinState"]);
        // Inside the window P3 class 01 plays, and the seeded WinState 1 is copied into the
        // session.
        Assert.Equal("play", vPlayStop.RefreshSessionStop_ClassId(vPage, "C01", "+8", vConnection, "P3", "01"));
        Assert.Equal("1", vPage.Session["P3WinState"]);
        // Tm's regular-number classes close at tmwinzmend, the others at tmwinend.
        Assert.Equal("stop", vPlayStop.RefreshSessionStop_ClassId(vPage, "C01", "+8", vConnection, "TM", "05"));
        // Class 05's state is stored under TmStop_ZM, while class 01's, below, goes to TmStop.
        Assert.Equal("stop", vPage.Session["TmStop_ZM"]);
        Assert.Equal("play", vPlayStop.RefreshSessionStop_ClassId(vPage, "C01", "+8", vConnection, "TM", "01"));
        Assert.Equal("play", vPage.Session["TmStop"]);
        // An unknown game gives the empty text.
        Assert.Equal("", vPlayStop.RefreshSessionStop_ClassId(vPage, "C01", "+8", vConnection, "XX", "01"));
        vDataManage.Unload();
    }
}
