<%@ Control Language="C#" Inherits="Dorveren.CompanyOn.WebParts.FavoritesUserControl, Dorveren.CompanyOn.WebParts.Favorites" %>
<asp:UpdatePanel ID="favoriteUpdatePanel" runat="server"><ContentTemplate>
<div id="divMessage" runat="server"></div>
<asp:Repeater ID="repFavorite" runat="server" OnItemCommand="RepFavorite_ItemCommand">
  <HeaderTemplate><ul class="dorveren-favorites"></HeaderTemplate>
  <ItemTemplate>
    <li><asp:HiddenField ID="hd_ShortcutId" runat="server" Value='<%# Eval("ID") %>' />
      <a href='<%# Eval("URL") %>' title='<%# Eval("ShortcutDescription") %>'><asp:Literal ID="lit_ShortcutName" runat="server" Text='<%# Eval("ShortcutName") %>' /></a>
      <asp:TextBox ID="fld_ShortcutName" runat="server" Text='<%# Eval("ShortcutName") %>' Visible="false" />
      <asp:ImageButton ID="lnk_Edit" runat="server" CommandName="EditThis" />
      <asp:ImageButton ID="lnk_Save" runat="server" CommandName="SaveThis" Visible="false" />
      <asp:ImageButton ID="lnk_Cancel" runat="server" CommandName="CancelThis" Visible="false" />
      <asp:ImageButton ID="lnk_Delete" runat="server" CommandName="DeleteThis" /></li>
  </ItemTemplate>
  <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
<asp:HiddenField ID="hidIDs" runat="server" /><asp:HiddenField ID="hidCurrent" runat="server" />
</ContentTemplate></asp:UpdatePanel>
