<%@ Control Language="C#" Inherits="Dorveren.WebParts.ContentAssistant.ContentAssistantUserControl, Dorveren.WebParts.ContentAssistant" %>
<%@ Register TagPrefix="dorveren" Namespace="Dorveren.CompanyOn.Core" Assembly="Dorveren.CompanyOn.Core" %>
<dorveren:CompanyOnCssIncludeExternal ID="ContentAssistantCssInclude" runat="server" />
<asp:UpdatePanel ID="contentAssistantUpdatePanel" runat="server"><ContentTemplate>
<div class="dorveren-contentassistant">
  <ul><li id="contentListItem" runat="server"></li><li id="searchListItem" runat="server"></li><li id="uploadListItem" runat="server"></li></ul>
  <span id="noResultLabel" runat="server"></span> <span id="pleaseLabel" runat="server"></span> <span id="UploadKeywordsLabel" runat="server"></span>
</div>
</ContentTemplate></asp:UpdatePanel>
