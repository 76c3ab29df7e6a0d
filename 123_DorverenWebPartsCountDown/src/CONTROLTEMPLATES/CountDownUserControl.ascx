<%@ Control Language="C#" Inherits="Dorveren.WebParts.CountDown.CountDownUserControl, Dorveren.WebParts.CountDown" %>
<asp:UpdatePanel ID="countdownUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-countdown">
  <span id="lblEventTitle1" runat="server"></span><input type="hidden" id="hdnEventDate1" runat="server" /><input type="hidden" id="hdnEventShow1" runat="server" />
  <span id="lblEventTitle2" runat="server"></span><input type="hidden" id="hdnEventDate2" runat="server" /><input type="hidden" id="hdnEventShow2" runat="server" />
  <span id="lblEventTitle3" runat="server"></span><input type="hidden" id="hdnEventDate3" runat="server" /><input type="hidden" id="hdnEventShow3" runat="server" />
</div>
</ContentTemplate></asp:UpdatePanel>
