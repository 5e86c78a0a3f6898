<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Default.aspx.cs" Inherits="CreateSpreadsheet._Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Create Spreadsheet</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Button ID="btnCreateExcel" runat="server" Text="Create Excel" OnClick="btnCreateExcel_Click" />
    </form>
</body>
</html>
