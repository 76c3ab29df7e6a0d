<%@ Control Language="C#" Inherits="Dorveren.WebParts.InContextURLViewer.InContextURLViewerUserControl, Dorveren.WebParts.InContextURLViewer" %>
<asp:UpdatePanel ID="InContextURLViewerUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-incontexturlviewer"></div>
</ContentTemplate></asp:UpdatePanel>
