<%@ Page Language="C#" Inherits="EvroLix.WebServices.empty" %>
<%@ Register TagPrefix="ws" TagName="Login" Src="Controls/LoginControl.ascx" %>
<%@ Register TagPrefix="ws" TagName="ChangePassword" Src="Controls/ChangePasswordControl.ascx" %>
<%@ Register TagPrefix="ws" TagName="ChangeAliasPasswords" Src="Controls/ChangeAliasPasswordsControl.ascx" %>
<%@ Register TagPrefix="ws" TagName="SetPassword" Src="Controls/SetPasswordControl.ascx" %>
<html>
<body>
<form id="L2" runat="server">
<asp:Label id="lbl_Loading" runat="server" />
<ws:Login id="LoginControl1" runat="server" />
<ws:ChangePassword id="ChangePasswordControl1" runat="server" />
<ws:ChangeAliasPasswords id="ChangeAliasPasswordsControl1" runat="server" />
<ws:SetPassword id="SetPasswordControl1" runat="server" />
<asp:Panel id="pnlErrorMessage" runat="server">
<h3><asp:Label id="LabelCaption" runat="server" /></h3>
<asp:Label id="LabelErrorMessage" runat="server" />
</asp:Panel>
</form>
</body>
</html>
