/*
 * Extends a database-alias type converter so that a property grid shows extra TM1 data-source
 * properties. GetProperties takes the base converter's descriptors and appends five more. Each
 * descriptor shown here casts its component to DatabaseAliasTM1DataSourceGroup and reads or writes
 * through its TM1DataSource. Each one also keeps the owning converter, whose FullMode decides
 * whether the property is read-only and whose AllowUpdate decides whether an edit is saved. Custom
 * properties go to the current user's settings, while the admin server location goes to the alias
 * settings viewed as ITM1Settings.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;
using Torvodex.Olap.ObjectModel;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectProperties
{
    internal sealed class TM1TypeConverter : DatabaseAliasTypeConverter
    {
        private class CustomPropertiesUserSettingsPropertyDescriptor : SimplePropertyDescriptor
        {
            // Fields
            DatabaseAliasTypeConverter typeConverter;

            // Methods
            public CustomPropertiesUserSettingsPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_UserCustomProperties"), typeof(string))
            {
                // Keeps the owning converter so that IsReadOnly and SetValue read its FullMode and
                // AllowUpdate when they are called, not when the descriptor is built.
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_CustomProperties");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    // The property can be edited only while the converter is in full mode.
                    return !this.typeConverter.FullMode;
                }
            }

            public override object GetValue(object component)
            {
                // The component must be a DatabaseAliasTM1DataSourceGroup; any other type makes
                // the cast throw InvalidCastException.
                return ((DatabaseAliasTM1DataSourceGroup)component).TM1DataSource.CurrentUserSettings.CustomProperties;
            }

            public override void SetValue(object component, object value)
            {
                IDatabaseAliasUserSettings settings = ((DatabaseAliasTM1DataSourceGroup)component).TM1DataSource.CurrentUserSettings;
                // The value is written into the settings object first, so it stays there even when
                // Update is skipped below.
                settings.CustomProperties = (string)value;
                // Only AllowUpdate is checked here, not FullMode, unlike the admin server location
                // setter.
                if (typeConverter.AllowUpdate)
                    settings.Update();
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_UserSettings");
                }
            }
        }

        private class AdminServerLocationPropertyDescriptor : SimplePropertyDescriptor
        {
            // Fields
            DatabaseAliasTypeConverter typeConverter;

            // Methods
            public AdminServerLocationPropertyDescriptor(DatabaseAliasTypeConverter typeConverter)
                : base(typeof(IDatabaseAliasPropertiesBase), TheResources.GetString("SW_Name_AdminServerLocation"), typeof(string))
            {
                this.typeConverter = typeConverter;
            }

            public override string Description
            {
                get
                {
                    return TheResources.GetString("SW_Description_AdminServerLocation");
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return !this.typeConverter.FullMode;
                }
            }

            public override object GetValue(object component)
            {
                // The "as" cast yields null when Settings is not ITM1Settings, and the member
                // access then throws NullReferenceException.
                return (((DatabaseAliasTM1DataSourceGroup)component).TM1DataSource.Settings as ITM1Settings).AdminServerLocation;
            }

            public override void SetValue(object component, object value)
            {
                ITM1DatabaseAlias databaseAlias = ((DatabaseAliasTM1DataSourceGroup)component).TM1DataSource;
                (databaseAlias.Settings as ITM1Settings).AdminServerLocation = (string)value;
                // The whole alias is saved only when both flags are true; for example, FullMode
                // true with AllowUpdate false leaves the new location set but not saved.
                if (typeConverter.FullMode && typeConverter.AllowUpdate)
                    databaseAlias.Update();
            }

            public override string Category
            {
                get
                {
                    return TheResources.GetString("SW_Category_DataSourceSettings");
                }
            }
        }




        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Starts from the base converter's descriptors so that the added ones appear alongside
            // them.
            PropertyDescriptorCollection pdc = base.GetProperties(context, value, attributes);
            // Appends the descriptors in this order, each given this converter so that its
            // read-only and save behaviour follows this instance's flags.
            pdc.Add(new AdminServerLocationPropertyDescriptor(this));
            pdc.Add(new KeepConnectionAlivePropertyDescriptor(this));
            pdc.Add(new CustomPropertiesUserSettingsPropertyDescriptor(this));
            pdc.Add(new DatabaseNamePropertyDescriptor(this));
            pdc.Add(new DriverPropertyDescriptor(this));
            return pdc;
        }
    }
}
