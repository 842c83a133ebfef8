/*
 * Shows a paged grid of bonds for the signed-in user and exports it to Excel. The list comes from
 * one of four queries: current, past or forthcoming bonds, or a search by name, code and date
 * range. The chosen query is kept in ViewState under "Mode" ("C", "P", "F" or "A"), so that paging
 * and export can run the same query again. Each row is reformatted as it is bound. Its Apply link
 * is switched on only when the bond is open, active and allowed for the user's client type. Row
 * commands redirect to the bond master page or the bid page, passing the row's bond code from the
 * grid's data keys.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FT;
using FT.GenericBL;
using FT.IPOBL;
using FT.UserBL;
using System.IO;
using System.Web.UI.WebControls.Adapters;


public partial class Admin_IPO_frmBondList : FT.BasePage
{
    #region Variables
    /// <summary>
    /// Grid column index of the Edit link, used both for the column's visibility and to find
    /// lnkEdit in each row's cells.
    /// </summary>
    public int iViewIdx = 2;
    public int iEditIdx = 1;
    /// <summary>
    /// Never assigned in this class, so it keeps its default of 0 and the Apply link is looked for
    /// in the grid's first column.
    /// </summary>
    public int iApplyIdx;
    public int iIPOId = -1;
    public string strApplyCol = "Apply";
    public string strEditCol = "Edit";
    public string strViewCol = "View";
    public string strIPONameCol = "IPO Name";
    static int intHours;
    static int intMinutes;
    /// <summary>
    /// Set again for every data row from ACL check 286 and read straight away to enable or disable
    /// that row's View link.
    /// </summary>
    private bool bIsAllowedView;
    public string strType = string.Empty;
    #endregion
    #region Properties

    /// <summary>
    /// Typed access to the request's profile, cast from the untyped Context.Profile.
    /// </summary>
    protected DefaultProfile Profile
    {
        get { return (DefaultProfile)Context.Profile; }
    }

    /// <summary>
    /// Typed access to the running application object, cast from Context.ApplicationInstance.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    #endregion
    #region Events

    /// <summary>
    /// This event fires when the page is loaded
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // The grid is bound only on the first request; postbacks rebuild it from view state
            // unless an event handler binds it again.
            if (!Page.IsPostBack)
            {
                imgExcel.ImageUrl = IMAGESFolder + "excel.gif";
                txtBondName.Focus();
                //Setting Default Mode As "Current IPO"
                ViewState.Add("Mode", "C");

                // The first load always shows current bonds, matching the "C" mode just stored,
                // which later paging and export read back.
                GetPastPrFutureBond("C");

                // Non-admin users get the Add button hidden through an inline style; admins have
                // its visibility decided by the ACL check instead.
                if (!GenericConfigManager.IsAdminUser)
                    btnAdd.Attributes.Add("Style", "display:none");
                else
                    SetACLRestrictions();
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "Page_Load", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// This method is to get the allowed products
    /// </summary>
    /// <returns></returns>
    private int GetProductAllowed()
    {
        User u = new User(SessionManager.GetLoggedinUser.UserId, SessionManager.GetLoggedinUser.GroupId);
        return u.ProductsAllowed;
    }

    /// <summary>
    /// This method will display/hide buttons/gridview columns
    /// </summary>
    private void SetACLRestrictions()
    {
        
        bool IsApplyAllowed;
        bool IsEditAllowed;
        bool IsAddAllowed;
        // Each ACL check takes a fixed numeric right; the result is applied directly to a
        // control's visibility.
        IsAddAllowed = ACLManager.IsACLAllowed(287);
        if (IsAddAllowed == true)
        {
            btnAdd.Visible = true;
        }
        else
        {
            btnAdd.Visible = false;
        }
        IsApplyAllowed = ACLManager.IsACLAllowed(285);//btnApply
        IsEditAllowed = ACLManager.IsACLAllowed(288);//btnEdit
        // The Apply and Edit columns are hidden for the whole grid, while grdBond_RowDataBound
        // also hides or disables individual cells per row.
        grdBond.Columns[iApplyIdx].Visible = IsApplyAllowed;
        grdBond.Columns[iEditIdx].Visible = IsEditAllowed;
    }
    
    /// <summary>
    /// Click event of "Current IPO" button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCurrIssue_Click(object sender, EventArgs e)
    {
        try
        {
            // The date filters are cleared so that a later export or page change in this mode does
            // not carry over old search dates.
            txtFromDate.Text = "";
            txtToDate.Text = "";

            ViewState["Mode"] = "C";
            // Paging is reset so that a new result set starts from its first page and not from a
            // page index left by the previous mode.
            grdBond.PageIndex = 0;
            GetPastPrFutureBond("C");
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "btnCurrIssue_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// This method is used to get the bond-details by mode
    /// </summary>
    /// <param name="strMode"></param>
    public void GetPastPrFutureBond(string strMode)
    {

        try
        {
            GenericResponse oGenericResponse = new GenericResponse();
            // The type flag passed to the query is 0 for admin users and 1 for everyone else.
            int iType = 1;
            if (GenericConfigManager.IsAdminUser)
            {
                iType = 0;
            }
           
            oGenericResponse = Bond.GetPastPrFutureBond(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strMode, iType);
        
            // When the call fails or returns no dataset, the grid is left bound to whatever it
            // showed before.
            if (oGenericResponse.ResponseDataset != null && oGenericResponse.ResponseStatus)
            {
                grdBond.DataSource = oGenericResponse.ResponseDataset.Tables[0];
                grdBond.DataBind();
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmBondList.aspx", "GetPastPrFutureBond", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// Click event of "Past IPO" button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnPastIssue_Click(object sender, EventArgs e)
    {
        try
        {
            txtFromDate.Text = "";
            txtToDate.Text = "";

            ViewState["Mode"] = "P";
            grdBond.PageIndex = 0;
            GetPastPrFutureBond("P");
        }

        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "btnPastIssue_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Click event of "Forth Coming IPO" button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnForthComingIssue_Click(object sender, EventArgs e)
    {
        try
        {
            txtFromDate.Text = "";
            txtToDate.Text = "";

            ViewState["Mode"] = "F";
            grdBond.PageIndex = 0;
            GetPastPrFutureBond("F");
        }

        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "btnForthComingIssue_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// This method is used to bind the gridview
    /// </summary>
    /// <param name="strBondName"></param>
    /// <param name="strBondCode"></param>
    /// <param name="strFromDate"></param>
    /// <param name="strToDate"></param>
    private void BindBondData(string strBondName, string strBondCode, string strFromDate, string strToDate)
    {
        try
        {
            GenericResponse oGenericResponse = null;

            // Apostrophes in the name are passed through IPOCommonMethods.ReplaceApostrophe before
            // the name and code are upper-cased and sent to the search.
            strBondName = IPOCommonMethods.ReplaceApostrophe(strBondName);

            oGenericResponse = Bond.ListBonds(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strBondName.ToUpper(), strBondCode.ToUpper(), strFromDate, strToDate);

            if (oGenericResponse.ResponseDataset != null && oGenericResponse.ResponseStatus)
            {
                // The ACL column rules are applied again before each search bind, so the Apply and
                // Edit columns follow the current rights.
                SetACLRestrictions();
                grdBond.DataSource = oGenericResponse.ResponseDataset.Tables[0];
                grdBond.DataBind();

            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "BindData", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Click event of "Search" button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // Page.IsValid includes cvDateValidator_ServerValidate, so a From date later than the
            // To date stops the search before any query runs.
            if (Page.IsValid)
            {
                GenericResponse oGenericResponse = new GenericResponse();
                string strBondCode = "";
                string strBondName = "";
                string strFromDate = "";
                string strToDate = "";

                // Mode "A" marks a search, so that paging and export rebuild the list from the
                // text boxes instead of from a fixed mode.
                ViewState["Mode"] = "A";
                grdBond.PageIndex = 0;
                // The bond code is trimmed and upper-cased, while the bond name is only
                // upper-cased, so spaces around the name are kept.
                strBondCode = txtBondCode.Value.ToUpper().Trim();
                strBondName = txtBondName.Value.ToUpper();

                strFromDate = IPOCommonMethods.ConvertToNormalDate(txtFromDate.Text);
                strToDate = IPOCommonMethods.ConvertToNormalDate(txtToDate.Text);

                // When IPO.ValidateDate rejects the converted range, the grid is emptied instead
                // of keeping the previous results.
                oGenericResponse = IPO.ValidateDate(strFromDate, strToDate);
                if (oGenericResponse.ResponseStatus)
                {
                    BindBondData(strBondName, strBondCode, strFromDate, strToDate);
                }
                else
                {
                    grdBond.DataSource = null;
                    grdBond.DataBind();
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "btnSearch_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Click event of "Add" button
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnAdd_Click(object sender, EventArgs e)
    {
     
            Response.Redirect("frmBondMaster.aspx");
    }


    /// <summary>
    /// Click event of "Excel" image
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void imgExcel_Click(object sender, ImageClickEventArgs e)
    {
        try
        {

            // Before export, the Apply, Edit, fourth and tenth columns are hidden so that the
            // spreadsheet shows only data columns.
            grdBond.Columns[iApplyIdx].Visible = false;
            grdBond.Columns[iEditIdx].Visible = false;
            grdBond.Columns[4].Visible = false;
            grdBond.Columns[10].Visible = false;

            // Paging is turned off and the list is bound again for the current mode, so all rows
            // are rendered into the file and not just the visible page.
            grdBond.AllowPaging = false;

            // Each stored mode reruns its own query; a mode other than the four known values
            // leaves the grid's current rows in place.
            if (Convert.ToString(ViewState["Mode"]) == "A")
            {
                string strFromDate = IPOCommonMethods.ConvertToNormalDate(txtFromDate.Text);
                string strToDate = IPOCommonMethods.ConvertToNormalDate(txtToDate.Text);
                BindBondData(txtBondName.Value, txtBondCode.Value, strFromDate, strToDate);
            }
            else if (Convert.ToString(ViewState["Mode"]) == "C")
            {
                GetPastPrFutureBond("C");
            }
            else if (Convert.ToString(ViewState["Mode"]) == "P")
            {
                GetPastPrFutureBond("P");
            }
            else if (Convert.ToString(ViewState["Mode"]) == "F")
            {
                GetPastPrFutureBond("F");
            }

            // The file name carries the current day in ddMMMyyyy form after the "BondList_"
            // prefix, with an .xls extension.
            string strFileName = "BondList_" + DateTime.Now.ToString("ddMMMyyyy") + ".xls";
            // The mso-number-format rule marks cells that use the "text" class to be read by Excel
            // as text.
            string style = "<style> .text { mso-number-format:\\@; } </style>";

            Response.ClearContent();
            Response.AddHeader("content-disposition", "attachment; filename=" + strFileName);
            Response.ContentType = "application/excel";
            StringWriter sw = new StringWriter();
            HtmlTextWriter htw = new HtmlTextWriter(sw);
            // The grid is rendered to a string writer outside the page's form, which
            // VerifyRenderingInServerForm allows by doing nothing.
            grdBond.RenderControl(htw);
            Response.Write(style);
            Response.Write(sw.ToString());
            // Paging is switched back on before the response ends, so the grid state stays as it
            // was before export.
            grdBond.AllowPaging = true;
            Response.End();
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "imgExcel_Click", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Left empty so that grdBond.RenderControl in imgExcel_Click can render the grid on its own,
    /// outside the server form, without ASP.NET raising an error.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }

    /// <summary>
    /// Gridview row data bound event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdBond_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            string strStDate = string.Empty;
            string strStTime = string.Empty;

            string strEndDate = string.Empty;
            string strEndTime = string.Empty;
            string strPstTime = string.Empty;
            string strBondCode = string.Empty;

            // Header, footer and data rows all get the same cells hidden with display:none. The
            // cells stay in the HTML, so their Text can still be read below.
            if ((e.Row.RowType != DataControlRowType.Pager) && (e.Row.RowType != DataControlRowType.EmptyDataRow))
            {
                if (GenericConfigManager.IsAdminUser)
                {
                    // Admins lose the bond code and URL cells. Other users lose the Edit, fourth
                    // and URL cells.
                    e.Row.Cells[3].Style.Add("display", "none"); // Bond Code
                    e.Row.Cells[10].Style.Add("display", "none");
                }
                else
                {
                    e.Row.Cells[iEditIdx].Style.Add("display", "none"); // Edit Funtionality
                    e.Row.Cells[4].Style.Add("display", "none");
                    e.Row.Cells[10].Style.Add("display", "none");
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lnkEdit = (LinkButton)e.Row.Cells[iEditIdx].FindControl("lnkEdit");

                // Cell 2 holds a hyperlink whose text is the bond code and whose target is taken
                // from the hidden URL cell 10.
                HyperLink hl = (HyperLink)e.Row.Cells[2].Controls[0];
                string strURL = e.Row.Cells[10].Text;

                // A GridView renders an empty bound field as "&nbsp;", so this test means "no URL
                // stored".
                if (strURL != "&nbsp;")
                {
                    if (!strURL.StartsWith("https://") && !strURL.StartsWith("http://"))
                    {
                        strURL = "http://" + strURL;
                    }

                    hl.NavigateUrl = strURL;
                    // The click opens the URL in a new window and returns false to stop normal
                    // navigation; the URL is JavaScript-encoded before it is placed inside the
                    // quoted script string.
                    hl.Attributes.Add("onClick", "javascript:window.open('" + HttpUtility.JavaScriptStringEncode(strURL) + "'); return false;");
                }

                // Binding sets the same command data that grdBond_RowCreated sets, so
                // grdBond_RowCommand receives the row index either way.
                lnkEdit.CommandName = strEditCol;
                lnkEdit.CommandArgument = e.Row.RowIndex.ToString();


                // Cells 5 and 6 hold the start and end dates. The trimmed text is parsed, and its
                // date part is rewritten in dd-MM-yyyy form.
                string sTempEndDate = e.Row.Cells[6].Text.Trim(); 
                string sTempStartDate = e.Row.Cells[5].Text.Trim();


                DateTime EndDate; 
                if (DateTime.TryParse(sTempEndDate, out EndDate))  
                {
                    // For admins the expiry check uses 23:59 on the end date, whatever time is
                    // stored. Other users are checked against the stored end time.
                    if (GenericConfigManager.IsAdminUser)
                        strEndTime = "23:59";
                    else
                        strEndTime = EndDate.ToString("HH:mm");
                     
                    strEndDate = EndDate.ToString("dd-MM-yyyy");
                }
                else
                {
                    // When parsing fails, the raw text (for example "&nbsp;") is kept, and EndDate
                    // stays at DateTime's minimum value.
                    strEndDate = sTempEndDate;
                }


                DateTime StartDate; 
                if (DateTime.TryParse(sTempStartDate, out StartDate))  
                {
                   
                    strStDate = StartDate.ToString("dd-MM-yyyy");
                }
                else
                {
                    strStDate = sTempStartDate;
                }
                // On a failed parse StartDate is DateTime's minimum value, so the start time
                // becomes "00:00".
                strStTime = StartDate.ToString("HH:mm");

                // The displayed values become date plus seconds-precision time. An unparsed cell
                // becomes its raw text followed by "00:00:00".
                e.Row.Cells[6].Text = strEndDate + " " + EndDate.ToString("HH:mm:ss");
                e.Row.Cells[5].Text = strStDate + " " + StartDate.ToString("HH:mm:ss");

              
                bool bBondExpired = false;
                bool bBondForthComing = false;

                // The server-side expiry and forthcoming checks run only when the matching date
                // cell had content.
                if (strEndDate != "&nbsp;")
                {
                    bBondExpired = IsBondExpired(strEndDate, strEndTime);
                }
                if (strStDate != "&nbsp;")
                {
                    bBondForthComing = IsBondForthComing(strStDate, strStTime);
                }
                // Cell 7 must hold an integer status. A non-numeric value throws, and the
                // exception is logged, leaving the rest of this row unformatted.
                int iBondSTS = Convert.ToInt32(e.Row.Cells[7].Text.Trim());

                bool bVerifyClientType = true;
                strBondCode = ((HyperLink)e.Row.Cells[2].Controls[0]).Text;

                // The client-type entitlement is checked only for non-admin users. Admins pass it
                // by default, and each check costs a database call per row.
                if (!GenericConfigManager.IsAdminUser)
                {
                    bVerifyClientType = VerifyClientType(strBondCode);
                }

                // Apply is offered only when all of these hold: the bond has not ended, has
                // started, is not status 2, has both dates, and allows the user's client type.
                if (bBondExpired == false && bBondForthComing == false && iBondSTS != 2 && strStDate != "&nbsp;" && strEndDate != "&nbsp;" && bVerifyClientType != false)
                {
                    LinkButton lnkApply = (LinkButton)e.Row.Cells[iApplyIdx].FindControl("lnkApply");

                    lnkApply.CommandName = strApplyCol;
                    lnkApply.CommandArgument = e.Row.RowIndex.ToString();

                    lnkApply.Text = "Apply";
                }
                else
                {
                    // Rows that fail any condition keep the Apply link but show it empty and
                    // disabled, so it cannot post a command.
                    LinkButton lnkApply = (LinkButton)e.Row.Cells[iApplyIdx].FindControl("lnkApply");

                    lnkApply.Text = "";
                    lnkApply.Enabled = false;
                }

                // The View right is read from the ACL once for every bound row.
                this.bIsAllowedView = ACLManager.IsACLAllowed(286);

                // Status 2 is displayed as "InActive" and disables Edit. Any other status is
                // displayed as "Active" and enables Edit.
                if (Convert.ToInt32(e.Row.Cells[7].Text.Trim()) == 2)//Inactive Means
                {
                    e.Row.Cells[7].Text = "InActive";

                    LinkButton lnkView = (LinkButton)e.Row.FindControl("lnkView");
                    // The View link shows the bond code from cell 3, and is disabled when the View
                    // right is missing.
                    lnkView.Text = e.Row.Cells[3].Text;
                    if (!bIsAllowedView)
                    {
                        lnkView.Enabled = false;
                    }

                    lnkEdit.Enabled = false;
                }
                else
                {
                    e.Row.Cells[7].Text = "Active";

                    LinkButton lnkView = (LinkButton)e.Row.FindControl("lnkView");
                    lnkView.Text = e.Row.Cells[3].Text;
                    if (!bIsAllowedView)
                    {
                        lnkView.Enabled = false;
                    }

                    lnkEdit.Enabled = true;
                }

            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "grdBond_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }


    /// <summary>
    /// This is for paging link change.
    /// </summary>
    protected void grdBond_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // The new page index is set before rebinding, so the query for the stored mode is
            // shown at the requested page.
            grdBond.PageIndex = e.NewPageIndex;
            // Search mode reads the filters again from the text boxes, so changes typed since the
            // search also apply to the new page.
            if (Convert.ToString(ViewState["Mode"]) == "A")
            {
                string strFromDate = IPOCommonMethods.ConvertToNormalDate(txtFromDate.Text);
                string strToDate = IPOCommonMethods.ConvertToNormalDate(txtToDate.Text);
                BindBondData(txtBondName.Value, txtBondCode.Value, strFromDate, strToDate);
            }
            else if (Convert.ToString(ViewState["Mode"]) == "C")
            {
                GetPastPrFutureBond("C");
            }
            else if (Convert.ToString(ViewState["Mode"]) == "P")
            {
                GetPastPrFutureBond("P");
            }
            else if (Convert.ToString(ViewState["Mode"]) == "F")
            {
                GetPastPrFutureBond("F");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "grdBond_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// Gridview row command event
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void grdBond_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // The command argument is the row index within the current page, set by
            // grdBond_RowCreated and grdBond_RowDataBound, and it indexes DataKeys for the same
            // page.
            int iIndex = Convert.ToInt32(e.CommandArgument);
            DataKey oKey = grdBond.DataKeys[iIndex];
            // The grid's data keys must include sBondCode. The code is upper-cased before it is
            // placed in the query string.
            string BondCode = oKey["sBondCode"].ToString().ToUpper();

            if (e.CommandName == "View")//view
            {
                // Passing false to Redirect lets the handler finish without ending the response at
                // once; the later checks do not match a "View" command.
                Response.Redirect("frmBondMaster.aspx?Mode=V&BondCode="+BondCode,false);
            }

            if (e.CommandName == "Edit")//edit
            {
                // A GridView also raises RowEditing for an "Edit" command; grdBond_RowEditing
                // cancels it, so the grid never enters edit mode and only this redirect takes
                // effect.
                Response.Redirect("frmBondMaster.aspx?Mode=E&BondCode=" + BondCode,false);
            }

            if (e.CommandName == "Apply")//Apply
            {
                // Apply opens the bid page for this bond with BidMode 1.
                Response.Redirect("frmBondBidTransactionNew.aspx?BondCode=" + BondCode + "&BidMode=1",false);
            }

        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "grdBond_RowCommand", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// This is gridview rowcreated event.
    /// And this is for creating lnkView & lnkEdit CommandArgument
    /// </summary>
    protected void grdBond_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Rows are created again from view state on postback, so their command arguments are
            // set here as well, and a click still carries its row index.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lnkview = (LinkButton)e.Row.Cells[4].FindControl("lnkView");
                lnkview.CommandArgument = Convert.ToString(e.Row.RowIndex);

                LinkButton lnkedit = (LinkButton)e.Row.Cells[iEditIdx].FindControl("lnkEdit");
                lnkedit.CommandArgument = Convert.ToString(e.Row.RowIndex);
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "grdBond_RowCreated", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    /// <summary>
    /// This is gridview rowediting event
    /// </summary>
    protected void grdBond_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Cancelling stops the GridView from switching the row into edit mode when the Edit link
        // posts its "Edit" command.
        e.Cancel = true;
    }

    /// <summary>
    /// This is Datevalidate for validatiing From Date and To Date
    /// </summary>
    protected void cvDateValidator_ServerValidate(object source, ServerValidateEventArgs args)
    {
        try
        {
            string strFromDate = string.Empty;
            string strToDate = string.Empty;
            string strErrorMsg = string.Empty;

            strFromDate = txtFromDate.Text;
            strToDate = txtToDate.Text;
            // Empty boxes are kept as empty strings, and the comparison is skipped unless both
            // dates are given.
            if (strFromDate.Length > 0)
            {
                // If the format is dd/mm/yyyy sets the format as mm/dd/yyyy
                strFromDate = IPOCommonMethods.ConvertToNormalDate(txtFromDate.Text);
            }
            if (strToDate.Length > 0)
            {
                // If the format is dd/mm/yyyy sets the format as mm/dd/yyyy
                strToDate = IPOCommonMethods.ConvertToNormalDate(txtToDate.Text);
            }

            if (strFromDate.Length > 0 && strToDate.Length > 0)
            {

                // For example, a From date one day after the To date adds the error item and fails
                // validation, which makes Page.IsValid false in btnSearch_Click.
                if (Convert.ToDateTime(strFromDate) > Convert.ToDateTime(strToDate))
                {
                    strErrorMsg += "<br/><li>From date cannot be greater than To date";
                }
            }

            // The error text is an HTML fragment passed to ShowCustomizedErrorMessage along with
            // the page and its type.
            if (strErrorMsg.Length > 0)
            {
                args.IsValid = false;
                ShowCustomizedErrorMessage(strErrorMsg, Page, GetType());
            }
            else
            {
                args.IsValid = true;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmIPOList.aspx", "cvDateValidator_ServerValidate", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion

    #region "Private Methods"

    /// <summary>
    /// This method is to find whether the bond is expired or not
    /// </summary>
    /// <param name="strEndDate"></param>
    /// <param name="strEndTime"></param>
    /// <returns></returns>
    public bool IsBondExpired(string strEndDate, string strEndTime)
    {
        bool bBondExpired = false;
        try
        {
            GenericResponse oGenericResponse = new GenericResponse();

            string strEDate = string.Empty;
            strEndDate = IPOCommonMethods.ConvertToNormalDate(strEndDate);
            // The date is converted, reformatted as yyyy-MM-dd and joined with the time, so
            // "23:59" gives "yyyy-MM-dd 23:59" for the database check.
            strEDate = Convert.ToDateTime(strEndDate).ToString("yyyy-MM-dd") + " " + strEndTime;

            oGenericResponse = Bond.IsBondExpired(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strEDate);

            // The result is the response's status flag. It is false when the response is null or
            // any step throws.
            if (oGenericResponse != null)
            {
                bBondExpired = oGenericResponse.ResponseStatus;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmBondMaster.aspx", "IsBondExpired", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }

        return bBondExpired;
    }

    /// <summary>
    /// This method is to find whether the Bond is coming or not
    /// </summary>
    /// <param name="strStartDate"></param>
    /// <param name="strStartTime"></param>
    /// <returns></returns>
    public bool IsBondForthComing(string strStartDate, string strStartTime)
    {
        bool bForthComing = false;
        GenericResponse oGenericResponse = new GenericResponse();
        try
        {
            string strSDate = string.Empty;
            strStartDate = IPOCommonMethods.ConvertToNormalDate(strStartDate);
            // Builds the start moment the same way as IsBondExpired, using the start date and the
            // row's start time.
            strSDate = Convert.ToDateTime(strStartDate).ToString("yyyy-MM-dd") + " " + strStartTime;
            oGenericResponse = Bond.IsBondForthComing(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strSDate);

            if (oGenericResponse != null)
            {
                bForthComing = oGenericResponse.ResponseStatus;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("frmBondMaster.aspx", "IsBondForthComing", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
        return bForthComing;
    }

    /// <summary>
    /// This method is to verify the entitlements for client types
    /// </summary>
    /// <param name="strBondCode"></param>
    /// <returns></returns>
    private bool VerifyClientType(string strBondCode)
    {
        // Starts as allowed but ends false when the bond has no client-type row or the lookup
        // fails.
        bool bVerify = true;
        string strDBRefSeries = string.Empty;
        GenericResponse oBondClientDetails = Bond.GetClientTypeforBond(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strBondCode);

        // The bond's permitted client types are read from the first column of the first row, as
        // one comma-separated string.
        if (oBondClientDetails.ResponseDataset != null && oBondClientDetails.ResponseStatus && oBondClientDetails.ResponseDataset.Tables[0].Rows.Count > 0)
        {
            strDBRefSeries = oBondClientDetails.ResponseDataset.Tables[0].Rows[0][0].ToString();
            string[] sArrClientType = strDBRefSeries.Split(',');
            // The user's registered client details are loaded with the user and group ids and two
            // further connection strings, and they fill ClientType.
            UserDetails oUserdetails = new UserDetails(SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            oUserdetails.GetRegisteredClientDetails(SessionManager.GetLoggedinUser.UserId, SessionManager.GetLoggedinUser.GroupId,
                SessionManager.GetLoggedinUser.UserInfo.OMConString, SessionManager.GetLoggedinUser.UserInfo.PGWDBConString, "");

            strDBRefSeries = oBondClientDetails.ResponseDataset.Tables[0].Rows[0][0].ToString();
            // Entitlement is a substring test: the user's ClientType must occur anywhere in the
            // bond's client-type string.
            if(!strDBRefSeries.Contains(oUserdetails.ClientType))
            {
                bVerify = false;
            }
        }
        else
        {
            bVerify = false;
        }
        return bVerify;
    }

    #endregion

}
