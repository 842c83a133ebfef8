using System.Globalization;
using Xunit;

namespace ClientEdgeWeb.Tests;

/// <summary>
/// The jobs of the bond list page, on the bonds of tests/bonds.sql, as the admin (user 1) and as the client (user 2, type IND)
/// </summary>
public class BondListTests
{
    /// <summary>
    /// Passed as the first request's query string. SignInModule reads UserId and GroupId from it
    /// only while the session holds no user, so later posts keep this user.
    /// </summary>
    private const string CLIENT = "UserId=2&GroupId=2";

    /// <summary>
    /// The invariant culture keeps "/" literal in "dd/MM/yyyy". Day(-1, "dd-MM-yyyy") gives
    /// yesterday in the form the grid shows.
    /// </summary>
    private static string Day(int iDays, string strFormat) => DateTime.Today.AddDays(iDays).ToString(strFormat, CultureInfo.InvariantCulture);

    [Fact]
    public async Task PageLoad_ListsCurrentBondsWithTheAdminsAddApplyAndEdit()
    {
        Browser oAdmin = await Browser.Open();
        Assert.True(oAdmin.Lists("CUR01"));
        Assert.False(oAdmin.Lists("PAST01") || oAdmin.Lists("FUT01"));
        Assert.Contains("<input type=\"submit\" name=\"btnAdd\" value=\"Add\" id=\"btnAdd\" />", oAdmin.Html);
        Assert.Contains("<th scope=\"col\">Apply</th><th scope=\"col\">Edit</th>", oAdmin.Html);
    }

    [Fact]
    public async Task IssueButtons_ClearTheDatesAndListPastForthcomingAndCurrentBonds()
    {
        Browser oAdmin = await Browser.Open();
        await oAdmin.Click("btnPastIssue", "txtFromDate", "01/01/2020");
        Assert.True(oAdmin.Lists("PAST01") && oAdmin.Lists("PASTTODAY"));
        Assert.False(oAdmin.Lists("CUR01") || oAdmin.Lists("FUT01"));
        Assert.DoesNotContain("01/01/2020", oAdmin.Html);
        await oAdmin.Click("btnForthComingIssue");
        Assert.True(oAdmin.Lists("FUT01"));
        Assert.False(oAdmin.Lists("CUR01") || oAdmin.Lists("PAST01"));
        await oAdmin.Click("btnCurrIssue");
        Assert.True(oAdmin.Lists("CUR01"));
        Assert.False(oAdmin.Lists("FUT01") || oAdmin.Lists("PAST01"));
    }

    [Fact]
    public async Task Search_FindsByPartOfTheNameOrCodeAndByOpeningDate()
    {
        Browser oAdmin = await Browser.Open();
        // Typed in lower case with an apostrophe. ListBonds compares upper-cased names, so this
        // still finds CUR11.
        await oAdmin.Click("btnSearch", "txtBondName", "o'neil");
        Assert.True(oAdmin.Lists("CUR11"));
        Assert.False(oAdmin.Lists("CUR01"));
        // The name is set back to "" on purpose. Post starts from the page's current input values,
        // so the earlier name would otherwise narrow this search too.
        await oAdmin.Click("btnSearch", "txtBondName", "", "txtBondCode", "past");
        Assert.True(oAdmin.Lists("PAST01") && oAdmin.Lists("PASTTODAY"));
        Assert.False(oAdmin.Lists("CUR11"));
        // From and To are both five days ahead, day first. This keeps only bonds whose issue opens
        // on that day.
        await oAdmin.Click("btnSearch", "txtBondCode", "", "txtFromDate", Day(5, "dd/MM/yyyy"), "txtToDate", Day(5, "dd/MM/yyyy"));
        Assert.True(oAdmin.Lists("FUT01"));
        Assert.False(oAdmin.Lists("CUR11") || oAdmin.Lists("PAST01"));
    }

    [Fact]
    public async Task Rows_ShowTheLinkDatesStatusAndWhatMayBeDone()
    {
        Browser oAdmin = await Browser.Open();
        // "Page$2" is the GridView's paging argument. CUR11 is only found on the second page.
        await oAdmin.PostBack("grdBond", "Page$2");
        string strRow = oAdmin.Row("CUR11");
        Assert.Contains("href=\"http://www.oneil.example\"", strRow);
        // Opening yesterday and closing in three days, each shown as dd-MM-yyyy with a time to the
        // second, followed by the status text.
        Assert.Matches("<td>" + Day(-1, "dd-MM-yyyy") + @" \d\d:\d\d:\d\d</td><td>" + Day(3, "dd-MM-yyyy") + @" \d\d:\d\d:\d\d</td><td>Active</td>", strRow);
        Assert.Contains(">Apply</a>", strRow);
        // "$lnkEdit" appears only in the postback target of an enabled Edit link, so the inactive
        // row below must lack it.
        Assert.Contains("$lnkEdit", strRow);
        string strInactive = oAdmin.Row("CURINACT");
        Assert.Contains("<td>InActive</td>", strInactive);
        Assert.DoesNotContain(">Apply</a>", strInactive);
        Assert.DoesNotContain("$lnkEdit", strInactive);
    }

    [Fact]
    public async Task Paging_KeepsTheListThatWasShowing()
    {
        Browser oAdmin = await Browser.Open();
        await oAdmin.PostBack("grdBond", "Page$2");
        Assert.True(oAdmin.Lists("CUR11"));
        Assert.False(oAdmin.Lists("CUR01") || oAdmin.Lists("FUT01"));
        // After a name search, page 2 must page through the search result. Here that means FUT01
        // and CUR10, not the current-issue list.
        await oAdmin.Click("btnSearch", "txtBondName", "bond");
        Assert.False(oAdmin.Lists("FUT01"));
        await oAdmin.PostBack("grdBond", "Page$2");
        Assert.True(oAdmin.Lists("FUT01") && oAdmin.Lists("CUR10"));
        Assert.False(oAdmin.Lists("PAST01"));
    }

