<%@ Control Language="C#" Inherits="Dorveren.WebParts.ContextViewer.ContextViewerUserControl, Dorveren.WebParts.ContextViewer" %>
<asp:UpdatePanel ID="ContextViewerUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-contextviewer"><div id="tab1" runat="server"></div><div id="tab2" runat="server"></div></div>
</ContentTemplate></asp:UpdatePanel>
