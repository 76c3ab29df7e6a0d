<%@ Control Language="C#" Inherits="Dorveren.WebParts.WorldClock.WorldClockUserControl, Dorveren.WebParts.WorldClock" %>
<asp:UpdatePanel ID="worldClockUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-worldclock"></div>
</ContentTemplate></asp:UpdatePanel>
