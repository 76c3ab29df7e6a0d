<%@ Control Language="C#" Inherits="Dorveren.CompanyOn.WebParts.MapWebPartUserControl, Dorveren.CompanyOn.WebParts.Map" %>
<div id="DirectionsPanelDiv" runat="server"></div>
