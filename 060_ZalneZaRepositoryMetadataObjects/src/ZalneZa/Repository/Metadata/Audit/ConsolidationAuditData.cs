/*
 * Defines the typed audit records for consolidation events and the catalogue that describes those
 * events. Each sealed AuditData subclass passes one ConsolidationAuditEvents id, from 26 to 38, to
 * its base constructor. Each also exposes the same eight string properties, and every property
 * reads and writes one AuditCustomColumn through the inherited Get and Set.
 * ConsolidationAuditEvents builds a dictionary in its constructor that maps every id from 1 to 38
 * to an AuditEvent. That event holds a localized name and an eight-entry column list whose literal
 * names equal those property names, so a record's fields line up with its event's column
 * descriptions. Callers find events by id through the indexer, or enumerate all of them.
 */
using System.Collections.Generic;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Audit
{
    /// <summary>
    /// Container class for audit data information related to the simulation on.
    /// </summary>
    public sealed class SimulationOnAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SimulationOnAuditData()
            : base(ConsolidationAuditEvents.SimulationOn)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // YearInfo is stored in Cust1S72. That is the first column in the list AddEvent builds
            // for event 26, and there it carries the literal name "YearInfo", so a change to this
            // mapping must also be made in AddEvent.
            get
            {
                // The getter adds no default value and no conversion. Whatever the inherited Get
                // yields for Cust1S72 is handed back unchanged.
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                // The value goes straight to the inherited Set, and no length or null check is
                // made here. Any limit on the column therefore comes from AuditData or from what
                // stands behind it.
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            // Period is stored in Cust2S72, the second column in event 26's list, where it carries
            // the literal "Period".
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            // Scenario uses Cust3S72. YearInfo, Period and Scenario together fill all three
            // columns whose names end in S72, and no other property touches them.
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            // GroupInfo is the first property on the S200 columns and maps to Cust1S200, which
            // AddEvent lists as "GroupInfo".
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            // Reference maps to Cust2S200, a column separate from GroupInfo's, so setting one
            // property never changes the other's value.
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            // Module takes Cust3S200, the last of the three S200 columns used by this record.
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            // Result is the only property stored in Cust1S500. It is the seventh entry in
            // AddEvent's column list.
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            // ExtraData is the only property stored in a text column, CustText1, which is the last
            // of the eight entries in AddEvent's list. For example, setting ExtraData to "note"
            // calls Set(CustText1, "note").
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the simulation off.
    /// </summary>
    public sealed class SimulationOffAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SimulationOffAuditData()
            : base(ConsolidationAuditEvents.SimulationOff)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // SimulationOffAuditData has the same column layout as SimulationOnAuditData. The two
            // records differ only in the id 27 that the constructor hands to AuditData, so code
            // reading a stored record must use that id, not the fields, to tell them apart.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                // The value is written to Cust1S72, the column that event 27's AuditEvent
                // describes as "YearInfo".
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period writes Cust2S72. If this changed to another column, the stored value
                // would appear under a different caption than the one AddEvent attaches to event
                // 27.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                // Scenario is written to Cust3S72, which matches the third AuditColumn registered
                // for every event.
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                // GroupInfo writes Cust1S200, so records of events 26 and 27 place group
                // information in the same column.
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                // Reference goes to Cust2S200, the fifth column in the event's list.
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                // Module is written to Cust3S200, the sixth column described for event 27.
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                // Result is written to Cust1S500, so every record type here keeps its result in
                // the same column.
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData is written to CustText1. It is the only text column in the list, and
                // no other property here writes it.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the changed consolidation rule.
    /// </summary>
    public sealed class ChangedConsolidationRuleAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ChangedConsolidationRuleAuditData()
            : base(ConsolidationAuditEvents.ChangedConsolidationRule)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // ChangedConsolidationRuleAuditData is tied to id 28 through its constructor, and its
            // YearInfo getter reads Cust1S72, as every record in this file does.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                // Setting YearInfo stores the value for event 28 under the column that
                // ConsolidationAuditEvents labels with Audit_Column_YearInfo.
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period again lands in Cust2S72. No property in any of these records maps to a
                // column that AddEvent does not list.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                // GroupInfo is stored in Cust1S200, matching the fourth AuditColumn in event 28's
                // list.
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                // Module is written to Cust3S200. Swapping it with Reference's Cust2S200 would
                // make their captions from AddEvent show the wrong values.
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                // Result is stored in Cust1S500, the seventh described column.
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData writes CustText1. Like every setter here, it forwards the value with
                // no transformation.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the copy schedule data.
    /// </summary>
    public sealed class CopyScheduleDataAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CopyScheduleDataAuditData()
            : base(ConsolidationAuditEvents.CopyScheduleData)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // CopyScheduleDataAuditData carries id 29, and its YearInfo getter reads Cust1S72 like
            // the other records.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period for a copy-schedule-data record is stored in Cust2S72, the same column
                // used by events 26 to 28.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                // Scenario writes Cust3S72, so the three S72 columns together hold YearInfo,
                // Period and Scenario for event 29.
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                // Reference is stored in Cust2S200, which AddEvent gives the literal name
                // "Reference".
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                // Result for event 29 goes to Cust1S500.
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData is written to CustText1, the eighth and last column registered for
                // event 29.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the copy company data.
    /// </summary>
    public sealed class CopyCompanyDataAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CopyCompanyDataAuditData()
            : base(ConsolidationAuditEvents.CopyCompanyData)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // CopyCompanyDataAuditData binds its records to id 30. Reading YearInfo returns the
            // Cust1S72 value that the inherited Get supplies.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period writes Cust2S72, so readers of an event-30 record find the period under
                // the same caption as for the other events.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                // GroupInfo for event 30 is written to Cust1S200.
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                // Module is stored in Cust3S200, which matches the "Module" entry in event 30's
                // column list.
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData is written to CustText1. Event 30's AuditEvent captions that column
                // with Audit_Column_Extra.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the copy parameters.
    /// </summary>
    public sealed class CopyParametersAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CopyParametersAuditData()
            : base(ConsolidationAuditEvents.CopyParameters)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // CopyParametersAuditData is bound to id 31 through its constructor, and its YearInfo
            // getter reads Cust1S72.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period is written to Cust2S72 for event 31.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                // GroupInfo is stored in Cust1S200. The property name equals the literal
                // "GroupInfo" that AddEvent pairs with this column.
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                // Module is written to Cust3S200.
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData for event 31 is written to CustText1.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the copy group journals.
    /// </summary>
    public sealed class CopyGroupJournalsAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CopyGroupJournalsAuditData()
            : base(ConsolidationAuditEvents.CopyGroupJournals)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // CopyGroupJournalsAuditData is tied to id 32, and YearInfo comes from Cust1S72.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period is written to Cust2S72. Because this mapping is shared, code that builds
                // a record of any of these types can fill Period the same way.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                // GroupInfo for event 32 is stored in Cust1S200.
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                // Module is written to Cust3S200, the sixth of the eight columns.
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData is written to CustText1.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the carry forward schedules.
    /// </summary>
    public sealed class CarryForwardSchedulesAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CarryForwardSchedulesAuditData()
            : base(ConsolidationAuditEvents.CarryForwardSchedules)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // CarryForwardSchedulesAuditData records id 33, and its YearInfo getter reads Cust1S72
            // as the other records do.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period goes to Cust2S72.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                // GroupInfo is written to Cust1S200 for event 33.
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                // Result is stored in Cust1S500, which matches the "Result" entry in event 33's
                // list.
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData is written to CustText1.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the carry forward journals.
    /// </summary>
    public sealed class CarryForwardJournalsAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public CarryForwardJournalsAuditData()
            : base(ConsolidationAuditEvents.CarryForwardJournals)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // CarryForwardJournalsAuditData is bound to id 34, and YearInfo is read from Cust1S72.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                // Period is written to Cust2S72 for event 34.
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                // Reference is stored in Cust2S200.
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                // Result for event 34 goes to Cust1S500.
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the generate segment data.
    /// </summary>
    public sealed class GenerateSegmentDataAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public GenerateSegmentDataAuditData()
            : base(ConsolidationAuditEvents.GenerateSegmentData)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // GenerateSegmentDataAuditData carries id 35, and YearInfo again reads Cust1S72.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                // Scenario is written to Cust3S72.
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                // Reference is stored in Cust2S200 for event 35.
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData is written to CustText1, the text column captioned with
                // Audit_Column_Extra.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the sub group consolidation.
    /// </summary>
    public sealed class SubGroupConsolidationAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SubGroupConsolidationAuditData()
            : base(ConsolidationAuditEvents.SubGroupConsolidation)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // SubGroupConsolidationAuditData binds id 36 and reads YearInfo from Cust1S72.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                // GroupInfo for event 36 is written to Cust1S200.
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                // Result is stored in Cust1S500.
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the journal numbering.
    /// </summary>
    public sealed class JournalNumberingAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public JournalNumberingAuditData()
            : base(ConsolidationAuditEvents.JournalNumbering)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // JournalNumberingAuditData is tied to id 37, and YearInfo comes from Cust1S72.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                // Scenario for event 37 is written to Cust3S72.
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                // Module is written to Cust3S200.
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Container class for audit data information related to the simulation.
    /// </summary>
    public sealed class SimulationAuditData : AuditData
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public SimulationAuditData()
            : base(ConsolidationAuditEvents.Simulation)
        {
        }

        /// <summary>
        /// Year information.
        /// </summary>
        public string YearInfo
        {
            // SimulationAuditData is bound to id 38, the highest id registered by
            // ConsolidationAuditEvents, and its YearInfo getter reads Cust1S72.
            get
            {
                return Get(AuditCustomColumn.Cust1S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S72, value);
            }
        }

        /// <summary>
        /// Period.
        /// </summary>
        public string Period
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S72);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S72, value);
            }
        }

        /// <summary>
        /// Scenario.
        /// </summary>
        public string Scenario
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S72);
            }
            set
            {
                // Scenario is written to Cust3S72 for event 38.
                Set(AuditCustomColumn.Cust3S72, value);
            }
        }

        /// <summary>
        /// Group information.
        /// </summary>
        public string GroupInfo
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust1S200, value);
            }
        }

        /// <summary>
        /// Reference.
        /// </summary>
        public string Reference
        {
            get
            {
                return Get(AuditCustomColumn.Cust2S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust2S200, value);
            }
        }

        /// <summary>
        /// Module.
        /// </summary>
        public string Module
        {
            get
            {
                return Get(AuditCustomColumn.Cust3S200);
            }
            set
            {
                Set(AuditCustomColumn.Cust3S200, value);
            }
        }

        /// <summary>
        /// Result or status.
        /// </summary>
        public string Result
        {
            get
            {
                return Get(AuditCustomColumn.Cust1S500);
            }
            set
            {
                // Result is written to Cust1S500.
                Set(AuditCustomColumn.Cust1S500, value);
            }
        }

        /// <summary>
        /// Extra data.
        /// </summary>
        public string ExtraData
        {
            get
            {
                return Get(AuditCustomColumn.CustText1);
            }
            set
            {
                // ExtraData for event 38 is written to CustText1. With this the eight columns line
                // up for the last of the thirteen record types.
                Set(AuditCustomColumn.CustText1, value);
            }
        }
    }

    /// <summary>
    /// Audit events related to the consolidation.
    /// </summary>
    public sealed class ConsolidationAuditEvents : IAuditEvents
    {
        /// <summary>
        /// Created booking.
        /// </summary>
        public const int CreatedBooking = 1;

        /// <summary>
        /// Cancelled booking.
        /// </summary>
        public const int CancelledBooking = 2;

        /// <summary>
        /// Started consolidation.
        /// </summary>
        public const int StartedConsolidation = 3;

        /// <summary>
        /// Completed consolidation.
        /// </summary>
        public const int CompletedConsolidation = 4;

        /// <summary>
        /// Deleted company data.
        /// </summary>
        public const int DeleteCompanyData = 5;

        /// <summary>
        /// Deleted group data.
        /// </summary>
        public const int DeleteGroupData = 6;

        /// <summary>
        /// Error importing a file.
        /// </summary>
        public const int FileImportError = 7;

        /// <summary>
        /// Imported a file with no errors.
        /// </summary>
        public const int FileImportOk = 8;

        /// <summary>
        /// Carry forward cancelled.
        /// </summary>
        public const int CarryForwardCancelled = 9;

        /// <summary>
        /// Carry forward with no issues.
        /// </summary>
        public const int CarryFowardOk = 10;

        /// <summary>
        /// Consolidation import.
        /// </summary>
        public const int ConsolidationImport = 11;

        /// <summary>
        /// Database alignment company.
        /// </summary>
        public const int DatabaseAlignmentCompany = 12;

        /// <summary>
        /// Database alignment group.
        /// </summary>
        public const int DatabaseAlignmentGroup = 13;

        /// <summary>
        /// Delete calculations.
        /// </summary>
        public const int DeleteCalculations = 14;

        /// <summary>
        /// Calculate exchange rates.
        /// </summary>
        public const int CalculateExchangeRates = 15;

        /// <summary>
        /// Determine consolidation factor intercompany.
        /// </summary>
        public const int DetermineConsFactorIntercompany = 16;

        /// <summary>
        /// Delete settings.
        /// </summary>
        public const int DeleteSettings = 17;

        /// <summary>
        /// Determine consolidation methods.
        /// </summary>
        public const int DetermineConsMethods = 18;

        /// <summary>
        /// Copy consolidation methods settings.
        /// </summary>
        public const int CopyConsMethodsSettings = 19;

        /// <summary>
        /// Delete participation information.
        /// </summary>
        public const int DeleteParticipationInfo = 20;

        /// <summary>
        /// Delete intercompany factor settings.
        /// </summary>
        public const int DeleteInterCompanyFactorSettings = 21;

        /// <summary>
        /// Delete consolidation methods settings.
        /// </summary>
        public const int DeleteConsMethodsSettings = 22;

        /// <summary>
        /// Delete consolidation shares calculations.
        /// </summary>
        public const int DeleteConsSharesCalculations = 23;

        /// <summary>
        /// Unpost consolidation.
        /// </summary>
        public const int UnpostConsolidation = 24;

        /// <summary>
        /// Group to company consolidation.
        /// </summary>
        public const int Group2Company = 25;

        /// <summary>
        /// Simulation on.
        /// </summary>
        public const int SimulationOn = 26;

        /// <summary>
        /// Simulation off.
        /// </summary>
        public const int SimulationOff = 27;

        /// <summary>
        /// Changed consolidation rule.
        /// </summary>
        public const int ChangedConsolidationRule = 28;

        /// <summary>
        /// Copied schedule data.
        /// </summary>
        public const int CopyScheduleData = 29;

        /// <summary>
        /// Copied company data.
        /// </summary>
        public const int CopyCompanyData = 30;

        /// <summary>
        /// Copied parameters data.
        /// </summary>
        public const int CopyParameters = 31;

        /// <summary>
        /// Copied group journals data.
        /// </summary>
        public const int CopyGroupJournals = 32;

        /// <summary>
        /// Carry forward schedules.
        /// </summary>
        public const int CarryForwardSchedules = 33;

        /// <summary>
        /// Carry forward journals.
        /// </summary>
        public const int CarryForwardJournals = 34;

        /// <summary>
        /// Generate segment data sets.
        /// </summary>
        public const int GenerateSegmentData = 35;

        /// <summary>
        /// Sub group consolidation.
        /// </summary>
        public const int SubGroupConsolidation = 36;

        /// <summary>
        /// Journal numbering.
        /// </summary>
        public const int JournalNumbering = 37;

        /// <summary>
        /// Simulation.
        /// </summary>
        public const int Simulation = 38;

        #region Members

        /// <summary>
        /// This field maps each event id to its AuditEvent. It is filled only in the constructor,
        /// and no member shown here adds or removes entries afterwards, so lookups and enumeration
        /// see the same 38 events.
        /// </summary>
        private Dictionary<int, AuditEvent> _events;
        #endregion

        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ConsolidationAuditEvents()
        {
            // The dictionary has to exist before the first AddEvent call, because AddEvent writes
            // into it.
            _events = new Dictionary<int, AuditEvent>();

            // Registration runs in id order from 1 to 38, and each call pairs a constant with its
            // Strings_Metadata name. Adding an event means declaring a new constant and adding a
            // matching call here.
            AddEvent(CreatedBooking, Strings_Metadata.Audit_Event_CreatedBooking);
            AddEvent(CancelledBooking, Strings_Metadata.Audit_Event_CancelledBooking);
            AddEvent(StartedConsolidation, Strings_Metadata.Audit_Event_StartedConsolidation);
            AddEvent(CompletedConsolidation, Strings_Metadata.Audit_Event_CompletedConsolidation);
            AddEvent(DeleteCompanyData, Strings_Metadata.Audit_Event_DeleteCompanyData);
            AddEvent(DeleteGroupData, Strings_Metadata.Audit_Event_DeleteGroupData);
            AddEvent(FileImportError, Strings_Metadata.Audit_Event_FileImportError);
            AddEvent(FileImportOk, Strings_Metadata.Audit_Event_FileImportOk);
            AddEvent(CarryForwardCancelled, Strings_Metadata.Audit_Event_CarryForwardCancelled);
            AddEvent(CarryFowardOk, Strings_Metadata.Audit_Event_CarryFowardOk);
            AddEvent(ConsolidationImport, Strings_Metadata.Audit_Event_ConsolidationImport);
            AddEvent(DatabaseAlignmentCompany, Strings_Metadata.Audit_Event_DatabaseAlignmentCompany);
            AddEvent(DatabaseAlignmentGroup, Strings_Metadata.Audit_Event_DatabaseAlignmentGroup);
            AddEvent(DeleteCalculations, Strings_Metadata.Audit_Event_DeleteCalculations);
            AddEvent(CalculateExchangeRates, Strings_Metadata.Audit_Event_CalculateExchangeRates);
            AddEvent(DetermineConsFactorIntercompany, Strings_Metadata.Audit_Event_DetermineConsFactorIntercompany);
            AddEvent(DeleteSettings, Strings_Metadata.Audit_Event_DeleteSettings);
            AddEvent(DetermineConsMethods, Strings_Metadata.Audit_Event_DetermineConsMethods);
            AddEvent(CopyConsMethodsSettings, Strings_Metadata.Audit_Event_CopyConsMethodsSettings);
            AddEvent(DeleteParticipationInfo, Strings_Metadata.Audit_Event_DeleteParticipationInfo);
            AddEvent(DeleteInterCompanyFactorSettings, Strings_Metadata.Audit_Event_DeleteInterCompanyFactorSettings);
            AddEvent(DeleteConsMethodsSettings, Strings_Metadata.Audit_Event_DeleteConsMethodsSettings);
            AddEvent(DeleteConsSharesCalculations, Strings_Metadata.Audit_Event_DeleteConsSharesCalculations);
            AddEvent(UnpostConsolidation, Strings_Metadata.Audit_Event_UnpostConsolidation);
            AddEvent(Group2Company, Strings_Metadata.Audit_Event_Group2Company);
            // Ids 26 to 38 are the ones the AuditData subclasses above pass to their base
            // constructors. Their registered column lists match those classes' eight properties.
            AddEvent(SimulationOn, Strings_Metadata.Audit_Event_SimulationOn);
            AddEvent(SimulationOff, Strings_Metadata.Audit_Event_SimulationOff);
            AddEvent(ChangedConsolidationRule, Strings_Metadata.Audit_Event_ChangedConsolidationRule);
            AddEvent(CopyScheduleData, Strings_Metadata.Audit_Event_CopyScheduleData);
            AddEvent(CopyCompanyData, Strings_Metadata.Audit_Event_CopyCompanyData);
            AddEvent(CopyParameters, Strings_Metadata.Audit_Event_CopyParameters);
            AddEvent(CopyGroupJournals, Strings_Metadata.Audit_Event_CopyGroupJournals);
            AddEvent(CarryForwardSchedules, Strings_Metadata.Audit_Event_CarryForwardSchedules);
            AddEvent(CarryForwardJournals, Strings_Metadata.Audit_Event_CarryForwardJournals);
            AddEvent(GenerateSegmentData, Strings_Metadata.Audit_Event_GenerateSegmentData);
            AddEvent(SubGroupConsolidation, Strings_Metadata.Audit_Event_SubGroupConsolidation);
            AddEvent(JournalNumbering, Strings_Metadata.Audit_Event_JournalNumbering);
            // After this last call the dictionary holds 38 entries, and Count reports that number.
            AddEvent(Simulation, Strings_Metadata.Audit_Event_Simulation);
        }

        #endregion

        #region Indexer

        /// <summary>
        /// Returns an event.
        /// </summary>
        /// <param name="id">Unique identification.</param>
        /// <returns>Audit event.</returns>
        public AuditEvent this[int id]
        {
            get
            {
                // The variable starts as null, and that is the value returned when the id is not
                // registered.
                AuditEvent auditEvent = null;

                // The boolean result of TryGetValue is ignored. On a miss, the out argument is set
                // to null, so an id such as 0 or 39 returns null instead of throwing
                // KeyNotFoundException, and callers must check for null.
                _events.TryGetValue(id, out auditEvent);

                return auditEvent;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds a new event to the list.
        /// </summary>
        /// <param name="id">Unique identification.</param>
        /// <param name="name">Localized name.</param>
        private void AddEvent(int id, string name)
        {
            // A new list is built on every call, so no two events share one column list instance.
            // Each AuditColumn pairs a custom column with a literal equal to the matching property
            // name on the AuditData records, plus a Strings_Metadata caption. The third AuditEvent
            // argument is the empty string for every event.
            var auditEvent = new AuditEvent(id, name, string.Empty,
                                 new List<AuditColumn>() {
                        new AuditColumn(AuditCustomColumn.Cust1S72, "YearInfo", Strings_Metadata.Audit_Column_YearInfo),
                        new AuditColumn(AuditCustomColumn.Cust2S72, "Period", Strings_Metadata.Audit_Column_Period),
                        new AuditColumn(AuditCustomColumn.Cust3S72, "Scenario", Strings_Metadata.Audit_Column_Scenario),
                        new AuditColumn(AuditCustomColumn.Cust1S200, "GroupInfo", Strings_Metadata.Audit_Column_GroupInfo),
                        new AuditColumn(AuditCustomColumn.Cust2S200, "Reference", Strings_Metadata.Audit_Column_Reference),
                        new AuditColumn(AuditCustomColumn.Cust3S200, "Module", Strings_Metadata.Audit_Column_Module),
                        new AuditColumn(AuditCustomColumn.Cust1S500, "Result", Strings_Metadata.Audit_Column_Result),
                        new AuditColumn(AuditCustomColumn.CustText1, "ExtraData", Strings_Metadata.Audit_Column_Extra)}
            );

            // Dictionary.Add throws ArgumentException on a duplicate key. If two constants shared
            // a value, the constructor would fail, so new ids must be unique.
            _events.Add(id, auditEvent);
        }

        #endregion

        #region IAuditEvents members

        /// <summary>
        /// Returns the number of elements in the enumerator.
        /// </summary>
        public int Count
        {
            // Count returns the dictionary's entry count, which is 38 once the constructor has
            // run.
            get { return _events.Count; }
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the elements.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator<AuditEvent> GetEnumerator()
        {
            // Only the AuditEvent values are enumerated, not the ids. Dictionary does not document
            // its enumeration order, so callers that need id order should sort.
            return _events.Values.GetEnumerator();
        }

        /// <summary>
        /// Gets an enumerator that can iterate through the elements.
        /// </summary>
        /// <returns>Enumerator.</returns>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the generic one, so both kinds of foreach
            // see the same sequence of events.
            return GetEnumerator();
        }
        #endregion
    }
}
