/*
 * Builds the property-grid list for MPC aliases from the base collection plus database name,
 * driver and keep-alive, and for the Alea driver also the certificate and DS-connector options.
 * The measure dimension is a generic PropertyDescriptor<string> bound to the MeasureDimension
 * member of the IMPCSettings object. Its Changed event goes to measureDimensionDescriptor_Changed,
 * which saves DatabaseAlias when Updating is false, full mode is on and updates are allowed. The
 * DS-connector option is an inverted view of the settings' SortDimensions flag.
 */
using Torvodex.Olap.ObjectModel;
using System;
using System.ComponentModel;

namespace EltaNor.ObjectProperties
{
    sealed internal class MPCTypeConverter : DatabaseAliasTypeConverter
    {
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
                                                                      Attribute[] attributes)
        {
            PropertyDescriptorCollection PropDescCol = base.GetProperties(context, value, attributes);
            PropDescCol.Add(new DatabaseNamePropertyDescriptor(this));
            PropDescCol.Add(new DriverPropertyDescriptor(this));
            PropDescCol.Add(new KeepConnectionAlivePropertyDescriptor(this));
            if (DatabaseAlias.Driver == EltaNor.DatabaseInterfaces.ProviderDriver.Alea)
                PropDescCol.Add(new AcceptSelfSignedCertificatePropertyDescriptor(this));

            // The value must be an IDatabaseAliasPropertiesBase here, or the member access throws.
            // settings is null when the alias settings are not IMPCSettings.
            IMPCSettings settings = (value as IDatabaseAliasPropertiesBase).IDatabaseAlias.Settings as IMPCSettings;
            var measureDimDescriptor = new EltaNor.ObjectProperties.PropertyDescriptor<string>(
                settings,
                "MeasureDimension",
                !FullMode,
                EltaNor.ObjectProperties.Resources.Strings.MeasureDimension_Name,
                EltaNor.ObjectProperties.Resources.Strings.MeasureDimension_Description,
                EltaNor.ObjectProperties.Resources.Strings.Category_Advanced);

            // Subscribing an instance method ties the save to this converter's flags and its
            // DatabaseAlias at the moment the event fires.
            measureDimDescriptor.Changed += measureDimensionDescriptor_Changed;
            PropDescCol.Add(measureDimDescriptor);

            // Appended last, after the measure dimension, and only for the Alea driver.
            if (DatabaseAlias.Driver == EltaNor.DatabaseInterfaces.ProviderDriver.Alea)
                PropDescCol.Add(new DsConnectorCompatibilityPropertyDescriptor(this));

            return PropDescCol;
        }

        void measureDimensionDescriptor_Changed(object sender, EventArgs e)
        {
            if (!Updating
                && FullMode
                && AllowUpdate)
                DatabaseAlias.Update();
        }

        #region PropertyDescriptors

        /// <summary>
        /// Shows DS-connector compatibility as a boolean in the advanced category, editable only in
        /// full mode.
        /// </summary>
        private class DsConnectorCompatibilityPropertyDescriptor
            : TypeConverter.SimplePropertyDescriptor
        {
            private DatabaseAliasTypeConverter typeConverter;
            public DsConnectorCompatibilityPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), EltaNor.ObjectProperties.Resources.Strings.Name_DSConnectorCompatibility, typeof(bool))
            {
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get { return EltaNor.ObjectProperties.Resources.Strings.Description_DSConnectorCompatibility; }
            }

            public override string Category
            {
                get { return EltaNor.ObjectProperties.Resources.Strings.Category_Advanced; }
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
                IOlapDatabaseAliasSettings settings = (((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias.Settings as IOlapDatabaseAliasSettings);
                // The flag is shown inverted: compatibility is true when SortDimensions is false,
                // so SortDimensions true displays as false.
                return new TBoolean(!settings.SortDimensions);
            }

            public override void SetValue(object component, object value)
            {
                IDatabaseAlias databaseAlias = ((DatabaseAliasDataSourceGroupBase)component).IDatabaseAlias;
                IOlapDatabaseAliasSettings settings = databaseAlias.Settings as IOlapDatabaseAliasSettings;
                // Turning compatibility on clears SortDimensions. Update follows whenever
                // AllowUpdate is set, without a check of FullMode or Updating.
                settings.SortDimensions = !(bool)(TBoolean)value;
                if (typeConverter.AllowUpdate)
                    databaseAlias.Update();
            }
        }

        #endregion
    }
}
