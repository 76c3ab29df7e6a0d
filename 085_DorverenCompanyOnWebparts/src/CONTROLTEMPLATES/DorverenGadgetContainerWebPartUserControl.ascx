<%@ Control Language="C#" Inherits="Dorveren.CompanyOn.Webparts.GadgetWebPartUserControl, Dorveren.CompanyOn.Webparts.GadgetContainer" %>
<div id="GadgetToAdd" runat="server"></div>
