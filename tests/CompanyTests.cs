/*
 * Checks ClsDataManage's company reads: the bylaw and agreement texts for each game, the company
 * name, the maintenance window for each side, and the session bookkeeping for online users. Each
 * test builds its own named database with TestSupport.NewDataManage, sometimes running extra SQL
 * on it first, and calls Unload at the end. The maintenance and online tests set their times
 * relative to the present through TestSupport.Now, so each window is open or shut at the moment
 * the calls run.
 */
using Xunit;

/// <summary>Company texts, the maintenance window and online users.</summary>
public class CompanyTests
{
    [Fact]
    public void Texts_ForEachGame_FillTheCompanyNames()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("texts");
        string vText;
        // The first argument is the company and the third picks the game. Each game's text carries
        // the company name and its caption, so the three results differ only in the game label.
        Assert.True(vDataManage.CoInfo_CoBylaw("C01", out vText, "TM"));
        Assert.Equal("Demo Lottery Mark Six rules of Demo", vText);
        vDataManage.CoInfo_CoBylaw("C01", out vText, "D3");
        Assert.Equal("Demo Lottery 3D rules of Demo", vText);
        vDataManage.CoInfo_CoBylaw("C01", out vText, "P3");
        Assert.Equal("Demo Lottery P3 rules of Demo", vText);
        // The agreement takes no game code, and the company name needs no company number at all.
        Assert.True(vDataManage.CoInfo_CoAgreement("C01", out vText));
        Assert.Equal("Agreement of Demo Lottery (Demo)", vText);
        Assert.True(vDataManage.CoInfo_CoName(out vText));
        Assert.Equal("Demo Lottery", vText);
        vDataManage.Unload();
    }

    [Fact]
    public void Maintenance_OnlyInsideTheWindow_WithTheMemoOfEachSide()
    {
        // The member window runs from Now(-5) to Now(5), so it spans the present. The manager
        // window starts only at Now(5), so at this moment only the member side is inside its
        // window.
        ClsDataManage vDataManage = TestSupport.NewDataManage("maintenance",
            "UPDATE CoSystem SET UserMaintainStart = '" + TestSupport.Now(-5) + "', UserMaintainEnd = '" + TestSupport.Now(5) +
            "', ManageMaintainStart = '" + TestSupport.Now(5) + "', ManageMaintainEnd = '" + TestSupport.Now(10) + "';");
        bool vOn;
        string vCoName, vMessage, vEnd;
        // Side 0 reads the member window. Inside it the flag is on, the message is that side's
        // memo and the end is the window's end. Only the first 13 characters of the end are
        // compared, so small differences later in the text don't fail the test.
        Assert.True(vDataManage.CoInfo_UpateNet(0, out vOn, out vCoName, out vMessage, out vEnd));
        Assert.True(vOn);
        Assert.Equal("Members: back soon", vMessage);
        Assert.Equal(TestSupport.Now(5).Substring(0, 13), vEnd.Substring(0, 13));

        // Side 1 is outside its window, so the flag is off and the message comes back empty, not
        // as the manager memo.
        Assert.True(vDataManage.CoInfo_UpateNet(1, out vOn, out vCoName, out vMessage, out vEnd));
        Assert.False(vOn);
        Assert.Equal("", vMessage);

        // Moving only the manager start into the past opens that window, which still ends at
        // Now(10).
        vDataManage.ExecuteDataUpdate("UPDATE CoSystem SET ManageMaintainStart = '" + TestSupport.Now(-1) + "'");
        vDataManage.CoInfo_UpateNet(1, out vOn, out vCoName, out vMessage, out vEnd);
        Assert.True(vOn);
        Assert.Equal("Managers: back soon", vMessage);
        vDataManage.Unload();
    }

    [Fact]
    public void OnlineUsers_LoginTimeOfTheSession_ThenLineOutEndsIt()
    {
        // Both session rows share the id 's1' with the user row, one named Userid and one Adminid.
        // This lets the line-out step show which of the two it removes.
        ClsDataManage vDataManage = TestSupport.NewDataManage("online",
            "UPDATE SystemUsers SET SessionId = 's1'; INSERT INTO T_SystemSession VALUES ('s1', 'Userid'), ('s1', 'Adminid');");
        // Side 0 with member m01 matches the user row's session and returns true.
        Assert.True(vDataManage.LoginLineTime(new TestPage(), "C01", "0", "m01"));
        // A manager row under another session is not touched.
        Assert.False(vDataManage.LoginLineTime(new TestPage(), "C01", "1", "a01"));
        // The stamp is compared with the current +8 time, within -1 to 5 seconds, so LoginLineTime
        // writes that zone's present time to enddate.
        System.DateTime vSeen = System.DateTime.Parse(vDataManage.ExecuteData_Scalar("SELECT enddate FROM SystemUsers"));
        Assert.InRange((ClsGetNow.GetNowTimeZone("+8") - vSeen).TotalSeconds, -1, 5);

        // Line-out sets SessionId to "1" and moves enddate three minutes before the login stamp;
        // for example, 12:00:00 becomes 11:57:00.
        Assert.True(vDataManage.admin_UserLineOut("C01", "0", "m01"));
        Assert.Equal("1", vDataManage.ExecuteData_Scalar("SELECT SessionId FROM SystemUsers"));
        Assert.Equal(vSeen.AddMinutes(-3), System.DateTime.Parse(vDataManage.ExecuteData_Scalar("SELECT enddate FROM SystemUsers")));
        // Only the member's session entry is deleted.
        Assert.Equal("Adminid", vDataManage.ExecuteData_Scalar("SELECT SessionName FROM T_SystemSession"));
        // An unknown user matches no row and gives false.
        Assert.False(vDataManage.admin_UserLineOut("C01", "0", "nobody"));
        vDataManage.Unload();
    }
}
