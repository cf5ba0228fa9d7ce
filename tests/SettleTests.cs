using Xunit;

/// <summary>Settling a period with ClsTmWinMoneyCompute.</summary>
public class SettleTests
{
    private const string TmDraw = "TmZma = '01', TmZmb = '02', TmZmc = '13', TmZmd = '25', TmZme = '30', TmZmf = '44', TmZm = '12'";
    private const string D3Draw = "TmZma = '4', TmZmb = '0', TmZmc = '7'";

    /// <summary>A bet of 100 on the type (at its odds) carrying the value, with no value the type's own.</summary>
    private static string Bet(string vGame, int vTypeId, string vValue = null)
    {
        return "INSERT INTO " + vGame + "Win (cono, UserId, tmDateNo, TmTypeId, TmNoValue, tmno, tmnoMemo, tmje, TmTypePl, TmTypePla, tmnouser, UserLevel, RateMoney, IpAddress, Validate, RandomNo, userDate, PercentNumD, PercentNumC, PercentNumB, PercentNumA) " +
            "SELECT 'C01', 'm01', 2026001, TmTypeId, " + (vValue == null ? "TmTypeValue" : "'" + vValue + "'") + ", TmTypeName, TmTypeName, 100, TmTypePl, TmTypePla, 0, 4, 1, '127.0.0.1', 'v', '1', '2026-01-01 10:00:00', '0', '0', '0', '0' FROM " + vGame + "Type WHERE TmTypeId = " + vTypeId + ";";
    }

