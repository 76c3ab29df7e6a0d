<%@ Control Language="C#" Inherits="EvroLix.WebServices.Controls.ChangePasswordControl" %>
<div id="controlContainer" runat="server"></div>
<asp:Panel id="upperPanel" runat="server" />
<asp:Panel id="upperPanelContent" runat="server" />
<asp:Panel id="PanelCompanyLogo" runat="server" />
<asp:Panel id="PanelChangePasswordControlBannerLeft" runat="server" />
<asp:Panel id="PanelChangePasswordControlBannerRight" runat="server" />
<asp:Label id="L_ProductName" runat="server" />
<asp:Label id="L_OldPassword" runat="server" />
<asp:TextBox id="TB_OldPassword" runat="server" TextMode="Password" />
<asp:Label id="L_NewPassword" runat="server" />
<asp:TextBox id="TB_NewPassword" runat="server" TextMode="Password" />
<asp:Label id="L_ConfirmPassword" runat="server" />
<asp:TextBox id="TB_ConfirmPassword" runat="server" TextMode="Password" />
<asp:Button id="B_Submit" runat="server" OnClick="B_Submit_Click" />
<asp:Button id="B_Cancel" runat="server" OnClick="B_Cancel_Click" />
<asp:TreeView id="test" runat="server" />
<asp:Panel id="restrictionsContainer" runat="server" />
<div id="restrictionsDIV" runat="server"></div>
<asp:Label id="LabelCaption" runat="server" />
<asp:Panel id="messageContainer" runat="server" />
<div id="messageDIV" runat="server"></div>
<asp:Label id="LabelMessage" runat="server" />
