/*
 * Holds a variable collection in a public field, with IVariableCollectionTypeConverter attached by
 * attribute to supply its property-grid entries.
 */
using System.ComponentModel;
using Common = QuateTo.ObjectModel;

namespace EltaNor.ObjectProperties
{
    [TypeConverter(typeof (IVariableCollectionTypeConverter))]
    public class IVariableCollectionPropertiesBase
    {
        #region Constructors

        public IVariableCollectionPropertiesBase(Common.IVariables ivariablecollection)
        {
            IVariableCollection = ivariablecollection;
        }

        #endregion

        #region Fields

        public Common.IVariables IVariableCollection;

        #endregion
    }
}
