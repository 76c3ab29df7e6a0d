<%@ Control Language="C#" Inherits="EvroLix.WebServices.Controls.LoginControl" %>
<asp:Label id="L_AuthenticationSystem" runat="server" />
<asp:DropDownList id="LV_AuthenticationSystem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="onAuthenticationSystemChanged" />
<asp:Label id="L_LoginName" runat="server" />
<asp:TextBox id="T_LoginName" runat="server" />
<asp:Label id="L_Password" runat="server" />
<asp:TextBox id="T_Password" runat="server" TextMode="Password" OnTextChanged="onPasswordChanged" />
<asp:Label id="L_Repository" runat="server" />
<asp:DropDownList id="LV_Repository" runat="server" AutoPostBack="true" OnSelectedIndexChanged="onRepositoryChanged" />
<asp:Button id="B_Connect" runat="server" OnClick="B_Connect_Click" />
<asp:Label id="L_Project" runat="server" />
<asp:DropDownList id="LV_Project" runat="server" AutoPostBack="true" OnSelectedIndexChanged="onProjectChanged" />
<asp:Label id="L_ReportCatalog" runat="server" />
<asp:DropDownList id="LV_ReportCatalog" runat="server" AutoPostBack="true" OnSelectedIndexChanged="onReportCatalogChanged" />
<asp:Button id="B_Submit" runat="server" OnClick="B_Submit_Click" />
<asp:Label id="LabelCaption" runat="server" />
<asp:Label id="LabelErrorMessage" runat="server" />
