<%@ Control Language="C#" Inherits="EvroLix.WebServices.Controls.ChangeAliasPasswordsControl" %>
<asp:Label id="L_Repository" runat="server" />
<asp:Table id="T_DBConnection" runat="server" />
<asp:Label id="L_Alias" runat="server" />
<asp:Label id="L_Connect" runat="server" />
<asp:Label id="L_AuthenticationType" runat="server" />
<asp:Label id="L_UserName" runat="server" />
<asp:Label id="L_StoreUsername" runat="server" />
<asp:Label id="L_Password" runat="server" />
<asp:Label id="L_StorePassword" runat="server" />
<asp:Label id="L_Specific" runat="server" />
<asp:Button id="B_Skip" runat="server" />
<asp:Button id="B_Cancel" runat="server" />
<asp:Button id="B_Submit" runat="server" />
<asp:Panel id="helpContainer" runat="server" />
<asp:Label id="LabelCaption" runat="server" />
<asp:Panel id="errorContainer" runat="server" />
<asp:Label id="LabelMessage" runat="server" />
