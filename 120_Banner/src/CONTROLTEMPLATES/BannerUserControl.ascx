<%@ Control Language="C#" Inherits="Dorveren.WebParts.Banner.BannerUserControl, Dorveren.WebParts.Banner" %>
<asp:UpdatePanel ID="BannerUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-banner"></div>
</ContentTemplate></asp:UpdatePanel>
