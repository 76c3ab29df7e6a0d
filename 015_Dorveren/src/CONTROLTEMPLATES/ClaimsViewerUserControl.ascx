<%@ Control Language="C#" Inherits="Dorveren.Companion.WebParts.ClaimsViewer.ClaimsViewerWebPartUserControl, Dorveren.Companion.WebParts.ClaimsViewer" %>
<asp:GridView ID="ClaimsViewerGridView" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundField DataField="ClaimType" /><asp:BoundField DataField="Issuer" /><asp:BoundField DataField="OriginalIssuer" />
    <asp:BoundField DataField="Value" /><asp:BoundField DataField="ValueType" />
  </Columns>
</asp:GridView>
