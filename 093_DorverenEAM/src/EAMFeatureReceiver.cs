/*
 * Seeds the site collection's root-web configuration lists with the rows the EAM application needs
 * when the feature is activated. The property overrides supply the site settings to the base
 * receiver. FeatureActivated then works through six lists in turn: application entries, view URL
 * templates, language fallbacks, version compatibility, an optional BI deployment row, and
 * entity-type mappings. Each list has its own try block, so a failure is logged and the next list
 * is still processed. Most lists first lose every row carrying the EAM logical ID prefix and are
 * then refilled from the static tables, so reactivation replaces rows rather than piling them up;
 * the entity mapping list instead only gains codes it lacks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.Administration;
using CompanyOnConstants = Dorveren.CompanyOn.Core.Constants;

namespace Dorveren.EAM
{
    /// <summary>
    /// Site-scoped feature receiver for the EAM site. The overridden properties describe the site
    /// to the base receiver, the private structs and static tables hold the rows to write, and
    /// FeatureActivated plus two private helpers write them.
    /// </summary>
    public class EAMFeatureReceiver : CompanyOnFeatureReceiver
    {
        /// <summary>
        /// Title handed to the base receiver for the EAM web; it comes from the shared constants
        /// rather than a literal.
        /// </summary>
        public override string webTitle
        {
            // Read on every access, with no caching; the value is fixed by the constant.
            get
            {
                return Constants.EAMSiteTitle;
            }
        }

        /// <summary>
        /// Relative URL of the EAM web as given to the base receiver, also taken from the
        /// constants.
        /// </summary>
        public override string webURL
        {
            get
            {
                return Constants.EAMSiteURL;
            }
        }

        /// <summary>
        /// Reuses the title constant, so a change to the site title changes the description too.
        /// </summary>
        public override string webDescription
        {
            get
            {
                return Constants.EAMSiteTitle;
            }
        }

        /// <summary>
        /// "STS" is the SharePoint team site template name; the web is created from that template.
        /// </summary>
        public override string webTemplate
        {
            get
            {
                // Changing this string changes the template the base receiver is given, and with
                // it the lists and features a new web starts with.
                return "STS";
            }
        }

        /// <summary>
        /// Returning true asks for the EAM web to stop inheriting permissions from its parent.
        /// </summary>
        public override bool useUniquePermissions
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// ID of the web-scoped feature tied to the EAM site, read from the constants.
        /// </summary>
        public override Guid webFeatureId
        {
            get
            {
                return Constants.EAMWebFeatureId;
            }
        }

        /// <summary>
        /// One row for the application views list: a named view of one application version and the
        /// URL template that opens it.
        /// </summary>
        private struct ApplicationViewData
        {
            /// <summary>
            /// Display title of the row, e.g. "... version 8.5 - Home", written to the Title
            /// column.
            /// </summary>
            public readonly string Title;
            /// <summary>
            /// Logical ID prefix that groups the row with the EAM application; the delete query
            /// matches rows on this value.
            /// </summary>
            public readonly string LogicalIDPrefix;
            /// <summary>
            /// Application version the view belongs to, "8.5" or "10.2" in the table below; it
            /// pairs the view with the application row of the same version.
            /// </summary>
            public readonly string ERPVersion;
            /// <summary>
            /// View name written to the View ID column, e.g. "PurchaseOrderView".
            /// </summary>
            public readonly string ViewID;
            /// <summary>
            /// URL pattern with brace placeholders such as {Hostname}, {TenantId} or {ID1}; nothing
            /// here fills them, and they are stored as plain text.
            /// </summary>
            public readonly string URLTemplate;

            /// <summary>
            /// All five parameters are strings, so the compiler cannot catch swapped arguments; the
            /// order is title, prefix, version, view ID, template, and a swap would silently store
            /// values in the wrong columns.
            /// </summary>
            public ApplicationViewData(string title, string logicalIDPrefix, string erpVersion, string viewID, string urlTemplate)
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                ViewID = viewID;
                URLTemplate = urlTemplate;
            }
        }

        /// <summary>
        /// One row for the language fallback list: for one application version and locale, the
        /// language code to use instead.
        /// </summary>
        private struct ApplicationLanguageFallback
        {
            /// <summary>
            /// Row title, e.g. "... version 10.2 - de-DE", written to the Title column.
            /// </summary>
            public readonly string Title;
            /// <summary>
            /// Logical ID prefix used by the delete query that clears old rows.
            /// </summary>
            public readonly string LogicalIDPrefix;
            /// <summary>
            /// Application version the fallback applies to.
            /// </summary>
            public readonly string ERPVersion;
            /// <summary>
            /// Locale such as "nl-NL"; the tables below use "*" for the row titled "rest".
            /// </summary>
            public readonly string LocaleIdentifier;
            /// <summary>
            /// Language code written to the FallbackLanguageCode column; every row in the table
            /// below uses "EN".
            /// </summary>
            public readonly string FallbackLanguageCode;

            /// <summary>
            /// The parameter named localIdentifier fills LocaleIdentifier; the argument order is
            /// title, prefix, version, locale, fallback.
            /// </summary>
            public ApplicationLanguageFallback(string title, string logicalIDPrefix, string erpVersion, string localIdentifier, string fallbackLanguageCode)
            {
                Title = title;
                LogicalIDPrefix = logicalIDPrefix;
                ERPVersion = erpVersion;
                LocaleIdentifier = localIdentifier;
                FallbackLanguageCode = fallbackLanguageCode;
            }
        }

        /// <summary>
        /// One row for the version compatibility list, pairing an application version pattern with
        /// an older version it accepts as compatible.
        /// </summary>
        private struct ApplicationVersionCompatibilities
        {
            public readonly string Title;
            public readonly string LogicalIdPrefix;
            /// <summary>
            /// Written to the ERP_x0020_Version column, not a column of its own name; it may hold a
            /// wildcard, as "10.*" in the table below does.
            /// </summary>
            public readonly string ApplicationVersion;
            /// <summary>
            /// Written to the BackwardCompatibilityVersion column, e.g. "8.5".
            /// </summary>
            public readonly string BackwardCompatibilityVersion;

            /// <summary>
            /// Argument order is title, prefix, application version, backward version; all are
            /// strings, so a swap still compiles.
            /// </summary>
            public ApplicationVersionCompatibilities(string title, string logicalIdPrefix, string applicationVersion, string backwardCompatibilityVersion)
            {
                Title = title;
                LogicalIdPrefix = logicalIdPrefix;
                ApplicationVersion = applicationVersion;
                BackwardCompatibilityVersion = backwardCompatibilityVersion;
            }
        }
         
        /// <summary>
        /// Maps one EAM entity code, such as "OBJ" or "PORD", to the name of a standard entity
        /// type. The standard name has to match the "Dorveren_x0020_Entity_x0020_Type" value of a row
        /// in the standard entity types list, or no mapping row is written for that code.
        /// </summary>
        struct DorverenApplicationSpecificEntityTypes
        {
            /// <summary>
            /// Carried on each entry, but FeatureActivated writes the prefix as a literal when it
            /// creates mapping rows.
            /// </summary>
            public readonly string LogicalIdPrefix;
            /// <summary>
            /// EAM entity code; it is compared case-sensitively with the Application Entity Type of
            /// existing mapping rows.
            /// </summary>
            public readonly string ApplicationSpecificEntity;
            /// <summary>
            /// Standard entity type name looked up by exact text in the standard entity types list.
            /// </summary>
            public readonly string DorverenStandardEntity;

            /// <summary>
            /// The parameter logicalIfPrefix fills LogicalIdPrefix; the argument order is prefix,
            /// code, standard name.
            /// </summary>
            public DorverenApplicationSpecificEntityTypes(string logicalIfPrefix, string applicationSpecificEntity, string dorverenStandardEntity)
            {
                LogicalIdPrefix = logicalIfPrefix;
                ApplicationSpecificEntity = applicationSpecificEntity;
                DorverenStandardEntity = dorverenStandardEntity;
            }
        }

        /// <summary>
        /// Read-only table of code-to-standard-type mappings. Its order sets the order in which new
        /// mapping rows are created. Several codes share one standard name: AGR and CONT both map
        /// to DorverenContract, and QUOT and RFQR both map to DorverenQuotation. Each code gets its
        /// own mapping row that points at the same standard entity item. Wrapping the array in
        /// ReadOnlyCollection blocks Add and Remove through the IList.
        /// </summary>
        private static readonly IList<DorverenApplicationSpecificEntityTypes> applicationSpecificEntityList = new ReadOnlyCollection<DorverenApplicationSpecificEntityTypes>(new[]
        {
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","AGR","DorverenContract"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ARR","DorverenPricingSchedule"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CATL","DorverenCatalog"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CCAJ","DorverenContractAdjustment"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CCON","DorverenCustomerContract"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CCOP","DorverenCallCenterSetup"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CCSC","DorverenCustomerContractsChargeSubCategory"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CCSR","DorverenCustomerContractSourceCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CHNO","DorverenChangeNotice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CIFO","DorverenContactInformation"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CINV","DorverenCustomerInvoice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CITM","DorverenContractItems"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CLAI","DorverenWarrantyClaim"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CLAU","DorverenTermsAndConditions"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","COCT","DorverenCallCenter"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","COMM","DorverenCommodityCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","COMP","DorverenSupplierPartyMaster"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","COND","DorverenInspectionCondition"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CONT","DorverenContract"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","COUN","DorverenCountry"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CPPR","DorverenCapitalPlanningRequestPriority"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CPRQ","DorverenCapitalPlanningRequest"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CREN","DorverenRentalContract"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CREW","DorverenCrew"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CRIT","DorverenCriticalityIndex"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CSTC","DorverenCostCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CTCD","DorverenCustomerTemplateChargeDefinition"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CTMP","DorverenCustomerContractTemplate"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CURR","DorverenCurrency"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DEB","DorverenCustomerPartyMaster"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DEFM","DorverenDeferredMaintenance"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DEPO","DorverenDepot"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DEVC","DorverenDevice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DIAG","DorverenDiagnosticItem"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DISP","DorverenDispatch"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DOCK","DorverenOndockReceipt"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DOCU","DorverenDocument"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","DORL","DorverenOndockReceiptLine"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ECAT","DorverenEmmisonCategory"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","EEVL","DorverenEquipmentEvaluation"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","EIL","DorverenExternalInvoiceLine"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","EIV","DorverenExternalInvoice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ENSS","DorverenEnergyStarSetup"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","EOHY","DorverenEnterpriseOrganizationHierarchy"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ESPR","DorverenEntitySalesPrice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","EST","DorverenWorkOrderStandard"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ETA","DorverenExternalTariff"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ETP","DorverenWorkOrderTestPoint"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ETTP","DorverenExternalTariffType"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","EVNT","DorverenMaintenanceOrder"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FAC","DorverenFacility"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FBAD","DorverenFleetingBillingAdjustment"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FBIL","DorverenFleetBill"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FBLC","DorverenFleetBillCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FCUS","DorverenFleetCustomer"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FEXC","DorverenFleetException"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FIND","DorverenInspectionFinding"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FINV","DorverenFuelPhysicalInventory"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FLTP","DorverenFuelType"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FMRK","DorverenFleetMarkupCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FORM","DorverenFormulaDefinition"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FPA","DorverenFixedPayment"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FPST","DorverenPaymentStatus"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FTIC","DorverenFleetTicket"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FUEL","DorverenFuel"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","FULI","DorverenFuelIssue"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","GHG","DorverenGreenhouseGas"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","GROU","DorverenUserRole"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","INRH","DorverenInspectionResultHeader"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","INRL","DorverenInspectionResultLine"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","INSP","DorverenInspectionResult"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","INV","DorverenInvoice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","INVL","DorverenInvoiceLine"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","KPIS","DorverenDashboardKPI"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","KWBS","DorverenKnowledgeBase"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","LANG","DorverenLanguage"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","LOT","DorverenLot"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","MANU","DorverenManufacturer"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","MAPS","DorverenMap"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","MATL","DorverenMaterialList"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","MET","DorverenMeter"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","METH","DorverenInspectionMethod"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","MPAT","DorverenMaintenancePattern"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","MRC","DorverenDepartment"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","MSTD","DorverenMaterialStandard"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","NPOI","DorverenNonPOInvoice?"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","OAUD","DorverenEquipmentAudit"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","OBJ","DorverenEquipment"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","OBRI","DorverenReliabilityRankingIndex"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","OCLA","DorverenPurchaseOrderClause"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","OCRR","DorverenEquipmentCriticalityRiskRanking"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ORDT","DorverenOrderTerm"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ORG","DorverenOrganization"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","OTP","DorverenEquipmentTestPoint"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PART","DorverenItemMaster"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PCTP","DorverenPriceType"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PERI","DorverenPeriod"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PERM","DorverenPermit"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PERS","DorverenEmployee"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PEVL","DorverenItemEvaluation"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PICK","DorverenPickTicket"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PORD","DorverenPurchaseOrder"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PPCL","DorverenPipingClass"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PPM","DorverenPreventiveMaintenanceSchedule"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PPMP","DorverenPreventiveMaintenancePlan"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PREQ","DorverenProductionRequest"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PRIC","DorverenPriceCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PRNT","DorverenPrinter"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PROJ","DorverenProject"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PROV","DorverenServiceProvider"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PSCT","DorverenServiceCategory"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","PUMP","DorverenPump"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","QUAL","DorverenQualification"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","QUOT","DorverenQuotation"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RCEQ","DorverenRentalContractEquipment"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RECO","DorverenRequirement"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","REDC","DorverenReduction"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","REGN","DorverenRegion"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RELR","DorverenReliabilityRanking"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","REQ","DorverenRequisition"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RFQ","DorverenRFQ"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RFQR","DorverenQuotation"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RISK","DorverenRiskFocus"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RMA","DorverenReturnMaterialAuthorization"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ROLE","DorverenSecurityRole"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","ROUT","DorverenRoute"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RRAN","DorverenReliabilityRankingAnswer"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","RRLV","DorverenReliabiityRankingLevel"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","SCAT","DorverenServiceCatalog"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","SCHD","DorverenSchedule"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","SCOD","DorverenServiceCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","SERQ","DorverenServiceRequest"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","SHIF","DorverenShift"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","SHUT","DorverenShutdown"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","STOC","DorverenStock"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","STOR","DorverenStore"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","STWO","DorverenStandardWorkOrder"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","SVPB","DorverenServiceProblemCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TANK","DorverenTank"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TASK","DorverenTask"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TAX","DorverenTaxCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TOOL","DorverenTool"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TRAD","DorverenTrade"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TSPR","DorverenTemplateSalesPrice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TWOC","DorverenTemplateWorkOrderCriteria"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","UBRC","DorverenUtilityBillRateCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","UIVL","DorverenUtilityInvoiceLine"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","UOM","DorverenUnitOfMeasure"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","USER","DorverenUser"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","VHCL","DorverenVehicle"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","WKPK","DorverenWorkPackage"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","YEAR","DorverenBudgetYear"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","BARL","DorverenBarcodeLabel"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","BARP","DorverenBarcodePrinter"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","BARR","DorverenBarcodeReader"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","BBNT","DorverenBulletinBoardNotice"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","BORD","DorverenBlanketOrder"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","BUCO","DorverenBudgetCode"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","BUGR","DorverenBudgetGroup"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CAL","DorverenBudgetCalendar"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CALG","DorverenCalibrationGroup"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CAMP","DorverenCampaign"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","CARD","DorverenCreditCards"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","LOT","DorverenLot"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TANK","DorverenTank"),
           new DorverenApplicationSpecificEntityTypes("lid://dorveren.eam","TOOL","DorverenTool")
        });

        /// <summary>
        /// Read-only table of view rows: seven views for version 8.5 (Home, Documentation and five
        /// record views) and the same seven for 10.2, fourteen in total. Each is written to the
        /// application views list on activation. Adding a view for one version does not add it to
        /// the other.
        /// </summary>
        private static readonly IList<ApplicationViewData> applicationViewList = new ReadOnlyCollection<ApplicationViewData>(new[]                                                                                                   
                                                                                                               {
                                                                                                            /*Dorveren EAM version 8.5 */
                                                                                                            new ApplicationViewData("Dorveren EAM version 8.5 - Home", "lid://dorveren.eam","8.5","Home","{Hostname}:{Port}/{Context}/base/logindisp?tenant={TenantId}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 8.5 - Documentation", "lid://dorveren.eam","8.5","Documentation","{Hostname}:{Port}/{Context}/help/{LanguageCode}/eam/documentation.html"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 8.5 - PurchaseOrderLineView", "lid://dorveren.eam","8.5","PurchaseOrderLineView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&PurchaseOrder={ID1}&PurchaseOrderLineNumber={ID2}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 8.5 - PurchaseOrderView", "lid://dorveren.eam","8.5","PurchaseOrderView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&PurchaseOrder={ID1}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 8.5 - RequisitionView", "lid://dorveren.eam","8.5","RequisitionView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&Requisition={ID1}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 8.5 - MaintenanceOrderView", "lid://dorveren.eam","8.5","MaintenanceOrderView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&WorkOrder={ID1}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 8.5 - AssetMasterView", "lid://dorveren.eam","8.5","AssetMasterView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&Asset={ID1}"),
                                                                                                            
                                                                                                            /*Dorveren EAM version 10.2 */
                                                                                                            new ApplicationViewData("Dorveren EAM version 10.2 - Home", "lid://dorveren.eam","10.2","Home","{Hostname}:{Port}/{Context}/base/logindisp?tenant={TenantId}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 10.2 - Documentation", "lid://dorveren.eam","10.2","Documentation","{Hostname}:{Port}/{Context}/help/{LanguageCode}/eam/documentation.html"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 10.2 - PurchaseOrderLineView", "lid://dorveren.eam","10.2","PurchaseOrderLineView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&PurchaseOrder={ID1}&PurchaseOrderLineNumber={ID2}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 10.2 - PurchaseOrderView", "lid://dorveren.eam","10.2","PurchaseOrderView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&PurchaseOrder={ID1}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 10.2 - RequisitionView", "lid://dorveren.eam","10.2","RequisitionView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&Requisition={ID1}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 10.2 - MaintenanceOrderView", "lid://dorveren.eam","10.2","MaintenanceOrderView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&WorkOrder={ID1}"),
                                                                                                            new ApplicationViewData("Dorveren EAM version 10.2 - AssetMasterView", "lid://dorveren.eam","10.2","AssetMasterView","{Hostname}:{Port}/{Context}/base/ssoservlet?LogicalId={LogicalId}&TenantId={TenantId}&Location={Location}&AE={AccountingEntity}&ViewId={ViewId}&Asset={ID1}")
                                                                                                        });

        /// <summary>
        /// Read-only table of language fallback rows: nine named locales plus the "*" row for each
        /// of versions 8.5 and 10.2, so twenty rows are written. All of them fall back to "EN".
        /// </summary>
        private static readonly IList<ApplicationLanguageFallback> applicationLanguageFallbackList = new ReadOnlyCollection<ApplicationLanguageFallback>(new[]                                    
                                                                                                            {
                                                                                                                /*Dorveren EAM version 8.5 */
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - en-US", "lid://dorveren.eam","8.5","en-US","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - nl-NL", "lid://dorveren.eam","8.5","nl-NL","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - de-DE", "lid://dorveren.eam","8.5","de-DE","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - es-ES", "lid://dorveren.eam","8.5","es-ES","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - fr-FR", "lid://dorveren.eam","8.5","fr-FR","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - it-IT", "lid://dorveren.eam","8.5","it-IT","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - pt-BR", "lid://dorveren.eam","8.5","pt-BR","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - zh-CN", "lid://dorveren.eam","8.5","zh-CN","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - ja-JP", "lid://dorveren.eam","8.5","ja-JP","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 8.5 - rest", "lid://dorveren.eam","8.5","*","EN"),

                                                                                                                /*Dorveren EAM version 10.2 */ 
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - en-US", "lid://dorveren.eam","10.2","en-US","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - nl-NL", "lid://dorveren.eam","10.2","nl-NL","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - de-DE", "lid://dorveren.eam","10.2","de-DE","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - es-ES", "lid://dorveren.eam","10.2","es-ES","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - fr-FR", "lid://dorveren.eam","10.2","fr-FR","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - it-IT", "lid://dorveren.eam","10.2","it-IT","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - pt-BR", "lid://dorveren.eam","10.2","pt-BR","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - zh-CN", "lid://dorveren.eam","10.2","zh-CN","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - ja-JP", "lid://dorveren.eam","10.2","ja-JP","EN"),
                                                                                                                new ApplicationLanguageFallback("Dorveren EAM version 10.2 - rest", "lid://dorveren.eam","10.2","*","EN")

                                                                                                            });

        /// <summary>
        /// A single compatibility row: application version "10.*" with backward compatibility
        /// version "8.5". The logged count after the write is therefore 1.
        /// </summary>
        private static readonly IList<ApplicationVersionCompatibilities> appVersionCompatibilties = new ReadOnlyCollection<ApplicationVersionCompatibilities>(new[]
                                                                                                   {
                                                                                                       new ApplicationVersionCompatibilities("Dorveren EAM Version 8.5", "lid://dorveren.eam", "10.*", "8.5"),
                                                                                                   });

        /// <summary>
        /// Category list passed to Logger.AddDiagnosticsArea. It holds the one EAM diagnostic
        /// category name; it is a List rather than a read-only collection, but nothing here changes
        /// it.
        /// </summary>
        private static readonly List<string> diagnosticCategories = new List<string>() { Constants.EAMDiagnosticCategoryName };


        /// <summary>
        /// This is attached to the feature for Installing through SharePoint.
        /// The method creates a Company-On Application Entry, Company-On Application View Entry, 
        /// multiple Standard Entity Type entries, Deep Linking entries and Localization Entries.
        /// </summary>
        /// <param name="properties"></param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Runs before the base activation and before every Logger call below, so the logging
            // area and category are registered before anything is traced to them.
            Logger.AddDiagnosticsArea(CompanyOnConstants.DorverenCompanyOnLoggingArea, diagnosticCategories, EventSeverity.Error, TraceSeverity.Medium);
            // The base activation runs outside the try blocks. If it throws, the exception leaves
            // this method and none of the lists below are touched.
            base.FeatureActivated(properties);

            // Outer guard for opening the site; each list section below also has its own try, so
            // this catch mainly sees failures from obtaining the SPSite.
            try
            {

                // The feature's parent is expected to be an SPSite. If it is not, the as-cast
                // gives null, reading .ID throws, and the outer catch logs it. A new SPSite is
                // opened by ID and disposed by the using block, so this code owns that object and
                // not the one on the properties.
                using (SPSite site = new SPSite((properties.Feature.Parent as SPSite).ID))
                {
                    #region Application List Entry Data
                    // Application entries section: clears the EAM rows in the applications list,
                    // then adds one row per supported version.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationsListName + "for Dorveren EAM Application", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                        // Looked up by title through the list collection indexer. A missing list
                        // ends up either in the else branch below or in this section's catch.
                        SPList appList = site.RootWeb.Lists[CompanyOnConstants.ApplicationsListName];

                        if (appList != null)
                        {
                            //Perform Delete based on Logical ID Prefix
                            SPQuery query = new SPQuery();
                            // CAML filter matching only rows whose prefix column equals the EAM
                            // prefix; rows of other applications in the same list are left alone.
                            // "_x0020_" is SharePoint's encoding of a space in internal field
                            // names, so the column is "LogicalID Prefix".
                            string appListItemDeleteQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.eam</Value></Eq></Where>";
                            query.Query = appListItemDeleteQueryString;

                            // The query result is used only to find the IDs of the items to
                            // delete.
                            SPListItemCollection appListItems = appList.GetItems(query);
                            // A null or empty result skips deletion and goes to the trace in the
                            // else branch; adding still follows in both cases.
                            if(appListItems != null && appListItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + appListItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                                // IDs are copied out first and deleted in a second loop, so the
                                // query result is not changed while it is being enumerated.
                                List<int> deletableItems = new List<int>();
                                foreach (SPListItem item in appListItems)
                                {
                                    deletableItems.Add(item.ID);
                                }

                                foreach (int id in deletableItems)
                                {
                                    // Each item is fetched again by ID from the list before it is
                                    // deleted.
                                    var spItemToDelete = appList.GetItemById(id);
                                    if(spItemToDelete != null)
                                    {
                                        spItemToDelete.Delete();
                                    }
                                }
                                // Reports the count taken from the query result.
                                Logger.TraceToDeveloper("Successfully deleted " + appListItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationsListName + " while setting up Dorveren EAM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }

                            // Both version rows below are added after the delete, so reactivating
                            // the feature leaves exactly these two EAM rows, provided nothing
                            // throws in between.
                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.eam in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                            //Dorveren EAM version 8.5 (LogicalIdPrefix=lid://dorveren.eam ERPVersion=8.5 Context=Web DrillbackMethod=URLRedirect FavoritesMethod=URLredirect NavigationMethod=UniqueIFrame AppInitMessage=Implicit)
                            SPListItem appInstance1 = appList.Items.Add();
                            // Column values here are literals rather than a static table as in the
                            // other sections; a new version needs another block like this one and
                            // a change to the count in the trace below.
                            appInstance1["Title"] = "Dorveren EAM version 8.5";
                            appInstance1["LogicalID_x0020_Prefix"] = "lid://dorveren.eam";
                            appInstance1["ERP_x0020_Version"] = "8.5";
                            appInstance1["Context"] = "web";
                            appInstance1["DrillbackMethod"] = "URLRedirect";
                            appInstance1["FavoritesMethod"] = "URLRedirect";
                            appInstance1["NavigationMethod"] = "UniqueIFrame";
                            appInstance1["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Items.Add only creates the item in memory; Update saves it to the
                            // list. Without this call the row would not be stored.
                            appInstance1.Update();

                            //Dorveren EAM version 10.2 (LogicalIdPrefix=lid://dorveren.eam ERPVersion=10.2 Context=Web DrillbackMethod=JavascriptMessage FavoritesMethod=JavascriptMessage NavigationMethod=UniqueIFrame AppInitMessage=Implicit)
                            SPListItem appInstance2 = appList.Items.Add();
                            // Same columns as the 8.5 row; this row differs in version and in the
                            // drillback and favorites methods.
                            appInstance2["Title"] = "Dorveren EAM version 10.2";
                            appInstance2["LogicalID_x0020_Prefix"] = "lid://dorveren.eam";
                            appInstance2["ERP_x0020_Version"] = "10.2";
                            appInstance2["Context"] = "web";
                            appInstance2["DrillbackMethod"] = "JavascriptMessage";
                            appInstance2["FavoritesMethod"] = "JavascriptMessage";
                            appInstance2["NavigationMethod"] = "UniqueIFrame";
                            appInstance2["App_x0020_Init_x0020_Message"] = "Implicit";
                            // Saves the 10.2 row. If this throws, the 8.5 row is already stored
                            // and the catch below only logs.
                            appInstance2.Update();

                            // The count "2" in this message is a literal and does not follow the
                            // blocks above.
                            Logger.TraceToDeveloper("Successfully added 2 records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // With the list absent, nothing is deleted or added, the problem goes
                            // to the operations log at Error, and the next section still runs.
                            Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationsListName + "while setting up Dorveren EAM Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                        }
                    }
                    catch(Exception ex)
                    {
                        // Logs and continues. An exception after the delete loop leaves the EAM
                        // rows removed without their replacements until the feature is activated
                        // again.
                        Logger.LogToOperations(ex,
                            "Exception while updating the List - " + CompanyOnConstants.ApplicationsListName + "while setting up Dorveren EAM Application.",
                            0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Application List View Entry Data
                    // View entries section: the same delete-then-add pattern, driven by
                    // applicationViewList.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationViewsListName + "for Dorveren EAM Application", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                        // Looked up by title through the indexer, as in the section above.
                        SPList appViewList = site.RootWeb.Lists[CompanyOnConstants.ApplicationViewsListName];

                        if (appViewList != null)
                        {
                            //Perform Delete based on Logical ID Prefix
                            SPQuery query = new SPQuery();
                            // Same prefix filter as the applications list; only EAM view rows are
                            // removed.
                            string appListItemDeleteQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.eam</Value></Eq></Where>";
                            query.Query = appListItemDeleteQueryString;

                            SPListItemCollection appViewListItems = appViewList.GetItems(query);
                            // An empty or null result skips deletion; the fourteen rows are added
                            // either way.
                            if(appViewListItems != null && appViewListItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + appViewListItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                                // IDs are collected before deleting, so the query result is not
                                // changed while it is enumerated.
                                List<int> deletableItems = new List<int>();
                                foreach (SPListItem item in appViewListItems)
                                {
                                    deletableItems.Add(item.ID);
                                }

                                foreach (int id in deletableItems)
                                {
                                    var spItemToDelete = appViewList.GetItemById(id);
                                    if(spItemToDelete != null)
                                    {
                                        spItemToDelete.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + appViewListItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationViewsListName + " while setting up Dorveren EAM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding a record for lid://dorveren.eam in " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                            // One list item per table entry, in table order: 7 rows for 8.5
                            // followed by 7 for 10.2.
                            foreach (ApplicationViewData appViewEntry in applicationViewList)
                            {
                                SPListItem item = appViewList.Items.Add();
                                item["Title"] = appViewEntry.Title;
                                item["LogicalID_x0020_Prefix"] = appViewEntry.LogicalIDPrefix;
                                item["ERP_x0020_Version"] = appViewEntry.ERPVersion;
                                // Fills the internal columns "View ID" and "URL Template"; the URL
                                // template placeholders are stored unfilled.
                                item["View_x0020_ID"] = appViewEntry.ViewID;
                                item["URL_x0020_Template"] = appViewEntry.URLTemplate;
                                // Each row is saved on its own; a failure part way through leaves
                                // the rows saved before it, and the catch only logs.
                                item.Update();
                            }

                            // applicationViewList.Count gives 14 for the table as it stands.
                            Logger.TraceToDeveloper("Successfully added - " + applicationViewList.Count + " records for lid://dorveren.eam into " + CompanyOnConstants.ApplicationViewsListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            // Missing list: no rows are deleted or added, and the next section
                            // runs.
                            Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationViewsListName + " while setting up Dorveren EAM Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                        }
                    }
                    catch(Exception ex)
                    {
                        // Logs the exception and moves on to the language fallback section.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationViewsListName + " while setting up Dorveren EAM Application.",
                            0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Application Language Fall Back List 
                    // Language fallback section: delete-then-add driven by
                    // applicationLanguageFallbackList.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName + "for Dorveren EAM Application", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                        // The constant's name ends in ViewName, but it is used here as the title
                        // of a list.
                        SPList langFallBackList = site.RootWeb.Lists[CompanyOnConstants.ApplicationLanguageFallbackViewName];

                        if (langFallBackList != null)
                        {
                            //Perform Delete based on Logical ID Prefix
                            SPQuery query = new SPQuery();
                            // Same prefix filter on LogicalID_x0020_Prefix, so fallback rows of
                            // other applications stay.
                            string langFallbackDeleteQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.eam</Value></Eq></Where>";
                            query.Query = langFallbackDeleteQueryString;

                            SPListItemCollection langFallbackItems = langFallBackList.GetItems(query);
                            if(langFallbackItems != null && langFallbackItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + langFallbackItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                                // Two-phase deletion, as in the sections above: IDs first, then
                                // deletes.
                                List<int> deletableItems = new List<int>();
                                foreach (SPListItem item in langFallbackItems)
                                {
                                    deletableItems.Add(item.ID);
                                }

                                foreach (int id in deletableItems)
                                {
                                    var spItemToDelete = langFallBackList.GetItemById(id);
                                    if(spItemToDelete != null)
                                    {
                                        spItemToDelete.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + langFallbackItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren EAM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                            // Writes twenty rows: ten per version, each version's "*" row last.
                            foreach (ApplicationLanguageFallback langFallBackEntry in applicationLanguageFallbackList)
                            {
                                SPListItem item = langFallBackList.Items.Add();
                                item["Title"] = langFallBackEntry.Title;
                                item["LogicalID_x0020_Prefix"] = langFallBackEntry.LogicalIDPrefix;
                                item["ERP_x0020_Version"] = langFallBackEntry.ERPVersion;
                                // Fills the LocaleIdentifier and FallbackLanguageCode columns,
                                // whose internal names contain no encoded spaces.
                                item["LocaleIdentifier"] = langFallBackEntry.LocaleIdentifier;
                                item["FallbackLanguageCode"] = langFallBackEntry.FallbackLanguageCode;
                                item.Update();
                            }

                            // Count() here is the LINQ extension; on this IList it gives the same
                            // 20 as the Count property.
                            Logger.TraceToDeveloper("Successfully added - " + applicationLanguageFallbackList.Count() + " records for lid://dorveren.eam into " + CompanyOnConstants.ApplicationLanguageFallbackViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren EAM Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                        }
                    }
                    catch(Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationLanguageFallbackViewName + " while setting up Dorveren EAM Application.",
                            0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Application Version Compatibility List 
                    // Version compatibility section: delete-then-add driven by
                    // appVersionCompatibilties.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + "for Dorveren EAM Application", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                        // The list title comes from a constant spelled "Compatibilty"; the
                        // spelling has to match the constant as declared.
                        SPList appVersionCompatibilityList = site.RootWeb.Lists[CompanyOnConstants.ApplicationVersionCompatibiltyViewName];

                        if (appVersionCompatibilityList != null)
                        {
                            //Perform Delete based on Logical ID Prefix
                            SPQuery query = new SPQuery();
                            string appVersionCompatibilityDeleteQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.eam</Value></Eq></Where>";
                            query.Query = appVersionCompatibilityDeleteQueryString;

                            SPListItemCollection appVersionCompatibilityItems = appVersionCompatibilityList.GetItems(query);
                            // With no existing rows, the else branch traces that nothing was
                            // deleted; the add loop runs either way.
                            if(appVersionCompatibilityItems != null && appVersionCompatibilityItems.Count > 0)
                            {
                                Logger.TraceToDeveloper("Deleting " + appVersionCompatibilityItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                                // Two-phase deletion, IDs first, as in the other sections.
                                List<int> deletableItems = new List<int>();
                                foreach (SPListItem item in appVersionCompatibilityItems)
                                {
                                    deletableItems.Add(item.ID);
                                }

                                foreach (int id in deletableItems)
                                {
                                    var spItemToDelete = appVersionCompatibilityList.GetItemById(id);
                                    if(spItemToDelete != null)
                                    {
                                        spItemToDelete.Delete();
                                    }
                                }
                                Logger.TraceToDeveloper("Successfully deleted " + appVersionCompatibilityItems.Count + " records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }
                            else
                            {
                                Logger.TraceToDeveloper("No existing records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren EAM Application. No records were deleted.", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                            }

                            Logger.TraceToDeveloper("Adding records for lid://dorveren.eam in " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                            // Writes the single row from the table.
                            foreach (ApplicationVersionCompatibilities appVersionCompatibilityEntry in appVersionCompatibilties)
                            {
                                SPListItem item = appVersionCompatibilityList.Items.Add();
                                item["Title"] = appVersionCompatibilityEntry.Title;
                                item["LogicalID_x0020_Prefix"] = appVersionCompatibilityEntry.LogicalIdPrefix;
                                // ApplicationVersion goes into the ERP_x0020_Version column, the
                                // same column name the other lists use for the version, so this
                                // row's version is "10.*".
                                item["ERP_x0020_Version"] = appVersionCompatibilityEntry.ApplicationVersion;
                                item["BackwardCompatibilityVersion"] = appVersionCompatibilityEntry.BackwardCompatibilityVersion;
                                item.Update();
                            }

                            // Reports 1 for the table as it stands.
                            Logger.TraceToDeveloper("Successfully added - " + appVersionCompatibilties.Count + " records for lid://dorveren.eam into " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                        }
                        else
                        {
                            Logger.LogToOperations("Unable to find the List - " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren EAM Application. No records were added or deleted.", 0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationVersionCompatibiltyViewName + " while setting up Dorveren EAM Application.",
                            0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                    }

                    #endregion

                    #region Application Deployment List Entry Data
                    // BI deployment section. It acts only when the setting read below yields a
                    // non-empty value and the applications list already has a workspace BI row;
                    // otherwise it does nothing and logs nothing.
                    try
                    {
                        // The value is treated as an absolute URL below; null or empty skips the
                        // whole section.
                        string eamBIUrl = Utilities.GetPropertyRecursive (Constants.EAMBIConfigurationFarmProperty);

                        if(!string.IsNullOrEmpty(eamBIUrl))
                        {
                            // The applications list is fetched again here, separately from the
                            // first section.
                            SPList appList = site.RootWeb.Lists[CompanyOnConstants.ApplicationsListName];

                            // Gates the deployment row on a row with the workspace BI prefix
                            // existing in the applications list; a null list counts as not found.
                            bool eamWorkspaceBIEntryFound = CheckIfWorkspaceBIEntryExistsInAppList(appList);

                            if(eamWorkspaceBIEntryFound)
                            {
                                // new Uri throws UriFormatException for a value that is not an
                                // absolute URI, and this section's catch logs it. For an https URL
                                // with no explicit port, Port is the scheme default of 443, so
                                // "443" is stored; for http it would be 80.
                                Uri uriEamBi = new Uri(eamBIUrl);
                                var hostname = uriEamBi.Host;
                                var port = uriEamBi.Port;
                                string portNumber = port.ToString();
                                // Scheme is already a lower-case string, e.g. "https".
                                var protocol = uriEamBi.Scheme.ToString();

                                // Fetched by title; if it comes back null, nothing is written and
                                // no message is logged.
                                SPList appDeploymentList = site.RootWeb.Lists[CompanyOnConstants.ApplicationDeploymentListName];

                                if (appDeploymentList != null)
                                {
                                    //Perform Delete based on Logical ID
                                    DeleteExistingDeploymentListEnteries(appDeploymentList, Constants.EAMBIConfigurationFarmProperty);

                                    SPListItem depListItem = appDeploymentList.Items.Add();
                                    depListItem["Title"] = "Dorveren Workspace BI - EAM"; 
                                    depListItem["ContentTypeId"] = System.String.Empty; 
                                    // The version comes from the core constants rather than from
                                    // the EAM tables, so it does not follow the 8.5 or 10.2 rows.
                                    depListItem["ERP_x0020_Version"] = CompanyOnConstants.DorverenInContextBIVersion;
                                    // The Logical ID stored here is the same constant used as the
                                    // setting key above and as the delete key in the call before,
                                    // which is what lets the next activation find and replace this
                                    // row.
                                    depListItem["Logical_x0020_ID"] = Constants.EAMBIConfigurationFarmProperty;
                                    // A fresh GUID in braces on every activation, so this value
                                    // changes each time the row is recreated.
                                    depListItem["DorverenSiteLookup"] = "{" + Guid.NewGuid() + "}";
                                    depListItem["Hostname"] = hostname;
                                    depListItem["Port"] = portNumber;
                                    // Context and TenantId are written empty; only host, port and
                                    // the HTTPS flag come from the URL.
                                    depListItem["Context"] = string.Empty; 
                                    depListItem["TenantId"] = string.Empty; 
                                    // Case-insensitive by way of ToUpper: scheme "https" gives
                                    // true and "http" gives false.
                                    depListItem["Use_x0020_HTTPS"] = protocol.ToUpper().Equals("HTTPS");
                                    depListItem.Update();

                                    // Traced only after Update succeeds.
                                    Logger.TraceToDeveloper("Successfully added records for " + Constants.EAMBIConfigurationFarmProperty + " in " + CompanyOnConstants.ApplicationDeploymentListName, 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch(Exception ex)
                    {
                        // Catches URI parsing failures and list errors for this section; the
                        // mapping section still runs.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.ApplicationDeploymentListName + " while setting up Dorveren EAM Application.",
                            0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                    }
                    #endregion

                    #region Dorveren Business Context Entity Type Mapping
                    // Entity mapping section. Unlike the others it deletes nothing; it adds a
                    // mapping row only for codes that have no EAM mapping row yet, so existing
                    // rows, including edited ones, are kept.
                    try
                    {
                        Logger.TraceToDeveloper("Updating the List - " + CompanyOnConstants.DorverenBusinessContextEntityTypeMapping + "for Dorveren EAM Application", 0, TraceSeverity.Medium, Constants.EAMDiagnosticAreaCategoryName);

                        // Finds the list by exact Title with LINQ, which gives null instead of
                        // throwing when no list matches, so the null check below is what skips the
                        // section.
                        SPList listDorverenBusinessContextEntityTypeMapping = site.RootWeb.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == CompanyOnConstants.DorverenBusinessContextEntityTypeMapping);
                        if (listDorverenBusinessContextEntityTypeMapping != null)
                        {
                            // Also found by Title; it is not null-checked, so if it is missing the
                            // GetItems call below throws and the outer catch of this section logs
                            // it.
                            SPList standardEntityTypes = site.RootWeb.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == CompanyOnConstants.DorverenBusinessContextStandardEntityTypes);

                            SPQuery UneditableEntityItemQuery = new SPQuery();
                            // This list names its prefix column Logical_x0020_Id_x0020_Prefix,
                            // which differs from the LogicalID_x0020_Prefix used by the other
                            // lists.
                            UneditableEntityItemQuery.Query = "<Where><Eq><FieldRef Name='Logical_x0020_Id_x0020_Prefix' /><Value Type='Text'>lid://dorveren.eam</Value></Eq></Where>";
                            // ViewFields limits the loaded fields.
                            // "Application_x0020_Entity_x0020_T" is 32 characters long, the length
                            // at which SharePoint cuts internal names, so the full name does not
                            // appear.
                            UneditableEntityItemQuery.ViewFields = "<FieldRef Name='Dorveren_x0020_Entity_x0020_Type' />" +
                                                                    "<FieldRef Name='Application_x0020_Entity_x0020_T' />" +
                                                                    "<FieldRef Name='Logical_x0020_Id_x0020_Prefix' />" +
                                                                    "<FieldRef Name='DorverenContent' />" +
                                                                    "<FieldRef Name='Description' />";

                            // Existing EAM mapping rows, fetched once before the loop and scanned
                            // once for every table entry.
                            SPListItemCollection uneditableEntityListItems = listDorverenBusinessContextEntityTypeMapping.GetItems(UneditableEntityItemQuery);

                            SPQuery queryDorverenEntityItemQuery = new SPQuery();
                            // No Where clause: every standard entity type is fetched, with only
                            // its type name field loaded.
                            queryDorverenEntityItemQuery.ViewFields = "<FieldRef Name='Dorveren_x0020_Entity_x0020_Type' />";
                            SPListItemCollection dorverenEntityListItems = standardEntityTypes.GetItems(queryDorverenEntityItemQuery);

                            // Declared outside the loop so the per-entry catch message can name
                            // the code that failed.
                            string applicationSpecificEntity = string.Empty;
                            string dorverenStandardEntity = string.Empty;
                            foreach (DorverenApplicationSpecificEntityTypes entityList in applicationSpecificEntityList)
                            {
                                // A per-entry try: a failure on one code is logged and the loop
                                // carries on with the next.
                                try
                                {
                                    applicationSpecificEntity = entityList.ApplicationSpecificEntity;
                                    dorverenStandardEntity = entityList.DorverenStandardEntity;

                                    //For each Application Specific Entity, check if it is present in the Uneditable Item List. If item not present in miss, lookup the Entity item and Insert a new 
                                    //record in mapping list
                                    bool isItemPresentDb = false;
                                    // Linear scan of the existing rows; the work grows with table
                                    // entries times existing rows.
                                    foreach (SPListItem mappingItem1 in uneditableEntityListItems)
                                    {
                                        // Reset on each row and set on a match, after which break
                                        // leaves the loop, so the flag ends true only when some
                                        // row matched.
                                        isItemPresentDb = false;
                                        //check if the application entity is configured in Database
                                        if (mappingItem1["Application_x0020_Entity_x0020_T"].ToString().Equals(applicationSpecificEntity))
                                        {
                                            isItemPresentDb = true;
                                            break;
                                        }
                                    }

                                    // Only codes without an existing row reach the lookup of their
                                    // standard type.
                                    if (isItemPresentDb == false)
                                    {
                                        // Starts at 0 and is used only when a match sets the flag
                                        // below.
                                        int dorverenEntityItemId = 0;
                                        bool isDorverenEntityTypePresent = false;
                                        // Takes the first standard type whose name matches
                                        // exactly; with two rows of the same name, the lower one
                                        // in the result is ignored.
                                        foreach (SPListItem dorverenEntityItem in dorverenEntityListItems)
                                        {
                                            //check if the standard entity type is configured in Database
                                            if (dorverenEntityItem["Dorveren_x0020_Entity_x0020_Type"].ToString().Equals(dorverenStandardEntity))
                                            {
                                                isDorverenEntityTypePresent = true;
                                                dorverenEntityItemId = dorverenEntityItem.ID;
                                                break;
                                            }
                                        }

                                        // When no standard type matches, e.g. a name missing from
                                        // that list, the code is skipped without a log entry.
                                        if (isDorverenEntityTypePresent == true)
                                        {
                                            //Create a Record in List.
                                            SPListItem newRecord = listDorverenBusinessContextEntityTypeMapping.Items.Add();
                                            // Fields here are set by display name ("Logical Id
                                            // Prefix"), while the query above used internal names;
                                            // the list item indexer accepts either.
                                            newRecord["Logical Id Prefix"] = "lid://dorveren.eam";
                                            newRecord["Application Entity Type"] = applicationSpecificEntity;
                                            // The description is set to the code itself, e.g.
                                            // "PORD".
                                            newRecord["Description"] = applicationSpecificEntity;
                                            // DorverenContent is set to 1 on rows created here.
                                            newRecord["DorverenContent"] = 1;
                                            // The lookup points at the standard entity item by its
                                            // ID; the text part is only the display value, e.g. ID
                                            // 12 with text "DorverenPurchaseOrder".
                                            newRecord["Dorveren Entity Type"] = new SPFieldLookupValue(dorverenEntityItemId,dorverenStandardEntity);
                                            // Saved one row at a time, so rows created before a
                                            // later failure stay in the list.
                                            newRecord.Update();
                                        }
                                    }
                                }
                                catch (Exception except)
                                {
                                    // Names the failing code, e.g. "... Entity Item: CREW ...",
                                    // then the loop goes on to the next entry.
                                    Logger.LogToOperations(except,
                                    "Exception while updating the List - " + CompanyOnConstants.DorverenBusinessContextEntityTypeMapping + " Entity Item: "+ applicationSpecificEntity + "  while setting up Dorveren EAM Application.",
                                    0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Reached when a list lookup or one of the two GetItems calls fails; no
                        // mapping rows are added in that case.
                        Logger.LogToOperations(ex, "Exception while updating the List - " + CompanyOnConstants.DorverenBusinessContextEntityTypeMapping + " while setting up Dorveren EAM Application.",
                            0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
                    }
                    #endregion

                }
            }
            catch (Exception ex)
            {
                // Reached only by failures outside the section try blocks, such as opening the
                // site; its message names two lists although it guards the whole method body.
                Logger.LogToOperations(ex,
                    "Exception while updating the Lists - " + CompanyOnConstants.ApplicationViewsListName + ", and " + CompanyOnConstants.ApplicationsListName + " while setting up Dorveren EAM Application.",
                    0, EventSeverity.Error, Constants.EAMDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Returns true when the given list has at least one row whose LogicalID_x0020_Prefix
        /// equals the workspace BI prefix; a null list, a null result or zero rows give false. It
        /// only reads the list, despite the variable name containing "Delete".
        /// </summary>
        private bool CheckIfWorkspaceBIEntryExistsInAppList(SPList appList)
        {
            bool isFound = false;

            if(appList != null)
            {
                SPQuery query = new SPQuery();
                string appListItemDeleteQueryString = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix' /><Value Type='Text'>lid://dorveren.workspacebi</Value></Eq></Where>";
                query.Query = appListItemDeleteQueryString;

                SPListItemCollection appListItems = appList.GetItems(query);
                if(appListItems != null && appListItems.Count > 0)
                {
                    isFound = true;
                }
                else
                {
                    isFound = false;
                }
            }

            return isFound;
        }

        /// <summary>
        /// Deletes every row of the deployment list whose Logical_x0020_ID equals logicalId. A null
        /// result or zero matches returns without change. The value is HTML-encoded before it goes
        /// into the CAML text, so characters such as "&lt;" or "&amp;" do not break the query XML.
        /// IDs are collected before deleting, as in FeatureActivated.
        /// </summary>
        private void DeleteExistingDeploymentListEnteries(SPList appDeploymentList, string logicalId)
        {
            //Perform Delete based on Logical ID
            SPQuery query = new SPQuery();
            string appListDeleteQueryString = "<Where><Eq><FieldRef Name='Logical_x0020_ID' /><Value Type='Text'>" + SPEncode.HtmlEncode(logicalId) + "</Value></Eq></Where>";
            query.Query = appListDeleteQueryString;

            SPListItemCollection appListItems = appDeploymentList.GetItems(query);
            if(appListItems != null)
            {
                if(appListItems.Count <= 0)
                {
                    return;
                }

                List<int> deletableItems = new List<int>();
                foreach (SPListItem item in appListItems)
                {
                    deletableItems.Add(item.ID);
                }

                foreach (int id in deletableItems)
                {
                    var spItemToDelete = appDeploymentList.GetItemById(id);
                    if(spItemToDelete != null)
                    {
                        spItemToDelete.Delete();
                    }
                }
            }
        }
    }

}
