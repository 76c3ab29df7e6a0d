/*
 * Registers the XA application in the SharePoint configuration lists of the root web when a
 * site-collection feature is activated, after first letting the base receiver run. Three lists are
 * rewritten in a fixed order: the applications list, the application views list and the language
 * fallback list. In each one, the rows whose LogicalID Prefix equals the XA prefix are deleted and
 * then rebuilt from hard-coded data. A fourth step adds a BI row to the application deployment
 * list, but only when a farm property is set and the applications list already holds a workspace
 * BI row. Each step runs in its own try block, so a failure is logged to operations and the later
 * steps still run. The two static tables are the shared input to the insert steps, and both
 * private helpers serve only the deployment step.
 */
using System;
using System.Runtime.InteropServices;

namespace Dorveren.XA
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using global::Dorveren.CompanyOn.Core;

    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;

    using CoreConstants = global::Dorveren.CompanyOn.Core.Constants;

    /// <summary>
    /// This handles setting up the Dorveren XA Application.
    /// </summary>
    [Guid("537fdb18-82f6-4bd5-803c-8b2cf8d115f0")]
    public class DorverenXAEventReceiver : global::Dorveren.CompanyOn.Core.CompanionFeatureReceiver
    {
        /// <summary>
        /// Eighty view rows are written to the application views list on every activation: two for
        /// ERP version 9 (Home and Documentation) and seventy-eight for version 9.1. The insert
        /// loop reads Title, LogicalIDPrefix, ERPVersion, ViewID and URLTemplate from each entry.
        /// Brace placeholders such as {Hostname}, {Port}, {LogicalId} and {ID1} are stored
        /// verbatim, because nothing in this class substitutes them. Wrapping the array in
        /// ReadOnlyCollection makes Add or Remove through the IList throw NotSupportedException, so
        /// the table cannot change between activations.
        /// </summary>
        private static readonly IList<ApplicationViewData> ApplicationViewList = new ReadOnlyCollection<ApplicationViewData>(new[]
        {
            // Dorveren XA 9
           new ApplicationViewData("Dorveren XA - Home", "lid://dorveren.xa", "9", "Home", "{Hostname}:{Port}/{Context}/server/logon.xsp?dorverenMode=1&profile-id={TenantId}&environment={TenantId}&productVersion={ProductVersion}&logicalId={LogicalId}"),
           new ApplicationViewData("Dorveren XA - Documentation", "lid://dorveren.xa", "9", "Documentation", "{Hostname}:{Port}/{Context}/server/doc-link.xsp?productVersion={ProductVersion}&logicalId={LogicalId}&languageCode={LanguageCode}"),

            // Dorveren XA 9.1
            new ApplicationViewData("Dorveren XA - Home", "lid://dorveren.xa", "9.1", "Home", "{Hostname}:{Port}/{Context}/server/logon.xsp?dorverenMode=1&profile-id={TenantId}&environment={TenantId}&productVersion={ProductVersion}&logicalId={LogicalId}"),
            new ApplicationViewData("Dorveren XA - Documentation", "lid://dorveren.xa", "9.1", "Documentation", "{Hostname}:{Port}/{Context}/server/doc-link.xsp?productVersion={ProductVersion}&logicalId={LogicalId}&languageCode={LanguageCode}"),
            new ApplicationViewData("Dorveren XA - AdjustmentOrderView", "lid://dorveren.xa", "9.1", "AdjustmentOrderView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenAdjustmentOrder&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ChartOfAccountView", "lid://dorveren.xa", "9.1", "ChartOfAccountView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenChartOfAccount&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - CustomerView", "lid://dorveren.xa", "9.1", "CustomerView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenCustomerPartyMaster&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - DepartmentView", "lid://dorveren.xa", "9.1", "DepartmentView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenDepartment&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - EmployeeView", "lid://dorveren.xa", "9.1", "EmployeeView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenEmployee&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - GLMovementView", "lid://dorveren.xa", "9.1", "GLMovementView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenSourceSystemGLMovement&ID1={ID1}&ID2={ID2}&ID3={ID3}&ID4={ID4}&ID5={ID5}&ID6={ID6}&ID7={ID7}"),
            new ApplicationViewData("Dorveren XA - InventoryView", "lid://dorveren.xa", "9.1", "InventoryView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenInventory&ID1={ID1}&ID2={ID2}&ID3={ID3}"),
            new ApplicationViewData("Dorveren XA - InvoiceLineView", "lid://dorveren.xa", "9.1", "InvoiceLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenSalesInvoiceLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - InvoiceView", "lid://dorveren.xa", "9.1", "InvoiceView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenSalesInvoice&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ItemView", "lid://dorveren.xa", "9.1", "ItemView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenItemMaster&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - OpportunityView", "lid://dorveren.xa", "9.1", "OpportunityView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=OPP&key_opportunityId={ID1}"),
            new ApplicationViewData("Dorveren XA - PayableView", "lid://dorveren.xa", "9.1", "PayableView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenPayableTransaction&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ProductionOperationView", "lid://dorveren.xa", "9.1", "ProductionOperationView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProductionOperation&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - ProductionOrderView", "lid://dorveren.xa", "9.1", "ProductionOrderView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=MOR&key_order={ID1}"),
            new ApplicationViewData("Dorveren XA - PurchaseContractLineView", "lid://dorveren.xa", "9.1", "PurchaseContractLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenPurchaseContractLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - PurchaseContractView", "lid://dorveren.xa", "9.1", "PurchaseContractView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenPurchaseContract&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - PurchaseInvoiceView", "lid://dorveren.xa", "9.1", "PurchaseInvoiceView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenPurchaseInvoice&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - PurchaseInvoiceLineView", "lid://dorveren.xa", "9.1", "PurchaseInvoiceLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenPurchaseInvoiceLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - PurchaseOrderLineView", "lid://dorveren.xa", "9.1", "PurchaseOrderLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=PORITM&key_order={ID1}&key_line={ID2}"),
            new ApplicationViewData("Dorveren XA - PurchaseOrderView", "lid://dorveren.xa", "9.1", "PurchaseOrderView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=POR&key_order={ID1}"),
            new ApplicationViewData("Dorveren XA - QuoteView", "lid://dorveren.xa", "9.1", "QuoteView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenQuote&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ReceiptLinesView", "lid://dorveren.xa", "9.1", "ReceiptLinesView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenReceiptLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - ReceiptView", "lid://dorveren.xa", "9.1", "ReceiptView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenReceipt&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ReceivableView ", "lid://dorveren.xa", "9.1", "ReceivableView ", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenReceivableTransaction&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - RequestForQuotationView", "lid://dorveren.xa", "9.1", "RequestForQuotationView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenRFQ&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - RequisitionView", "lid://dorveren.xa", "9.1", "RequisitionView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=REQPUR&key_purchaseRequestID={ID1}"),
            new ApplicationViewData("Dorveren XA - SalesOrderLineView", "lid://dorveren.xa", "9.1", "SalesOrderLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenSalesOrderLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - SalesOrderView", "lid://dorveren.xa", "9.1", "SalesOrderView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenSalesOrder&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ShipmentLinesView", "lid://dorveren.xa", "9.1", "ShipmentLinesView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenShipmentLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - SupplierView", "lid://dorveren.xa", "9.1", "SupplierView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenSupplierPartyMaster&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - TerritoryView", "lid://dorveren.xa", "9.1", "TerritoryView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenTerritory&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - WarehouseView", "lid://dorveren.xa", "9.1", "WarehouseView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=WHS&key_warehouse={ID1}"),
            new ApplicationViewData("Dorveren XA - MaintenanceOrderView", "lid://dorveren.xa", "9.1", "MaintenanceOrderView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenMaintenanceOrder&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - AssetMasterView", "lid://dorveren.xa", "9.1", "AssetMasterView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenAssetMaster&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - LocationView ", "lid://dorveren.xa", "9.1", "LocationView ", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenLocation&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - ShipToPartyView", "lid://dorveren.xa", "9.1", "ShipToPartyView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenShipToPartyMaster&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ShipFromPartyView", "lid://dorveren.xa", "9.1", "ShipFromPartyView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenShipFromPartyMaster&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - CarrierPartyView", "lid://dorveren.xa", "9.1", "CarrierPartyView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=CAR&key_carrier={ID1}"),
            new ApplicationViewData("Dorveren XA - OpportunityLineView", "lid://dorveren.xa", "9.1", "OpportunityLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenOpportunityLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - QuoteLineView", "lid://dorveren.xa", "9.1", "QuoteLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenQuoteLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - RequestForQuotationLineView", "lid://dorveren.xa", "9.1", "RequestForQuotationLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenRFQLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - RequisitionLineView", "lid://dorveren.xa", "9.1", "RequisitionLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=REQ&key_requisition={ID1} &ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - BillToPartyView", "lid://dorveren.xa", "9.1", "BillToPartyView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=zalneZallToParty&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - RemitToPartyView", "lid://dorveren.xa", "9.1", "RemitToPartyView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenRemitToParty&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - PayFromPartyView", "lid://dorveren.xa", "9.1", "PayFromPartyView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenPayFromParty&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ProjectView", "lid://dorveren.xa", "9.1", "ProjectView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProject&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ActivityView", "lid://dorveren.xa", "9.1", "ActivityView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenActivity&ID1={ID1}&ID2={ID2}&ID3={ID3}"),
            new ApplicationViewData("Dorveren XA - MilestoneView", "lid://dorveren.xa", "9.1", "MilestoneView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenMilestone&ID1={ID1}&ID2={ID2}&ID3={ID3}&ID4={ID4}"),
            new ApplicationViewData("Dorveren XA - BidView", "lid://dorveren.xa", "9.1", "BidView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectBid&ID1={ID1}&ID2={ID2}&ID3={ID3}"),
            new ApplicationViewData("Dorveren XA - EstimateLineView", "lid://dorveren.xa", "9.1", "EstimateLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenERPEnterpriseProjectEstimateLine&ID1={ID1}&ID2={ID2}&ID3={ID3}"),
            new ApplicationViewData("Dorveren XA - ProjectLaborBudgetView", "lid://dorveren.xa", "9.1", "ProjectLaborBudgetView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectLaborBudget&ID1={ID1}&ID2={ID2}&ID3={ID3}&ID4={ID4}"),
            new ApplicationViewData("Dorveren XA - ProjectInstallmentView", "lid://dorveren.xa", "9.1", "ProjectInstallmentView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectInstallment&ID1={ID1}&ID2={ID2}&ID3={ID3}&ID4={ID4}"),
            new ApplicationViewData("Dorveren XA - SalesInvoiceLineView", "lid://dorveren.xa", "9.1", "SalesInvoiceLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenSalesInvoiceLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - ProjectManagerView", "lid://dorveren.xa", "9.1", "ProjectManagerView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectManager&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ProjectBalanceView", "lid://dorveren.xa", "9.1", "ProjectBalanceView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectBalance&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ProjectPeriodBalance", "lid://dorveren.xa", "9.1", "ProjectPeriodBalance", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectPeriodBalance&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - DocumentReferenceView", "lid://dorveren.xa", "9.1", "DocumentReferenceView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenDocumentReference&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ShipmentView", "lid://dorveren.xa", "9.1", "ShipmentView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenShipment&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ProjectMonitoringView", "lid://dorveren.xa", "9.1", "ProjectMonitoringView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectMonitoring&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ProjectPerformanceView", "lid://dorveren.xa", "9.1", "ProjectPerformanceView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenProjectPerformance&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - InventoryCountView", "lid://dorveren.xa", "9.1", "InventoryCountView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenInventoryCount&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - InventoryCountLineView", "lid://dorveren.xa", "9.1", "InventoryCountLineView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenInventoryCountLine&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - AddressView", "lid://dorveren.xa", "9.1", "AddressView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenAddress&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - FailedPostingsView", "lid://dorveren.xa", "9.1", "FailedPostingsView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenFailedPostings&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - EventProfileView", "lid://dorveren.xa", "9.1", "EventProfileView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenEventProfile&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - ContactsView", "lid://dorveren.xa", "9.1", "ContactsView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&classMnemonic=CNTS&key_contactIdentifier={ID1}"),
            new ApplicationViewData("Dorveren XA - InventoryReceiptNoteEntryView", "lid://dorveren.xa", "9.1", "InventoryReceiptNoteEntryView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenInventoryReceiptNoteEntry&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - BankDetailsView", "lid://dorveren.xa", "9.1", "BankDetailsView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenBankDetails&ID1={ID1}&ID2={ID2}"),
            new ApplicationViewData("Dorveren XA - CurrencyDailyRateView", "lid://dorveren.xa", "9.1", "CurrencyDailyRateView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenCurrencyDailyRate&ID1={ID1}&ID2={ID2}&ID3={ID3}&ID4={ID4}"),
            new ApplicationViewData("Dorveren XA - CurrencyPeriodRateView", "lid://dorveren.xa", "9.1", "CurrencyPeriodRateView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenCurrencyPeriodRate&ID1={ID1}&ID2={ID2}&ID3={ID3}&ID4={ID4}"),
            new ApplicationViewData("Dorveren XA - HeldJournalView", "lid://dorveren.xa", "9.1", "HeldJournalView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenHeldJournal&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - AuthJournalView", "lid://dorveren.xa", "9.1", "AuthJournalView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenAuthJournal&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - JournalView", "lid://dorveren.xa", "9.1", "JournalView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenJournal&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - AnalysisCodeView", "lid://dorveren.xa", "9.1", "AnalysisCodeView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenAnalysisCode&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - AuthPaymentView", "lid://dorveren.xa", "9.1", "AuthPaymentView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenAuthPayment&ID1={ID1}"),
            new ApplicationViewData("Dorveren XA - AssetClassView", "lid://dorveren.xa", "9.1", "AssetClassView", "{Hostname}:{Port}?LogicalId={LogicalId}&IDF=1&accountingEntity={AccountingEntity}&location={Location}&viewId={ViewId}&request=updateController&interfaceAlias=dorverenAssetClass&ID1={ID1}")
        });

        /// <summary>
        /// Two fallback rows, one each for ERP versions 9 and 9.1, each with locale identifier "*"
        /// and fallback language code EN. FeatureActivated writes these after purging the older XA
        /// rows from the fallback list. The same read-only wrapping as the view table keeps the
        /// static data fixed.
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> ApplicationLanguageFallbackList =
            new ReadOnlyCollection<ApplicationLanguageFallback>(new[]
                {
                    new ApplicationLanguageFallback("Dorveren XA - Default", "lid://dorveren.xa", "9", "*", "EN"),
                    new ApplicationLanguageFallback("Dorveren XA - Default", "lid://dorveren.xa", "9.1", "*", "EN")
                });

        /// <summary>
        /// Holds the single diagnostic category that FeatureActivated registers under the core
        /// logging area, with event severity Error and trace severity Medium, before any other
        /// logging takes place.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>
                                                                    {
                                                                        Constants.XADiagnosticCategoryName
                                                                    };

        /// <summary>
        /// Gets the web title for the Dorveren XA application.
        /// </summary>
        public override string WebTitle
        {
            // Returns the XA site title constant unchanged.
            get
            {
                return Constants.XASiteTitle;
            }
        }

        /// <summary>
        /// Gets the web url for the Dorveren XA application.
        /// </summary>
        public override string WebURL
        {
            // Returns the XA site URL constant unchanged.
            get
            {
                return Constants.XASiteURL;
            }
        }

        /// <summary>
        /// Gets the web description for the Dorveren XA application.
        /// </summary>
        public override string WebDescription
        {
            // Returns the same XASiteTitle constant as WebTitle, so changing that constant changes
            // both the title and the description.
            get
            {
                return Constants.XASiteTitle;
            }
        }

        /// <summary>
        /// Gets the web template for the Dorveren XA application.
        /// </summary>
        public override string WebTemplate
        {
            // STS is SharePoint's template name for the standard team site.
            get
            {
                return "STS";
            }
        }

        /// <summary>
        /// Gets a value indicating whether to use unique permissions for the Dorveren XA application.
        /// </summary>
        public override bool UseUniquePermissions
        {
            // Constant true, whatever the state of the site or feature.
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets the web feature id for the Dorveren XA application.
        /// </summary>
        public override Guid WebFeatureId
        {
            // Returns XAWebFeatureId unchanged; the activation logic below never reads it.
            get
            {
                return Constants.XAWebFeatureId;
            }
        }

        /// <summary>
        /// This method is triggered when the XA feature is activated.
        /// </summary>
        /// <param name="properties">Feature event properties.</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Add the diagnostics before calling the base class as it has logging code with diagnostics
            Logger.AddDiagnosticsArea(CoreConstants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);

            // The diagnostics area is registered just before this call because, as the comment
            // above notes, the base logging depends on it. This call sits outside every try block
            // in the method. An exception from it therefore propagates to the caller, and none of
            // the list updates below run.
            base.FeatureActivated(properties);

            /*
                * Add default entries to the:
                * ApplicationViewsListName
                * ApplicationsListName
                * ApplicationLanguageFallbackViewName lists for XA Applications.
                */
            try
            {
                // Opens a new SPSite from the ID of the feature's parent site collection and
                // disposes it at the end of the using block. If Parent is not an SPSite, the as
                // cast yields null and reading ID throws NullReferenceException. Only the
                // outermost catch logs that case, and no list is touched.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    // This is the first of four independent try blocks. An exception here is
                    // logged, and the views, fallback and deployment steps still run.
                    try
                    {
                        // Trace calls pass event ID 0 and Medium severity under the XA diagnostic
                        // area category name; they only log and have no effect on control flow.
                        Logger.TraceToDeveloper(
                            "Updating the List - " + CoreConstants.ApplicationsListName + " for Dorveren XA Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.XADiagnosticAreaCategoryName);

                        // Every list used in this method is looked up by title in the root web of
                        // the opened site collection.
                        SPList appList = site.RootWeb.Lists[CoreConstants.ApplicationsListName];
                        if (appList != null)
                        {
                            #region Check if any previous entries exist and delete them first

                            // Query to find all entries for XA in Applications List
                            SPQuery spQuery = new SPQuery();
                            // This CAML filter selects every row whose LogicalID Prefix text
                            // equals the XA prefix. _x0020_ is SharePoint's encoding of a space in
                            // an internal field name. Rows of other applications are left alone,
                            // so re-activation replaces exactly the XA rows.
                            string query =
                                "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.xa</Value></Eq></Where>";
                            spQuery.Query = query;
                            // Only the rows matching the query come back, so listItems.Count is
                            // the number of XA application rows about to be removed.
                            SPListItemCollection listItems = appList.GetItems(spQuery);

                            // A null or empty result only writes a trace in the else branch. The
                            // add step below runs in both cases, so a first activation on an empty
                            // list simply adds the rows.
                            if (listItems != null && listItems.Count > 0)
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + listItems.Count + " records for lid://dorveren.xa in "
                                    + CoreConstants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);

                                // Store ids of all entries so that we may delete them one by one, cannot travese collection and delete at the same time inside the loop
                                List<int> itemIds = new List<int>();
                                foreach (SPListItem listItem in listItems)
                                {
                                    itemIds.Add(listItem.ID);
                                }

                                // Delete all entries
                                foreach (int itemId in itemIds)
                                {
                                    // Each row is fetched again by its stored ID from the list
                                    // itself, not from the query collection. Delete then removes
                                    // it from the list at once, and the null check skips any ID
                                    // that yields no item.
                                    SPListItem itemToBeDeleted = appList.GetItemById(itemId);
                                    if (itemToBeDeleted != null)
                                    {
                                        itemToBeDeleted.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + listItems.Count + " records for lid://dorveren.xa in "
                                    + CoreConstants.ApplicationsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);
                            }
                            else
                            {
                                // Nothing was found to delete, which is the normal path on a first
                                // activation. Control then continues to the add step just like the
                                // delete branch does.
                                Logger.TraceToDeveloper(
                                    "No existing records for lid://dorveren.xa in " + CoreConstants.ApplicationsListName
                                    + " while setting up Dorveren XA Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);
                            }

                            #endregion

                            Logger.TraceToDeveloper(
                                "Adding a record for lid://dorveren.xa in " + CoreConstants.ApplicationsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.XADiagnosticAreaCategoryName);

                            // DorverenXa - v9
                            SPListItem appListItem = appList.Items.Add();
                            // Two application rows are created, identical except for
                            // ERP_x0020_Version (9, then 9.1), which matches the two versions in
                            // the view and fallback tables. Context is stored as an empty string,
                            // and the drillback, favorites, navigation and init-message columns
                            // get fixed literals.
                            appListItem["Title"] = "Dorveren XA";
                            appListItem["LogicalID_x0020_Prefix"] = "lid://dorveren.xa";
                            appListItem["ERP_x0020_Version"] = "9";
                            appListItem["Context"] = string.Empty;
                            appListItem["DrillbackMethod"] = "JavascriptMessage";
                            appListItem["FavoritesMethod"] = "JavascriptMessage";
                            appListItem["NavigationMethod"] = "UniqueIFrame";
                            appListItem["App_x0020_Init_x0020_Message"] = @"Implicit";
                            // Update persists the new item; without it the field values set above
                            // are never saved.
                            appListItem.Update();

                            // DorverenXa - v9.1
                            appListItem = appList.Items.Add();
                            // The same variable now holds a new item from a second Items.Add call.
                            // The first item was already saved by the Update above, so replacing
                            // the reference loses nothing.
                            appListItem["Title"] = "Dorveren XA";
                            appListItem["LogicalID_x0020_Prefix"] = "lid://dorveren.xa";
                            appListItem["ERP_x0020_Version"] = "9.1";
                            appListItem["Context"] = string.Empty;
                            appListItem["DrillbackMethod"] = "JavascriptMessage";
                            appListItem["FavoritesMethod"] = "JavascriptMessage";
                            appListItem["NavigationMethod"] = "UniqueIFrame";
                            appListItem["App_x0020_Init_x0020_Message"] = @"Implicit";
                            appListItem.Update();

                            // This trace runs only after both Update calls have returned. A throw
                            // from either one skips it and goes to the catch below.
                            Logger.TraceToDeveloper(
                                "Successfully added a record for lid://dorveren.xa in " + CoreConstants.ApplicationsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.XADiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // Reached only when the list lookup returned null. The message is
                            // logged to operations at Error rather than traced, and nothing is
                            // deleted or added in this list.
                            Logger.LogToOperations(
                                "Unable to find the List - " + CoreConstants.ApplicationsListName
                                + "while setting up Dorveren XA Application. No records were added or deleted.",
                                0,
                                EventSeverity.Error,
                                Constants.XADiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception from the query, the deletes or the adds lands here.
                        // Deletions already made stay made, so the list can hold some, none or all
                        // of the XA rows until a later activation runs this step again.
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CoreConstants.ApplicationsListName
                            + " while setting up Dorveren XA Application.",
                            0,
                            EventSeverity.Error,
                            Constants.XADiagnosticAreaCategoryName);
                    }

                    // The second step applies the same purge-then-insert pattern to the
                    // application views list, whether or not the first step succeeded.
                    try
                    {
                        Logger.TraceToDeveloper(
                            "Updating the List - " + CoreConstants.ApplicationViewsListName + " for Dorveren XA Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.XADiagnosticAreaCategoryName);

                        SPList appViewsList = site.RootWeb.Lists[CoreConstants.ApplicationViewsListName];
                        if (appViewsList != null)
                        {
                            #region Check if any previous entries exist and delete them first

                            // Query to find all entries for XA in ApplicationView List
                            SPQuery spQuery = new SPQuery();
                            // This uses the same prefix filter as the applications step, so every
                            // XA view row of both versions is purged before the 80 table rows are
                            // written back.
                            string query =
                                "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.xa</Value></Eq></Where>";
                            spQuery.Query = query;
                            SPListItemCollection listItems = appViewsList.GetItems(spQuery);

                            // With no matching rows, the code only traces; the insert loop still
                            // runs and adds all 80 rows.
                            if (listItems != null && listItems.Count > 0)
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + listItems.Count + " records for lid://dorveren.xa in "
                                    + CoreConstants.ApplicationViewsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);

                                // Store ids of all entries so that we may delete them one by one, cannot travese collection and delete at the same time inside the loop
                                List<int> itemIds = new List<int>();
                                foreach (SPListItem listItem in listItems)
                                {
                                    itemIds.Add(listItem.ID);
                                }

                                // Delete all entries
                                foreach (int itemId in itemIds)
                                {
                                    // Rows are fetched again by ID and deleted one at a time; an
                                    // ID that yields null is skipped rather than treated as an
                                    // error.
                                    SPListItem itemToBeDeleted = appViewsList.GetItemById(itemId);
                                    if (itemToBeDeleted != null)
                                    {
                                        itemToBeDeleted.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + listItems.Count + " records for lid://dorveren.xa in "
                                    + CoreConstants.ApplicationViewsListName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "No existing records for lid://dorveren.xa in " + CoreConstants.ApplicationViewsListName
                                    + " while setting up Dorveren XA Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);
                            }

                            #endregion

                            Logger.TraceToDeveloper(
                                "Adding records for lid://dorveren.xa in " + CoreConstants.ApplicationViewsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.XADiagnosticAreaCategoryName);

                            // Adding new records
                            foreach (ApplicationViewData appView in ApplicationViewList)
                            {
                                // One list item is created per ApplicationViewData entry, 80 in
                                // total. Each Update is a separate write, so an exception partway
                                // through leaves only the rows saved before it, and the catch
                                // below logs the failure.
                                SPListItem appViewItem = appViewsList.Items.Add();
                                // Each field maps directly from the table entry. View_x0020_ID
                                // carries the view key, and URL_x0020_Template carries the
                                // template with its placeholders still unexpanded.
                                appViewItem["Title"] = appView.Title;
                                appViewItem["LogicalID_x0020_Prefix"] = appView.LogicalIDPrefix;
                                appViewItem["ERP_x0020_Version"] = appView.ERPVersion;
                                appViewItem["View_x0020_ID"] = appView.ViewID;
                                appViewItem["URL_x0020_Template"] = appView.URLTemplate;
                                appViewItem.Update();
                            }

                            // The count reported here is the size of the static table, not a count
                            // read back from the list.
                            Logger.TraceToDeveloper(
                                "Successfully added - " + ApplicationViewList.Count + " records for lid://dorveren.xa into "
                                + CoreConstants.ApplicationViewsListName,
                                0,
                                TraceSeverity.Medium,
                                Constants.XADiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // A missing views list is logged at Error, and both the purge and the
                            // insert are skipped for this list only; the fallback and deployment
                            // steps still follow.
                            Logger.LogToOperations(
                                "Unable to find the List - " + CoreConstants.ApplicationViewsListName
                                + " while setting up Dorveren XA Application. No records were added or deleted.",
                                0,
                                EventSeverity.Error,
                                Constants.XADiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch covers the views step only. The message names the views list,
                        // and control moves on to the fallback step.
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CoreConstants.ApplicationViewsListName
                            + " while setting up Dorveren XA Application.",
                            0,
                            EventSeverity.Error,
                            Constants.XADiagnosticAreaCategoryName);
                    }

                    // Updating New List
                    try
                    {
                        // The third step targets the list named by
                        // ApplicationLanguageFallbackViewName and is again keyed on the XA prefix.
                        Logger.TraceToDeveloper(
                            "Updating the List - " + CoreConstants.ApplicationLanguageFallbackViewName
                            + " for Dorveren XA Application",
                            0,
                            TraceSeverity.Medium,
                            Constants.XADiagnosticAreaCategoryName);

                        SPList appLanguageFallbackList = site.RootWeb.Lists[CoreConstants.ApplicationLanguageFallbackViewName];
                        // If the fallback list is absent, the two fallback rows are not written,
                        // but the BI deployment step still runs.
                        if (appLanguageFallbackList != null)
                        {
                            #region Check if any previous entries exist and delete them first

                            // Query to find all entries for XA in Language Fallback List
                            SPQuery spQuery = new SPQuery();
                            string query =
                                "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.xa</Value></Eq></Where>";
                            spQuery.Query = query;
                            SPListItemCollection listItems = appLanguageFallbackList.GetItems(spQuery);

                            // This count check only decides whether there is anything to delete;
                            // the insert below runs however many rows were removed.
                            if (listItems != null && listItems.Count > 0)
                            {
                                Logger.TraceToDeveloper(
                                    "Deleting " + listItems.Count + " records for lid://dorveren.xa in "
                                    + CoreConstants.ApplicationLanguageFallbackViewName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);

                                // Store ids of all entries so that we may delete them one by one, cannot travese collection and delete at the same time inside the loop
                                List<int> itemIds = new List<int>();
                                foreach (SPListItem listItem in listItems)
                                {
                                    itemIds.Add(listItem.ID);
                                }

                                // Delete all entries
                                foreach (int itemId in itemIds)
                                {
                                    SPListItem itemToBeDeleted = appLanguageFallbackList.GetItemById(itemId);
                                    if (itemToBeDeleted != null)
                                    {
                                        itemToBeDeleted.Delete();
                                    }
                                }

                                Logger.TraceToDeveloper(
                                    "Successfully deleted " + listItems.Count + " records for lid://dorveren.xa in "
                                    + CoreConstants.ApplicationLanguageFallbackViewName,
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper(
                                    "No existing records for lid://dorveren.xa in " + CoreConstants.ApplicationLanguageFallbackViewName
                                    + " while setting up Dorveren XA Application. No records were deleted.",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.XADiagnosticAreaCategoryName);
                            }

                            #endregion

                            Logger.TraceToDeveloper(
                                "Adding records for lid://dorveren.xa in " + CoreConstants.ApplicationLanguageFallbackViewName,
                                0,
                                TraceSeverity.Medium,
                                Constants.XADiagnosticAreaCategoryName);

                            // Adding new records
                            foreach (ApplicationLanguageFallback data in ApplicationLanguageFallbackList)
                            {
                                // Writes the two fallback rows, one per version. The locale "*"
                                // and the fallback code EN come straight from the static table.
                                SPListItem appViewItem = appLanguageFallbackList.Items.Add();
                                appViewItem["Title"] = data.Title;
                                appViewItem["LogicalID_x0020_Prefix"] = data.LogicalIDPrefix;
                                appViewItem["ERP_x0020_Version"] = data.ERPVersion;
                                appViewItem["LocaleIdentifier"] = data.LocaleIdentifier;
                                appViewItem["FallbackLanguageCode"] = data.FallbackLanguageCode;
                                appViewItem.Update();
                            }

                            // The reported count is the size of the static fallback table, which
                            // is two.
                            Logger.TraceToDeveloper(
                                "Successfully added - " + ApplicationLanguageFallbackList.Count + " records for lid://dorveren.xa into "
                                + CoreConstants.ApplicationLanguageFallbackViewName,
                                0,
                                TraceSeverity.Medium,
                                Constants.XADiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // A missing fallback list is logged at Error; nothing is purged or
                            // inserted in it.
                            Logger.LogToOperations(
                                "Unable to find the List - " + CoreConstants.ApplicationLanguageFallbackViewName
                                + " while setting up Dorveren XA Application. No records were added or deleted.",
                                0,
                                EventSeverity.Error,
                                Constants.XADiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch covers the fallback step only, so the deployment step below
                        // is still attempted.
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CoreConstants.ApplicationLanguageFallbackViewName
                            + " while setting up Dorveren XA Application.",
                            0,
                            EventSeverity.Error,
                            Constants.XADiagnosticAreaCategoryName);
                    }

                    // Create new Application Deployment list entry for Dorveren XA BI Configurations.
                    try
                    {
                        // Get the XA BI configuration farm property.
                        string xaBIConfigFarmProperty = Utilities.GetPropertyRecursive(Constants.XABIConfigurationFarmProperty);

                        // A null or empty property skips the whole deployment step without any
                        // trace. Otherwise the value must parse as an absolute URI further down.
                        if (!string.IsNullOrEmpty(xaBIConfigFarmProperty))
                        {
                            // The applications list is fetched again here because the earlier
                            // variable belonged to the first try block. At this point the list
                            // holds the XA rows just written plus any rows of other applications.
                            SPList appList = site.RootWeb.Lists[CoreConstants.ApplicationsListName];
                            // The deployment row is written only if the applications list already
                            // has a workspace BI row. This method never creates that row, so
                            // without it the step does nothing.
                            bool doesEntryExistsInAppList = CheckIfWorkspaceBIEntryExistsInAppList(appList);

                            if (doesEntryExistsInAppList)
                            {
                                // new Uri throws UriFormatException for a relative or malformed
                                // value. The catch of this step logs it, and nothing is deleted or
                                // written.
                                Uri configUri = new Uri(xaBIConfigFarmProperty);

                                // Get the configuration details from the configuratin farm property.
                                string hostname = configUri.Host;
                                // Uri.Port gives the scheme's default port when the value names
                                // none. A value with the https scheme and only a host therefore
                                // stores "443", while a value with an explicit port 8443 stores
                                // "8443".
                                string port = configUri.Port.ToString();
                                // This holds the scheme, for example https, which later decides
                                // Use_x0020_HTTPS. The path of the URI is never read, and the
                                // Context column is written as empty.
                                string contextPath = configUri.Scheme.ToString();

                                // If this lookup returns null, the step ends without deleting,
                                // adding or logging anything.
                                SPList appDeploymentList = site.RootWeb.Lists[CoreConstants.ApplicationDeploymentListName];

                                if (appDeploymentList != null)
                                {
                                    // Removing previous entrines from the list of the same logical ID (lid://dorveren.xa.bi).
                                    DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.XABIConfigurationFarmProperty);

                                    // Add a new entry for the XA BI configurations.s
                                    SPListItem appDeploymentListItem = appDeploymentList.Items.Add();
                                    // The constant XABIConfigurationFarmProperty serves both as
                                    // the farm property key read above and as the Logical ID
                                    // written here and matched by the purge. Each activation
                                    // therefore replaces the previous BI deployment row instead of
                                    // adding another one.
                                    appDeploymentListItem["Title"] = "Dorveren Workspace BI - XA";
                                    appDeploymentListItem["ContentTypeId"] = string.Empty;
                                    // The ERP version comes from the core BI version constant, not
                                    // from the 9 or 9.1 used in the other steps.
                                    appDeploymentListItem["ERP_x0020_Version"] = CoreConstants.DorverenInContextBIVersion;
                                    appDeploymentListItem["Logical_x0020_ID"] = Constants.XABIConfigurationFarmProperty;
                                    // A new GUID is generated on every activation and wrapped in
                                    // braces around Guid's default hyphenated 36-character form,
                                    // so this value changes each time the feature is re-activated.
                                    appDeploymentListItem["DorverenSiteLookup"] = "{" + Guid.NewGuid() + "}";
                                    appDeploymentListItem["Hostname"] = hostname;
                                    appDeploymentListItem["Port"] = port;
                                    appDeploymentListItem["Context"] = string.Empty;
                                    appDeploymentListItem["TenantId"] = string.Empty;
                                    // Uri already reports the scheme in lowercase, so the
                                    // upper-cased comparison is true exactly when the scheme is
                                    // https; http or any other scheme yields false.
                                    appDeploymentListItem["Use_x0020_HTTPS"] = contextPath.ToUpper().Equals("HTTPS") ? true : false;
                                    // A single Update persists every column set above as one new
                                    // row.
                                    appDeploymentListItem.Update();

                                    Logger.TraceToDeveloper(
                                        "Successfully added records for " + Constants.XABIConfigurationFarmProperty + " in "
                                        + CoreConstants.ApplicationDeploymentListName,
                                        0,
                                        TraceSeverity.Medium,
                                        Constants.XADiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures from the farm property read, URI parsing, the helper calls or
                        // the insert all end here. If the purge succeeded but the insert failed,
                        // no BI deployment row remains.
                        Logger.LogToOperations(
                            ex,
                            "Exception while updating the List - " + CoreConstants.ApplicationDeploymentListName
                            + " while setting up Dorveren XA Application.",
                            0,
                            EventSeverity.Error,
                            Constants.XADiagnosticAreaCategoryName);
                    }
                }
            }
            catch (Exception ex)
            {
                // This outermost catch handles failures outside the four inner try blocks, such as
                // opening or disposing the SPSite. Its message names three lists, but the failure
                // may come from site access itself.
                Logger.LogToOperations(
                    ex,
                    "Exception while updating the Lists - " + CoreConstants.ApplicationViewsListName + ", "
                    + CoreConstants.ApplicationsListName + ", and " + CoreConstants.ApplicationLanguageFallbackViewName
                    + " while setting up Dorveren XA Application.",
                    0,
                    EventSeverity.Error,
                    Constants.XADiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// This method is responsible to check if the enry for the Dorveren XA BI configurations exists in the Application
        /// list of the Dorveren site content. The entry is created when the Dorveren XA BI solution is imported and activated 
        /// in the ISC. The method returns "true" in case teh entry already exists, otherwise it returns "false". It is 
        /// important to check this becasue the Dorveren XA integration can be installed and setup, leaving the BI configurations
        /// empty.
        /// </summary>
        /// <param name="appList">The application list (name=Applications).</param>
        /// <returns>True if the entry already exists in the Application list, otherwise returns false.</returns>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            // The flag starts false, so a null list yields false without running a query, and the
            // caller then skips the BI deployment row.
            bool doesEntryExistsInAppList = false;

            if (appList != null)
            {
                // Query to find the XA entries for BI configurations in Application List.
                SPQuery spQuery = new SPQuery();
                // This filter matches rows whose LogicalID Prefix equals the workspace BI prefix.
                // One or more matches count as present, including duplicates.
                string query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                spQuery.Query = query;
                SPListItemCollection listItems = appList.GetItems(spQuery);

                // A null result and zero rows both yield false; the else branch only restates the
                // initial value.
                if (listItems != null && listItems.Count > 0)
                {
                    doesEntryExistsInAppList = true;
                }
                else
                {
                    doesEntryExistsInAppList = false;
                }
            }

            return doesEntryExistsInAppList;
        }

        /// <summary>
        /// Delete the previous enteries for the Workspace BI from the application deployment list.
        /// </summary>
        /// <param name="appDeploymentList">The application deployment list.</param>
        /// <param name="logicalId">The Workspace BI logical ID.</param>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            // Query prvious record if any exists.
            SPQuery spQuery = new SPQuery();
            // Builds a CAML filter on Logical_x0020_ID by placing logicalId directly inside the
            // Value element. The caller passes XABIConfigurationFarmProperty, so this matches the
            // rows FeatureActivated writes with that same Logical ID.
            string query = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + logicalId + "</Value></Eq></Where>";
            spQuery.Query = query;
            // Only the matched rows are returned, and these are the ones removed below.
            SPListItemCollection listItems = appDeploymentList.GetItems(spQuery);

            // A null collection and an empty one both leave the list untouched; only a non-empty
            // result reaches the delete loops.
            if (listItems != null)
            {
                if (listItems.Count <= 0)
                {
                    return;
                }

                // Store ids of all entries so that we may delete them one by one, cannot travese collection and delete at the same time inside the loop
                List<int> itemIds = new List<int>();
                foreach (SPListItem listItem in listItems)
                {
                    itemIds.Add(listItem.ID);
                }

                // Delete all entries
                foreach (int itemId in itemIds)
                {
                    // Each ID is fetched again and deleted on its own, and an ID that yields null
                    // is skipped. Exceptions are not caught here, so a failed delete propagates to
                    // the deployment step's catch and the new row is never added.
                    SPListItem itemToBeDeleted = appDeploymentList.GetItemById(itemId);
                    if (itemToBeDeleted != null)
                    {
                        itemToBeDeleted.Delete();
                    }
                }
            }
        }
    }
}
