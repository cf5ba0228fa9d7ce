/*
 * Drives the betting code against a fresh test database for each test, built by TestSupport with
 * optional setup SQL. Bets are written inside TransactionBegin and TransactionCommit. Each test
 * then clears the transaction and reads the rows back with Rows or single scalar queries. The
 * checks cover: adding raw bet rows per game, deleting with a credit refund, the limit labels a
 * page shows, splitting a wager string into SQL conditions, refusing bets over limits, and placing
 * bets from page boxes and lists.
 */
using System.Collections;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Xunit;

/// <summary>Bet rows, checks, placing, deleting and the limits shown.</summary>
public class BetTests
{
    /// <summary>
    /// Flattens a whole table into one string: fields joined by commas, rows joined by "|", and a
    /// NULL ChipSupplement shown as "-". This makes a single Assert.Equal compare every row.
    /// </summary>
    private static string Rows(ClsDataManage vDataManage, string vTable)
    {
        return vDataManage.ExecuteData_Scalar("SELECT group_concat(ChipType || ',' || tmDateNo || ',' || TmTypeId || ',' || TmNoValue || ',' || tmnoMemo || ',' || tmje || ',' || TmTypePl || ',' || UserId || ',' || coalesce(ChipSupplement, '-'), '|') FROM " + vTable);
    }

    /// <summary>
    /// Builds an input box whose ID is "Txt" plus the bet-type caption; the checks and placing
    /// tests below find the boxes by these IDs.
    /// </summary>
    private static HtmlInputText Txt(string vCaption, string vValue)
    {
        return new HtmlInputText { ID = "Txt" + vCaption, Value = vValue };
    }

    [Fact]
    public void BetRows_AddedToEachGame()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("chipadd");
        // The second argument is the time zone used to stamp each bet; the -5 instance below tests
        // it.
        SystemItemClsChipManage vChip = new SystemItemClsChipManage("", "+8");
        vDataManage.TransactionBegin();
        var vConnection = vDataManage.SetMyConnection;
        var vTrans = vDataManage.Transaction;
        Assert.True(vChip.ChipTm_Add(vConnection, vTrans, "0", "01", "2026001", "1", "特码25", "25", "特码25", "40", "0", "C01", "m01", "127.0.0.1", "4", "0", "0", "0", "0", "100", "7", "v1", "P1", "N1"));
        Assert.True(vChip.ChipD3_Add(vConnection, vTrans, "0", "01", "2026001", "1", "和值11", "11", "和值11", "60", "0", "C01", "m01", "127.0.0.1", "4", "0", "0", "0", "0", "50", "8", "v2"));
        Assert.True(vChip.ChipP3_Add(vConnection, vTrans, "0", "02", "2026001", "2", "一字4", "4", "一字4", "3.5", "0", "C01", "m01", "127.0.0.1", "4", "0", "0", "0", "0", "20", "9", "v3"));
        Assert.True(vChip.ChipOt_Add(vConnection, vTrans, "TM", "0", "02", "2026001", "3", "特码大", "big", "特码大", "1.95", "0", "C01", "m01", "127.0.0.1", "4", "0", "0", "0", "0", "30", "10", "v4", "1"));
        Assert.True(vChip.ChipOt_Add(vConnection, vTrans, "P3", "0", "01", "2026001", "1", "和值11", "11", "和值11", "60", "0", "C01", "m01", "127.0.0.1", "4", "0", "0", "0", "0", "40", "11", "v5", "1"));
        // A bet without a value is not written.
        Assert.False(vChip.ChipD3_Add(vConnection, vTrans, "0", "01", "2026001", "1", "和值11", "", "和值11", "60", "0", "C01", "m01", "127.0.0.1", "4", "0", "0", "0", "0", "50", "8", "v2"));
        vDataManage.TransactionCommit();
        // The committed transaction is cleared before the read-back queries run.
        vDataManage.Transaction = null;

        // The ChipOt TM bet lands in tmWin with its supplement flag 1. The plain ChipTm bet shows
        // "-" because it gets no supplement.
        Assert.Equal("0,2026001,1,25,特码25,100,40,m01,-|0,2026001,3,big,特码大,30,1.95,m01,1", Rows(vDataManage, "tmWin"));
        // The last two ChipTm arguments end up as ChipNo N1 and PrintNo P1.
        Assert.Equal("N1/P1/1", vDataManage.ExecuteData_Scalar("SELECT ChipNo || '/' || PrintNo || '/' || RateMoney FROM tmWin WHERE TmTypeId = 1"));
        Assert.Equal("1,2026001,1,11,和值11,50,60,m01,-", Rows(vDataManage, "D3Win"));
        // ChipType reads 0 in tmWin, 1 in D3Win and 2 in P3Win for every row. The ChipOt bet sent
        // to P3 lands in P3Win with no supplement stored.
        Assert.Equal("2,2026001,2,4,一字4,20,3.5,m01,-|2,2026001,1,11,和值11,40,60,m01,-", Rows(vDataManage, "P3Win"));

