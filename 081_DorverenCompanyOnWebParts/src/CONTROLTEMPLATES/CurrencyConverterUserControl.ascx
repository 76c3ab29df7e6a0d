<%@ Control Language="C#" Inherits="Dorveren.CompanyOn.WebParts.CurrencyConverter.CurrencyConverterUserControl, Dorveren.CompanyOn.WebParts.CurrencyConverter" %>
<asp:UpdatePanel ID="CurrencyExchangeUpdatePanel" runat="server"><ContentTemplate>
<div id="currencyConverterDiv" runat="server">
  <asp:HiddenField ID="baseRate" runat="server" /><asp:HiddenField ID="targetRate" runat="server" />
  <asp:HiddenField ID="message1" runat="server" /><asp:HiddenField ID="message2" runat="server" /><asp:HiddenField ID="message3" runat="server" />
  <asp:HiddenField ID="messageAmount" runat="server" /><asp:HiddenField ID="messageConvertedFrom" runat="server" /><asp:HiddenField ID="messageIs" runat="server" />
  <asp:HiddenField ID="messageCurrencyConversion" runat="server" /><asp:HiddenField ID="messageTo" runat="server" /><asp:HiddenField ID="convertCurrencyText" runat="server" />
  <asp:HiddenField ID="BaseCurrency" runat="server" /><asp:HiddenField ID="BaseValue" runat="server" /><asp:HiddenField ID="TargetCurrency" runat="server" />
  <input type="text" id="txtBaseValue" runat="server" /> <select id="BaseCurrencyCombo" runat="server"></select>
  <select id="TargetCurrencyCombo" runat="server"></select> <input type="button" id="btnConvertCurrency" runat="server" />
  <input type="text" id="txtTargetValue" runat="server" />
  <asp:Label ID="lblContext" runat="server" /> <asp:Label ID="lblStatus" runat="server" />
</div>
</ContentTemplate></asp:UpdatePanel>