    private static ClsDataManage Settle(string vName, string vGame, string vDraw, string vBets)
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage(vName, vBets + "UPDATE " + vGame + "NoWin SET " + vDraw + ";");
        ClsTmWinMoneyCompute vCompute = new ClsTmWinMoneyCompute();
        vCompute.SqlConn = vDataManage.SqlConn;
        vCompute.load();
        vCompute.CoNo = "C01";
        vCompute.TmWinNo = "2026001";
        vCompute.GameType = vGame.ToLower();
        vCompute.AdminId = "a01";
        vCompute.TimeZone = "+8";
        Assert.True(vCompute.WinMoney_Compute());
        vCompute.Unload();
        return vDataManage;
    }

    /// <summary>Each payout row as tmSysNo:tmwin:tmwinje.</summary>
    private static string Payouts(ClsDataManage vDataManage, string vGame)
    {
        return vDataManage.ExecuteData_Scalar("SELECT group_concat(tmSysNo || ':' || tmwin || ':' || tmwinje, ' ') FROM (SELECT * FROM " + vGame + "WinManage ORDER BY tmSysNo)");
    }

    [Theory]
    [InlineData("Tm", TmDraw)]
    [InlineData("D3", D3Draw)]
    [InlineData("P3", D3Draw)]
    public void Period_Settled_WinLoseTie_AndARerunReplacesThePayouts(string vGame, string vDraw)
    {
        // Tm: special number 12 (small, goat); 1 wins at 40, 3 'big' loses, 16 合数 'big' loses (1+2),
        // 37 七色波 'red' wins at 2.8, 4 'small' wins at 1.95. D3/P3 4 0 7: 4 直选 wins at 900, 5 百位大
        // loses, 8 百十和大 (4+0) loses, 1 和值11 wins at 60, 6 十位小 wins at 1.95.
        string vBets = vGame == "Tm" ? Bet("Tm", 1, "12") + Bet("Tm", 3) + Bet("Tm", 16) + Bet("Tm", 37) + Bet("Tm", 4)
            : Bet(vGame, 4) + Bet(vGame, 5) + Bet(vGame, 8) + Bet(vGame, 1) + Bet(vGame, 6);
        // Then a tie for bet 3: D3 百十和大 at a+b = 9; Tm 特码大 with 49 drawn. Bet 2 is deleted.
        string vTie = vGame == "Tm" ? "UPDATE TmNoWin SET TmZm = '49';" : "UPDATE " + vGame + "NoWin SET TmZmb = '5';";
        // Bet 1's memo holds an apostrophe.
        ClsDataManage vDataManage = Settle("settle-" + vGame, vGame, vDraw, vBets + "UPDATE " + vGame + "Win SET ManageDelete = 1 WHERE SysId = 2; UPDATE " + vGame + "Win SET tmnoMemo = 'Lee''s pick' WHERE SysId = 1;");
        Assert.Equal(vGame == "Tm" ? "1:2:3900 3:1:-99 4:2:180 5:2:195" : "1:2:89900 3:1:-99 4:2:5900 5:2:195", Payouts(vDataManage, vGame));
        Assert.Equal("Lee's pick", vDataManage.ExecuteData_Scalar("SELECT tmnoMemo FROM " + vGame + "WinManage WHERE tmSysNo = 1"));
        Assert.Equal("1/a01/4", vDataManage.ExecuteData_Scalar("SELECT ManageOver || '/' || ManageId || '/' || count(1) FROM " + vGame + "Win WHERE ManageDelete = 0 GROUP BY ManageOver"));
        Assert.Equal("2", vDataManage.ExecuteData_Scalar("SELECT WinState FROM " + vGame + "NoWin"));

        // The draw corrected and settled again: the first run's payouts are gone.
        vDataManage.ExecuteDataUpdate(vTie);
        ClsTmWinMoneyCompute vCompute = new ClsTmWinMoneyCompute();
        vCompute.SetMyConnection = vDataManage.SetMyConnection;
        vCompute.CoNo = "C01";
        vCompute.TmWinNo = "2026001";
        vCompute.GameType = vGame;
        vCompute.AdminId = "a02";
        Assert.True(vCompute.WinMoney_Compute());
        string vPayouts = Payouts(vDataManage, vGame);
        Assert.Equal(4, vPayouts.Split(' ').Length);
        Assert.Contains("3:0:0", vPayouts);
        Assert.Equal("a02", vDataManage.ExecuteData_Scalar("SELECT DISTINCT ManageId FROM " + vGame + "WinManage"));
        vDataManage.Unload();
    }

    [Theory]
    // Exact value (TmDataButton_): the special number; 49 drawn makes big/small a tie.
    [InlineData(1, "12", 2)]
    [InlineData(1, "25", 1)]
    // 正码 (zm): among the six regular numbers.
    [InlineData(7, "25", 2)]
    [InlineData(7, "12", 1)]
    // 全中 (lmQz): every number among the regular ones.
    [InlineData(10, "01;02;13", 2)]
    [InlineData(10, "01;02;03", 1)]
    // 三中二 (lm3z2): two of the three.
    [InlineData(12, "01;03;25", 2)]
    [InlineData(12, "01;03;04", 1)]
    // 二中特 (lm2zt): every number among the seven.
    [InlineData(13, "01;12", 2)]
    [InlineData(13, "01;03", 1)]
    // 特串 (lmtc): a regular number with the special one.
    [InlineData(14, "12;01", 2)]
    [InlineData(14, "01;02", 1)]
    // 不中 (lmbz): none of the numbers drawn.
    [InlineData(28, "03;04;05", 2)]
    [InlineData(28, "03;12", 1)]
    // 正码过关 (zmgg): every position's pick; a (01) is small and odd, so 'a-big' is not found in 'a-odd'.
    [InlineData(15, "a-small;d-big;f-green", 2)]
    [InlineData(15, "a-big;c-odd", 1)]
    // 合肖 (12sx): the special number's zodiac among the picks.
    [InlineData(17, "horse;goat", 2)]
    [InlineData(17, "horse;pig", 1)]
    // 一肖 (yxPP) and 尾数 (Wszm): any of the picked numbers drawn.
    [InlineData(21, "03.15.25.37", 2)]
    [InlineData(21, "03.15.27.39", 1)]
    [InlineData(27, "04.14.24.34.44", 2)]
    [InlineData(27, "06.16.26.36.46", 1)]
    // 六肖 (lx): the special number's zodiac among six; "sx6n" the other way round.
    [InlineData(22, "horse;goat", 2)]
    [InlineData(22, "horse;pig", 1)]
    [InlineData(23, "horse;goat", 1)]
    // 连肖 (Pxlx): every zodiac drawn; the "N" type none of them.
    [InlineData(38, "horse;ox", 2)]
    [InlineData(38, "horse;dog", 1)]
    [InlineData(44, "dog;rat", 2)]
    [InlineData(44, "horse;dog", 1)]
    // 连尾 (Pxlw): every last digit drawn.
    [InlineData(39, "1;5", 2)]
    [InlineData(39, "1;6", 1)]
    public void TmRules(int vTypeId, string vValue, int vWin)
    {
        ClsDataManage vDataManage = Settle("tm-rule", "Tm", TmDraw, Bet("Tm", vTypeId, vValue));
        Assert.Equal(vWin.ToString(), vDataManage.ExecuteData_Scalar("SELECT tmwin FROM tmWinManage"));
        vDataManage.Unload();
    }

    [Theory]
    // 49 drawn: a tie for big/small (exact), 六肖 (lx), 半波 (12sx).
    [InlineData(3, "big")]
    [InlineData(22, "horse;goat")]
    [InlineData(25, "green-he;red-big")]
    public void TmRules_49IsATie(int vTypeId, string vValue)
    {
        ClsDataManage vDataManage = Settle("tm-tie", "Tm", TmDraw.Replace("'12'", "'49'"), Bet("Tm", vTypeId, vValue));
        Assert.Equal("0:0", vDataManage.ExecuteData_Scalar("SELECT tmwin || ':' || tmwinje FROM tmWinManage"));
        vDataManage.Unload();
    }

    [Theory]
    // 和值 / 一字 / 二字 (ZH): the value within the result.
    [InlineData(D3Draw, 1, "11", 2)]
    [InlineData(D3Draw, 1, "12", 1)]
    [InlineData(D3Draw, 3, "47", 2)]
    [InlineData(D3Draw, 3, "45", 1)]
    // Exact value (OtDataButton_), a tie where the result is 'he'.
    [InlineData(D3Draw, 4, "407", 2)]
    [InlineData(D3Draw, 4, "470", 1)]
    [InlineData(D3Draw, 10, "1", 2)]
    [InlineData(D3Draw, 11, "5", 1)]
    [InlineData("TmZma = '4', TmZmb = '5', TmZmc = '7'", 8, "big", 0)]
    // 组三 (z3): a pair drawn, every digit picked.
    [InlineData("TmZma = '4', TmZmb = '7', TmZmc = '4'", 19, "47", 2)]
    [InlineData(D3Draw, 19, "047", 1)]
    // 组六 (z6): three different digits, every one picked.
    [InlineData(D3Draw, 20, "0347", 2)]
    [InlineData(D3Draw, 20, "034", 1)]
    // 复式直选 (fszh): each position's digit among its picks.
    [InlineData(D3Draw, 21, "45;01;78", 2)]
    [InlineData(D3Draw, 21, "4;1;7", 1)]
    public void D3Rules(string vDraw, int vTypeId, string vValue, int vWin)
    {
        ClsDataManage vDataManage = Settle("d3-rule", "D3", vDraw, Bet("D3", vTypeId, vValue));
        Assert.Equal(vWin.ToString(), vDataManage.ExecuteData_Scalar("SELECT tmwin FROM D3WinManage"));
        vDataManage.Unload();
    }
}
