<%@ Control Language="C#" Inherits="Dorveren.WebParts.Yelp.YelpUserControl, Dorveren.WebParts.Yelp" %>
<asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="YelpUpdatePanel"><ProgressTemplate></ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="YelpUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-yelp"><select id="cmbOptions" runat="server"></select></div>
</ContentTemplate></asp:UpdatePanel>
