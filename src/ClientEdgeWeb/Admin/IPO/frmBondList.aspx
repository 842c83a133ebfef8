<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_IPO_frmBondList" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Bond List</title>
</head>
<body>
    <form id="frmBondList" runat="server">
        <h2>Bond List</h2>
        <table>
            <tr>
                <td>Bond Name</td><td><input type="text" id="txtBondName" runat="server" /></td>
                <td>Bond Code</td><td><input type="text" id="txtBondCode" runat="server" /></td>
            </tr>
            <tr>
                <td>From Date</td><td><asp:TextBox ID="txtFromDate" runat="server" placeholder="dd/mm/yyyy" /></td>
                <td>To Date</td><td><asp:TextBox ID="txtToDate" runat="server" placeholder="dd/mm/yyyy" /></td>
            </tr>
        </table>
        <asp:CustomValidator ID="cvDateValidator" runat="server" Display="None" OnServerValidate="cvDateValidator_ServerValidate" />
        <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
        <asp:Button ID="btnCurrIssue" runat="server" Text="Current Issues" CausesValidation="false" OnClick="btnCurrIssue_Click" />
        <asp:Button ID="btnPastIssue" runat="server" Text="Past Issues" CausesValidation="false" OnClick="btnPastIssue_Click" />
        <asp:Button ID="btnForthComingIssue" runat="server" Text="Forthcoming Issues" CausesValidation="false" OnClick="btnForthComingIssue_Click" />
        <asp:Button ID="btnAdd" runat="server" Text="Add" CausesValidation="false" OnClick="btnAdd_Click" />
        <asp:ImageButton ID="imgExcel" runat="server" AlternateText="Export to Excel" CausesValidation="false" OnClick="imgExcel_Click" />
        <asp:GridView ID="grdBond" runat="server" AutoGenerateColumns="false" DataKeyNames="sBondCode" AllowPaging="true" PageSize="10"
            EmptyDataText="No bonds found." OnRowDataBound="grdBond_RowDataBound" OnRowCreated="grdBond_RowCreated"
            OnRowCommand="grdBond_RowCommand" OnPageIndexChanging="grdBond_PageIndexChanging" OnRowEditing="grdBond_RowEditing">
            <Columns>
                <asp:TemplateField HeaderText="Apply">
                    <ItemTemplate><asp:LinkButton ID="lnkApply" runat="server" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
                <asp:TemplateField HeaderText="Edit">
                    <ItemTemplate><asp:LinkButton ID="lnkEdit" runat="server" Text="Edit" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
                <asp:HyperLinkField HeaderText="Bond Code" DataTextField="sBondCode" />
                <asp:BoundField HeaderText="Bond Name" DataField="sBondName" />
                <asp:TemplateField HeaderText="Bond Name">
                    <ItemTemplate><asp:LinkButton ID="lnkView" runat="server" CommandName="View" CausesValidation="false" /></ItemTemplate>
                </asp:TemplateField>
                <asp:BoundField HeaderText="Issue Opens" DataField="dtIssueStart" />
                <asp:BoundField HeaderText="Issue Closes" DataField="dtIssueEnd" />
                <asp:BoundField HeaderText="Status" DataField="iStatus" />
                <asp:BoundField HeaderText="Issue Price" DataField="nIssuePrice" />
                <asp:BoundField HeaderText="Coupon Rate" DataField="nCouponRate" />
                <asp:BoundField HeaderText="URL" DataField="sURL" />
            </Columns>
        </asp:GridView>
    </form>
</body>
</html>
