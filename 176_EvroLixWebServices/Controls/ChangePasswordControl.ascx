<%@ Control Language="C#" Inherits="EvroLix.WebServices.Controls.ChangePasswordControl" %>
<asp:Label id="L_OldPassword" runat="server" />
<asp:TextBox id="TB_OldPassword" runat="server" TextMode="Password" />
<asp:Label id="L_NewPassword" runat="server" />
<asp:TextBox id="TB_NewPassword" runat="server" TextMode="Password" />
<asp:Label id="L_ConfirmPassword" runat="server" />
<asp:TextBox id="TB_ConfirmPassword" runat="server" TextMode="Password" />
<asp:Button id="B_Submit" runat="server" OnClick="B_Submit_Click" />
<asp:Button id="B_Cancel" runat="server" OnClick="B_Cancel_Click" />
<asp:Panel id="restrictionsContainer" runat="server" />
<asp:Label id="LabelCaption" runat="server" />
<asp:Panel id="messageContainer" runat="server" />
<asp:Label id="LabelMessage" runat="server" />
