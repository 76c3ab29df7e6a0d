<%@ Page Language="C#" Inherits="EvroLix.WebServiceDispatcher.Default" %>
<html>
<body>
<form id="Form1" runat="server">
<h3><asp:Label id="L_Header" runat="server" /></h3>
<p><asp:Label id="L_Text" runat="server" /></p>
<asp:ImageButton id="IB_Reload" runat="server" Visible="false" AlternateText="Reload" OnClick="doReload" />
</form>
</body>
</html>
