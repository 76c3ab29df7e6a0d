<%@ Control Language="C#" Inherits="Dorveren.CompanyOn.WebParts.LanguageTranslatorUserControl, Dorveren.CompanyOn.WebParts.LanguageTranslator" %>
<div id="languageTranslator" runat="server">
  <span id="lblFrom" runat="server"></span> <select id="cmbFrom" runat="server"></select> <img id="swapLanguages" runat="server" alt="" />
  <span id="lblTo" runat="server"></span> <select id="cmbTo" runat="server"></select>
  <span id="lblEnterText" runat="server"></span> <textarea id="txtTextToBeConverted" runat="server"></textarea>
  <div id="errorDiv" runat="server"><span id="lblError" runat="server"></span></div>
  <span id="btnClear" runat="server"></span> <span id="btnTranslate" runat="server"></span>
  <span id="lblConvertedText" runat="server"></span> <textarea id="txtConvertedText" runat="server"></textarea> <span id="btnCopy" runat="server"></span>
</div>
