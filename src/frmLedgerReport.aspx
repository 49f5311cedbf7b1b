<%@ Page Language="C#" Title="LedgerReport" CodeBehind="frmledgerreport.aspx.cs" Inherits="LORVETRO.PaymentGateway.frmLedgerReport" %>
<!DOCTYPE html>
<html>
<head runat="server">
<% if (IsMobileRequest || IsTabletRequest) { %><meta name="viewport" content="width=device-width" /><% } %>
<%= strCSS %>
<script src="js/Ledger.js"></script>
</head>
<body>
<form runat="server">
<asp:HiddenField ID="hdDateTime" runat="server" /><asp:HiddenField ID="hidErrMsgTitle" runat="server" /><asp:Label ID="lblHidePopUpHdr" runat="server" />
<asp:DropDownList ID="ddlTransaction" runat="server"><asp:ListItem Value="0">All</asp:ListItem><asp:ListItem Value="1">Credit</asp:ListItem><asp:ListItem Value="2">Debit</asp:ListItem></asp:DropDownList>
<asp:DropDownList ID="ddlAmount" runat="server"><asp:ListItem Value="0">Any amount</asp:ListItem><asp:ListItem Value="1">Equal to</asp:ListItem><asp:ListItem Value="2">At least</asp:ListItem><asp:ListItem Value="3">At most</asp:ListItem></asp:DropDownList>
<asp:TextBox ID="txtAmount" runat="server" />
<asp:DropDownList ID="ddlProduct" runat="server"><asp:ListItem Value="0">All products</asp:ListItem><asp:ListItem Value="1">Top-up</asp:ListItem><asp:ListItem Value="2">Bill payment</asp:ListItem></asp:DropDownList>
From <asp:TextBox ID="dtFromDate" runat="server" placeholder="dd-mm-yyyy" /> To <asp:TextBox ID="dtToDate" runat="server" placeholder="dd-mm-yyyy" />
<asp:Button ID="btnSubmit" runat="server" Text="Submit" OnClick="btnSubmit_Click" />
<asp:GridView ID="grdLedgerReport" runat="server" CssClass="grid" AutoGenerateColumns="false" AllowPaging="true" PageSize="5" EmptyDataText="No records found" OnPageIndexChanging="grdLedgerReport_PageIndexChanging" OnRowDataBound="grdLedgerReport_RowDataBound">
<Columns>
<asp:BoundField DataField="TranID" HeaderText="TranID" />
<asp:BoundField DataField="RefNo" HeaderText="RefNo" />
<asp:BoundField DataField="Description" HeaderText="Description" />
<asp:BoundField DataField="Debit" HeaderText="Debit" DataFormatString="{0:0.00}" />
<asp:BoundField DataField="Credit" HeaderText="Credit" DataFormatString="{0:0.00}" />
<asp:BoundField DataField="Balance" HeaderText="Balance" DataFormatString="{0:0.00}" />
<asp:BoundField DataField="TranDate" HeaderText="TranDate" />
</Columns>
</asp:GridView>
</form>
</body>
</html>
