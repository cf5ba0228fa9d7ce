/*
 * Tests ClsDataManage's odds work: the PlSetup_Update methods, which write the odds of one bet
 * type into TmType, D3Type or P3Type and stop or reopen it; the PlSetup_*_Show helpers, which fill
 * one cell or link; and the tmplshow family, which fills page controls from the odds tables. The
 * Odds helper reads one row as the four odds joined by '/' and then the two stop flags, so
 * "2/1.9/1.8/1.5/00" means odds a, b, c and g, with both flags 0.
 */
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Xunit;

/// <summary>Odds setup, odds and limit cells, odds shown.</summary>
public class OddsTests
{
    private static string Odds(ClsDataManage vDataManage, string vTable, string vCaption)
    {
        // Here || joins the text. The caption goes straight into the SQL, so callers pass an
        // apostrophe doubled, as "o''k".
        return vDataManage.ExecuteData_Scalar("SELECT TmTypePl || '/' || TmTypePl_b || '/' || TmTypePl_c || '/' || TmTypePl_g || '/' || TmTypeStop || TmTypeStop_G FROM " + vTable + " WHERE TmTypeCaption = '" + vCaption + "'");
    }

    [Fact]
    public void Setup_SetsOddsOfEveryLevel_StopsAndReopens()
    {
        // Renames t02b to o'k so a later call can show that an apostrophe in a caption still
        // matches.
        ClsDataManage vDataManage = TestSupport.NewDataManage("plsetup", "UPDATE TmType SET TmTypeCaption = 'o''k' WHERE TmTypeCaption = 't02b';");
        string vStop;
        // Level a at 2, the others set apart from it.
        Assert.True(vDataManage.Ot_PlSetup_Update("C01", "0", "TM", "02", "t02a", "LA", "2", "0", "-0.1", "-0.2", "0", "0", "0", "-0.5", out vStop));
        Assert.Equal("2/1.9/1.8/1.5/00", Odds(vDataManage, "TmType", "t02a"));
        // Other rows keep their seeded 1.95.
        Assert.Equal("1.95/1.95/1.95/1.95/00", Odds(vDataManage, "TmType", "o''k"));
        // A caption that holds an apostrophe.
        Assert.True(vDataManage.Ot_PlSetup_Update("C01", "0", "TM", "02", "o'k", "LB", "1.8", "0", "-0.1", "0", "0", "0", "0", "0", out vStop));
        Assert.Equal("1.9/1.8/1.9/1.9/00", Odds(vDataManage, "TmType", "o''k"));
        // Level c at 1.7, the others kept apart from it as given.
        Assert.True(vDataManage.D3_PlSetup_Update("C01", "0", "11", "c11a", "LC", "1.7", "0", "-0.1", "-0.2", "0", "0", "0", "-0.5", out vStop));
        Assert.Equal("1.9/1.8/1.7/1.4/00", Odds(vDataManage, "D3Type", "c11a"));
        // One level alone.
        Assert.True(vDataManage.P3_PlSetup_Update("C01", "0", "11", "c11a", "LB", "1.5", "1", "", "", "", "", "", "", out vStop));
        Assert.Equal("1.95/1.5/1.95/1.95/00", Odds(vDataManage, "P3Type", "c11a"));

        // A value beginning with A sets both stop flags, reports "1" and leaves the odds
        // unchanged. Ot_PlSetup_Update with "P3" writes to P3Type.
        Assert.True(vDataManage.Ot_PlSetup_Update("C01", "0", "P3", "11", "c11a", "LA", "A1.5", "0", "", "", "", "", "", "", out vStop));
        Assert.Equal("1", vStop);
        Assert.Equal("1.95/1.5/1.95/1.95/11", Odds(vDataManage, "P3Type", "c11a"));
        // A value beginning with B clears both flags and reports "0".
        Assert.True(vDataManage.P3_PlSetup_Update("C01", "0", "11", "c11a", "LA", "B1.5", "0", "", "", "", "", "", "", out vStop));
        Assert.Equal("0", vStop);
        Assert.Equal("1.95/1.5/1.95/1.95/00", Odds(vDataManage, "P3Type", "c11a"));

        // An unknown game code gives false.
        Assert.False(vDataManage.Ot_PlSetup_Update("C01", "0", "XX", "11", "c11a", "LA", "2", "1", "", "", "", "", "", "", out vStop));
        vDataManage.Unload();
    }