        // Each instance stamps its bets in its own time zone.
        Assert.True(new SystemItemClsChipManage("", "-5").ChipD3_Add(vConnection, null, "0", "01", "2026001", "1", "和值11", "11", "和值11", "60", "0", "C01", "m01", "127.0.0.1", "4", "0", "0", "0", "0", "50", "12", "v6"));
        // RandomNo 12 was passed only to the -5 bet, so it picks out that row.
        System.DateTime vStamp = System.DateTime.Parse(vDataManage.ExecuteData_Scalar("SELECT userDate FROM D3Win WHERE RandomNo = '12'"));
        // The stamp must fall between now in zone -5 and 60 seconds earlier; a stamp in +8 time
        // would miss the range by hours.
        Assert.InRange((ClsGetNow.GetNowTimeZone("-5") - vStamp).TotalSeconds, 0, 60);
        vDataManage.Unload();
    }

    [Fact]
    public void Delete_MarksTheBet_AndGivesTheStakeBack()
    {
        // Seeds one D3 bet of 300 with SysId 5 for member m01, plus 500 of credit already used.
        ClsDataManage vDataManage = TestSupport.NewDataManage("chipdelete",
            "INSERT INTO D3Win (SysId, cono, UserId, tmDateNo, TmTypeId, tmje) VALUES (5, 'C01', 'm01', 2026001, 1, 300);" +
            "UPDATE SystemUsers SET xyndyy = 500;");
        Assert.Equal("300", vDataManage.ExecuteData_Scalar("SELECT tmje FROM v_d3class_user WHERE TmClassId = '01'"));
        Assert.True(vDataManage.chip_delete("C01", "a01", "1", "5"));
        Assert.Equal("a01/1", vDataManage.ExecuteData_Scalar("SELECT ManageId || '/' || ManageDelete FROM D3Win"));
        // The refund is 500 minus the 300 stake, giving 200.
        Assert.Equal("200", vDataManage.ExecuteData_Scalar("SELECT xyndyy FROM SystemUsers"));
        Assert.Equal("0", vDataManage.ExecuteData_Scalar("SELECT tmje FROM v_d3class_user WHERE TmClassId = '01'"));
        // Deleted twice: the stake is given back once.
        Assert.False(vDataManage.chip_delete("C01", "a01", "1", "5"));
        Assert.Equal("200", vDataManage.ExecuteData_Scalar("SELECT xyndyy FROM SystemUsers"));
        // With the third argument "0", the already deleted bet is refused as well, and the credit
        // stays at 200.
        Assert.False(vDataManage.chip_delete("C01", "a01", "0", "5"));
        vDataManage.Unload();
    }

    [Fact]
    public void Limits_ShownPerClass_LessWhatIsStaked()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("xnshow",
            "INSERT INTO D3Win (cono, UserId, tmDateNo, TmTypeId, tmje) VALUES ('C01', 'm01', 2026001, 1, 300), ('C01', 'm01', 2025999, 1, 700);");
        Label[] vLabels = { new Label { ID = "LabDd01" }, new Label { ID = "LabDz01" }, new Label { ID = "LabDc01" }, new Label { ID = "LabDx01" },
            new Label { ID = "LabDd02" }, new Label { ID = "LabDz02" }, new Label { ID = "LabDc02" }, new Label { ID = "LabDx02" } };
        Assert.True(vDataManage.tmXnshow(new TestPage(vLabels), "D3", "C01", "m01", "TmClassId in ('01', '02')"));
        // Class 01 shows min 10, per-type 5000 and 5000, and a class limit of 19700, which is
        // 20000 less the 300 staked. Class 02 has no stake and shows the full 20000.
        Assert.Equal("10/5000/5000/19700", vLabels[0].Text + "/" + vLabels[1].Text + "/" + vLabels[2].Text + "/" + vLabels[3].Text);
        Assert.Equal("20000", vLabels[7].Text);

        Label vDx = new Label { ID = "LabDx99" }, vXn = new Label { ID = "LabXn" }, vClass = new Label { ID = "LabClass" };
        Assert.True(vDataManage.tmXnshowOnly(new TestPage(new Label { ID = "LabDd99" }, new Label { ID = "LabDz99" }, vDx, vXn, vClass), "P3", "C01", "m01", "TmClassId = '02'", "99", "LabXn", "LabClass"));
        // tmXnshowOnly also fills the named limit and class-name labels for class 02.
        Assert.Equal("20000/20000/一字", vDx.Text + "/" + vXn.Text + "/" + vClass.Text);
        vDataManage.Unload();
    }

    [Fact]
    public void Wagers_SplitIntoChecksAndRows()
    {
        ClsDataManage vDataManage = new ClsDataManage("+8");
        string vCheck, vCheckCls, vBut;
        long vSum;
        ArrayList[] vChipArr;
        // The format is class@caption$amount;… ending in #. So 100+50+20 gives 170, and class 01's
        // check compares its total of 150 with the remaining class limit.
        vDataManage.WagerSplit("01@c01a$100;c01b$50;#02@c02a$20;#", "TmTypeStop", out vCheck, out vCheckCls, out vBut, out vSum, out vChipArr);
        Assert.Equal(170, vSum);
        Assert.Equal(new object[] { "c01a", "c01b", "c02a" }, vChipArr[0].ToArray());
        Assert.Equal(new object[] { "100", "50", "20" }, vChipArr[1].ToArray());
        Assert.Equal("(tmClassId ='01' and (TmTypeDx-tmje) <150) or (tmClassId ='02' and (TmTypeDx-tmje) <20) ", vCheckCls);
        Assert.Equal("(tmClassId ='01' and (TmTypeCaption = 'c01a' or TmTypeCaption = 'c01b' )) or (tmClassId ='02' and (TmTypeCaption = 'c02a' )) ", vBut);
        Assert.StartsWith("(tmClassId ='01' and ((TmTypeCaption = 'c01a' and ((TmTypeDz - Tmje) < 100 or TmTypeDd > 100 or TmTypeStop <> 0))", vCheck);

        // The multi-number format is class@type@numbers$amount!… ending in #, giving two 10 and 20
        // bets, 30 in all.
        vDataManage.WagerLmSplit("08@10@01;02;03$10!04;05;06$20!#", "TmTypeStop", out vCheck, out vCheckCls, out vBut, out vSum, out vChipArr);
        Assert.Equal(30, vSum);
        Assert.Equal(new object[] { "01;02;03", "04;05;06" }, vChipArr[0].ToArray());
        Assert.Equal("(tmClassId ='08' and (TmTypeId = '10' )) ", vBut);
        Assert.Equal("(tmClassId ='08' and (TmTypeDx-tmje) <30) ", vCheckCls);
    }

    [Fact]
    public void Checks_RefuseOverLimitOverCreditClosedAndUnderMinimum()
    {
        // Closing c02a sets up the "单号已封" refusal below.
        ClsDataManage vDataManage = TestSupport.NewDataManage("checks", "UPDATE D3Type SET TmTypeStop = 1 WHERE TmTypeCaption = 'c02a';");
        string vCheck, vCheckCls, vBut;
        long vSum;
        ArrayList[] vChipArr;
        // 25000 exceeds class 01's 20000 limit, so it is refused and the page shows that limit.
        // The 2000 in the next split passes.
        vDataManage.WagerSplit("01@c01a$25000;#", "TmTypeStop", out vCheck, out vCheckCls, out vBut, out vSum, out vChipArr);
        TestPage vPage = new TestPage();
        Assert.False(vDataManage.DataClassCheck(vPage, "D3", "C01", "m01", vCheckCls));
        Assert.Contains("和值  当前可用额度为:20000", vPage.Output.ToString());
        vDataManage.WagerSplit("01@c01a$2000;#", "TmTypeStop", out vCheck, out vCheckCls, out vBut, out vSum, out vChipArr);
        Assert.True(vDataManage.DataClassCheck(new TestPage(), "D3", "C01", "m01", vCheckCls));

        vPage = new TestPage();
        // With 10000 of credit, 10001 is refused and exactly 10000 is accepted, so the bound is
        // inclusive.
        Assert.False(vDataManage.DataSumCheck(vPage, "C01", "m01", 10001));
        Assert.Contains("当前可用额度为:10000", vPage.Output.ToString());
        Assert.True(vDataManage.DataSumCheck(new TestPage(), "C01", "m01", 10000));

        vPage = new TestPage(Txt("c01a", "100"), Txt("c02a", "100"));
        Assert.False(vDataManage.DataCheck(vPage, "D3", "C01", "m01", "TmTypeStop", "TmTypeCaption in ('c01a', 'c02a')"));
        Assert.Contains("单号已封", vPage.Output.ToString());
        vPage = new TestPage(Txt("c01a", "5"));
        // A stake of 5 is under the minimum of 10. A stake of exactly 10 is accepted at 810.
        Assert.False(vDataManage.DataCheck(vPage, "D3", "C01", "m01", "TmTypeStop", "TmTypeCaption = 'c01a'"));
        Assert.Contains("当前最低限额为:10", vPage.Output.ToString());
        // A type over its limit that the page has no box for.
        Assert.False(vDataManage.DataCheck(new TestPage(), "D3", "C01", "m01", "TmTypeStop", "TmTypeCaption = 'c01a'"));
        Assert.True(vDataManage.DataCheck(new TestPage(Txt("c01a", "10")), "D3", "C01", "m01", "TmTypeStop", "TmTypeCaption = 'c01a'"));
        vDataManage.Unload();
    }

    [Fact]
    public void Place_FromBoxesAndLists_ChargesTheCredit()
    {
        ClsDataManage vDataManage = TestSupport.NewDataManage("place");
        const string vLevelPl = "TmTypePl, TmTypePla";
        HtmlInputText vBox = Txt("t01a", "100");
        TestPage vPage = new TestPage(vBox, Txt("t01b", ""));
        // The session holds the member's credit, 10000 with nothing used, and placing updates it.
        vPage.Session["UserTmXynd"] = "10000";
        vPage.Session["UserTmXyndyy"] = "0";
        vDataManage.TransactionBegin();
        Assert.True(vDataManage.DataButton(vPage, "TM", "", "+8", "C01", "m01", "tmClassId = '01'", "2026001", "127.0.0.1", "4", vLevelPl, "0", "0", "0", "0", 1, "d1", null, vDataManage.Transaction));
        // The box is emptied after placing, and the empty t01b box writes no row.
        Assert.Equal("", vBox.Value);

        ArrayList[] vChipArr = { new ArrayList { "c01a", "c02a" }, new ArrayList { "50", "20" } };
        Assert.True(vDataManage.DataButtonCelar(vPage, "D3", "", "+8", "C01", "m01", "tmClassId in ('01', '02')", "2026001", "127.0.0.1", "4", vLevelPl, "0", "0", "0", "0", 1, "d1", vChipArr, vDataManage.Transaction));
        vChipArr = new[] { new ArrayList { "t02a" }, new ArrayList { "30" } };
        Assert.True(vDataManage.DataButtonManageChip(vPage, "TM", "", "+8", "C01", "a01", "tmClassId = '02'", "2026001", "127.0.0.1", "4", vLevelPl, "0", "0", "0", "0", 1, "d1", vChipArr, vDataManage.Transaction));
        vChipArr = new[] { new ArrayList { "01;02;03", "04;05;06" }, new ArrayList { "10", "10" } };
        Assert.True(vDataManage.DataButtonLmCelar(vPage, "TM", "", "+8", "C01", "m01", "tmClassId = '08'", "2026001", "127.0.0.1", "4", vLevelPl, "0", "0", "0", "0", 1, "d1", vChipArr, vDataManage.Transaction));
        vChipArr = new[] { new ArrayList { "1;2;3" }, new ArrayList { "6" } };
        Assert.True(vDataManage.DataButtonFszhCelar(vPage, "P3", "", "+8", "C01", "m01", "tmClassId = '63'", "2026001", "127.0.0.1", "4", vLevelPl, "0", "0", "0", "0", 1, "d1", vChipArr, 3, vDataManage.Transaction));
        vDataManage.TransactionCommit();
        vDataManage.Transaction = null;

        // The a01 manager bet carries supplement 1, and each three-number group is priced at 600
        // for its 10 stake.
        Assert.Equal("0,2026001,1,25,特码25,100,40,m01,0|0,2026001,3,big,特码大,30,1.95,a01,1|0,2026001,10,01;02;03,三全中(01;02;03),10,600,m01,0|0,2026001,10,04;05;06,三全中(04;05;06),10,600,m01,0", Rows(vDataManage, "tmWin"));
        Assert.Equal("1,2026001,1,11,和值11,50,60,m01,-|1,2026001,2,4,一字4,20,3.5,m01,-", Rows(vDataManage, "D3Win"));
        Assert.Equal("2,2026001,21,1;2;3,复式直选(1;2;3),6,300,m01,-", Rows(vDataManage, "P3Win"));
        // The manager's supplement is not charged to the member.
        Assert.Equal("196", vDataManage.ExecuteData_Scalar("SELECT xyndyy FROM SystemUsers"));
        Assert.Equal("9804/196", vPage.Session["UserTmXynd"] + "/" + vPage.Session["UserTmXyndyy"]);
        vDataManage.Unload();
    }
}
