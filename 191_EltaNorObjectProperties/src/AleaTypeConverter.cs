/*
 * Supplies the property-grid descriptors for Alea database aliases on top of the base alias
 * converter. GetProperties takes the base collection and appends descriptors chosen by
 * DatabaseAlias.Driver. Each descriptor keeps a reference back to this converter so it can read
 * the FullMode, AllowUpdate and Updating flags. GetValue reads from the alias settings or the
 * current user settings of the grid component, and SetValue writes back and, when the flags allow,
 * calls Update. The event-agent state is shown through TEVARequiredState, which maps
 * EventAgentState values to localized resource texts and back, and EVARequiredStateTypeConverter
 * gives the grid a fixed list of choices.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;

using EltaNor.Common;
using EltaNor.DatabaseInterfaces;

using EltaNor.ObjectProperties.Resources;

using Torvodex.Olap.ObjectModel;


namespace EltaNor.ObjectProperties
{
    sealed internal class AleaTypeConverter : DatabaseAliasTypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
                                                                      Attribute[] attributes)
        {
            // The base converter's descriptors come first, and every Alea-specific descriptor
            // below is appended after them.
            PropertyDescriptorCollection PropDescCol = base.GetProperties(context, value, attributes);
            PropDescCol.Add(new LanguageIdentifierPropertyDescriptor(this));
            // Keep-alive is offered for every driver except AleaOdbc.
            if (DatabaseAlias.Driver != ProviderDriver.AleaOdbc)
                PropDescCol.Add(new KeepConnectionAlivePropertyDescriptor(this));
            // Certificate, port and secured options apply only to the Alea driver. For example,
            // with the Alea driver the appended list is language, keep-alive, certificate, port,
            // secured, database name, driver. With AleaOdbc it is language, database name, driver,
            // event-agent state.
            if (DatabaseAlias.Driver == ProviderDriver.Alea)
            {
                PropDescCol.Add(new AcceptSelfSignedCertificatePropertyDescriptor(this));
                PropDescCol.Add(new PortPropertyDescriptor(this));
                PropDescCol.Add(new SecuredPropertyDescriptor(this));
            }
            PropDescCol.Add(new DatabaseNamePropertyDescriptor(this));
            PropDescCol.Add(new DriverPropertyDescriptor(this));
            // This is the opposite condition to the Alea-only block: the event-agent state appears
            // for every driver except Alea.
            if (DatabaseAlias.Driver != ProviderDriver.Alea)
                PropDescCol.Add(new EVARequiredStatePropertyDescriptor(this));

            return PropDescCol;
        }

        /// <summary>
        /// Overrides the factory so that the server-name descriptor is a
        /// ServerNamePropertyDescriptorEx, whose converter is ServerNameTypeConverter.
        /// </summary>
        protected override ServerNamePropertyDescriptor CreateServerNameDescriptor()
        {
            return new ServerNamePropertyDescriptorEx(this);
        }

        #region PropertyDescriptors

        /// <summary>
        /// Exposes the integer language identifier stored in the Alea settings, which can be edited
        /// only in full mode.
        /// </summary>
        private class LanguageIdentifierPropertyDescriptor
            : TypeConverter.SimplePropertyDescriptor
        {
            private DatabaseAliasTypeConverter typeConverter;
            public LanguageIdentifierPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_LanguageIdentifier"), typeof(int))
            {
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get { return TheResources.GetString("SW_Description_LanguageIdentifier"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("SW_Category_DataSourceSettings"); }
            }

            public override bool IsReadOnly
            {
                get { return !typeConverter.FullMode; }
            }

            public override TypeConverter Converter
            {
                get
                {
                    // Reading Converter clears the outer converter's shared Updating flag, so a
                    // SetValue that follows can reach databaseAlias.Update().
                    typeConverter.Updating = false;
                    return new LanguageTypeConverter(typeConverter);
                }
            }

            public override object GetValue(object component)
            {
                // This is a direct cast, so the component must be a
                // DatabaseAliasAleaDataSourceGroup or an InvalidCastException is raised.
                return (((DatabaseAliasAleaDataSourceGroup)component).AleaDataSource.Settings as IAleaSettings).LanguageIdentifier;
            }
            public override void SetValue(object component, object value)
            {
                IAleaDatabaseAlias databaseAlias = ((DatabaseAliasAleaDataSourceGroup)component).AleaDataSource;
                (databaseAlias.Settings as IAleaSettings).LanguageIdentifier = (int)value;
                // The save runs only when Updating is false, full mode is on and updates are
                // allowed. Otherwise the new identifier stays in the settings object without an
                // Update call here.
                if (!typeConverter.Updating && typeConverter.FullMode && typeConverter.AllowUpdate)
                    databaseAlias.Update();
            }
        }

        /// <summary>
        /// Exposes the current user's required event-agent state, wrapped as a TEVARequiredState so
        /// that the grid shows localized text.
        /// </summary>
        private class EVARequiredStatePropertyDescriptor
            : TypeConverter.SimplePropertyDescriptor
        {
            private DatabaseAliasTypeConverter typeConverter;
            public EVARequiredStatePropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_EVARequiredState"), typeof(EventAgentState))
            {
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get { return TheResources.GetString("SW_Description_EVARequiredState"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("SW_Category_UserSettings"); }
            }

            public override bool IsReadOnly
            {
                // The property is read-only outside full mode, and also whenever the running
                // application's type is SWE_ApplicationDesigner.
                get { return !typeConverter.FullMode || ObjectProperties.ApplicationConnection.Parent.ApplicationInfo.Type == ApplicationType.SWE_ApplicationDesigner; }
            }

            public override TypeConverter Converter
            {
                // A new converter instance is created on each read.
                get { return new EVARequiredStateTypeConverter(); }
            }

            public EventAgentState EVARequiredState
            {
                get { return pActualEVARequiredState; }
            }

            /// <summary>
            /// Holds the last value that GetValue read, exposed through EVARequiredState. It keeps
            /// the enum's default value until GetValue runs.
            /// </summary>
            private EventAgentState pActualEVARequiredState;
            public override object GetValue(object component)
            {
                pActualEVARequiredState = (((DatabaseAliasAleaDataSourceGroup)component).AleaDataSource.CurrentUserSettings as IAleaUserSettings).EVARequiredState;
                // Returns the wrapper rather than the enum, so the grid goes through
                // EVARequiredStateTypeConverter's texts.
                return new TEVARequiredState(pActualEVARequiredState);
            }
            public override void SetValue(object component, object value)
            {
                IAleaUserSettings userSettings = ((DatabaseAliasAleaDataSourceGroup)component).AleaDataSource.CurrentUserSettings as IAleaUserSettings;
                // The grid hands back a TEVARequiredState, and its implicit operator yields the
                // EventAgentState that is stored.
                userSettings.EVARequiredState = (Torvodex.Olap.ObjectModel.EventAgentState)(TEVARequiredState)value;
                // Saves through the user settings object rather than the alias. Unlike the
                // language setter, this one does not consult Updating.
                if (typeConverter.FullMode && typeConverter.AllowUpdate)
                    userSettings.Update();
            }
        }

        /// <summary>
        /// Restricts the grid to a fixed dropdown of five states and converts between their
        /// localized texts and TEVARequiredState.
        /// </summary>
        internal sealed class EVARequiredStateTypeConverter : TypeConverter
        {
            // Indicates whether this object supports a standard set of values
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                return true;
            }

            // Indicates whether list of standard values is an exclusive list.
            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }


            // Returns whether this converter can convert an object of string.
            public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
            {
                if (sourceType == typeof(string))
                    return true;
                return base.CanConvertFrom(context, sourceType);
            }

            // Converts from a specified string value to a TEVARequiredState value.
            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // Text goes through TEVARequiredState's string operator, which returns null for
                // text that matches none of the resource strings.
                if (value is string)
                    return (TEVARequiredState)((string)value);
                return base.ConvertFrom(context, culture, value);
            }

            // Returns whether this converter can convert the object to the specified type.
            public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
            {
                if (destinationType == typeof(TEVARequiredState))
                    return true;
                return base.CanConvertTo(context, destinationType);
            }

            // Converts from a TEVARequiredState value to the specified destination type.
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                // String output is the localized resource text for the wrapped state.
                if (destinationType == typeof(string) && value is TEVARequiredState)
                    return (string)((TEVARequiredState)value);
                return base.ConvertTo(context, culture, value, destinationType);
            }

            // Gets a collection that contains a set of standard values for the data type this converter is designed for
            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                // The order here is the dropdown order. Because the list is exclusive, these five
                // are the only values the grid offers.
                return new StandardValuesCollection(new ArrayList{ 
                    new TEVARequiredState(EventAgentState.Any),
                    new TEVARequiredState(EventAgentState.Running),
                    new TEVARequiredState(EventAgentState.Paused),
                    new TEVARequiredState(EventAgentState.Stopped),
                    new TEVARequiredState(EventAgentState.Deactivated)
                });
            }
        }

        /// <summary>
        /// Wraps EventAgentState so the value has a display text. Implicit operators convert it
        /// both to and from the enum and localized strings.
        /// </summary>
        internal sealed class TEVARequiredState
        {
            private EventAgentState eValue;
            public TEVARequiredState(EventAgentState eValue)
            {
                this.eValue = eValue;
            }

            public TEVARequiredState(string sValue)
            {
                // Parses the text through the string operator and then unwraps the result to the
                // enum.
                eValue = (EventAgentState)(TEVARequiredState)sValue;
            }

            public static implicit operator TEVARequiredState(string sValue)
            {
                // Each resource text is compared exactly, in turn. For example, the
                // SW_EVARequiredState_PausedOrGreater text gives Paused and the StoppedOrGreater
                // text gives Stopped.
                if (sValue.Equals(TheResources.GetString("SW_EVARequiredState_Any")))
                    return new TEVARequiredState(EventAgentState.Any);
                else
                    if (sValue.Equals(TheResources.GetString("SW_EVARequiredState_Running")))
                        return new TEVARequiredState(EventAgentState.Running);
                    else
                        if (sValue.Equals(TheResources.GetString("SW_EVARequiredState_PausedOrGreater")))
                            return new TEVARequiredState(EventAgentState.Paused);
                        else
                            if (sValue.Equals(TheResources.GetString("SW_EVARequiredState_StoppedOrGreater")))
                                return new TEVARequiredState(EventAgentState.Stopped);
                            else
                                if (sValue.Equals(TheResources.GetString("SW_EVARequiredState_Deactivated")))
                                    return new TEVARequiredState(EventAgentState.Deactivated);
                // Reached when no resource text matched.
                return null;
            }

            public static implicit operator string(TEVARequiredState value)
            {
                switch (value.eValue)
                {
                    case EventAgentState.Any:
                        return TheResources.GetString("SW_EVARequiredState_Any");
                    case EventAgentState.Running:
                        return TheResources.GetString("SW_EVARequiredState_Running");
                    case EventAgentState.Paused:
                        return TheResources.GetString("SW_EVARequiredState_PausedOrGreater");
                    case EventAgentState.Stopped:
                        return TheResources.GetString("SW_EVARequiredState_StoppedOrGreater");
                    case EventAgentState.Deactivated:
                        return TheResources.GetString("SW_EVARequiredState_Deactivated");
                }
                // Any state outside the five listed maps to an empty string.
                return "";
            }

            public static implicit operator TEVARequiredState(EventAgentState value)
            {
                return new TEVARequiredState(value);
            }

            public static implicit operator EventAgentState(TEVARequiredState value)
            {
                return value.eValue;
            }
        }

#endregion

        /// <summary>
        /// Differs from its base only in the converter it returns.
        /// </summary>
        private class ServerNamePropertyDescriptorEx : ServerNamePropertyDescriptor
        {
            public ServerNamePropertyDescriptorEx(DatabaseAliasTypeConverter typeConverter)
                : base(typeConverter)
            {
            }

            public override TypeConverter Converter
            {
                get { return new ServerNameTypeConverter(); }
            }
        
        }

        /// <summary>
        /// Port number descriptor, added only for the Alea driver and editable only in full mode.
        /// </summary>
        private class PortPropertyDescriptor
            : TypeConverter.SimplePropertyDescriptor
        {
            private DatabaseAliasTypeConverter typeConverter;
            public PortPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), Strings.Name_Port, typeof(int))
            {
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get { return Strings.Description_Port; }
            }

            public override string Category
            {
                // Port and secured sit in the general category, while the language identifier is
                // under data source settings.
                get { return TheResources.GetString("Category_General"); }
            }

            public override bool IsReadOnly
            {
                get { return !typeConverter.FullMode; }
            }

            public override object GetValue(object component)
            {
                IAleaSettings settings = (((component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias.Settings as IAleaSettings));
                // Returns -1 when the alias settings are not IAleaSettings.
                return settings != null ? settings.Port : -1;
            }

            public override void SetValue(object component, object value)
            {
                IDatabaseAlias databaseAlias =
                    (component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
                IAleaSettings settings = databaseAlias.Settings as IAleaSettings;
                if (settings != null)
                    settings.Port = (int)value;
                // Update runs whenever AllowUpdate is set, even if the settings cast failed and
                // nothing was written. FullMode and Updating are not checked here.
                if (typeConverter.AllowUpdate)
                    databaseAlias.Update();
            }

        }
        /// <summary>
        /// Alea-only secured-connection flag, shown as a TBoolean through BooleanTypeConverter.
        /// </summary>
        private class SecuredPropertyDescriptor
            : TypeConverter.SimplePropertyDescriptor
        {
            private DatabaseAliasTypeConverter typeConverter;
            public SecuredPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), Strings.Name_Secured, typeof(bool))
            {
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get { return Strings.Description_Secured; }
            }

            public override string Category
            {
                get { return TheResources.GetString("Category_General"); }
            }

            public override bool IsReadOnly
            {
                get { return !typeConverter.FullMode; }
            }

            public override TypeConverter Converter
            {
                get { return new BooleanTypeConverter(); }
            }

            public override object GetValue(object component)
            {
                // Missing or non-Alea settings read as false because of the null-conditional
                // comparison.
                return new TBoolean(((component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias.Settings as IAleaSettings)?.Secured == true);
            }

            public override void SetValue(object component, object value)
            {
                IDatabaseAlias databaseAlias =
                    (component as DatabaseAliasDataSourceGroupBase).IDatabaseAlias;
                IAleaSettings settings = databaseAlias.Settings as IAleaSettings;
                if (settings != null)
                    settings.Secured = (bool)(TBoolean)value;
                if (typeConverter.AllowUpdate)
                    databaseAlias.Update();
            }

        }
    }
}