    [Fact]
    public void Cells_ShowOddsAndLimits_ByLevel()
    {
        // Built with the time zone only; the helpers below only build markup and read no table.
        ClsDataManage vDataManage = new ClsDataManage("+8");
        HtmlTableCell vCell = new HtmlTableCell();
        // With "0" first and "1" fourth, the cell shows the odds in a Show_PlStop span and a
        // button that adds the step negated, -0.5.
        vDataManage.PlSetup_Edit_Show("0", vCell, "t01a", "1", "40", "0.5");
        Assert.Contains("<span id=\"Labt01a\" class=\"Show_PlStop\">40</span>", vCell.InnerHtml);
        Assert.Contains("addition('t01a',-0.5)", vCell.InnerHtml);
        // The call replaces the cell's content, which now holds only the odds in a show_Pl table.
        vDataManage.PlSetup_Edit_Show("2", vCell, "t01a", "0", "40", "0.5");
        Assert.Equal(" <table border=0  cellspacing=0 cellpadding=0> <tr> <td class=\"show_Pl\">40</td></tr></table>", vCell.InnerHtml);

        HyperLink vLink = new HyperLink();
        // The text is "11/500", and the link carries the type id "1", the ltype "2" and the game.
        vDataManage.PlSetup_Money_Show("0", "D3", vLink, "c01a", "500", "11", "1", "2", "0", "1");
        Assert.Equal("11/500", vLink.Text);
        Assert.Equal("../MWebLh/ztoday_chip.aspx?TmTypeId=1&ltype=2&ctype=D3", vLink.NavigateUrl);
        // These arguments give only the 500 and an empty link.
        vDataManage.PlSetup_Money_Show("1", "D3", vLink, "c01a", "500", "11", "1", "2", "2", "1");
        Assert.Equal("500", vLink.Text);
        Assert.Equal("", vLink.NavigateUrl);
    }

    [Fact]
    public void Shown_PerBetType_ClosedOnesSealed()
    {
        // Stops t01b in TmType and c02a in P3Type, so each game has one closed type.
        ClsDataManage vDataManage = TestSupport.NewDataManage("plshow", "UPDATE TmType SET TmTypeStop = 1 WHERE TmTypeCaption = 't01b'; UPDATE P3Type SET TmTypeStop = 1 WHERE TmTypeCaption = 'c02a';");
        HyperLink vOpen = new HyperLink { ID = "Labelt01a" }, vClosed = new HyperLink { ID = "Labelt01b" };
        // The controls are found by "Label" plus the caption. The open one gets its odds and an
        // order link; the closed one gets the sealed mark.
        vDataManage.tmplshow(new TestPage(vOpen, vClosed), "TM", "C01", "TmTypePl, TmTypeStop", "tmClassId = '01'");
        Assert.Equal("40", vOpen.Text);
        Assert.Equal("FT_order.aspx?GameType=TM&TmClassId=01&TmTypeId=1", vOpen.NavigateUrl);
        Assert.Equal("封", vClosed.Text);

        HtmlTable vTable = new HtmlTable { ID = "TabChip" };
        Label vPl = new Label { ID = "LabPl" }, vName = new Label { ID = "LabName" };
        string vCaption;
        // Only the c01a row is used. The column alias feeds level b's 60 into the odds label, the
        // caption comes back with a trailing ".", and the table gets one row.
        vDataManage.tmplshowChip(new TestPage(vTable, vPl, vName), "D3", "C01", "TmTypePl_b as TmTypePl, TmTypeStop", "tmClassId = '01'", "TmTypeCaption = 'c01a'", "TabChip", "LabPl", "LabName", "10", out vCaption);
        Assert.Equal("60", vPl.Text);
        Assert.Equal("和值11", vName.Text);
        Assert.Equal("c01a.", vCaption);
        Assert.Single(vTable.Rows);

        vTable = new HtmlTable { ID = "TabChip" };
        // The list builds one row per type over both classes. The closed type's input, named "Txt"
        // plus its caption, is disabled and its cell marked sealed.
        vDataManage.tmplshowChipList(new TestPage(vTable, vPl, vName), "P3", "C01", "TmTypePl, TmTypeStop", "tmClassId in ('01', '02')", "1 = 1", "TabChip", "", "", "10", out vCaption);
        Assert.Equal("c01a.", vCaption);
        Assert.Equal(2, vTable.Rows.Count);
        Assert.Contains("01: [和值11] @ <em><span id='Labc01a'>60</span></em>", vTable.Rows[0].Cells[0].InnerHtml);
        HtmlInputText vSealed = (HtmlInputText)vTable.Rows[1].Cells[1].Controls[0];
        Assert.Equal("Txtc02a", vSealed.ID);
        Assert.True(vSealed.Disabled);
        Assert.Contains("封", vTable.Rows[1].Cells[0].InnerHtml);
        vDataManage.Unload();
    }
}