    // the page's URLs are relative to its folder, /Admin/IPO/
    [Theory]
    [InlineData("lnkView", "/Admin/IPO/frmBondMaster.aspx?Mode=V&BondCode=CUR01")]
    [InlineData("lnkEdit", "/Admin/IPO/frmBondMaster.aspx?Mode=E&BondCode=CUR01")]
    [InlineData("lnkApply", "/Admin/IPO/frmBondBidTransactionNew.aspx?BondCode=CUR01&BidMode=1")]
    [InlineData("btnAdd", "/Admin/IPO/frmBondMaster.aspx")]
    public async Task RowCommandsAndAdd_RedirectWithTheBondCode(string strControl, string strUrl)
    {
        Browser oAdmin = await Browser.Open();
        if (strControl == "btnAdd")
        {
            await oAdmin.Click(strControl);
        }
        else
        {
            // The row's LinkButton name, for example grdBond$ctl02$lnkView, is posted as
            // __EVENTTARGET.
            await oAdmin.PostBack(oAdmin.Target("CUR01", strControl));
        }
        // Browser turns off auto-redirect, so the 302 itself is seen. Location is resolved against
        // the request URI because it may be relative.
        Assert.Equal(302, (int)oAdmin.Response.StatusCode);
        Assert.Equal(strUrl, new Uri(oAdmin.Response.RequestMessage!.RequestUri!, oAdmin.Response.Headers.Location!).PathAndQuery);
    }

    [Fact]
    public async Task ExcelExport_SendsTheWholeListWithoutTheActionColumns()
    {
        Browser oAdmin = await Browser.Open();
        await oAdmin.ClickImage("imgExcel");
        Assert.Equal("BondList_" + DateTime.Now.ToString("ddMMMyyyy", CultureInfo.InvariantCulture) + ".xls", oAdmin.Response.Content.Headers.ContentDisposition!.FileName);
        Assert.True(oAdmin.Lists("CUR01") && oAdmin.Lists("CURINACT"));
        Assert.False(oAdmin.Lists("PAST01"));
        Assert.DoesNotContain(">Apply<", oAdmin.Html);
        Assert.DoesNotContain(">Edit<", oAdmin.Html);
        Assert.DoesNotContain(">URL<", oAdmin.Html);
    }

    [Fact]
    public async Task ClientView_HidesAddEditViewAndUrlAndInactiveBonds()
    {
        Browser oClient = await Browser.Open(CLIENT);
        // For the client, Add, Edit and URL are still rendered but hidden with display:none.
        Assert.Matches("name=\"btnAdd\"[^>]*display:none", oClient.Html);
        Assert.Contains("<th scope=\"col\" style=\"display:none;\">Edit</th>", oClient.Html);
        Assert.Contains("<th scope=\"col\" style=\"display:none;\">URL</th>", oClient.Html);
        await oClient.PostBack("grdBond", "Page$2");
        Assert.True(oClient.Lists("CUR11"));
        Assert.False(oClient.Lists("CURINACT"));
        // group 3 holds no ACL: its View links are disabled
        Browser oViewer = await Browser.Open("UserId=3&GroupId=3");
        // Group 3 holds no ACL, so no postback target is rendered for its View link.
        Assert.DoesNotContain("$lnkView", oViewer.Row("CUR01"));
        Assert.Contains("$lnkView", oClient.Row("CUR11"));
    }

    [Fact]
    public async Task ApplyRules_OpenIssueActiveBondTheClientsTypeAndTheAdminsLastDay()
    {
        Browser oClient = await Browser.Open(CLIENT);
        await oClient.PostBack("grdBond", "Page$2");
        Assert.Contains(">Apply</a>", oClient.Row("CUR11"));
        Assert.DoesNotContain(">Apply</a>", oClient.Row("CURCORP"));
        await oClient.Click("btnPastIssue");
        Assert.DoesNotContain(">Apply</a>", oClient.Row("PASTTODAY"));
        Browser oAdmin = await Browser.Open();
        await oAdmin.PostBack("grdBond", "Page$2");
        Assert.Contains(">Apply</a>", oAdmin.Row("CURCORP"));
        await oAdmin.Click("btnPastIssue");
        Assert.Contains(">Apply</a>", oAdmin.Row("PASTTODAY"));
        Assert.DoesNotContain(">Apply</a>", oAdmin.Row("PAST01"));
        await oAdmin.Click("btnForthComingIssue");
        Assert.DoesNotContain(">Apply</a>", oAdmin.Row("FUT01"));
    }

    [Fact]
    public async Task DateChecks_RefuseFromAfterToAndADateThatIsNotOne()
    {
        Browser oAdmin = await Browser.Open();
        await oAdmin.Click("btnSearch", "txtFromDate", Day(1, "dd/MM/yyyy"), "txtToDate", Day(0, "dd/MM/yyyy"));
        Assert.Contains("<li>From date cannot be greater than To date", oAdmin.Html);
        // 31/02 is no date. The check must fail without showing the From-after-To message, and
        // nothing is listed.
        await oAdmin.Click("btnSearch", "txtFromDate", "31/02/2026", "txtToDate", "");
        Assert.DoesNotContain("From date cannot be greater", oAdmin.Html);
        Assert.False(oAdmin.Lists("CUR01"));
    }
}
