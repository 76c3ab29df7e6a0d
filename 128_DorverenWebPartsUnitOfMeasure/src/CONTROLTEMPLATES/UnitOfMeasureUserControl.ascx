<%@ Control Language="C#" Inherits="Dorveren.WebParts.UnitOfMeasure.UnitOfMeasureUserControl, Dorveren.WebParts.UnitOfMeasure" %>
<asp:UpdatePanel ID="unitOfMeasurePanel" runat="server"><ContentTemplate>
<div class="dorveren-uom">
  <span id="lblUnitType" runat="server"></span> <select id="ddlType" runat="server"></select>
  <span id="lblPrecision" runat="server"></span> <select id="ddlPrecision" runat="server"></select>
  <span id="lblFrom" runat="server"></span> <span id="lblFromUnits" runat="server"></span> <select id="ddlFrom" runat="server"></select>
  <span id="lblFromValue" runat="server"></span> <input type="text" id="txtFromValue" runat="server" />
  <div id="divSwap" runat="server"><img id="imgSwap" runat="server" alt="" /><img id="imgSwapOver" runat="server" alt="" /></div>
  <span id="lblTo" runat="server"></span> <span id="lblToUnits" runat="server"></span> <select id="ddlTo" runat="server"></select>
  <span id="lblToValue" runat="server"></span> <input type="text" id="txtToValue" runat="server" />
</div>
</ContentTemplate></asp:UpdatePanel>
