//------------------------------------------------------------------------------
// The controls of frmBondList.aspx that its code-behind uses
//------------------------------------------------------------------------------

public partial class Admin_IPO_frmBondList
{
    protected global::System.Web.UI.WebControls.ImageButton imgExcel;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtBondName;
    protected global::System.Web.UI.HtmlControls.HtmlInputText txtBondCode;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.Button btnAdd;
    protected global::System.Web.UI.WebControls.GridView grdBond;
}
