/*
 * Adds three property descriptors to those of DatabaseAliasTypeConverter: a read-only driver, a
 * command timeout and a database provider type. Each descriptor casts the component to
 * DatabaseAliasDataSourceGroupBase and reaches the alias through IDatabaseAlias. The owning
 * converter's FullMode decides whether the two editable properties can be changed, and writes are
 * passed to Update only when FullMode and AllowUpdate are both true. The provider type is edited
 * as text, with DatabaseTypeConverter offering a default entry and each provider's unique name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.DatabaseInterfaces;
using EltaNor.ObjectProperties.Resources;

namespace EltaNor.ObjectProperties
{
	internal class RelationalTypeConverter :
		DatabaseAliasTypeConverter
	{
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Starts from the descriptors the base converter returns and appends three more, so
            // the driver, timeout and provider type appear alongside the base alias properties.
            PropertyDescriptorCollection collection = base.GetProperties(context, value, attributes);

            collection.Add(new RelationalDriverPropertyDescriptor(this));
            collection.Add(new CommandTimeOutPropertyDescriptor(this));
            collection.Add(new DatabaseTypePropertyDescriptor(this));

            return collection;
        }

		/// <summary>
		/// Shows the alias driver under the fixed name "Driver". The property is read-only, and its
		/// SetValue ignores the value.
		/// </summary>
		private class RelationalDriverPropertyDescriptor : SimplePropertyDescriptor
		{
			DatabaseAliasTypeConverter typeConverter;

            public RelationalDriverPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
				"Driver", typeof(ProviderDriver))
			{
				this.typeConverter = typeConverter;
			}

            public override string Description
            {
                get { return ""; }
            }

            public override string Category
            {
                get { return Strings.SW_Category_Required; }
            }

            public override Boolean IsReadOnly
            {
                get { return true; }
            }

            public override Object GetValue(Object component)
            {
                // Expects the alias to implement IRelationalDatabaseAlias. If it does not, the
                // as-cast yields null and reading Driver then throws.
                DatabaseAliasDataSourceGroupBase wrapper = (DatabaseAliasDataSourceGroupBase)component;
                IRelationalDatabaseAlias datasource = wrapper.IDatabaseAlias as IRelationalDatabaseAlias;
                return datasource.Driver;
            }

            public override void SetValue(Object component, Object value)
            {
            }
        }

		private class CommandTimeOutPropertyDescriptor : SimplePropertyDescriptor
		{
			DatabaseAliasTypeConverter typeConverter;

            public CommandTimeOutPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
				: base(typeof(IDatabaseAliasPropertiesBase),
				TheResources.GetString("SW_Name_CommandTimeOut"), typeof(int))
			{
				this.typeConverter = typeConverter;
			}

            public override string Description
            {
                get { return TheResources.GetString("SW_Description_CommandTimeOut"); }
            }

            public override string Category
            {
                get { return TheResources.GetString("SW_Category_DataSourceSettings"); }
            }

            public override Boolean IsReadOnly
            {
                // Editable only in FullMode. SetValue uses the same flag, together with
                // AllowUpdate, to decide whether Update is called.
                get { return !typeConverter.FullMode; }
            }

            public override Object GetValue(Object component)
            {
                DatabaseAliasDataSourceGroupBase wrapper = (DatabaseAliasDataSourceGroupBase)component;
                IDatabaseAlias datasource = wrapper.IDatabaseAlias;
                IRelationalSettings settings = datasource.Settings as IRelationalSettings;

                return settings.CommandTimeOut;
            }

            public override void SetValue(Object component, Object value)
            {
                DatabaseAliasDataSourceGroupBase wrapper = (DatabaseAliasDataSourceGroupBase)component;
                IDatabaseAlias datasource = wrapper.IDatabaseAlias;
                IRelationalSettings settings = datasource.Settings as IRelationalSettings;

                // The unboxing cast requires value to be a boxed int; any other type throws
                // InvalidCastException.
                settings.CommandTimeOut = (int)value;

                // The new timeout is always written to the settings object, but Update is called
                // only when FullMode and AllowUpdate are both true.
                if(typeConverter.FullMode &&
                    typeConverter.AllowUpdate)
                datasource.Update();
            }
        }

        private class DatabaseTypePropertyDescriptor : SimplePropertyDescriptor
        {
            RelationalTypeConverter typeConverter;

            public DatabaseTypePropertyDescriptor(RelationalTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), Strings.SW_Name_DatabaseProviderType, typeof(IDatabaseProviderType))
            {
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get { return Strings.SW_Description_DatabaseProviderType; }
            }

            public override string Category
            {
                get { return TheResources.GetString("SW_Category_DataSourceSettings"); }
            }

            public override Boolean IsReadOnly
            {
                get { return !typeConverter.FullMode; }
            }

            /// <summary>
            /// Returns a new DatabaseTypeConverter on each access, so its cached list of names
            /// lasts only as long as the caller keeps that instance.
            /// </summary>
            public override TypeConverter Converter
            {
                get
                { return new DatabaseTypeConverter(); }
            }

            public override Object GetValue(Object component)
            {
                DatabaseAliasDataSourceGroupBase wrapper = (DatabaseAliasDataSourceGroupBase)component;
                IDatabaseAlias datasource = wrapper.IDatabaseAlias;
                // The direct cast requires the settings to implement IRelationalSettings. A null
                // provider type is shown as the default entry text rather than a unique name.
                IDatabaseProviderType providerType = ((IRelationalSettings)datasource.Settings).ProviderType;
                if (providerType != null)
                    return providerType.UniqueName;

                return Strings.SW_Default_DatabaseProviderType;
            }

            public override void SetValue(Object component, Object value)
            {
                DatabaseAliasDataSourceGroupBase wrapper = (DatabaseAliasDataSourceGroupBase)component;
                IDatabaseAlias datasource = wrapper.IDatabaseAlias;
                // The chosen text is matched against each provider type's UniqueName. When nothing
                // matches, including when the default entry is picked, FirstOrDefault stores null,
                // and GetValue then shows the default text again.
                string uniqueName = value.ToString();
                ((IRelationalSettings)datasource.Settings).ProviderType =
                    datasource.Parent.ProviderTypes.Where(o => o.UniqueName == uniqueName).FirstOrDefault();

                if (typeConverter.FullMode &&
                   typeConverter.AllowUpdate)
                    datasource.Update();
            }
        }

        /// <summary>
        /// Supplies the drop-down of provider names. The standard values are not exclusive, so text
        /// matching no entry can also be typed in.
        /// </summary>
        protected sealed class DatabaseTypeConverter : StringConverter
        {
            public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
            { return false; }

            public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
            {
                 return true;
            }

            private ArrayList _texts = new ArrayList();

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                IDatabaseAlias wrapper = ((DatabaseAliasDataSourceGroupBase)(context.Instance)).IDatabaseAlias;
                // The list holds the default entry plus one name per provider, so once built,
                // Count - 1 equals the provider count. With 3 providers the list has 4 entries, 4
                // - 1 == 3, and the list is reused. An empty list gives -1, so the first call
                // always builds it. Only counts are compared, so renamed providers with an
                // unchanged count keep the old names.
                if (_texts.Count - 1 == wrapper.Parent.ProviderTypes.Count)
				{
                    return new StandardValuesCollection(_texts);
                }
                _texts = new ArrayList { Strings.SW_Default_DatabaseProviderType };

                foreach (var type in wrapper.Parent.ProviderTypes)
				{
                    _texts.Add(type.UniqueName);
                }

                return new StandardValuesCollection(_texts);
            }
        }
	}
}
