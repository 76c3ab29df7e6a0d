/*
 * Adds a Port descriptor for BIS aliases to the base alias properties. When the port changes, it
 * saves the alias held in the shared _alias field, but only when Updating is false, full mode is
 * on and updates are allowed.
 */
using System;
using System.ComponentModel;

namespace EltaNor.ObjectProperties.DatabaseAliasProperties
{
    sealed internal class BisTypeConverter : DatabaseAliasTypeConverter
    {
        private Torvodex.Olap.ObjectModel.IDatabaseAlias _alias;

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value,
                                                                      Attribute[] attributes)
        {
            PropertyDescriptorCollection propDescCol = base.GetProperties(context, value, attributes);

            IDatabaseAliasPropertiesBase databAliasProps = value as IDatabaseAliasPropertiesBase;
            // A value that is not an IDatabaseAliasPropertiesBase gets only the base descriptors.
            if (databAliasProps != null)
            {
                // Keeps the last alias passed to GetProperties. Each Port descriptor restores its
                // own alias before the Changed handler saves it.
                _alias = databAliasProps.IDatabaseAlias;
                // This local copy is captured by the lambda below, so each descriptor keeps its
                // own alias even after a later call overwrites _alias.
                var alias = _alias;
                Torvodex.Olap.ObjectModel.IBISSettings settings = _alias.Settings as Torvodex.Olap.ObjectModel.IBISSettings;
                // Settings that are not IBISSettings get no Port descriptor.
                if (settings != null)
                {
                    // The descriptor binds to the settings object's Port member by name.
                    var portDescriptor = new EltaNor.ObjectProperties.PropertyDescriptor<int>(
                        settings, "Port", _alias.Connected,
                        EltaNor.ObjectProperties.Resources.Strings.PortPropertyName,
                        EltaNor.ObjectProperties.Resources.Strings.PortPropertyDescription,
                        EltaNor.ObjectProperties.Resources.Strings.SW_Category_Required);
                    portDescriptor.Changed += (s, e) => { _alias = alias; portDescriptor_Changed(s, e); };
                    propDescCol.Add(portDescriptor);
                }
            }

            return propDescCol;
        }

        void portDescriptor_Changed(object sender, EventArgs e)
        {
            // Nothing is saved until GetProperties has recorded an alias.
            if (_alias == null)
                return;

            if (!Updating
                && FullMode
                && AllowUpdate)
                _alias.Update();
        }
    }
}
