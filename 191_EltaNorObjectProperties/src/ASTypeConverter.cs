/*
 * Extends the database-alias type converter so that a property grid editing an AS data source
 * shows extra rows for its data-source settings and its current user's settings. GetProperties
 * takes the base collection and appends descriptors, each holding a reference back to this
 * converter. Most descriptors cast the edited component to DatabaseAliasASDataSourceGroup and read
 * or write its ASDataSource settings. The specific-version descriptor instead goes through the
 * converter's own DatabaseAlias. Rows are read-only unless the converter's FullMode is set. A
 * write changes the in-memory setting first and then calls Update only when the converter's flags
 * allow it.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using System.Globalization;
using System.Drawing.Design;
using System.Drawing.Printing;
using EltaNor.ObjectModel;
using EltaNor.Controls;
using QuateTo.Tools;
using CommonControls = QuateTo.Controls;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.CommonObjectModel;
using System.Linq;
using AlnoLix.ObjectModel;
using System.Collections.Generic;
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectProperties.Resources;


namespace EltaNor.ObjectProperties {
    /// <summary>
    /// Primtive converters for DatabaseAlias
    /// </summary>
    internal sealed class ASTypeConverter : DatabaseAliasTypeConverter {

        #region Overriden properties

        /// <summary>
        /// Builds the grid's row set on every call: the base rows first, then one new descriptor
        /// per extra setting, each given this converter so it can check FullMode, AllowUpdate and
        /// Updating at the moment it is used.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes) {
            PropertyDescriptorCollection collection = base.GetProperties(context, value, attributes);
            collection.Add(new ExposePlaceHolderMembersPropertyDescriptor(this));
            collection.Add(new UniqueNameStylePropertyDescriptor(this));
            collection.Add(new LanguageIdentifierPropertyDescriptor(this));
            collection.Add(new ExecutionLocationPropertyDescriptor(this));
            collection.Add(new CommandTimeOutPropertyDescriptor(this));
            collection.Add(new KeepConnectionAlivePropertyDescriptor(this));
            collection.Add(new SpecificVersionPropertyDescriptor(this));
            // The self-signed-certificate row is added only while the alias's driver is Oracle;
            // because this is checked on each call, changing the driver and refreshing the grid
            // adds or drops that row.
            if (DatabaseAlias.Driver == ProviderDriver.Oracle)
                collection.Add(new AcceptSelfSignedCertificatePropertyDescriptor(this));
            collection.Add(new LogFilePropertyDescriptor(this));
            collection.Add(new CustomPropertiesUserSettingsPropertyDescriptor(this));
            collection.Add(new DatabaseNamePropertyDescriptor(this));
            collection.Add(new DriverPropertyDescriptor(this));
            return collection;
        }

        #endregion

        #region Property descriptors

        #region Class ExposePlaceHolderMembersPropertyDescriptor

        /// <summary>
        /// Shows the boolean ExposePlaceHolderMembers setting, wrapped in TBoolean so
        /// BooleanTypeConverter can display and parse it.
        /// </summary>
        private class ExposePlaceHolderMembersPropertyDescriptor : SimplePropertyDescriptor {
            /// <summary>
            /// Owning converter, shared by every descriptor created in one GetProperties call; its
            /// flags are read live, not copied at construction.
            /// </summary>
            private DatabaseAliasTypeConverter typeConverter;

            /// <summary>
            /// Registers the row under IDatabaseAliasPropertiesBase with a localized display name
            /// and bool as the property type.
            /// </summary>
            public ExposePlaceHolderMembersPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_ExposePlaceHolderMembers"), typeof(bool)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return TheResources.GetString("SW_Description_ExposePlaceHolderMembers");
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_DataSourceSettings");
                }
            }

            /// <summary>
            /// Editable only in full mode; otherwise the grid shows the value greyed out.
            /// </summary>
            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            /// <summary>
            /// A fresh converter is created each time the grid asks for one.
            /// </summary>
            public override TypeConverter Converter {
                get {
                    return new BooleanTypeConverter();
                }
            }

            /// <summary>
            /// The component must be a DatabaseAliasASDataSourceGroup or the cast throws; Settings
            /// is cast with as, so a settings object that is not IASSettings gives null and the
            /// property access then throws.
            /// </summary>
            public override object GetValue(object component) {
                return new TBoolean((((DatabaseAliasASDataSourceGroup)component).ASDataSource.Settings as IASSettings).ExposePlaceHolderMembers);
            }

            /// <summary>
            /// Expects the TBoolean produced by the converter; the explicit cast turns it back into
            /// bool before it is stored.
            /// </summary>
            public override void SetValue(object component, object value) {
                IASDatabaseAlias asDatabaseAlias = ((DatabaseAliasASDataSourceGroup)component).ASDataSource;
                (asDatabaseAlias.Settings as IASSettings).ExposePlaceHolderMembers = (bool)(TBoolean)value;
                // Persists only when both full mode and AllowUpdate are on; otherwise the change
                // stays in memory until some other call saves the alias.
                if (typeConverter.FullMode && typeConverter.AllowUpdate)
                    asDatabaseAlias.Update();
            }

        }

        #endregion

        #region Class UniqueNameStylePropertyDescriptor

        /// <summary>
        /// Same pattern as the placeholder row, but for the UniqueNameStyleType setting, wrapped in
        /// TUniqueNameStyle for display.
        /// </summary>
        private class UniqueNameStylePropertyDescriptor : SimplePropertyDescriptor {
            private DatabaseAliasTypeConverter typeConverter;

            public UniqueNameStylePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_UniqueNameStyle"), typeof(UniqueNameStyleType)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return TheResources.GetString("SW_Description_UniqueNameStyle");
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_DataSourceSettings");
                }
            }

            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            /// <summary>
            /// UniqueNameStyleTypeConverter supplies the display form of TUniqueNameStyle values.
            /// </summary>
            public override TypeConverter Converter {
                get {
                    return new UniqueNameStyleTypeConverter();
                }
            }

            public override object GetValue(object component) {
                return new TUniqueNameStyle((((DatabaseAliasASDataSourceGroup)component).ASDataSource.Settings as IASSettings).UniqueNameStyle);
            }

            /// <summary>
            /// The incoming value must be a TUniqueNameStyle; it is converted back to the enum
            /// before being written.
            /// </summary>
            public override void SetValue(object component, object value) {
                IASDatabaseAlias asDatabaseAlias = ((DatabaseAliasASDataSourceGroup)component).ASDataSource;
                (asDatabaseAlias.Settings as IASSettings).UniqueNameStyle = (UniqueNameStyleType)(TUniqueNameStyle)value;
                if (typeConverter.FullMode && typeConverter.AllowUpdate)
                    asDatabaseAlias.Update();
            }

        }

        #endregion

        #region Class LanguageIdentifierPropertyDescriptor

        /// <summary>
        /// Edits the integer language identifier, with LanguageTypeConverter handling display and
        /// parsing.
        /// </summary>
        private class LanguageIdentifierPropertyDescriptor : SimplePropertyDescriptor {
            private DatabaseAliasTypeConverter typeConverter;

            public LanguageIdentifierPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_LanguageIdentifier"), typeof(int)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return TheResources.GetString("SW_Description_LanguageIdentifier");
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_DataSourceSettings");
                }
            }

            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            /// <summary>
            /// Getting the converter also resets the shared Updating flag to false, and the
            /// LanguageTypeConverter built here is given the owning converter.
            /// </summary>
            public override TypeConverter Converter {
                get {
                    // SetValue skips Update while Updating is true, so this reset lets an edit
                    // after this point be saved. Anything that sets Updating again must do so
                    // after the grid has fetched this converter.
                    typeConverter.Updating = false;
                    return new LanguageTypeConverter(typeConverter);
                }
            }

            /// <summary>
            /// Returns the raw int rather than a wrapper, so the converter works on the identifier
            /// itself.
            /// </summary>
            public override object GetValue(object component) {
                return (((DatabaseAliasASDataSourceGroup)component).ASDataSource.Settings as IASSettings).LanguageIdentifier;
            }

            /// <summary>
            /// The value must be a boxed int, because unboxing with (int) fails for any other type.
            /// </summary>
            public override void SetValue(object component, object value) {
                IASDatabaseAlias asDatabaseAlias = ((DatabaseAliasASDataSourceGroup)component).ASDataSource;
                (asDatabaseAlias.Settings as IASSettings).LanguageIdentifier = (int)value;
                // Needs three conditions to persist: Updating off, full mode on and AllowUpdate
                // on. For example, with Updating true the setting changes in memory and Update is
                // not called.
                if (!typeConverter.Updating && typeConverter.FullMode && typeConverter.AllowUpdate)
                    asDatabaseAlias.Update();
            }

        }

        #endregion

        #region Class ExecutionLocationPropertyDescriptor

        /// <summary>
        /// Edits the ExecutionLocationType setting, wrapped in TExecutionLocationType for
        /// ExecutionLocationTypeConverter.
        /// </summary>
        private class ExecutionLocationPropertyDescriptor : SimplePropertyDescriptor {
            private DatabaseAliasTypeConverter typeConverter;

            public ExecutionLocationPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_ExecutionLocation"), typeof(ExecutionLocationType)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return TheResources.GetString("SW_Description_ExecutionLocation");
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_DataSourceSettings");
                }
            }

            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            public override TypeConverter Converter {
                get {
                    return new ExecutionLocationTypeConverter();
                }
            }

            public override object GetValue(object component) {
                return new TExecutionLocationType((((DatabaseAliasASDataSourceGroup)component).ASDataSource.Settings as IASSettings).ExecutionLocation);
            }

            /// <summary>
            /// Unwraps TExecutionLocationType back to the enum before storing, then saves the alias
            /// under the usual full-mode and AllowUpdate check.
            /// </summary>
            public override void SetValue(object component, object value) {
                IASDatabaseAlias asDatabaseAlias = ((DatabaseAliasASDataSourceGroup)component).ASDataSource;
                (asDatabaseAlias.Settings as IASSettings).ExecutionLocation = (ExecutionLocationType)(TExecutionLocationType)value;
                if (typeConverter.FullMode && typeConverter.AllowUpdate)
                    asDatabaseAlias.Update();
            }
        }

        #endregion

        #region Class CommandTimeOutPropertyDescriptor

        /// <summary>
        /// Edits the command timeout as an int; with no Converter override here, the inherited
        /// converter handles text entry.
        /// </summary>
        private class CommandTimeOutPropertyDescriptor : SimplePropertyDescriptor {
            private DatabaseAliasTypeConverter typeConverter;

            public CommandTimeOutPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_CommandTimeOut"), typeof(int)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return TheResources.GetString("SW_Description_CommandTimeOut");
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_DataSourceSettings");
                }
            }

            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            public override object GetValue(object component) {
                return (((DatabaseAliasASDataSourceGroup)component).ASDataSource.Settings as IASSettings).CommandTimeOut;
            }

            /// <summary>
            /// Unboxes the value as int, so the converter must hand back an int; the stored value
            /// is taken as it comes, with no range check.
            /// </summary>
            public override void SetValue(object component, object value) {
                IASDatabaseAlias asDatabaseAlias = ((DatabaseAliasASDataSourceGroup)component).ASDataSource;
                (asDatabaseAlias.Settings as IASSettings).CommandTimeOut = (int)value;
                if (typeConverter.FullMode && typeConverter.AllowUpdate)
                    asDatabaseAlias.Update();
            }

        }

        #endregion

        #region Class CustomPropertiesUserSettingsPropertyDescriptor

        /// <summary>
        /// Edits the current user's custom-properties string, shown under the user-settings
        /// category rather than the data-source one.
        /// </summary>
        private class CustomPropertiesUserSettingsPropertyDescriptor : SimplePropertyDescriptor {
            private DatabaseAliasTypeConverter typeConverter;

            public CustomPropertiesUserSettingsPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_UserCustomProperties"), typeof(string)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return TheResources.GetString("SW_Description_CustomProperties");
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_UserSettings");
                }
            }

            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            /// <summary>
            /// Reads the string straight from CurrentUserSettings without casting it to
            /// IASUserSettings.
            /// </summary>
            public override object GetValue(object component) {
                return ((DatabaseAliasASDataSourceGroup)component).ASDataSource.CurrentUserSettings.CustomProperties;
            }

            /// <summary>
            /// Writes through the IASUserSettings view of the current user settings; if they are
            /// not that interface, the as cast yields null and the assignment throws.
            /// </summary>
            public override void SetValue(object component, object value) {
                IASUserSettings asUserSettings = ((DatabaseAliasASDataSourceGroup)component).ASDataSource.CurrentUserSettings as IASUserSettings;
                asUserSettings.CustomProperties = (string)value;
                // Saves the user-settings object, not the alias, and checks only AllowUpdate. Full
                // mode still gates editing through IsReadOnly.
                if (typeConverter.AllowUpdate)
                    asUserSettings.Update();
            }

        }

        #endregion

        #region Class LogFilePropertyDescriptor

        /// <summary>
        /// Edits the current user's log file path in the user-settings category, following the same
        /// save rule as custom properties.
        /// </summary>
        private class LogFilePropertyDescriptor : SimplePropertyDescriptor {
            private DatabaseAliasTypeConverter typeConverter;

            public LogFilePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_LogFile"), typeof(string)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return TheResources.GetString("SW_Description_LogFile");
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_UserSettings");
                }
            }

            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            /// <summary>
            /// Casts CurrentUserSettings to IASUserSettings before reading LogFile; a non-matching
            /// settings object gives null and the read throws.
            /// </summary>
            public override object GetValue(object component) {
                return (((DatabaseAliasASDataSourceGroup)component).ASDataSource
                    .CurrentUserSettings as IASUserSettings).LogFile;
            }

            public override void SetValue(object component, object value) {
                IASUserSettings asUserSettings = ((DatabaseAliasASDataSourceGroup)component).ASDataSource
                    .CurrentUserSettings as IASUserSettings;
                // Stores the string as given; null or empty text is passed through unchanged.
                asUserSettings.LogFile = (string)value;
                if (typeConverter.AllowUpdate)
                    asUserSettings.Update();
            }

        }

        #endregion

        #region Class SpecificVersionPropertyDescriptor

        /// <summary>
        /// Offers the ASVersion setting as a drop-down of EnumNodeItem entries. The display name
        /// comes from Strings rather than TheResources, and the description is empty.
        /// </summary>
        private class SpecificVersionPropertyDescriptor : SimplePropertyDescriptor {
            private DatabaseAliasTypeConverter typeConverter;

            public SpecificVersionPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), Strings.Name_SpecificVersion, typeof(ASVersion)) {
                this.typeConverter = typeConverter;
            }

            public override string Description {
                get {
                    return "";
                }
            }

            public override string Category {
                get {
                    return TheResources.GetString("SW_Category_DataSourceSettings");
                }
            }

            public override bool IsReadOnly {
                get { return !typeConverter.FullMode; }
            }

            public override TypeConverter Converter {
                get {
                    return new SpecificVersionConverter();
                }
            }

            /// <summary>
            /// Ignores the component and reads from the converter's DatabaseAlias, pairing the enum
            /// value with its Caption so the grid can match it against the standard values.
            /// </summary>
            public override object GetValue(object component) {
                ASVersion asVersion = (typeConverter.DatabaseAlias.Settings as IASSettings).ASVersion;
                return new EltaNor.Controls.EnumNodeItem<ASVersion>(asVersion, asVersion.Caption());
            }

            /// <summary>
            /// Expects an EnumNodeItem of ASVersion; any other value makes the as cast yield null
            /// and reading Value throws. Saving goes to the converter's DatabaseAlias.
            /// </summary>
            public override void SetValue(object component, object value) {
                (typeConverter.DatabaseAlias.Settings as IASSettings).ASVersion = (value as EltaNor.Controls.EnumNodeItem<ASVersion>).Value;
                if (typeConverter.FullMode && typeConverter.AllowUpdate) {
                    typeConverter.DatabaseAlias.Update();
                }
            }
        }

        #endregion

        #endregion

        #region SpecificVersionConverter

        /// <summary>
        /// Supplies the fixed list of versions for the drop-down and converts between the grid's
        /// text and the list items.
        /// </summary>
        private sealed class SpecificVersionConverter : TypeConverter {
            /// <summary>
            /// Built once per converter instance. Since the descriptor's Converter getter creates a
            /// new converter on each access, each access also builds a new list.
            /// </summary>
            List<EltaNor.Controls.EnumNodeItem<ASVersion>> values;

            /// <summary>
            /// Fills the list in drop-down order: Unknown, then V2000, then V2005, each labelled
            /// with its Caption.
            /// </summary>
            public SpecificVersionConverter() {
                values = new List<EltaNor.Controls.EnumNodeItem<ASVersion>>();
                values.Add(new EltaNor.Controls.EnumNodeItem<ASVersion>(ASVersion.Unknown, ASVersion.Unknown.Caption()));
                values.Add(new EltaNor.Controls.EnumNodeItem<ASVersion>(ASVersion.V2000, ASVersion.V2000.Caption()));
                values.Add(new EltaNor.Controls.EnumNodeItem<ASVersion>(ASVersion.V2005, ASVersion.V2005.Caption()));
            }

            #region Overriden members

            public override bool GetStandardValuesSupported(ITypeDescriptorContext context) {
                return true;
            }

            /// <summary>
            /// Exclusive standard values limit the grid to a pick list, so free text can only
            /// arrive through ConvertFrom.
            /// </summary>
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context) {
                return true;
            }

            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
                if (sourceType == typeof(string))
                    return true;
                else
                    return base.CanConvertFrom(context, sourceType);
            }

            /// <summary>
            /// Looks up the item whose Name equals the text exactly, with an ordinal and
            /// case-sensitive comparison. Text that matches no item makes First throw
            /// InvalidOperationException.
            /// </summary>
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value) {
                if (value is string)
                    return values.First(item => string.Equals(item.Name, (string)value));
                else
                    return base.ConvertFrom(context, culture, value);
            }

            /// <summary>
            /// Reports that conversion to EnumNodeItem is possible; conversion to string is left to
            /// the base check.
            /// </summary>
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
                if (destinationType == typeof(EltaNor.Controls.EnumNodeItem<ASVersion>))
                    return true;
                else
                    return base.CanConvertTo(context, destinationType);
            }

            /// <summary>
            /// Turns an item into its Name, the same text ConvertFrom matches, so a displayed value
            /// converts back to the same list entry. Other value or destination combinations go to
            /// the base converter.
            /// </summary>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType) {
                if (destinationType == typeof(string) && (value is EltaNor.Controls.EnumNodeItem<ASVersion>))
                    return (value as EltaNor.Controls.EnumNodeItem<ASVersion>).Name;
                else
                    return base.ConvertTo(context, culture, value, destinationType);
            }

            /// <summary>
            /// Wraps the converter's list in a new collection on each call; the grid fills the
            /// drop-down from it in list order.
            /// </summary>
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context) {
                return new StandardValuesCollection(values);
            }

            #endregion
        }

        #endregion

    }

}
