<%@ Control Language="C#" Inherits="Dorveren.WebParts.Wolfram.WolframUserControl, Dorveren.WebParts.Wolfram" %>
<asp:UpdateProgress ID="UpdateProgress1" runat="server" AssociatedUpdatePanelID="wolframUpdatePanel"><ProgressTemplate></ProgressTemplate></asp:UpdateProgress>
<asp:UpdatePanel ID="wolframUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-wolfram">
  <input type="text" id="txtSearch" runat="server" /> <div id="divProgress" runat="server"></div>
  <div id="wolframContent" runat="server"></div>
</div>
</ContentTemplate></asp:UpdatePanel>
