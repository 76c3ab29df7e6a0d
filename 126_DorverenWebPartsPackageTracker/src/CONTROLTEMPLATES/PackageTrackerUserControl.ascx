<%@ Control Language="C#" Inherits="Dorveren.WebParts.PackageTracker.PackageTrackerUserControl, Dorveren.WebParts.PackageTracker" %>
<asp:UpdatePanel ID="upsTrackerUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-packagetracker"></div>
</ContentTemplate></asp:UpdatePanel>
