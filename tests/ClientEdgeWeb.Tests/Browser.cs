using System.Net;
using System.Text.RegularExpressions;

namespace ClientEdgeWeb.Tests;

/// <summary>
/// One browser session on the bond list page: it posts the page's fields back with the control that was clicked
/// </summary>
public sealed class Browser
{
    /// <summary>
    /// CLIENTEDGE_URL points the tests at another server.
    /// </summary>
    private static readonly string strBaseUrl = Environment.GetEnvironmentVariable("CLIENTEDGE_URL") ?? "http://127.0.0.1:8080";
    private const string PAGE = "/Admin/IPO/frmBondList.aspx";
    /// <summary>
    /// Redirects are not followed, so tests can read the 302 and its Location. The handler keeps
    /// cookies, so every request after the first stays in one session.
    /// </summary>
    private readonly HttpClient oClient = new(new HttpClientHandler { AllowAutoRedirect = false });

    public HttpResponseMessage Response { get; private set; } = null!;
    public string Html { get; private set; } = "";

    /// <summary>Opens the page in a new session, signed in by the stand-in as the admin ("") or as "UserId=2&amp;GroupId=2"</summary>
    public static async Task<Browser> Open(string strSignIn = "")
    {
        Browser oBrowser = new();
        // Sign-in values go only in the first request's query string.
        await oBrowser.Read(oBrowser.oClient.GetAsync(strBaseUrl + PAGE + "?" + strSignIn));
        return oBrowser;
    }

    /// <summary>Clicks a button; fields are the text boxes' new values</summary>
    public Task Click(string strButton, params string[] arrFields) => Post(arrFields.Append(strButton).Append("x").ToArray());

    /// <summary>Clicks a link that posts back, such as a row's LinkButton or a page number</summary>
    public Task PostBack(string strTarget, string strArgument = "") => Post(["__EVENTTARGET", strTarget, "__EVENTARGUMENT", strArgument]);

    /// <summary>
    /// An image button posts the point clicked, as name.x and name.y.
    /// </summary>
    public Task ClickImage(string strImage) => Post([strImage + ".x", "1", strImage + ".y", "1"]);

    /// <summary>The name of a control in the row of a bond, such as grdBond$ctl02$lnkApply</summary>
    public string Target(string strBondCode, string strControl) =>
        Regex.Match(Row(strBondCode), @"grdBond\$\w+\$" + strControl).Value;

    /// <summary>The grid row that shows a bond</summary>
    public string Row(string strBondCode) =>
        Html.Split("<tr").Single(strRow => strRow.Contains(">" + strBondCode + "</a>"));

    /// <summary>
    /// Bond codes are shown as links, so "&gt;CODE&lt;/a&gt;" marks a listed bond.
    /// "&gt;CUR1&lt;/a&gt;" never matches CUR11.
    /// </summary>
    public bool Lists(string strBondCode) => Html.Contains(">" + strBondCode + "</a>");

    private async Task Post(string[] arrFields)
    {
        Dictionary<string, string> dictForm = [];
        foreach (Match oInput in Regex.Matches(Html, "<input[^>]*>"))
        {
            string strName = Attribute(oInput.Value, "name");
            // Buttons are left out so that only the clicked one posts, as in a browser.
            if (!Regex.IsMatch(oInput.Value, "type=\"(submit|image)\""))
            {
                // Decoded so that values, view state among them, go back as they were before HTML
                // encoding.
                dictForm[strName] = WebUtility.HtmlDecode(Attribute(oInput.Value, "value"));
            }
        }
        // arrFields alternates name and value, and an odd count throws. These pairs override the
        // page's own values.
        for (int i = 0; i < arrFields.Length; i += 2)
        {
            dictForm[arrFields[i]] = arrFields[i + 1];
        }
        await Read(oClient.PostAsync(strBaseUrl + PAGE, new FormUrlEncodedContent(dictForm)));
    }

    private async Task Read(Task<HttpResponseMessage> oRequest)
    {
        Response = await oRequest;
        Html = await Response.Content.ReadAsStringAsync();
    }

    /// <summary>
    /// The leading space keeps a name from matching the end of another attribute's name. A missing
    /// attribute gives "".
    /// </summary>
    private static string Attribute(string strTag, string strName) =>
        Regex.Match(strTag, " " + strName + "=\"([^\"]*)\"").Groups[1].Value;
}
