<%@ Control Language="C#" Inherits="Dorveren.CompanyOn.WebParts.EmbeddedBIUserControl, Dorveren.Companyon.WebParts.EmbeddedBI" %>
