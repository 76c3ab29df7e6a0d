/*
 * Builds a fixed catalogue of object types and the named properties that belong to each one. Every
 * property carries a type name, a length and a nullable flag. The catalogue is stored in this
 * sorted list, keyed by type name, and is then frozen so that later Add calls do nothing.
 * GetPropertyLength and IsNullable look up a type and then one of its properties. They fall back
 * to int.MaxValue and true when either is missing. The two CheckPropertyLength overloads use these
 * lookups to reject values that are too long, or empty where empty is not allowed. Init must fill
 * the list before the read-only flag is set, because its own Add calls go through the override
 * that ignores additions once frozen.
 */
using System;
using System.Collections;
using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.ServerLibrary {

  /// <summary>
  /// A SortedList whose keys are object-type names and whose values are DWCoreObjectType instances.
  /// Keys use SortedList's default comparer, so a lookup must spell and case the name exactly as
  /// registered: "ModelCube" is found, "modelcube" is not. Passing a null key to the base lookup
  /// throws ArgumentNullException.
  /// </summary>
  public sealed class DWCoreObjectTypes : SortedList {

    /// <summary>
    /// Stays false while Init registers the types. It becomes true in SetToReadOnly, and no method
    /// here sets it back. Add depends on this flag, which is why Init can fill the list but nobody
    /// can add to it afterwards.
    /// </summary>
    private bool m_readOnly;

    /// <summary>
    /// Internal, so only code in the same assembly can create a catalogue. Every instance rebuilds
    /// the whole set of types from scratch.
    /// </summary>
    internal DWCoreObjectTypes() {
      // Runs the whole registration and then the freeze inside the constructor, so a caller never
      // sees a partly filled or still writable catalogue.
      this.Init();
    }

    /// <summary>Init DWCoreObjectTypes</summary>
    private void Init() {
      // objectTypes DICTIONNARY
      DWCoreObjectType ot = null;
      // propertys of one objectType of type DWCoreObjectType
      DWCoreProperty p = null;
        // Alea
      try {
        // Each block follows the same pattern. It creates a fresh type, adds its properties keyed
        // by their own names, and only then registers the type under its name. The empty catch
        // means a failure anywhere inside a block drops just that type while the remaining blocks
        // still run. A type dropped this way is absent from the list, so every check against it
        // falls back to "no limit, nullable".
        ot = new DWCoreObjectType("Alea");
        // Arguments are property name, type name, length and nullable flag. GetPropertyLength and
        // IsNullable later read the last two back through Length and Nullable. For Alea, a
        // Description of 201 characters is too long, while an empty one passes because the flag is
        // true.
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        // Alea's Name allows 300 characters, more than the 50 that most Name properties below
        // allow. Its false flag makes an empty string fail the empty check.
        p = new DWCoreProperty("Name", "String", 300, false);
        ot.DWCoreProperties.Add(p.Name, p);
        // Goes through the Add override below; the read-only flag is still false during Init, so
        // the entry is stored. If a type name were registered twice, SortedList.Add would throw
        // ArgumentException for the duplicate key. The catch would swallow it and the first
        // definition would stay in force.
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationAccountProperty
      try {
        // Same two-property shape as Alea, but Name is limited to 50 characters instead of 300.
        // Limits are always looked up per type, so the same property name can carry different
        // limits in different types.
        ot = new DWCoreObjectType("ApplicationAccountProperty");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationActivityLog
      try {
        // Every property of this type is nullable, so only the length check can ever fail for it.
        // Empty strings are always accepted.
        ot = new DWCoreObjectType("ApplicationActivityLog");
        p = new DWCoreProperty("Computer", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        // 1073741823 is 2^30 − 1, far above any other string limit here. In practice the length
        // check only matters for the shorter fields of this type.
        p = new DWCoreProperty("ExtendedInfo", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("GroupInfo", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("IPAdress", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Module", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Period", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Scenario", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        // Year is limited to 30 here but to 72 in ApplicationPlanningActivityLog, so the same
        // value can pass for one type and fail for the other.
        p = new DWCoreProperty("Year", "String", 30, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationBookingAccounting
      try {
        // Account is this type's only non-nullable property; the other fourteen accept empty
        // strings.
        ot = new DWCoreObjectType("ApplicationBookingAccounting");
        p = new DWCoreProperty("Account", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Assignment", "String", 30, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Company", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("CurrencyCode", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Detail", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Detail1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("InterCompany", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        // Schedule allows only 5 characters in this type. A 6-character value such as "Weekly"
        // throws DWCorePropertyLengthIsTooLongException with limit 5. ReportingSchedule declares
        // its own Schedule with 2000.
        p = new DWCoreProperty("Schedule", "String", 5, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationBookingData
      try {
        // Five properties are required here: BookingUser, Currency, LevelInfo, Period and
        // Scenario. An empty string in any of them throws DWCorePropertyIsEmptyException, while
        // the other twelve may be empty.
        ot = new DWCoreObjectType("ApplicationBookingData");
        p = new DWCoreProperty("AuditChecksum", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("BookingUser", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("CancelPeriod", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("CancelUser", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Category", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Currency", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("EndPeriod", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("GroupInfo", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("LevelInfo", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        // OperationCode allows 2000 characters, well above the 72-character fields around it.
        p = new DWCoreProperty("OperationCode", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OriginalCategory", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Period", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Scenario", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Stage", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("StartPeriod", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("TemplateName", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationBookingLock
      try {
        // Every property of this type is non-nullable, so an empty string in any of the four
        // fields is rejected.
        ot = new DWCoreObjectType("ApplicationBookingLock");
        p = new DWCoreProperty("Company", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Consolidation", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Period", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Scenario", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationBookingModule
      try {
        ot = new DWCoreObjectType("ApplicationBookingModule");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationBookingStore
      try {
        ot = new DWCoreObjectType("ApplicationBookingStore");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationBookingType
      try {
        ot = new DWCoreObjectType("ApplicationBookingType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationParticipation
      try {
        // Declares a single property, so every other column of a row checked against this type
        // falls back to "no limit, nullable".
        ot = new DWCoreObjectType("ApplicationParticipation");
        p = new DWCoreProperty("Company", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationParticipationChange
      try {
        // Holding, Period and Scenario are the required fields; the comment fields allow 2000
        // characters each.
        ot = new DWCoreObjectType("ApplicationParticipationChange");
        p = new DWCoreProperty("AmortizationEndPeriod", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("AmortizationLevel", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("AmortizationStartPeriod", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ChangeComment", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Comment", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DetailAccount", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DetailContraAccount", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Holding", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Period", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Scenario", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationParticipationEquity
      try {
        // Account is required here, while ApplicationParticipationReserve below declares Account
        // as nullable.
        ot = new DWCoreObjectType("ApplicationParticipationEquity");
        p = new DWCoreProperty("Account", "String", 72, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("AmortLevel", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Detail", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Level", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationParticipationReserve
      try {
        // Every property is nullable, including Account, so the empty check can never fire for
        // this type. Only the 72-character limits apply.
        ot = new DWCoreObjectType("ApplicationParticipationReserve");
        p = new DWCoreProperty("Account", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("AmortizationEndPeriod", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("AmortizationStartPeriod", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("AmortLevel", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ContraAccount", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DetailAccount", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DetailContraAccount", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Level", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PartnerSegment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ReserveAccount", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment1", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment2", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Segment3", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationPlanning
      try {
        // Shares the common Description (200, nullable) and Name (50, required) pair that many
        // types below repeat.
        ot = new DWCoreObjectType("ApplicationPlanning");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationPlanningActivityLog
      try {
        // Year here allows 72 characters, unlike ApplicationActivityLog's 30. Computer and
        // IPAdress allow 255.
        ot = new DWCoreObjectType("ApplicationPlanningActivityLog");
        p = new DWCoreProperty("Company", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Computer", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ExtendedInfo", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("IPAdress", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Period", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Scenario", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Year", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationPlanningDefinition
      try {
        // XML is both very long and non-nullable, so an empty string is rejected but practically
        // any length is accepted.
        ot = new DWCoreObjectType("ApplicationPlanningDefinition");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ApplicationReport
      try {
        // XMLReport is the only required property. Every descriptive field, including Caption and
        // Year, may be empty.
        ot = new DWCoreObjectType("ApplicationReport");
        p = new DWCoreProperty("Caption", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Entity", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Period", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Version", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLReport", "String", 1073741823, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Year", "String", 72, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // AuthorizationObject
      try {
        // AuthorizationObject's Name allows 255 characters, unlike the 50 of
        // AuthorizationObjectType just below.
        ot = new DWCoreObjectType("AuthorizationObject");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // AuthorizationObjectType
      try {
        ot = new DWCoreObjectType("AuthorizationObjectType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // AuthorizationSettingValue
      try {
        // Value is nullable with a 2000-character limit. This single-property pattern recurs for
        // the other setting-value types below.
        ot = new DWCoreObjectType("AuthorizationSettingValue");
        p = new DWCoreProperty("Value", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // DatabaseAuthenticationType
      try {
        ot = new DWCoreObjectType("DatabaseAuthenticationType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // DatabaseProvider
      try {
        ot = new DWCoreObjectType("DatabaseProvider");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // DatabaseProviderDataType
      try {
        // Beyond Name, both NativeTypeName (50) and SQLDefinition (200) are required, so either
        // being empty raises DWCorePropertyIsEmptyException.
        ot = new DWCoreObjectType("DatabaseProviderDataType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("NativeTypeName", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SQLDefinition", "String", 200, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // DatabaseProviderType
      try {
        // Caption is declared non-nullable here, whereas ApplicationReport declares it nullable.
        ot = new DWCoreObjectType("DatabaseProviderType");
        p = new DWCoreProperty("Caption", "String", 200, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // Model
      try {
        ot = new DWCoreObjectType("Model");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelApplicationView
      try {
        ot = new DWCoreObjectType("ModelApplicationView");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelAttribute
      try {
        // Uses unusually tight limits, Description 48 and Name 11. A 12-character name such as
        // "ProductGroup" is rejected as too long.
        ot = new DWCoreObjectType("ModelAttribute");
        p = new DWCoreProperty("DefaultValue", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 48, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 11, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelAttributeTable
      try {
        // Name is limited to 30 characters for this type.
        ot = new DWCoreObjectType("ModelAttributeTable");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 30, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelCube
      try {
        // Name allows only 8 characters. "SalesCube1" has 10, so 10 > 8 throws
        // DWCorePropertyLengthIsTooLongException("Name", 8); "Sales" passes.
        ot = new DWCoreObjectType("ModelCube");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 8, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelCubeStep
      try {
        // Declares no Name property, so a Name column in a row checked against this type has no
        // limit and may be empty.
        ot = new DWCoreObjectType("ModelCubeStep");
        p = new DWCoreProperty("MDXElementColumnSource", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXElementRowSource", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXSlicerMap", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelDimension
      try {
        // Same 8-character Name limit as ModelCube.
        ot = new DWCoreObjectType("ModelDimension");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 8, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelDimensionAttributeTableStep
      try {
        // MDXAttributeMap allows 500 characters and MDXProperty 2000; every property here is
        // nullable.
        ot = new DWCoreObjectType("ModelDimensionAttributeTableStep");
        p = new DWCoreProperty("MDXAttributeMap", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXCube", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXDimension", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXHierarchy", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXProperty", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelDimensionStep
      try {
        ot = new DWCoreObjectType("ModelDimensionStep");
        p = new DWCoreProperty("MDXCube", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXDimension", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXHierarchy", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXProperty", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelDimensionType
      try {
        ot = new DWCoreObjectType("ModelDimensionType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelDocumentationExcel
      try {
        // Templatename and DestinationFilename allow 255 characters. Properties are looked up by
        // the name exactly as written here.
        ot = new DWCoreObjectType("ModelDocumentationExcel");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DestinationFilename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Templatename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelDocumentationExcelStep
      try {
        ot = new DWCoreObjectType("ModelDocumentationExcelStep");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PageBreakLevel", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Range", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelDocumentationWord
      try {
        ot = new DWCoreObjectType("ModelDocumentationWord");
        p = new DWCoreProperty("Columnsize", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DestinationFilename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Header", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Templatename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelField
      try {
        // DefaultValue is non-nullable, so an empty string is rejected. A DBNull value is never
        // measured by the row check and is therefore accepted.
        ot = new DWCoreObjectType("ModelField");
        p = new DWCoreProperty("DefaultValue", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelImportExport
      try {
        ot = new DWCoreObjectType("ModelImportExport");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelImportExportColumn
      try {
        ot = new DWCoreObjectType("ModelImportExportColumn");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelMember
      try {
        // Name allows 71 characters, and Type is a required 5-character field, so an empty Type
        // fails the empty check.
        ot = new DWCoreObjectType("ModelMember");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 71, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Type", "String", 5, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelMemberAttributeValue
      try {
        ot = new DWCoreObjectType("ModelMemberAttributeValue");
        p = new DWCoreProperty("Value", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelParameterFile
      try {
        ot = new DWCoreObjectType("ModelParameterFile");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ExternalFilename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelReplication
      try {
        // LastParmeterFilename is registered with exactly this spelling. A column only matches it
        // when its name is spelled the same way; any other column name falls back to no limit.
        ot = new DWCoreObjectType("ModelReplication");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ExternalFilename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("LastParmeterFilename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("LastVariableInit", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelReplicationItem
      try {
        // Operation is limited to 5 characters and may be empty.
        ot = new DWCoreObjectType("ModelReplicationItem");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Operation", "String", 5, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelReplicationItemParameter
      try {
        ot = new DWCoreObjectType("ModelReplicationItemParameter");
        p = new DWCoreProperty("Value", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelReplicationItemType
      try {
        ot = new DWCoreObjectType("ModelReplicationItemType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelReplicationVariable
      try {
        // Value is nullable and effectively unbounded (2^30 − 1), unlike the 255-character Value
        // of ModelScriptParameter.
        ot = new DWCoreObjectType("ModelReplicationVariable");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Value", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelReplicationVariableSet
      try {
        ot = new DWCoreObjectType("ModelReplicationVariableSet");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ExternalFilename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelRule
      try {
        // CellType is limited to 5 characters, while Formula may be up to 2^30 − 1 characters.
        ot = new DWCoreObjectType("ModelRule");
        p = new DWCoreProperty("CellType", "String", 5, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Formula", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Target", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelRuleGroup
      try {
        ot = new DWCoreObjectType("ModelRuleGroup");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelScript
      try {
        ot = new DWCoreObjectType("ModelScript");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Script", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelScriptParameter
      try {
        ot = new DWCoreObjectType("ModelScriptParameter");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Value", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelSet
      try {
        // RecursiveMember uses the same 71-character limit as ModelMember's Name.
        ot = new DWCoreObjectType("ModelSet");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("RecursiveMember", "String", 71, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelSetMember
      try {
        // Only Name is declared, with 71 characters and required.
        ot = new DWCoreObjectType("ModelSetMember");
        p = new DWCoreProperty("Name", "String", 71, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelSetStep
      try {
        ot = new DWCoreObjectType("ModelSetStep");
        p = new DWCoreProperty("MDXCube", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXDimension", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXHierarchy", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXProperty", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelSQLList
      try {
        ot = new DWCoreObjectType("ModelSQLList");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelStoredProcedure
      try {
        ot = new DWCoreObjectType("ModelStoredProcedure");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelStoredProcedureParameter
      try {
        // As in ModelField, DefaultValue is required, so an empty string fails while DBNull passes
        // the row check.
        ot = new DWCoreObjectType("ModelStoredProcedureParameter");
        p = new DWCoreProperty("DefaultValue", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelSubcube
      try {
        ot = new DWCoreObjectType("ModelSubcube");
        p = new DWCoreProperty("Definition", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelSubcubeStep
      try {
        ot = new DWCoreObjectType("ModelSubcubeStep");
        p = new DWCoreProperty("MDXElementColumnSource", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXElementRowSource", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MDXSlicerMap", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelTable
      try {
        // Classification is an extra optional 50-character field next to the usual Description and
        // Name.
        ot = new DWCoreObjectType("ModelTable");
        p = new DWCoreProperty("Classification", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ModelView
      try {
        ot = new DWCoreObjectType("ModelView");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // Permission
      try {
        ot = new DWCoreObjectType("Permission");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLDefinition", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // PermissionType
      try {
        ot = new DWCoreObjectType("PermissionType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // Project
      try {
        ot = new DWCoreObjectType("Project");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectAlias
      try {
        // DatabaseName allows 300 characters; OldName shares Name's 50-character limit but may be
        // empty.
        ot = new DWCoreObjectType("ProjectAlias");
        p = new DWCoreProperty("DatabaseName", "String", 300, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OldName", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectCacheType
      try {
        ot = new DWCoreObjectType("ProjectCacheType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectCalculation
      try {
        // Name and OldName both allow 80 characters here, more than the common 50.
        ot = new DWCoreObjectType("ProjectCalculation");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 80, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OldName", "String", 80, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OwnerID", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectCommand
      try {
        ot = new DWCoreObjectType("ProjectCommand");
        p = new DWCoreProperty("CommandStatement", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectConsolidation
      try {
        ot = new DWCoreObjectType("ProjectConsolidation");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectContent
      try {
        // Caption and ContentVersion are both required; ContentVersion is limited to 30
        // characters.
        ot = new DWCoreObjectType("ProjectContent");
        p = new DWCoreProperty("Caption", "String", 200, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ContentVersion", "String", 30, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectContentUpdate
      try {
        ot = new DWCoreObjectType("ProjectContentUpdate");
        p = new DWCoreProperty("ContentVersion", "String", 30, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectCubeAttribute
      try {
        // RefreshDefinition is required, so an empty string is rejected even though the other
        // fields are optional.
        ot = new DWCoreObjectType("ProjectCubeAttribute");
        p = new DWCoreProperty("CubeName", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("RefreshDefinition", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLDefaultView", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectDataSource
      try {
        // ConnectionString allows 500 characters; all five properties are nullable apart from
        // Name.
        ot = new DWCoreObjectType("ProjectDataSource");
        p = new DWCoreProperty("ConnectionString", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DatabasePath", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectDataSourceSetting
      try {
        // All six properties are nullable, so only the length limits can fail for this type.
        ot = new DWCoreObjectType("ProjectDataSourceSetting");
        p = new DWCoreProperty("Password", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SAPClient", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SAPConnectionString", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SAPLanguage", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("UserName", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectDimensionAttribute
      try {
        // RefreshDefinition is required, as in ProjectCubeAttribute; the four attribute name
        // fields allow 500 characters each.
        ot = new DWCoreObjectType("ProjectDimensionAttribute");
        p = new DWCoreProperty("CubeName", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("DimensionName", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PrimaryAttributeCubeName", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PrimaryAttributeFieldName", "String", 500,true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("RefreshDefinition", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SecondaryAttributeCubeName", "String", 500,true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SecondaryAttributeFieldName", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectLanguage
      try {
        ot = new DWCoreObjectType("ProjectLanguage");
        // Culture is required and limited to 11 characters. SsoManualUser and
        // SsoManualUserProperty declare their own Culture with 20.
        p = new DWCoreProperty("Culture", "String", 11, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Value", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectList
      try {
        ot = new DWCoreObjectType("ProjectList");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 80, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OldName", "String", 80, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OwnerID", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        // byte[] properties use 2147483647, which equals int.MaxValue. An array's Length is an int
        // and can never exceed it, so for this nullable Stream neither check can ever fail.
        p = new DWCoreProperty("Stream", "byte[]", 2147483647, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLObjectRef", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectListType
      try {
        ot = new DWCoreObjectType("ProjectListType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        //ProjectMediaType
      try {
        // Another type that follows the common Description plus required Name pair.
        ot = new DWCoreObjectType("ProjectMediaType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectOrModelRole
      try {
        ot = new DWCoreObjectType("ProjectOrModelRole");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectOrModelRoleSetting
      try {
        // Value is the only property; role and user setting types further down use the same
        // 2000-character nullable shape.
        ot = new DWCoreObjectType("ProjectOrModelRoleSetting");
        p = new DWCoreProperty("Value", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectOrModelUserSetting
      try {
        ot = new DWCoreObjectType("ProjectOrModelUserSetting");
        p = new DWCoreProperty("Value", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectSharedMedia
      try {
        // MediaStream is a nullable byte[] property, so it is never rejected.
        ot = new DWCoreObjectType("ProjectSharedMedia");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Filename", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("MediaStream", "byte[]", 2147483647, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectSharedString
      try {
        ot = new DWCoreObjectType("ProjectSharedString");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectSharedStringType
      try {
        ot = new DWCoreObjectType("ProjectSharedStringType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectSharedStringValue
      try {
        // Content is limited to 255 characters here, while ProjectVariableValue's Content is
        // effectively unbounded.
        ot = new DWCoreObjectType("ProjectSharedStringValue");
        p = new DWCoreProperty("Content", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectStringHierarchy
      try {
        ot = new DWCoreObjectType("ProjectStringHierarchy");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectStringHierarchyMember
      try {
        ot = new DWCoreObjectType("ProjectStringHierarchyMember");
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectTask
      try {
        // DayOfWeek is limited to 8 characters. "Saturday" (8) passes, while "Wednesday" (9)
        // throws.
        ot = new DWCoreObjectType("ProjectTask");
        p = new DWCoreProperty("DayOfWeek", "String", 8, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectVariable
      try {
        ot = new DWCoreObjectType("ProjectVariable");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 80, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OldName", "String", 80, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectVariableRoleValue
      try {
        ot = new DWCoreObjectType("ProjectVariableRoleValue");
        p = new DWCoreProperty("Content", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ProjectVariableValue
      try {
        ot = new DWCoreObjectType("ProjectVariableValue");
        p = new DWCoreProperty("Content", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // RegisterredApplication
      try {
        // Key is required and may hold up to 2000 characters.
        ot = new DWCoreObjectType("RegisterredApplication");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Key", "String", 2000, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // Reporting
      try {
        ot = new DWCoreObjectType("Reporting");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SettingXML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingBook
      try {
        ot = new DWCoreObjectType("ReportingBook");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLPageSettings", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLSettings", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLToc", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingBookFolder
      try {
        // Name is nullable here, unlike most types, so an empty folder name passes both checks.
        ot = new DWCoreObjectType("ReportingBookFolder");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingBookFolderType
      try {
        ot = new DWCoreObjectType("ReportingBookFolderType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingBookReport
      try {
        // XMLSelection is the only property and is nullable.
        ot = new DWCoreObjectType("ReportingBookReport");
        p = new DWCoreProperty("XMLSelection", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingBookReportAction
      try {
        ot = new DWCoreObjectType("ReportingBookReportAction");
        p = new DWCoreProperty("XMLAction", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingBookReportType
      try {
        ot = new DWCoreObjectType("ReportingBookReportType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingBookType
      try {
        ot = new DWCoreObjectType("ReportingBookType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingFolder
      try {
        // As with ReportingBookFolder, Name is declared nullable, so an empty name is accepted.
        ot = new DWCoreObjectType("ReportingFolder");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingFolderPrint
      try {
        ot = new DWCoreObjectType("ReportingFolderPrint");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLPageLayout", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLPrintLayout", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingFolderType
      try {
        ot = new DWCoreObjectType("ReportingFolderType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingObjectRoleSetting
      try {
        ot = new DWCoreObjectType("ReportingObjectRoleSetting");
        p = new DWCoreProperty("Value", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingObjectUserSetting
      try {
        ot = new DWCoreObjectType("ReportingObjectUserSetting");
        p = new DWCoreProperty("Value", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingPOV
      try {
        // Name is nullable for this type too.
        ot = new DWCoreObjectType("ReportingPOV");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingPOVAreaBackground
      try {
        // Stream is a non-nullable byte[] property. Its length check can never fail, but a
        // zero-length array throws DWCorePropertyIsEmptyException("Stream").
        ot = new DWCoreObjectType("ReportingPOVAreaBackground");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Stream", "byte[]", 2147483647, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingPOVLayout
      try {
        ot = new DWCoreObjectType("ReportingPOVLayout");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Stream", "byte[]", 2147483647, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingPOVSetting
      try {
        // Every property is nullable; the list and value fields allow 500 characters.
        ot = new DWCoreObjectType("ReportingPOVSetting");
        p = new DWCoreProperty("AliasValue", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("List", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ListValue", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Value", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingReport
      try {
        // Name is nullable here and the three byte[] streams are optional. Only the 50-character
        // limits on Name and OldName can realistically fail.
        ot = new DWCoreObjectType("ReportingReport");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("FileStream", "byte[]", 2147483647, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("KeyStream", "byte[]", 2147483647, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OldName", "String", 50, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ReportStream", "byte[]", 2147483647, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLContext", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLObjectRef", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLReport", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLTemplate", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLTemplateContext", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingReportPrint
      try {
        ot = new DWCoreObjectType("ReportingReportPrint");
        p = new DWCoreProperty("XMLContent", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingReportType
      try {
        ot = new DWCoreObjectType("ReportingReportType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingReportVariable
      try {
        ot = new DWCoreObjectType("ReportingReportVariable");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingReportVariableVar
      try {
        ot = new DWCoreObjectType("ReportingReportVariableVar");
        p = new DWCoreProperty("Content", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingSchedule
      try {
        // RunAsUserName and RunAsUserPassword allow 500 characters; Schedule allows 2000 here
        // rather than 5.
        ot = new DWCoreObjectType("ReportingSchedule");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("RunAsUserName", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("RunAsUserPassword", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Schedule", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLDelivery", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLNotification", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingScheduleActivity
      try {
        ot = new DWCoreObjectType("ReportingScheduleActivity");
        p = new DWCoreProperty("Message", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLResult", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingScheduleDeliveryType
      try {
        ot = new DWCoreObjectType("ReportingScheduleDeliveryType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingScheduleFormatType
      try {
        ot = new DWCoreObjectType("ReportingScheduleFormatType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingScheduleResultType
      try {
        ot = new DWCoreObjectType("ReportingScheduleResultType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingScript
      try {
        ot = new DWCoreObjectType("ReportingScript");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Script", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingScriptEvent
      try {
        ot = new DWCoreObjectType("ReportingScriptEvent");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingScriptLanguage
      try {
        ot = new DWCoreObjectType("ReportingScriptLanguage");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingTaskListview
      try {
        // StartUniqueMemberName is required and StopUniqueMemberName optional; ReportingTaskPOV
        // below declares the same pair.
        ot = new DWCoreObjectType("ReportingTaskListview");
        p = new DWCoreProperty("StartUniqueMemberName", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("StopUniqueMemberName", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingTaskPOV
      try {
        ot = new DWCoreObjectType("ReportingTaskPOV");
        p = new DWCoreProperty("StartUniqueMemberName", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("StopUniqueMemberName", "String", 255, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // ReportingType
      try {
        ot = new DWCoreObjectType("ReportingType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // RepositoryRole
      try {
        ot = new DWCoreObjectType("RepositoryRole");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        //Setting
      try {
        // FromVersion and ToVersion are limited to 14 characters; DefaultValue allows 2000.
        ot = new DWCoreObjectType("Setting");
        p = new DWCoreProperty("DefaultValue", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("FromVersion", "String", 14, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("ToVersion", "String", 14, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLDefinition", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SettingAuthenticationLevel
      try {
        ot = new DWCoreObjectType("SettingAuthenticationLevel");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SettingDataType
      try {
        ot = new DWCoreObjectType("SettingDataType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SettingType
      try {
        ot = new DWCoreObjectType("SettingType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SettingValue
      try {
        ot = new DWCoreObjectType("SettingValue");
        p = new DWCoreProperty("Value", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoCustomGroup
      try {
        // Name allows 255 characters here, as in SsoCustomUser; Validity allows 500.
        ot = new DWCoreObjectType("SsoCustomGroup");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Original", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Validity", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoCustomUser
      try {
        ot = new DWCoreObjectType("SsoCustomUser");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Validity", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoGlobalPropertyValue
      try {
        // All three value forms are nullable, so a row can fill any one of them and leave the
        // others empty.
        ot = new DWCoreObjectType("SsoGlobalPropertyValue");
        p = new DWCoreProperty("BinaryValue", "byte[]", 2147483647, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("StringValue", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XmlValue", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        //SsoManualGroup
      try {
        ot = new DWCoreObjectType("SsoManualGroup");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Validity", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoManualUser
      try {
        // Culture allows 20 characters here; PasswordHistory is effectively unbounded.
        ot = new DWCoreObjectType("SsoManualUser");
        p = new DWCoreProperty("Culture", "String", 20, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Password", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PasswordHistory", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("UserSecurity", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Validity", "String", 500, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoManualUserProperty
      try {
        ot = new DWCoreObjectType("SsoManualUserProperty");
        p = new DWCoreProperty("Culture", "String", 20, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Password", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("PasswordHistory", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoPermission
      try {
        ot = new DWCoreObjectType("SsoPermission");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XMLDefinition", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoPropertyDataType
      try {
        ot = new DWCoreObjectType("SsoPropertyDataType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoPropertyDefinition
      try {
        ot = new DWCoreObjectType("SsoPropertyDefinition");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoPropertyDefinitionSet
      try {
        ot = new DWCoreObjectType("SsoPropertyDefinitionSet");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoPropertyValue
      try {
        ot = new DWCoreObjectType("SsoPropertyValue");
        p = new DWCoreProperty("BinaryValue", "byte[]", 2147483647, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("StringValue", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("XmlValue", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoProvider
      try {
        // Assembly and Information are required byte[] properties, so a zero-length array is
        // rejected. Path and Version are required strings.
        ot = new DWCoreObjectType("SsoProvider");
        p = new DWCoreProperty("Assembly", "byte[]", 2147483647, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Information", "byte[]", 2147483647, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Parameter", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Path", "String", 500, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Version", "String", 30, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoProviderEntry
      try {
        ot = new DWCoreObjectType("SsoProviderEntry");
        p = new DWCoreProperty("Assembly", "byte[]", 2147483647, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Information", "byte[]", 2147483647, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Parameter", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Path", "String", 500, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Version", "String", 30, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoRole
      try {
        ot = new DWCoreObjectType("SsoRole");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoSetting
      try {
        ot = new DWCoreObjectType("SsoSetting");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoWindowsGroup
      try {
        // SID is required and allows 255 characters, the same as Name.
        ot = new DWCoreObjectType("SsoWindowsGroup");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("OriginalName", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SID", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // SsoWindowsUser
      try {
        ot = new DWCoreObjectType("SsoWindowsUser");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("SID", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFramework
      try {
        ot = new DWCoreObjectType("VisualFramework");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkAction
      try {
        ot = new DWCoreObjectType("VisualFrameworkAction");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkMenu
      try {
        ot = new DWCoreObjectType("VisualFrameworkMenu");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkMenuItem
      try {
        // Declares only Description, so a Name column checked against this type has no limit and
        // may be empty.
        ot = new DWCoreObjectType("VisualFrameworkMenuItem");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkStatusBarItem
      try {
        ot = new DWCoreObjectType("VisualFrameworkStatusBarItem");
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkStatusBarItemType
      try {
        ot = new DWCoreObjectType("VisualFrameworkStatusBarItemType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkSubSystem
      try {
        // AssemblyName is required and allows 255 characters.
        ot = new DWCoreObjectType("VisualFrameworkSubSystem");
        p = new DWCoreProperty("AssemblyName", "String", 255, false);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkToolBar
      try {
        ot = new DWCoreObjectType("VisualFrameworkToolBar");
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkToolBarItemType
      try {
        ot = new DWCoreObjectType("VisualFrameworkToolBarItemType");
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // VisualFrameworkTreeNode
      try {
        ot = new DWCoreObjectType("VisualFrameworkTreeNode");
        p = new DWCoreProperty("Query", "String", 2000, true);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }

        // XMLType
      try {
        // This is the last block; after it Init freezes the list and every registered type.
        ot = new DWCoreObjectType("XMLType");
        p = new DWCoreProperty("DefaultXML", "String", 1073741823, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Description", "String", 200, true);
        ot.DWCoreProperties.Add(p.Name, p);
        p = new DWCoreProperty("Name", "String", 50, false);
        ot.DWCoreProperties.Add(p.Name, p);
        // Version is required and limited to 5 characters, so "1.0.10" (6) is rejected.
        p = new DWCoreProperty("Version", "String", 5, false);
        ot.DWCoreProperties.Add(p.Name, p);
        // XSD is required. An empty string is rejected, while its length limit is effectively
        // unbounded.
        p = new DWCoreProperty("XSD", "String", 1073741823, false);
        ot.DWCoreProperties.Add(p.Name, p);
        this.Add(ot.Name, ot);
      } catch { }
      // set list to ReadOnly => definitive configuration
      this.SetToReadOnly();
    }

    //
    // REAL PROPERTYS FUNCTIONS
    //

    /// <summary>Return DWCoreObjectType with its name</summary>
    /// <param name="name">de type String, name of the objectType</param>
    /// <value>name of DWCoreObjectType</value>
    /// <returns>DWCoreObjectType</returns>
    public DWCoreObjectType this[string name] {
      // Typed access by name that replaces SortedList's object-keyed indexer for string arguments.
      // The property has a getter only.
      get {
        // SortedList's indexer returns null for an absent key, so an unknown name yields null
        // rather than an exception. A null name throws ArgumentNullException.
        return ((DWCoreObjectType)base[name]);
      }
    }

    /// <summary>Add DWCoreObjectType in the list</summary>
    /// <param name="key">name of DWCoreObjectType</param>
    /// <param name="value">DWCoreObjectType</param>
    public override void Add(object key, object value) {
      // Once the catalogue is read-only, additions are silently ignored with no exception. Because
      // the constructor ends by freezing, any Add from outside after construction has no effect.
      // Before the freeze, a duplicate key still throws from the base Add.
      if (!this.ReadOnly) {
        base.Add(key, value);
      }
    }

    /// <summary>ReadOnly bool</summary>
    public bool ReadOnly {
      // Reports the flag that SetToReadOnly sets.
      get {
        return m_readOnly;
      }
    }

    /// <summary>SetToReadOnly sub that makes a definitive list to set in
    /// ReadOnly</summary>
    internal void SetToReadOnly() {
      // The flag is set before the loop. Only Add checks it, and the loop adds nothing, so the
      // order does not affect the loop.
      m_readOnly = true;
      // Freezes each registered type in turn. The cast assumes every value is a DWCoreObjectType,
      // which holds for the entries Init adds. A repeated call simply freezes everything again.
      foreach (System.Collections.DictionaryEntry de in this) {
        ((DWCoreObjectType)de.Value).SetToReadOnly();
      }
    }

    /// <summary>GetPropertyLength : to have the lenght of each field of the DC
    /// tables</summary>
    public int GetPropertyLength(string objectName, string propertyName) {
      // An unknown type name yields null here. A null name throws from the SortedList lookup,
      // which is why both CheckPropertyLength overloads wrap this call in a try.
      DWCoreObjectType ot = this[objectName];
      if (ot != null) {
        // Looks the property up within that type's own collection, so the limit depends on both
        // names.
        DWCoreProperty p = ot.DWCoreProperties[propertyName];
        if (p != null) {
          // For example, ("ModelCube", "Name") returns 8 and ("ModelAttribute", "Description")
          // returns 48.
          return p.Length;
        }
      }
      // Falls back when the type or property is missing. ("ModelCube", "ID") or ("Unknown",
      // "Name") both return int.MaxValue, so such a value can never count as too long.
      return int.MaxValue;
    }

    /// <summary>IsNullable : to know if a field can be empty in the table</summary>
    public bool IsNullable(string objectName, string propertyName) {
      // Same lookup path as GetPropertyLength, including the exception on a null type name.
      DWCoreObjectType ot = this[objectName];
      if (ot != null) {
        DWCoreProperty p = ot.DWCoreProperties[propertyName];
        if (p != null) {
          // For example, ("Alea", "Name") returns false and ("Alea", "Description") returns true.
          return p.Nullable;
        }
      }
      // Falls back to nullable, so columns that no property describes are never reported as empty.
      return true;
    }

    /// <summary>CheckPropertyLength : verifie that the string is not too long and
    /// that this is not empty : else generate a specific exception</summary>
    /// <param name="objectType"></param>
    /// <param name="dr">DataRow to modify</param>
    /// <param name="sCulture">session Culture</param>
    public void CheckPropertyLength(string objectType, DataRow dr, string sCulture) {
      // Walks every column of the row's table, including key or audit columns with no matching
      // property. Those pass because the lookups fall back to no limit and nullable. The first
      // failing column throws, so later columns stay unchecked.
      foreach (DataColumn dc in dr.Table.Columns) {
        string fieldName = dc.ColumnName;
        // Length stays 0 and the flag stays false unless the value is a string or byte array.
        int fieldLength = 0;
        bool isNotEmpty = false;

        // some fields are n'est ont pas des "String" : they are byte[]
        if (dr[fieldName] is System.String) {
          // Strings are measured in characters (UTF-16 code units), not bytes.
          string s = (string)dr[fieldName];
          fieldLength = s.Length;
          // Set even for an empty string, so that the empty check below can fire. Only values that
          // are neither string nor byte[], such as DBNull, numbers or dates, skip both checks.
          isNotEmpty = true;
        } else if (dr[fieldName] is byte[]) {
          // Byte arrays are measured by element count. Their declared limit of int.MaxValue cannot
          // be exceeded, so only the empty check can fail for them.
          byte[] b = (byte[])dr[fieldName];
          fieldLength = b.Length;
          isNotEmpty = true;
        }

        // True whenever a measurable value was found, even one of length 0.
        if (isNotEmpty) {
          int fieldLengthMax = 0;
          try {
            // If the lookup throws, for instance for a null objectType, the return ends the whole
            // method. The remaining columns are then left unchecked rather than only this one
            // being skipped.
            fieldLengthMax = GetPropertyLength(objectType, fieldName);
          } catch {
            return;
          }
          // Strictly greater than, so a value exactly at the limit passes. For ModelCube,
          // "Sales123" (8) passes and "Sales1234" (9) throws with fieldName "Name" and limit 8.
          if (fieldLength > fieldLengthMax) {
            throw new DWCorePropertyLengthIsTooLongException(fieldName, fieldLengthMax);
          }

          // Runs only after the length check, so a value that is both too long and present never
          // reaches this test.
          bool isNullable = IsNullable(objectType, fieldName);
          // For Alea, Name = "" has length 0, which is within 300, but the property is not
          // nullable, so DWCorePropertyIsEmptyException("Name") is thrown. The same empty string
          // for Description passes.
          if (!isNullable && fieldLength == 0) {
            throw new DWCorePropertyIsEmptyException(fieldName);
          }
        }
      }
    }

    /// <summary>CheckPropertyLength : verifie that the string is not too long and
    /// that this is not empty : else generate a specific exception</summary>
    /// <param name="objectType"></param>
    /// <param name="propertyName"></param>
    /// <param name="text"></param>
    /// <param name="sCulture">session Culture</param>
    public void CheckPropertyLength(string objectType, string propertyName, string text, string sCulture) {
      // Single-value form of the row check: it validates one text against one property, using the
      // same rules and the same fallbacks.
      string fieldName = propertyName;
      // text must not be null. A null text throws NullReferenceException here, before the guarded
      // lookup below.
      int fieldLength = text.Length;

      int fieldLengthMax = 0;
      try {
        // As in the row overload, a lookup failure simply returns, so nothing is validated and no
        // exception reaches the caller.
        fieldLengthMax = GetPropertyLength(objectType, fieldName);
      } catch {
        return;
      }
      // For ("ModelAttribute", "Name", "ProductGroup"), 12 > 11 throws
      // DWCorePropertyLengthIsTooLongException("Name", 11).
      if (fieldLength > fieldLengthMax) {
        throw new DWCorePropertyLengthIsTooLongException(fieldName, fieldLengthMax);
      }

      // An unknown type or property gives true here and int.MaxValue above, so such text always
      // passes.
      bool isNullable = IsNullable(objectType, fieldName);
      // For ("ModelMember", "Type", ""), the length 0 is within 5, but Type is not nullable, so
      // DWCorePropertyIsEmptyException("Type") is thrown.
      if (!isNullable && fieldLength == 0) {
        throw new DWCorePropertyIsEmptyException(fieldName);
      }

    }

  }
}
